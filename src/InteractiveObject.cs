/*
 * Runs a grabbable object that sits on one of two planets. Each frame, Update turns the collider
 * on only while the object's planet is in front and input is on. It also stands the object upright
 * away from the planet pivot, puts it on a free slot if it has none, and, for objects named
 * "Scientist" or "Resident", picks a hint sentence from the GlobalScript counters. Grabbing goes
 * OnGrab, then GrabbedUpdate and GrabbedGUI each frame, then OnLetGo. Letting go moves the object
 * to the other planet, starts TransformObject when dropped on an in-front InteractiveObject, or
 * else sends it back to a slot with GoToPosition. The static holdingObject and showPlanetPositions
 * flags, the InterfaceScript hover and grab flags, and the GlobalScript counters are shared with
 * the rest of the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class InteractiveObject : ActiveObject {
	/// <summary>
	/// The clicked object
	/// </summary>
	RaycastHit hoveredObj;
	InteractiveObject otherObj;
	
	/// <summary>
	/// Text drawn by HoverGUI and GrabbedGUI. Each "360" field is shown in place of its plain twin
	/// when GlobalScript.isInstallationVersion is set. An empty paragraph field makes its GUI.Box
	/// be skipped.
	/// </summary>
	public string 			instructFormalName=string.Empty;
	public string 			instructParagraph = string.Empty;
	public string 			instructInput = string.Empty;
	public string			instruct360Input = string.Empty;
	/// <summary>
	/// Rewritten every frame by Update for objects named "Scientist" or "Resident". HoverGUI shows
	/// it only when instructParagraph is empty.
	/// </summary>
	public string			instructParagraphInhabitant = string.Empty;
	/// <summary>
	/// Shown by GrabbedGUI while the object is held on the planet named "ManufacturedPlanet".
	/// Natural objects use these only when GameScript.gameEnd is neither manuOver nor badNat.
	/// </summary>
	public string			instructParagraphOnManGrab = string.Empty;
	public string			instructInputOnManGrab = string.Empty;
	public string			instruct360InputOnManGrab = string.Empty;
	/// <summary>
	/// Used in place of the OnManGrab fields for Natural objects held on "ManufacturedPlanet" while
	/// GameScript.gameEnd is manuOver or badNat.
	/// </summary>
	public string			ParagraphOnManGoodGrabManu = string.Empty;
	public string			InputOnManGoodGrabManu = string.Empty;
	public string			Input360OnManGoodGrabManu = string.Empty;
	/// <summary>
	/// The OnNatGrab and ...Natu fields mirror the two groups above for the other planet, with the
	/// same gameEnd rule for Natural objects.
	/// </summary>
	public string			instructParagraphOnNatGrab = string.Empty;
	public string			instructInputOnNatGrab = string.Empty;
	public string			instruct360InputOnNatGrab = string.Empty;
	public string			ParagraphOnManGoodGrabNatu = string.Empty;
	public string			InputOnManGoodGrabNatu = string.Empty;
	public string			Input360OnManGoodGrabNatu = string.Empty;
	/// <summary>
	/// Visible child of the object. It sets the drag offset and the collider centre, plays the
	/// animations and parents the particles.
	/// </summary>
	public GameObject renderObj;
	/// <summary>
	/// Its world position, not the root's, sets which way Update tilts the object around the planet
	/// pivot.
	/// </summary>
	public GameObject footingObj;
	/// <summary>
	/// Natural versus Manufactured. It decides whether a drop can start a transformation and which
	/// grab text is shown.
	/// </summary>
	public ObjectType m_type;
	public AnimationType animType;
	/// <summary>
	/// GoToPosition only picks slots whose Sky flag equals this value. In TransformObject a sky
	/// object tweens to the target's render position instead of its root.
	/// </summary>
	public bool m_canTravelSky;
	public Texture2D instructPhoto;
	public Texture2D instructPhotoOnGrab;
	public ParticleSystem grabParticle;
	public ParticleSystem letGoParticle;
	/// <summary>
	/// Set on the spawned combined object by TransformObject to the two objects that made it.
	/// </summary>
	InteractiveObject manuObject, natObject;
	/// <summary>
	/// Slot currently held. It is null until GoToPosition first runs, and Update calls GoToPosition
	/// whenever it is null.
	/// </summary>
	PlanetPosition planetPos;
	/// <summary>
	/// Reads through planetPos, so it needs a slot assigned by GoToPosition first.
	/// </summary>
	public Vector3 planetPosition { get { return planetPos.position; } }
	/// <summary>
	/// Particle objects spawned while grabbing, both the grab burst and attention markers. OnLetGo
	/// destroys and clears them.
	/// </summary>
	List<GameObject> psPool = new List<GameObject>();
	/// <summary>
	/// Filled in Start from children. TransformObject stops their emission, MakeActive toggles
	/// them, and OnLetGo calls UpdatePlanet on them after a planet change.
	/// </summary>
	PlanetVFX[] planetVFX;
	/// <summary>
	/// Optional sprite animator. When it is null, SetAnimationRoutine does nothing.
	/// </summary>
	public AnimScript spriteAnim;
	
	/// <summary>
	/// Static, so it is shared by every instance. It is true from a successful OnGrab until OnLetGo
	/// runs with input enabled.
	/// </summary>
	public static bool holdingObject;
	
	/// <summary>
	/// Collider whose centre Update moves each frame to follow renderObj.
	/// </summary>
	BoxCollider boxCollider;
	
	//resident stuff
	public bool resident;
	
	
	#region Transform Info
	/// <summary>
	/// While true, OnGUI draws the natMan title, paragraph and photo. TransformObject raises it 2
	/// seconds into the sequence and lowers it at the end.
	/// </summary>
	public bool showNatManDesc;
	/// <summary>
	/// Copied from the spawned object's instruct fields in TransformObject, so OnGUI can describe
	/// the result while the source objects fade.
	/// </summary>
	string natManParagraphFeature = string.Empty;
	string natManTitleFeature = string.Empty;
	Texture2D natManPhotoFeature;
	#endregion
	
	/// <summary>
	/// Static flag for the whole game. OnGrab raises it, and OnLetGo and every Start lower it.
	/// </summary>
	public static bool showPlanetPositions = false;
	
	/// <summary>
	/// base.Start runs first so ActiveObject's setup is done before this object animates or reads
	/// its collider. The Scientist then asks for IdleSad after the plain Idle request.
	/// </summary>
	public override void Start ()
	{
		base.Start ();
		StartAnimation();
		showPlanetPositions	= false;
		planetVFX = gameObject.GetComponentsInChildren<PlanetVFX>();
		SetAnimation("Idle",0.0f);
		if(name == "Scientist"){
			SetAnimation("IdleSad",0.0f);
		}
		
		// Update sets boxCollider.center every frame, so the collider's GameObject needs a
		// BoxCollider.
		boxCollider = collider.gameObject.GetComponent<BoxCollider>();
		
		//we are not currently hoverings
		InterfaceScript.currentlyHovering = false;
		InterfaceScript.currentlyGrabbed = false;
	}
	
	void Update(){
		
		#region Debug
		// Debug shortcut: with input and debugging on, F5 makes every "inhabitant"-tagged object
		// celebrate.
		if(GlobalScript.inputEnabled && GlobalScript.debugging && Input.GetKeyDown(KeyCode.F5)){
			if(tag == "inhabitant"){
				Celebration();
			}
		}
		#endregion
		
		// The Scientist's idle follows GlobalScript.BioHarmoniousAchieved. A new SetAnimation
		// coroutine starts on every frame.
		if(name=="Scientist"){
			if(GlobalScript.BioHarmoniousAchieved){
				SetAnimation("IdleHappy",0.0f);
			}else{
				SetAnimation("IdleSad",0.0f);
			}
			
		}
		
		//set the parent planet collider
		if((GlobalScript.inputEnabled) || (TitleGUI.currentlyInSplash)){
			if(m_planet.m_inFront){
				collider.enabled = true;
			}else{
				collider.enabled = false;
			}
		}else{
			collider.enabled = false;
		}
		
		//control rotation to cam
		if(m_planet!= null){
			Vector3 parentPos = footingObj.transform.position;
			parentPos.z = m_planet.pivotPoint.position.z;
			
			Vector3 diff= (parentPos - m_planet.pivotPoint.position ).normalized;
			
			// When diff is almost straight down, the cross product with up is close to zero and
			// gives no usable axis. Nudging x by 0.01 makes the 180° turn work.
			if(Vector3.Angle(diff, -Vector3.up) < 0.5f){
				diff.x = 0.01f;
			}
			// The rotation is reset first so RotateAround applies an absolute tilt each frame
			// instead of adding to the last one.
			transform.rotation = Quaternion.identity;
			transform.RotateAround(transform.position,Vector3.Cross(Vector3.up, diff), Vector3.Angle(Vector3.up, diff));
		}
		
		// An object with no slot, such as a newly enabled one, snaps to the nearest free slot.
		if(planetPos == null){
			GoToPosition(0.5f);
		}
		
		// Set the collider's position to match the object's renderer
		boxCollider.center = transform.InverseTransformPoint(renderObj.transform.position);
		
		
		// Saved so the end of Update can tell whether the hint sentence changed this frame.
		string		previousParagraph = instructParagraphInhabitant;
		
		// The Scientist's hint is picked by which planet is in front. It first compares
		// numberOfBuildingsTransformed with numberOfNatManBuildingsOnManuPlanet, then uses the
		// remaining counters. For example, with the manufactured planet in front, transformed 3
		// equal to natMan 3, no buildings on the natural planet, natMan below 8 and no natural
		// objects on the manufactured planet, the text becomes "Bring over one Natural Objects…".
		// Any case that no branch matches keeps the field's previous text.
		if(gameObject.name == "Scientist"){
			if(InterfaceScript.manufacturedPlanet.m_inFront){
				if(GlobalScript.numberOfBuildingsTransformed==GlobalScript.numberOfNatManBuildingsOnManuPlanet){
					if(GlobalScript.numberofBuildingsonNatuPlanet>0){
						if(GlobalScript.numberofBuildingsonNatuPlanet == 1){
							instructParagraphInhabitant = "Find the Building on the Natural Planet and bring it back to the Manufactured Planet";
						}
						else if(GlobalScript.numberofBuildingsonNatuPlanet >1){
							instructParagraphInhabitant = "Bring any Buildings on the Natural Planet back to the Manufactured Planet";
						}
					}
					else if(GlobalScript.numberofBuildingsonNatuPlanet==0){
						if(GlobalScript.numberOfNatManBuildingsOnManuPlanet<8){
							if(GlobalScript.numberofNatuObjonManuPlanet == 0){
								instructParagraphInhabitant = "Bring over one Natural Objects for every Manufactured Building";
							}
							else if(GlobalScript.numberofNatuObjonManuPlanet != 0){
								instructParagraphInhabitant = "Find the Natural Object on the Manufactured Planet and use it to transform a Manufactured Building";
							}
							
						}
						// A separate if, not an else. With natMan below 8 it can't match, so at
						// most one of the two blocks runs.
						if(GlobalScript.numberOfNatManBuildingsOnManuPlanet == 8){ 
							if(GlobalScript.numberofNatuObjonManuPlanet == 0){
								instructParagraphInhabitant = "We achieved BioHarmony! Now we must sustain it in order to save the planets ";
							}
							else if(GlobalScript.numberofNatuObjonManuPlanet == 1){
								instructParagraphInhabitant = "Find the Natural Object on the Manufatured Planet and bring it back to the Natural Planet";
							}
							else if(GlobalScript.numberofNatuObjonManuPlanet>1){
								instructParagraphInhabitant = "Bring any Natural Objects back to the Natural Planet";
							}
						}
					}
				}
				else if(GlobalScript.numberOfBuildingsTransformed != GlobalScript.numberOfNatManBuildingsOnManuPlanet){
					if(GlobalScript.numberofBuildingsonNatuPlanet == 1){
						instructParagraphInhabitant = "Find the Building on the Natural Planet and bring it back to the Manufactured Planet";
					}
					else if(GlobalScript.numberofBuildingsonNatuPlanet >1){
						instructParagraphInhabitant = "Bring any Buildings on the Natural Planet back to the Manufactured Planet";
					}
				}	
			}
			else if(InterfaceScript.naturalPlanet.m_inFront){
				if(GlobalScript.numberOfBuildingsTransformed == GlobalScript.numberOfNatManBuildingsOnManuPlanet){
					if(GlobalScript.numberofBuildingsonNatuPlanet>0){
						if(GlobalScript.numberofBuildingsonNatuPlanet == 1){
							instructParagraphInhabitant = "Find the Building on the Natural Planet and bring it back to the Manufactured Planet";
						}
						else if(GlobalScript.numberofBuildingsonNatuPlanet >1){
							instructParagraphInhabitant = "Bring any Buildings on the Natural Planet back to the Manufactured Planet";
						}
					}
					// Uses if, not else-if, but the > 0 check above excludes it, so the two never
					// both run.
					if(GlobalScript.numberofBuildingsonNatuPlanet==0){
						if(GlobalScript.numberOfNatManBuildingsOnManuPlanet<8){	
							if(GlobalScript.numberofNatuObjonNatuPlan > 12){
								instructParagraphInhabitant = "We need to bring one Natural Object to the Manufactured Planet for each Manufactured Building that exists";
							}
							else if(GlobalScript.numberofNatuObjonNatuPlan < 12 && GlobalScript.numberofNatuObjonNatuPlan > 1){
								instructParagraphInhabitant = "You brought too many Natural Objects to the Manufactured Planet";
							}
							else if(GlobalScript.numberofNatuObjonNatuPlan ==1){
								instructParagraphInhabitant = "The Natural Planet is missing one too many Natural Objects. Find it and bring it back!"; 
							}
						}
						else if(GlobalScript.numberOfNatManBuildingsOnManuPlanet ==8){
							if(GlobalScript.numberofNatuObjonManuPlanet==0){
								instructParagraphInhabitant = "You have achieved BioHarmonious!";
							}
							else if(GlobalScript.numberofNatuObjonManuPlanet ==1){
								instructParagraphInhabitant = "Find the Natural Object on the Manufatured Planet and bring it back to the Natural Planet";
							}
							else if(GlobalScript.numberofNatuObjonManuPlanet>1){
								instructParagraphInhabitant = "Bring any Natural Objects back to the Natural Planet";
							}
						}
					}
				}
				else if(GlobalScript.numberOfBuildingsTransformed != GlobalScript.numberOfNatManBuildingsOnManuPlanet){
					if(GlobalScript.numberofBuildingsonNatuPlanet == 1){
						instructParagraphInhabitant = "Bring the Building on the Natural Planet and bring it back to the Manufactured Planet";
					}
					else if(GlobalScript.numberofBuildingsonNatuPlanet >1){
						instructParagraphInhabitant = "Bring any Buildings on the Natural Planet back to the Manufactured Planet";
					}
				}
			}
			
			
			
		}
		
		// Same decision tree as the Scientist's, with the Resident's own sentences at each leaf.
		if(gameObject.name == "Resident"){
			if(InterfaceScript.manufacturedPlanet.m_inFront){
				if(GlobalScript.numberOfBuildingsTransformed==GlobalScript.numberOfNatManBuildingsOnManuPlanet){
					if(GlobalScript.numberofBuildingsonNatuPlanet>0){
						if(GlobalScript.numberofBuildingsonNatuPlanet == 1){
							instructParagraphInhabitant = "Theres one Building missing... Where did it go?";
						}
						else if(GlobalScript.numberofBuildingsonNatuPlanet >1){
							instructParagraphInhabitant = "There seems to be missing Buildings... Where did they go?";
						}
					}
					else if(GlobalScript.numberofBuildingsonNatuPlanet==0){
						if(GlobalScript.numberOfNatManBuildingsOnManuPlanet<8){
							if(GlobalScript.numberofNatuObjonManuPlanet == 0){
								instructParagraphInhabitant = "It'd be nice to see one of the Natural Objects from the Natural Planet";
							}
							else if(GlobalScript.numberofNatuObjonManuPlanet != 0){
								instructParagraphInhabitant = "We should use one of those Natural Object on a Manufactured Building!";
							}
							
						}
						if(GlobalScript.numberOfNatManBuildingsOnManuPlanet == 8){ 
							if(GlobalScript.numberofNatuObjonManuPlanet == 0){
								instructParagraphInhabitant = "This place is beautiful. We must be sure to keep it this way ";
							}
							else if(GlobalScript.numberofNatuObjonManuPlanet == 1){
								instructParagraphInhabitant = "There is one Natural Object here that needs to be returned to its home";
							}
							else if(GlobalScript.numberofNatuObjonManuPlanet>1){
								instructParagraphInhabitant = "The extra Natural Objects are nice but I think they miss the Natural Planet...";
							}
						}
					}
				}
				else if(GlobalScript.numberOfBuildingsTransformed != GlobalScript.numberOfNatManBuildingsOnManuPlanet){
					if(GlobalScript.numberofBuildingsonNatuPlanet == 1){
						instructParagraphInhabitant = "Theres one Building missing... Where did it go?";
					}
					else if(GlobalScript.numberofBuildingsonNatuPlanet >1){
						instructParagraphInhabitant = "There seems to be missing Buildings... Where did they go?";
					}
				}	
			}
			else if(InterfaceScript.naturalPlanet.m_inFront){
				if(GlobalScript.numberOfBuildingsTransformed == GlobalScript.numberOfNatManBuildingsOnManuPlanet){
					if(GlobalScript.numberofBuildingsonNatuPlanet>0){
						if(GlobalScript.numberofBuildingsonNatuPlanet == 1){
							instructParagraphInhabitant = "Theres a Building on the Natural Planet... That isn't right";
						}
						else if(GlobalScript.numberofBuildingsonNatuPlanet >1){
							instructParagraphInhabitant = "These Buildings don't belong on the Natural Planet. Let's bring them back";
						}
					}
					if(GlobalScript.numberofBuildingsonNatuPlanet==0){
						if(GlobalScript.numberOfNatManBuildingsOnManuPlanet<8){	
							if(GlobalScript.numberofNatuObjonNatuPlan > 12){
								instructParagraphInhabitant = "We should bring some of these Natural Objects to the Manufactured Planet!";
							}
							else if(GlobalScript.numberofNatuObjonNatuPlan < 12 && GlobalScript.numberofNatuObjonNatuPlan > 1){
								instructParagraphInhabitant = "This place is not looking so well. I think we took too many of the Natural Objects";
							}
							else if(GlobalScript.numberofNatuObjonNatuPlan ==1){
								instructParagraphInhabitant = "We should bring the last Natural Object on the Manufactured Planet back. It must be so lonely..."; 
							}
						}
						else if(GlobalScript.numberOfNatManBuildingsOnManuPlanet ==8){
							if(GlobalScript.numberofNatuObjonManuPlanet==0){
								instructParagraphInhabitant = "This place is beautiful. We must be sure to keep it this way";
							}
							else if(GlobalScript.numberofNatuObjonManuPlanet ==1){
								instructParagraphInhabitant = "There is one Natural Object here that needs to be returned to its home";
							}
							else if(GlobalScript.numberofNatuObjonManuPlanet>1){
								instructParagraphInhabitant = "The extra Natural Objects are nice but I think they miss the Natural Planet...";
							}
						}
					}
				}
				else if(GlobalScript.numberOfBuildingsTransformed != GlobalScript.numberOfNatManBuildingsOnManuPlanet){
					if(GlobalScript.numberofBuildingsonNatuPlanet == 1){
						instructParagraphInhabitant = "Theres one Building missing... Where did it go?";
					}
					else if(GlobalScript.numberofBuildingsonNatuPlanet >1){
						instructParagraphInhabitant = "There seems to be missing Buildings... Where did they go?";
					}
				}
			}	
			
			
			
		}
				
		
		// The attention animation plays once per change of the hint. It doesn't play the first
		// time the field fills from empty, since previousParagraph would be empty. Because Update
		// runs every frame, it fires only on the frame the text changes.
		if((previousParagraph != string.Empty)&&(instructParagraphInhabitant != previousParagraph)){
			ResidentAttention();
		}
	}

	/// <summary>
	/// Plays the celebrate clip over the current one, the object's AudioSource and the fireworks
	/// sound, and puts a celebration particle 5 units along -z from the render object.
	/// PlayDefaultAnimation crossfades back after 2 seconds.
	/// </summary>
	public void Celebration()
	{
		//tell the object to stop what they are doing and play happy aminations
		renderObj.animation.Blend("ResidentCelebrate");
		audio.Play();
		
		GameObject tempPS = Instantiate(PrefabLoaderScript.instance.celebratePS) as GameObject;
		tempPS.transform.parent = renderObj.transform;
		tempPS.transform.localPosition = -Vector3.forward*5;
		
		SoundScript.Play(PrefabLoaderScript.instance.fireworks, 0.6f);
		
		// During the ending the particle is never destroyed here, so it stays up.
		if(!TitleGUI.inEnding){
			Destroy(tempPS.gameObject, 6.0f);
		}
		
		// Invoke looks the method up by name, so renaming PlayDefaultAnimation would silently stop
		// the return to idle.
		Invoke("PlayDefaultAnimation", 2.0f);
	}
	
	/// <summary>
	/// Shorter celebration with the cheer sound and no particles. TransformObject calls it on
	/// residents of the front planet, and UpdateHemisphere calls it outside the title screen.
	/// </summary>
	public void TransformCelebration()
	{
		//tell the object to stop what they are doing and play happy aminations
		renderObj.animation.Blend("ResidentCelebrate");
		
		SoundScript.Play(PrefabLoaderScript.instance.residentCheer, 0.3f);
		
		Invoke("PlayDefaultAnimation", 2.0f);
		
	}
	
	
	/// <summary>
	/// Triggered by Update when the hint sentence changes. It only plays the celebrate clip and
	/// returns to the default clip after 2 seconds.
	/// </summary>
	public void ResidentAttention()
	{
		//tell the object to stop what they are doing and play happy aminations
		renderObj.animation.Blend("ResidentCelebrate");
		
		Invoke("PlayDefaultAnimation", 2.0f);
	}
	
	/// <summary>
	/// Sets the Animation component to loop, and neither the particle nor the loop is undone here.
	/// No PlayDefaultAnimation is scheduled, so the celebration keeps going.
	/// </summary>
	public void CelebrationMultiple()
	{
		//tell the object to stop what they are doing and play happy aminations
		renderObj.animation.wrapMode = WrapMode.Loop;
		renderObj.animation.Blend("ResidentCelebrate");
		
		SoundScript.Play(PrefabLoaderScript.instance.residentCheer, 0.3f);
		
		GameObject tempPS = Instantiate(PrefabLoaderScript.instance.celebratePS) as GameObject;
		tempPS.transform.parent = renderObj.transform;
		tempPS.transform.localPosition = -Vector3.forward*75;
	}
	
	#region Overrides
	/// <summary>
	/// Draws the result description that TransformObject collects, while showNatManDesc is set and
	/// the splash is not shown. The title goes at 2% of screen width and 37.5% of height, 25% of
	/// the width wide.
	/// </summary>
	public override void OnGUI ()
	{
		base.OnGUI ();
		if(showNatManDesc && !TitleGUI.currentlyInSplash){
			Helper.DisplayByWidth(natManTitleFeature,Screen.width*0.02f, Screen.height*0.375f, Screen.width*0.25f, PrefabLoaderScript.instance.bioFontHeader); 
			GUI.Box(GlobalScript.paragraphInGame, natManParagraphFeature, PrefabLoaderScript.instance.bioFont);
			GUI.DrawTexture(GlobalScript.photoInGame, natManPhotoFeature, ScaleMode.ScaleToFit);
			
		}
	}
	
	/// <summary>
	/// Plays the Animation component's default clip. GoToPosition calls it after each move.
	/// </summary>
	public void StartAnimation(){
		renderObj.animation.Play();
	}
	
	
	/// <summary>
	/// What happens to the object when the mouse is hovering over it
	/// </summary>
	public override void HoverGUI (PassInfo hitInfo)
	{
		// Hover text shows only with input on, no instruction screen up, the planet in front and
		// m_instructive set. currentlyHovering is set on each GUI pass and cleared by OnMouseExit.
		if(GlobalScript.inputEnabled&&!InterfaceScript.currentlyShowingInstructions && m_planet.m_inFront&&m_instructive){
			InterfaceScript.currentlyHovering = true;
			// OnGrab clears objectDescription and OnLetGo sets it again, so hover text is hidden
			// while anything is held.
			if(GlobalScript.objectDescription){
				if(instructFormalName!= string.Empty){
					Helper.DisplayByWidth(instructFormalName,Screen.width*0.02f, Screen.height*0.375f, Screen.width*0.25f, PrefabLoaderScript.instance.bioFontHeader); 
				}
			
				if(GlobalScript.isInstallationVersion){
					Helper.DisplayByWidth(instruct360Input, GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
				}else{
					Helper.DisplayByWidth(instructInput, GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
				}
				// A fixed instructParagraph wins. Otherwise the sentence that Update picks for
				// inhabitants is shown.
				if(instructParagraph != string.Empty){
					GUI.Box (GlobalScript.paragraphInGame, instructParagraph, PrefabLoaderScript.instance.bioFont);
				}else if (instructParagraph == string.Empty){
					GUI.Box (GlobalScript.paragraphInGame, instructParagraphInhabitant, PrefabLoaderScript.instance.bioFont);
				}
					
				if(instructPhoto != null){
					GUI.DrawTexture(GlobalScript.photoInGame, instructPhoto, ScaleMode.ScaleToFit);
				}
			}
		}
	}
	/// <summary>
	/// Unity calls this when the pointer leaves the collider. It is the only place in this class
	/// that clears the hover flag after HoverGUI sets it.
	/// </summary>
	void OnMouseExit() {
		InterfaceScript.currentlyHovering = false;
	}
	
	/// <summary>
	/// Runs the transform celebration unless the title is on screen.
	/// </summary>
	public void UpdateHemisphere ()
	{
		if(!TitleGUI.displayTitle)
		{
			TransformCelebration();
		}
	}
	
	/// <summary>
	/// Crossfades back to the Animation component's default clip. Celebration, TransformCelebration
	/// and ResidentAttention schedule it by name after 2 seconds.
	/// </summary>
	public void PlayDefaultAnimation()
	{
		renderObj.animation.CrossFade(renderObj.animation.clip.name);
	}
	

	/// <summary>
	/// Grabbing the item, entering grab mode
	/// </summary>
	public override void OnGrab (PassInfo hitInfo)
	{
		//stop the lerping
		Go.killAllTweensWithTarget(transform);
		
		// The Go tween kill just above stops any GoToPosition move, so the drag doesn't fight it.
		// The grab sound depends on the tag and plays during the splash even with input off.
		// Untagged objects stay silent.
		if((GlobalScript.inputEnabled)||(TitleGUI.currentlyInSplash)){
			if(m_planet.m_inFront){
				//sound stuff
				switch(gameObject.tag)
				{
				case "frog":
					SoundScript.Play(PrefabLoaderScript.instance.frogGrab, 1.0f);
					
					break;
				case "beetle":
					SoundScript.Play(PrefabLoaderScript.instance.beetleGrab, 1.0f);
					
					break;
				case "goat":
					SoundScript.Play(PrefabLoaderScript.instance.goatGrab, 0.5f);
					
					break;
				case "spore":
					SoundScript.Play(PrefabLoaderScript.instance.sporeGrab, 0.5f);
					
					break;
				case "industrial":
					SoundScript.Play(PrefabLoaderScript.instance.manObjGrabInd,1.0f);
					
					break;
				case "residentialRaised":
					SoundScript.Play(PrefabLoaderScript.instance.manObjGrabRes,1.0f);
					
					break;
				case "residentialRock":
					SoundScript.Play(PrefabLoaderScript.instance.manObjGrabRocket,1.0f);
					
					break;
				case "vehicle":
					SoundScript.Play(PrefabLoaderScript.instance.manObjGrabOrbiter,1.0f);
					
					break;
				case "inhabitant":
					SoundScript.Play(PrefabLoaderScript.instance.objGrabResident,1.0f);
					
					break;
				default:					
					break;
				}
			}
		}
		
		// Grab mode itself needs input on, no instructions showing and the planet in front.
		// OnLetGo undoes each flag set here.
		if(GlobalScript.inputEnabled && !InterfaceScript.currentlyShowingInstructions && m_planet.m_inFront){
			
			holdingObject = true;
			
			GlobalScript.objectDescription = false;
			if(m_planet.m_inFront){
				InterfaceScript.currentlyGrabbed = true;
				InterfaceScript.currentlyHovering = false;
				// Detaching from the planet lets GrabbedUpdate move the object in world space
				// whatever the planet's spin. OnLetGo restores m_origParent.
				transform.parent = null;
				
				showPlanetPositions	= true;
				// Frees the slot right away, so GoToPosition on release can choose it again or any
				// other free slot.
				if(planetPos!=null){
					planetPos.Unoccupy();
				}
				
				//show connect vfx
				if(m_type == ObjectType.Natural){
					InteractiveObject[] insObjects = PlanetScript.FrontPlanet.gameObject.GetComponentsInChildren<InteractiveObject>();
					List<GameObject> manOjectsToAttend = new List<GameObject>();
					//Get a list of manufactured objects inside the current planet
					foreach(InteractiveObject obj in insObjects)
					{
						if(obj.m_type == ObjectType.Manufactured && obj.gameObject.tag != "inhabitant")
							manOjectsToAttend.Add(obj.gameObject);
					}
					//Attend to those objects
					foreach(GameObject obj in manOjectsToAttend)
					{
						GameObject attention = Instantiate(PrefabLoaderScript.instance.attentionPS, obj.transform.position, PrefabLoaderScript.instance.attentionPS.transform.rotation) as GameObject;
						attention.transform.parent = obj.transform;
						attention.transform.position -= Vector3.forward;
						attention.transform.localScale = Vector3.one * 5.0f;
						psPool.Add(attention);
					}
				}
				
				
				// Grabbed is set at once, and PickedUp follows 0.3 seconds later through a
				// separate coroutine.
				SetAnimation("Grabbed");
				SetAnimation("PickedUp", 0.3f);
			}
		}
		// The prefab's rotation is saved before parenting and set back as the local rotation, so
		// the burst keeps its authored orientation under the render object. It is pooled as well
		// as timed, so an early release removes it sooner.
		if((GlobalScript.inputEnabled) && (grabParticle != null)){
			ParticleSystem tempPS = Instantiate(grabParticle) as ParticleSystem;
			Quaternion currentRot = tempPS.transform.rotation;
			tempPS.transform.parent = renderObj.transform;
			tempPS.transform.localPosition = Vector3.down * 0.5f;
			tempPS.transform.localRotation = currentRot;
			tempPS.Play();
			
			psPool.Add(tempPS.gameObject);
			
			Destroy(tempPS.gameObject, tempPS.duration);
		}
	}
	
	/// <summary>
	/// Each call starts its own coroutine. States apply in the order their delays end. For example,
	/// OnLetGo sets LetGo now and Idle 0.3 seconds later.
	/// </summary>
	public void SetAnimation(string anim, float delay = 0.0f){
		StartCoroutine(SetAnimationRoutine(anim, delay));
	}
	
	/// <summary>
	/// Waits the delay, then hands the state name to spriteAnim.
	/// </summary>
	public IEnumerator SetAnimationRoutine(string anim, float delay = 0.0f){
		if(spriteAnim != null){
			yield return new WaitForSeconds(delay);
			StopCoroutine("SetAnimationRoutine");
			spriteAnim.SetState(anim);
		}
	}
	
	/// <summary>
	/// Draws context hints while holding. boxText is assigned inside the GUI.Box calls, so it both
	/// shows the text and records that a hint was drawn. If it is still empty at the end, the
	/// default grab text for the current planet is drawn.
	/// </summary>
	public override void GrabbedGUI (PassInfo hitInfo)
	{
		// objectDescription is false only between OnGrab and OnLetGo, so this draws only while the
		// object is held.
		if((GlobalScript.inputEnabled)&&m_planet.m_inFront&&m_instructive&&!GlobalScript.objectDescription){
			string boxText = string.Empty;
			if(hitInfo.hoveredObj != null){
				// Hovering the back planet lights its hover effect and says where a release would
				// send the object. The wording depends on that planet's type and on whether this
				// is an inhabitant. OnLetGo clears the effect.
				PlanetScript otherPlanet = hitInfo.hoveredObj.gameObject.GetComponent<PlanetScript>();
				if((otherPlanet != null)&&!otherPlanet.m_inFront){
					otherPlanet.hoverVFX.Play();
					
					if(otherPlanet.m_planetType == PlanetScript.PlanetType.Natural){
						if(gameObject.tag == "inhabitant"){
							GUI.Box (GlobalScript.paragraphInGame, boxText="Inhabitants will give you \ndifferent views based on \nthe Planet they are on", PrefabLoaderScript.instance.bioFont);
							if(GlobalScript.isInstallationVersion){
								Helper.DisplayByWidth("Press (A) Button to bring this object to the Natural Planet", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
							}else{
								Helper.DisplayByWidth("Click to bring this object on the Natural Planet", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
							}
							GUI.DrawTexture(GlobalScript.photoInGame, instructPhoto, ScaleMode.ScaleToFit);
						}else{
							GUI.Box (GlobalScript.paragraphInGame, boxText="Buildings and Natural Objects\nwill affect each Planet\n differently", PrefabLoaderScript.instance.bioFont);
							if(GlobalScript.isInstallationVersion){
								Helper.DisplayByWidth("Press (A) Button to bring this object to the Natural Planet", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
							}else{
								Helper.DisplayByWidth("Click to bring this object on the Natural Planet", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
							}
							GUI.DrawTexture(GlobalScript.photoInGame, instructPhoto, ScaleMode.ScaleToFit);
						}
					}else { 
						if(gameObject.tag == "inhabitant"){
							GUI.Box (GlobalScript.paragraphInGame, boxText="Inhabitants will give you \ndifferent views based on \nthe Planet they are on", PrefabLoaderScript.instance.bioFont);
							if(GlobalScript.isInstallationVersion){
								Helper.DisplayByWidth("Press (A) Button to bring this inhabitant to the Manufactured Planet", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
							}else{
								Helper.DisplayByWidth("Click to bring this inhabitant to the Manufactured Planet", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
							}
							GUI.DrawTexture(GlobalScript.photoInGame, instructPhoto, ScaleMode.ScaleToFit);
						}else{
							GUI.Box (GlobalScript.paragraphInGame, boxText="Buildings and Natural Objects will affect each Planet differently", PrefabLoaderScript.instance.bioFont);
							if(GlobalScript.isInstallationVersion){
								Helper.DisplayByWidth("Press (A) Button to bring this object to the Manufactured Planet", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
							}else{
								Helper.DisplayByWidth("Click to bring this object to the Manufactured Planet", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
							}
							
							GUI.DrawTexture(GlobalScript.photoInGame, instructPhoto, ScaleMode.ScaleToFit);
						}
					}
				}
				
				// Only a Natural object held over an in-front manufactured non-inhabitant gets the
				// transform hint, shown with the target's photo. Other pairs leave boxText empty.
				InteractiveObject otherObj = hitInfo.hoveredObj.gameObject.GetComponent<InteractiveObject>();
				if((otherObj != null)&&otherObj.m_planet.m_inFront){
					if((m_type == ObjectType.Natural)&&(otherObj.m_type == ObjectType.Manufactured)&&(otherObj.gameObject.tag != "inhabitant")){
						GUI.Box (GlobalScript.paragraphInGame, boxText = "By transforming a Manufactured Building its design mimics the Natural Object, making it an eco-friendly structure", PrefabLoaderScript.instance.bioFont);
						if(GlobalScript.isInstallationVersion){
							Helper.DisplayByWidth("Press (A) Button to transform the Manufactured Building", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
						}else{
							Helper.DisplayByWidth("Click the mouse to transform the Manufactured Building", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
						}
						GUI.DrawTexture(GlobalScript.photoInGame, otherObj.instructPhoto, ScaleMode.ScaleToFit);
					}
				}
			}
			
			
			
			if(instructFormalName!= string.Empty){
				Helper.DisplayByWidth(instructFormalName,Screen.width*0.02f, Screen.height*0.375f, Screen.width*0.25f, PrefabLoaderScript.instance.bioFontHeader); 
			}
		
			// Default text when no context hint was drawn. Both planets at hemisphere 24 or more
			// show the congratulation. For example, natural 24 and manufactured 30 qualify, while
			// natural 23 falls through to the planet text.
			if(boxText == string.Empty){
				if((InterfaceScript.naturalPlanet.m_hemisphere>=24)&&(InterfaceScript.manufacturedPlanet.m_hemisphere>=24)){
					GUI.Box (GlobalScript.paragraphInGame, "Well done! You have achieved BioHarmonious!", PrefabLoaderScript.instance.bioFont);
					if(GlobalScript.isInstallationVersion){
						Helper.DisplayByWidth("Press (A) Button to let go", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
					}else{
						Helper.DisplayByWidth("Click to let go", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
					}
				}else if(m_planet.name == "ManufacturedPlanet"){
					if((m_type == ObjectType.Natural)){
						if((GameScript.gameEnd == GameScript.GameEnd.manuOver) || (GameScript.gameEnd == GameScript.GameEnd.badNat)){
							if(ParagraphOnManGoodGrabManu != string.Empty){
								GUI.Box (GlobalScript.paragraphInGame, ParagraphOnManGoodGrabManu, PrefabLoaderScript.instance.bioFont);
							}
							
							if(GlobalScript.isInstallationVersion){
								Helper.DisplayByWidth(Input360OnManGoodGrabManu, GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
							}else{
								Helper.DisplayByWidth(InputOnManGoodGrabManu, GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
							}
						}
						else{
							if(instructParagraphOnManGrab != string.Empty){
								GUI.Box (GlobalScript.paragraphInGame, instructParagraphOnManGrab, PrefabLoaderScript.instance.bioFont);
							}
							
							if(GlobalScript.isInstallationVersion){
								Helper.DisplayByWidth(instruct360InputOnManGrab, GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
							}else{
								Helper.DisplayByWidth(instructInputOnManGrab, GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
							}
							
						}
					}
					else {
						if(instructParagraphOnManGrab != string.Empty){
							GUI.Box (GlobalScript.paragraphInGame, instructParagraphOnManGrab, PrefabLoaderScript.instance.bioFont);
						}
						
						if(GlobalScript.isInstallationVersion){
							Helper.DisplayByWidth(instruct360InputOnManGrab, GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
						}else{
							Helper.DisplayByWidth(instructInputOnManGrab, GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
						}
					}
				}else{
					if(m_type == ObjectType.Natural){
						if((GameScript.gameEnd == GameScript.GameEnd.manuOver) || (GameScript.gameEnd == GameScript.GameEnd.badNat)){
							if(ParagraphOnManGoodGrabNatu != string.Empty){
								GUI.Box (GlobalScript.paragraphInGame, ParagraphOnManGoodGrabNatu, PrefabLoaderScript.instance.bioFont);
							}
							
							if(GlobalScript.isInstallationVersion){
								Helper.DisplayByWidth(Input360OnManGoodGrabNatu, GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
							}else{
								Helper.DisplayByWidth(InputOnManGoodGrabNatu, GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
							}
						}
						else{
							if(instructParagraphOnNatGrab != string.Empty){
								GUI.Box (GlobalScript.paragraphInGame, instructParagraphOnNatGrab, PrefabLoaderScript.instance.bioFont);
							}
							
							if(GlobalScript.isInstallationVersion){
								Helper.DisplayByWidth(instruct360InputOnNatGrab, GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
							}else{
								Helper.DisplayByWidth(instructInputOnNatGrab, GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
							}
						}
					}
					else {
						if(instructParagraphOnNatGrab != string.Empty){
							GUI.Box (GlobalScript.paragraphInGame, instructParagraphOnNatGrab, PrefabLoaderScript.instance.bioFont);
						}
						
						if(GlobalScript.isInstallationVersion){
							Helper.DisplayByWidth(instruct360InputOnNatGrab, GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
						}else{
							Helper.DisplayByWidth(instructInputOnNatGrab, GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
						}
					}
				}
				
				// The object's own photo is drawn after the default text.
				if(instructPhoto != null){
					GUI.DrawTexture(GlobalScript.photoInGame, instructPhoto, ScaleMode.ScaleToFit);
				}
			}
		}
	}
	
	/// <summary>
	/// Keeps the render child under the pointer: posDif is the root-to-render offset, added to the
	/// hit point. For example, a root at (0,0,0) with render at (0,2,0) and the pointer at (3,1)
	/// moves the root to (3,-1). The z is pinned 5 units past the camera's z.
	/// </summary>
	public override void GrabbedUpdate(PassInfo hitInfo)
	{
		GlobalScript.objectDescription = false;
		if(m_planet.m_inFront){
			Vector3 posDif = transform.position - renderObj.transform.position;
			Vector3 newPos = hitInfo.worldPos + posDif;
			newPos.z = Camera.main.transform.position.z + 5;
			transform.position = newPos;
		}
	}
	
	/// <summary>
	/// Letting go of the item, exiting grab mode
	/// </summary>
	public override void OnLetGo (PassInfo hitInfo)
	{
		// Nothing is reset unless input is enabled at release.
		if(GlobalScript.inputEnabled){
			InterfaceScript.currentlyGrabbed = false;
			
			holdingObject = false;
			// Brings back hover descriptions, which also stops GrabbedGUI from drawing.
			GlobalScript.objectDescription = true;
			
			if(m_planet.m_inFront){
			
				//clean up pooled particle systems
				foreach(GameObject psObj in psPool)
				{
					if(psObj != null)
					{
						// The null check is needed because the timed Destroy on grab particles may
						// have removed some entries already.
						DestroyImmediate(psObj);
					}
				}
				psPool.Clear();
				
				
				
				showPlanetPositions	= false;
				
				SoundScript.Play(PrefabLoaderScript.instance.objectDrop,1.0f);
				
				
				
				// moveSucceed is set only when the drop starts TransformObject, which places the
				// objects itself. connectMovedPlanet suppresses the let-go burst after a planet
				// change.
				bool moveSucceed = false;
				bool connectMovedPlanet = false;
				if(hitInfo.hoveredObj != null){
					//see if there is a planet under the mouse
					
					PlanetScript otherPlanet = hitInfo.hoveredObj.gameObject.GetComponent<PlanetScript>();
					// Dropping on the other planet moves the object there and records its new
					// parent, then points its VFX at the new planet.
					if((otherPlanet != null)&&(otherPlanet != m_planet)){
						//move to other planet
						
						m_planet.UnattachObject(this, true);
						otherPlanet.AttachObject(this, true);
						m_origParent = transform.parent;
						connectMovedPlanet = true;
						
						if(planetVFX!=null){
							foreach(PlanetVFX vfx in planetVFX)
							{
								vfx.UpdatePlanet();
							}
						}
					}
					// Dropping on any in-front InteractiveObject starts the transformation
					// coroutine. A pair with no matching prefab is sent back to a slot by that
					// coroutine.
					InteractiveObject otherObj = hitInfo.hoveredObj.gameObject.GetComponent<InteractiveObject>();
					
					if((otherObj != null)&&otherObj.m_planet.m_inFront){
						
						//if they have been conencted transform the object
						StartCoroutine(TransformObject(otherObj));
						moveSucceed = true;
						
						
					}
				}
				
				// The parent is restored before GoToPosition, because GoToPosition only reparents
				// when there is no parent.
				transform.parent = m_origParent;
				if(!moveSucceed){
					GoToPosition(0.5f);
				}
				
				// Clears the back-planet highlight that GrabbedGUI may have lit.
				PlanetScript.BackPlanet.hoverVFX.Clear();
				
				// Update also sets the Scientist's idle state every frame, so the IdleSad here is
				// only the first request.
				SetAnimation("LetGo");
				SetAnimation("Idle", 0.3f);
				if(name == "Scientist"){
					SetAnimation("IdleSad", 0.3f);
				}
				
				
				// Skipped after a planet move, so the burst plays only on a same-planet drop.
				if((!connectMovedPlanet)&&(letGoParticle != null)){
					ParticleSystem tempPS = Instantiate(letGoParticle) as ParticleSystem;
					Quaternion currentRot = tempPS.transform.rotation;
					tempPS.transform.parent = renderObj.transform;
					tempPS.transform.localPosition = Vector3.down * 0.5f;
					tempPS.transform.localRotation = currentRot;
					tempPS.Play();
					
					psPool.Add(tempPS.gameObject);
					
					Destroy(tempPS.gameObject, tempPS.duration);
				}
			}
		}
	}
	#endregion
	
	/// <summary>
	/// Freezes both planets and title rotation during a transformation. TransformObject turns
	/// spinning back on, and turns rotation back on when not in the splash.
	/// </summary>
	void StopPlanets()
	{
		InterfaceScript.manufacturedPlanet.m_spinning = false;
		InterfaceScript.naturalPlanet.m_spinning = false;
		TitleGUI.canRotate = false;
	}
	
	/// <summary>
	/// Transform one object into the other, undergoes particle effects
	/// </summary>
	public IEnumerator TransformObject(InteractiveObject otherObj, bool immediate=false)
	{
		// Chooses the combined prefab from this object's name (Frog, Beetle, Goat, TreeSpore) and
		// the target's name (Industrial, ResidentialRaised, ResidentialRock, VehicleOrbiter). For
		// example, Goat on ResidentialRock spawns residentialRockGoatBuilding at the rock's
		// position and rotation. Any other pair leaves natManObj null.
		GameObject natManObj = null;
		
		switch(gameObject.name)
		{
		case "Frog":
			if(otherObj.name == "Industrial")
				natManObj = Instantiate(PrefabLoaderScript.industrialFrogBuilding, otherObj.transform.position, otherObj.transform.rotation) as GameObject;
			else if(otherObj.name == "ResidentialRaised")
				natManObj = Instantiate(PrefabLoaderScript.residentialRaisedFrogBuilding, otherObj.transform.position, otherObj.transform.rotation) as GameObject;
			else if(otherObj.name == "ResidentialRock")	
				natManObj = Instantiate(PrefabLoaderScript.residentialRockFrogBuilding, otherObj.transform.position, otherObj.transform.rotation) as GameObject;
			else if(otherObj.name == "VehicleOrbiter")
				natManObj = Instantiate(PrefabLoaderScript.orbiterFrogVehicle, otherObj.transform.position, otherObj.transform.rotation) as GameObject;
			break;
		case "Beetle":
			if(otherObj.name == "Industrial")
				natManObj = Instantiate(PrefabLoaderScript.industrialBeetleBuilding, otherObj.transform.position, otherObj.transform.rotation) as GameObject;
			else if(otherObj.name == "ResidentialRaised")
				natManObj = Instantiate(PrefabLoaderScript.residentialRaisedBeetleBuilding, otherObj.transform.position, otherObj.transform.rotation) as GameObject;
			else if(otherObj.name == "ResidentialRock")	
				natManObj = Instantiate(PrefabLoaderScript.residentialRockBeetleBuilding, otherObj.transform.position, otherObj.transform.rotation) as GameObject;
			else if(otherObj.name == "VehicleOrbiter")
				natManObj = Instantiate(PrefabLoaderScript.orbiterBeetleVehicle, otherObj.transform.position, otherObj.transform.rotation) as GameObject;
			break;
		case "Goat":
			if(otherObj.name == "ResidentialRock")
				natManObj = Instantiate(PrefabLoaderScript.residentialRockGoatBuilding, otherObj.transform.position, otherObj.transform.rotation) as GameObject;
			else if(otherObj.name == "ResidentialRaised")		
				natManObj = Instantiate(PrefabLoaderScript.residentialRaisedGoatBuilding, otherObj.transform.position, otherObj.transform.rotation) as GameObject;
			else if(otherObj.name == "Industrial")	
				natManObj = Instantiate(PrefabLoaderScript.industrialGoatBuilding, otherObj.transform.position, otherObj.transform.rotation) as GameObject;
			else if(otherObj.name == "VehicleOrbiter")
				natManObj = Instantiate(PrefabLoaderScript.orbiterGoatVehicle, otherObj.transform.position, otherObj.transform.rotation) as GameObject;
			break;
		case "TreeSpore":
			if(otherObj.name == "ResidentialRock")
				natManObj = Instantiate(PrefabLoaderScript.residentialRockSporeBuilding, otherObj.transform.position, otherObj.transform.rotation) as GameObject;
			else if(otherObj.name == "ResidentialRaised")		
				natManObj = Instantiate(PrefabLoaderScript.residentialRaisedSporeBuilding, otherObj.transform.position, otherObj.transform.rotation) as GameObject;
			else if(otherObj.name == "Industrial")	
				natManObj = Instantiate(PrefabLoaderScript.industrialSporeBuilding, otherObj.transform.position, otherObj.transform.rotation) as GameObject;
			else if(otherObj.name == "VehicleOrbiter")
				natManObj = Instantiate(PrefabLoaderScript.orbiterSporeVehicle, otherObj.transform.position, otherObj.transform.rotation) as GameObject;
			break;
		}
		
		// A successful pairing raises the counter that Update's hints read, pauses
		// GameScript.startTime, and blocks input until the sequence ends. The spawned object stays
		// inactive until it is placed.
		if(natManObj != null)
		{
			
			GlobalScript.numberOfBuildingsTransformed++;
			GameScript.startTime = false;
			InteractiveObject inObj = natManObj.gameObject.GetComponent<InteractiveObject>();
			
			
			
			GlobalScript.inputEnabled = false;
			natManObj.active = false;
			// With immediate set, the whole staged sequence below is skipped, including attaching
			// and placing the spawned object. Only the counters, reactivation and deactivation of
			// the originals run.
			if(!immediate){
				StopPlanets();
				GameObject effect = Instantiate(PrefabLoaderScript.instance.TransformationVFX, otherObj.renderObj.transform.position-Vector3.forward*10, otherObj.transform.rotation) as GameObject;
				Destroy(effect, 2.5f);
				// The greyscale effect drops by 0.15 here and again on completion, 0.3 per
				// transformation.
				CameraScript.instance.greyScale.effectAmount -= 0.15f;
				// This object tweens onto the target over 1 second. A sky object aims at the
				// target's render position rather than its root.
				Vector3 newPos = otherObj.transform.position;
				if(m_canTravelSky){
					newPos = otherObj.renderObj.transform.position;
				}
				Go.to(transform, 1f, new TweenConfig().position(newPos).setEaseType(EaseType.CubicOut));
				// Both originals fade over 2.5 seconds. Their planet VFX stop emitting so no new
				// particles trail the fade.
				FadeOut(2.5f);
				otherObj.FadeOut(2.5f);
				for(int i=0;i<planetVFX.Length;i++){
					planetVFX[i].particleSystem.enableEmission = false;
				}
				for(int i=0;i<otherObj.planetVFX.Length;i++){
					otherObj.planetVFX[i].particleSystem.enableEmission = false;
				}
				// The spawned object's description is copied now because OnGUI shows it 2 seconds
				// in, before that object is active.
				natManTitleFeature = inObj.instructFormalName;
				natManParagraphFeature = inObj.instructParagraph;
				natManPhotoFeature = inObj.instructPhoto;
				
				yield return new WaitForSeconds(2.0f);
				showNatManDesc = true;
				
				// Freeing both slots lets GoToPosition below place the spawned object in one of
				// them.
				if(planetPos != null){
					planetPos.Unoccupy();	
				}
				if(otherObj.planetPos != null){
					otherObj.planetPos.Unoccupy();
				}
				otherObj.m_planet.AttachObject(inObj, false);
				
				inObj.transform.localScale = Vector3.one;
				inObj.SetPermPlacement();
				
				// Links the result back to its two sources.
				inObj.manuObject = otherObj;
				inObj.natObject = this;
				
				inObj.MakeActive(true);
				inObj.GoToPosition(immediate?0.001f:0.5f);
				
				// Fades the new model in from transparent over 0.5 seconds.
				Go.from(inObj.renderObj.transform, 0.5f, new TweenConfig().materialColor(Color.clear));
				
				// Completion effect is parented to the new object, shifted 1 unit along -z, scaled
				// 5 times and removed after 5 seconds.
				GameObject effectDone = Instantiate(PrefabLoaderScript.instance.TransformationCompleteVFX, otherObj.renderObj.transform.position-Vector3.forward*10, otherObj.transform.rotation) as GameObject;
				effectDone.transform.parent = inObj.transform;
				effectDone.transform.position -= Vector3.forward;
				effectDone.transform.localScale = Vector3.one * 5.0f;
				//destroy object when particle effect is done
				Destroy(effectDone, 5f);
				CameraScript.instance.greyScale.effectAmount -= 0.15f;
				
				// A further 2.25-second wait, about 4.25 seconds in all, before the originals
				// leave their planets.
				yield return new WaitForSeconds(2.25f);
				
				m_planet.UnattachObject(this, false);
				otherObj.m_planet.UnattachObject(otherObj, false);
				
				// Every resident on whichever planet is now in front cheers the transformation.
				PlanetScript planetInFront = null;
				if(InterfaceScript.manufacturedPlanet.m_inFront){
					planetInFront = InterfaceScript.manufacturedPlanet;
				}
				else{
					planetInFront = InterfaceScript.naturalPlanet;
				}
				
				foreach(ActiveObject ao in planetInFront.m_attachedObjects)
				{
					InteractiveObject io = ao.GetComponent<InteractiveObject>();
					if(io != null)
					{
						if(io.resident)
						{
							io.TransformCelebration();
						}
					}
				}
				
				showNatManDesc = false;
			}
			// In the splash, input stays off and startTime stays paused. natManObj stays inactive
			// unless the staged sequence already made it active.
			if(!TitleGUI.currentlyInSplash){
				GlobalScript.inputEnabled = true;
				natManObj.active = true;
				
				GameScript.startTime = true;
				TitleGUI.canRotate = true;
			}
			
			// Creates a core ring effect on this object's planet, chosen by that planet's type.
			if(!immediate){
				if(m_planet.m_planetType == PlanetScript.PlanetType.Manufactured){
					m_planet.CreateParticle(PrefabLoaderScript.instance.coreRingManGood, PrefabLoaderScript.coreRingManufacturedGood, m_planet.coreRingPositionManufactured.position);
					
				}else{
					m_planet.CreateParticle(PrefabLoaderScript.instance.coreRingNatBad, PrefabLoaderScript.coreRingNaturalGood, m_planet.coreRingPositionNatural.position);
				}
			}
			
			
			// Both originals are deactivated, not destroyed, and both planets spin again.
			MakeActive(false);
			otherObj.MakeActive(false);
			InterfaceScript.manufacturedPlanet.m_spinning = true;
			InterfaceScript.naturalPlanet.m_spinning = true;
			
		}else{
			// No matching prefab: the held object goes back to a slot, and its collider is turned
			// on so it can be grabbed again.
			GoToPosition(0.5f);
			collider.enabled = true;
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Toggles the object, its render and footing objects, its planet VFX and its direct children.
	/// Grandchildren are reached only through their parents.
	/// </summary>
	public void MakeActive(bool flag)
	{
		gameObject.active = flag;
		renderObj.active = flag;
		footingObj.active = flag;
		
		if(planetVFX != null)
		{
			for(int i=0;i<planetVFX.Length;i++)
			{
				planetVFX[i].gameObject.active = flag;
			}
		}
		for(int i=0;i<transform.GetChildCount();i++)
		{
			transform.GetChild(i).gameObject.active = flag;
		}
	}
	
	
	#region Helper scripts
	
	/// <summary>
	/// Go to a specific position on this planet
	/// </summary>
	public void GoToPosition(float moveTime = 0.5f)
	{
		//find the closest available position on the planet
		float minDistance = float.PositiveInfinity;
		// Finds the nearest unoccupied slot whose Sky flag matches m_canTravelSky, with -1 meaning
		// none. For example, a ground object with ground slots 3 and 5 units away, a nearer
		// occupied ground slot and a sky slot takes the one 3 units away.
		int index = -1;
		for(int i=0;i<m_planet.availablePositions.Count;i++)
		{
			if(m_canTravelSky != m_planet.availablePositions[i].Sky)
				continue;
			if(m_planet.availablePositions[i].occupied)
				continue;
			
			float tempDist = Vector3.Distance(transform.position, m_planet.availablePositions[i].position);
			if(tempDist < minDistance)
			{
				minDistance = tempDist;
				index = i;
			}
		}
		
		// The collider stays off during the move. GoToPositionOnComplete turns it back on when the
		// tween ends.
		collider.enabled = false;
		// The target is turned into planet-local space, so the object needs the planet as parent
		// when it has none.
		if(transform.parent == null)
		{
			transform.parent = m_planet.transform;
		}
		
		// With no suitable free slot, any slot is taken at random, ignoring sky and occupancy. The
		// list needs at least one slot.
		if(index < 0)
		{
			index = UnityEngine.Random.Range(0,m_planet.availablePositions.Count);
		}
		
		Vector3 pos = m_planet.availablePositions[index].position;
		// Local coordinates keep the tween moving with the spinning planet. The tween also
		// restores m_origScale.
		pos = m_planet.transform.InverseTransformPoint(pos);
		Go.to(transform, moveTime, new TweenConfig().localPosition(pos).vector3Prop("localScale", m_origScale).setEaseType(EaseType.CubicOut).onComplete(GoToPositionOnComplete));
		
		
		// The slot is marked occupied before the tween ends, so other objects placed meanwhile
		// skip it.
		planetPos = m_planet.availablePositions[index];
		planetPos.Occupy();
		StartAnimation();
	}
	
	
	/// <summary>
	/// Tween callback that makes the object clickable again once it has arrived.
	/// </summary>
	public void GoToPositionOnComplete(AbstractTween aT)
	{
		collider.enabled = true;
	}
	
	
	#endregion
}
