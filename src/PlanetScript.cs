/*
 * Runs one of the two planets, natural or manufactured: it registers itself with InterfaceScript,
 * tracks the objects attached to it, keeps a hemisphere score that each attached object shifts by
 * its type, and swaps front and back places with the other planet. Attaching or removing an object
 * goes through UpdateCurrentHemisphere, and its score writes animate the core through UpdateCore.
 * A switch starts SwitchPositions on both planets; each hides, flips m_inFront, raises
 * SwitchPlanetEvent and shows again, while currentlyMoving blocks a second move until it ends.
 * Static FrontPlanet, BackPlanet and isMoving let other code ask about either planet.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlanetScript : ActiveObject
{
	public enum PlanetType{ Natural, Manufactured };

	public enum PlanetCondition{ Over, Good2, Good, Ok, Bad, Bad2 };

	public enum PlanetInFront
	{
		Nat, Man, Start
	}

	public delegate void VoidDelegate();
	
	public static event VoidDelegate UpdateHemisphere;
	
	/// <summary>
	/// Shared by both planets: HidePlanetRoutine sets it and ShowPlanetRoutine clears it, so it
	/// reflects the last of those calls on either planet.
	/// </summary>
	public static bool planetsHidden = true;
	
	/// <summary>
	/// Both accessors decide from the natural planet's m_inFront alone. When it is true the natural
	/// planet is the front one and the manufactured planet the back one; otherwise it is the
	/// reverse.
	/// </summary>
	public static PlanetScript FrontPlanet
	{
		get
		{
			return ((InterfaceScript.naturalPlanet.m_inFront)? InterfaceScript.naturalPlanet:InterfaceScript.manufacturedPlanet);
		}
	}
	
	public static PlanetScript BackPlanet
	{
		get
		{
			return ((!InterfaceScript.naturalPlanet.m_inFront)? InterfaceScript.naturalPlanet:InterfaceScript.manufacturedPlanet);
		}
	}

	public static event VoidDelegate SwitchPlanetEvent;
	
	/// <summary>
	/// Backing value of the score. Writing it directly skips the core animation that the
	/// m_hemisphere setter starts, and PlanetTextureUpdate reads this field directly.
	/// </summary>
	public int _hemisphere;
	public int m_hemisphere
	{
		get
		{
			return _hemisphere;
		}
		set
		{
			// The normalized value is read before and after the write so UpdateCore can animate
			// the core from the old size to the new one.
			float prev = normalizedHemisphere;
			_hemisphere = value;
			m_coreRoutine = StartCoroutine(UpdateCore(prev, normalizedHemisphere));
		}
	}
	
	public float normalizedHemisphere
	{
		get
		{
			// Maps the score into 0..1 with the default thresholds: -32 gives 0, 0 gives 32/64 =
			// 0.5, and 32 gives 1. Scores past a threshold fall outside that range. The float
			// thresholds make this a float division even though the score is an int.
			return (m_hemisphere-lowThreshold)/(Mathf.Abs(lowThreshold)+Mathf.Abs(highThreshold));
		}
	}
	
	public string instructFormalName = string.Empty;
	public string instructParagraph = string.Empty;
	public string instructInputFront = string.Empty, instruct360InputFront = string.Empty;
	public string instructInputBack = string.Empty, instruct360InputBack = string.Empty;

	public string instructionsTitleOnGrab = string.Empty;
	public string instructParagraphOnGrab = string.Empty;

	Texture2D instructPhoto;
	public Texture2D photoBad;
	public Texture2D photoOk;
	public Texture2D photoGood;
	
	/// <summary>
	/// While true, Update turns the planet slowly on its own whenever there is no horizontal input.
	/// </summary>
	[HideInInspector]public bool m_spinning = true;
	[HideInInspector]public bool rotating = false;
	
	public ParticleSystem hoverVFX;
	
	public Vector3 pSPos = Vector3.zero;

	public Transform coreRingPositionManufactured;
	public Transform coreRingPositionNatural;

	/// <summary>
	/// Shared by the hide and show tweens, so an animated switch takes about two of these
	/// durations.
	/// </summary>
	EaseType planetEaseType = EaseType.CubicInOut;
	float planetEaseDuration = 2f;
	
	//rotate
	Vector3 m_dirToMouse = Vector3.zero;
	/// <summary>
	/// Holds every ActiveObject passed to AttachObject, including ones without InteractiveObject;
	/// UpdateCurrentHemisphere walks it to refresh residents.
	/// </summary>
	public List<ActiveObject> m_attachedObjects;
	
	public Transform pivotPoint;
	
	Ambience manufacturedAmbience;
	Ambience naturalAmbience;

	public PlanetType m_planetType;
    public PlanetCondition m_planetCondition;

	public GameObject updatingCore;
	Coroutine m_coreRoutine;
	
	public float lowThreshold = -32f;
	public float highThreshold = 32f;

    public bool m_inFront;

	public GUIStyle bioFont;

    CameraScript m_attachedCamera;

	/// <summary>
	/// Filled in Awake from every PlanetPosition under this planet.
	/// </summary>
	[HideInInspector]
	public List<PlanetPosition> availablePositions;
	
	void Awake()
	{	
		// Registers this planet with InterfaceScript by its type, so InterfaceScript holds one
		// reference per planet kind.
		if(m_planetType == PlanetType.Manufactured)
			InterfaceScript.instance.m_manufacturedPlanet = this;
		else if(m_planetType == PlanetType.Natural)
			InterfaceScript.instance.m_naturalPlanet = this;

		m_spinning = true;
		m_attachedCamera = Camera.main.gameObject.GetComponent<CameraScript>();
		
		m_attachedObjects = new List<ActiveObject>();

		// Both ambience objects must exist in the scene; if either is missing, GameObject.Find
		// returns null and this line throws.
		manufacturedAmbience = GameObject.Find("ManufacturedAmbience").gameObject.GetComponent<Ambience>();
		naturalAmbience = GameObject.Find("NaturalAmbience").gameObject.GetComponent<Ambience>();
		
		availablePositions = new List<PlanetPosition>(this.gameObject.GetComponentsInChildren<PlanetPosition>());
		
		foreach(ConditionSensitiveObject c in this.gameObject.GetComponentsInChildren<ConditionSensitiveObject>())
			c.planet = this;

		// The manufactured planet starts in front. Each planet is then placed offset from its
		// front or back slot at a reduced scale.
		m_inFront = (m_planetType == PlanetType.Manufactured);

		
		if(m_inFront)
		{
			transform.localScale = InterfaceScript.planetFrontPos.localScale*0.3f;
			transform.position = InterfaceScript.planetFrontPos.position+new Vector3(-100,-100,0);
		}
		else 
		{
			transform.localScale = InterfaceScript.planetBackPos.localScale*0.9f;
			transform.position = InterfaceScript.planetBackPos.position+new Vector3(100,100,-100);
		}
	}
		
	bool showingInstruction;

	public override void Start ()
	{
		showingInstruction = false;
		
		base.Start ();
		
		// GetComponentsInChildren also returns this planet's own ActiveObject; the check below
		// skips it so the planet is not attached to itself.
		ActiveObject[] attachedObjects = this.gameObject.GetComponentsInChildren<ActiveObject>();
		
		for(int i = 0; i < attachedObjects.Length; i++)
		{
			if(attachedObjects[i].gameObject != this.gameObject)
				AttachObject(attachedObjects[i]);
		}
	}
	
	public void RotatePlanet(float amount)
	{
		// Turns about the world Z axis through the pivot at 15 degrees per second per unit of
		// amount. At 60 fps with amount 1, that is 0.25 degrees a frame.
		transform.RotateAround(pivotPoint.position, Vector3.forward, 15*Time.deltaTime*amount);
	}
	
	void Update ()
	{
		// The tag is refreshed every frame because m_inFront flips during a switch.
		if(m_inFront)
			gameObject.tag = "defaultCursorOverride";
		else gameObject.tag = "CursorOverride";
		
		// Picks the description photo from the game's end state; any other state keeps the
		// previous photo.
		if(GameScript.gameEnd == GameScript.GameEnd.badBoth ||
			GameScript.gameEnd == GameScript.GameEnd.badNat||
			   GameScript.gameEnd == GameScript.GameEnd.badMan || 
			   		GameScript.gameEnd == GameScript.GameEnd.neutral)
			instructPhoto = photoBad;
		else if(GameScript.gameEnd == GameScript.GameEnd.ok ||
				   GameScript.gameEnd == GameScript.GameEnd.manuOver)
			instructPhoto = photoOk;
		else if(GameScript.gameEnd == GameScript.GameEnd.Good)
			instructPhoto = photoGood;
		
		// The collider shape changes with the planet's side, so the front and back planets present
		// different hit areas.
		if(m_inFront)
			gameObject.GetComponent<BoxCollider>().size = new Vector3(0.5f, 0.5f, 20f);
		else
			gameObject.GetComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 15f);
		
		if(m_spinning)
		{
			// The idle spin of 2.5 degrees per second runs only when there is no horizontal input
			// or input is off, so it never runs in the same frame as player rotation.
			if(Mathf.Abs(InterfaceScript.xRot) == 0 || !GlobalScript.inputEnabled)
				transform.RotateAround(pivotPoint.position, Vector3.forward, 2.5f*Time.deltaTime);
		}

		if(GlobalScript.inputEnabled)
		{
			//rotate planet
			if(m_inFront)
			{
				if(Mathf.Abs(InterfaceScript.xRot) > float.Epsilon)
					RotatePlanet(InterfaceScript.xRot);
			}
			
			// Both planets run Update, so one press calls SwitchPlanets twice in the same frame.
			// The currentlyMoving guard in SwitchPositions lets only the first coroutine per
			// planet move it, because each coroutine sets the flag before its first yield.
			if(Input.GetButtonDown("XButton")
				|| Input.GetKeyDown(KeyCode.Tab))
				SwitchPlanets();
		}
		
		// Resetting the core's world rotation every frame keeps it upright while the planet spins
		// around it.
		updatingCore.transform.rotation = Quaternion.identity;
	}
	
	public override void HoverUpdate(PassInfo hitInfo){}
	
	public void SwitchPlanets()
	{
		// The random instruction is shown once per switch. ShowPlanetRoutine clears the flag when
		// the front planet finishes its animated entry outside the splash.
		if(!showingInstruction)
		{
			InterfaceScript.ShowRandomInstruction();
			showingInstruction = true;
		}

		if(!TitleGUI.currentlyInSplash)
		{
			TitleGUI.canRotate = false;
		}
		
		// Both planets move at once; each coroutine reads its own m_inFront to decide whether that
		// planet leaves the front or the back.
		StartCoroutine(InterfaceScript.manufacturedPlanet.SwitchPositions());
		StartCoroutine(InterfaceScript.naturalPlanet.SwitchPositions());
		
		m_attachedCamera.blurSwitchOn = true;
		// The blur stays on for 2.5 seconds, covering the 2-second hide tween and the start of the
		// 2-second show tween.
		Invoke("ToggleBlur", 2.5f);
	}
	
	void ToggleBlur()
	{
		m_attachedCamera.blurSwitchOn = false;
	}
	
	IEnumerator UpdateCore(float prevVal, float newVal)
	{
		// When this runs from the m_hemisphere setter, m_coreRoutine still points at the previous
		// animation, because StartCoroutine runs this body up to its first yield before returning.
		// Stopping it keeps two animations from fighting over the core's scale.
		if(m_coreRoutine != null)
			StopCoroutine(m_coreRoutine);
		
	    float t = 0;
		
		Vector3 prevScale = Vector3.one*prevVal;
		Vector3 newScale = Vector3.one*newVal;
	    // Phase one overshoots by four times the change in 0.2 seconds, and phase two settles on
	    // the new size over 1.5 seconds. For a score going from 0 to 1, the core grows from 0.5 to
	    // 0.5625 and then shrinks to 0.515625.
	    Vector3 dScale = (newScale - prevScale);

		while (t < 1)
		{
			t = Mathf.Clamp(t+Time.deltaTime/0.2f, 0, 1f);
			updatingCore.transform.localScale = Vector3.Lerp(prevScale, prevScale+dScale*4, t);
			// WaitForSeconds(0) resumes on a later frame, so each step advances t by that frame's
			// delta time.
			yield return new WaitForSeconds(0f);
		}
		
		// Phase two starts from wherever phase one stopped.
		prevScale = updatingCore.transform.localScale; t = 0;
		
		while (t < 1)
		{
			t = Mathf.Clamp(t+Time.deltaTime/1.5f, 0, 1f);
			updatingCore.transform.localScale = Vector3.Lerp(prevScale, newScale, t);
			
			yield return new WaitForSeconds(0f);
		}
		
		// Sets the exact target after the loop ends.
		updatingCore.transform.localScale = newScale;
	}
	
	public override void HoverGUI(PassInfo hitInfo)
	{
		// Shows only while descriptions are on and no instruction overlay is up. It marks the
		// hover in InterfaceScript; OnMouseExit and GrabbedUpdate clear that mark.
		if(GlobalScript.inputEnabled && !InterfaceScript.currentlyShowingInstructions 
			&& GlobalScript.objectDescription)
		{
			InterfaceScript.currentlyHovering = true;
			
			Helper.DisplayByWidth(instructFormalName, Screen.width*0.02f, Screen.height*0.375f, Screen.width*0.25f, PrefabLoaderScript.instance.bioFontHeader);
			
			if(GameScript.gameEnd == GameScript.GameEnd.Good)
				GUI.Box(GlobalScript.paragraphInGame, "The Planets currently live in BioHarmony with one another", PrefabLoaderScript.instance.bioFont);
			else GUI.Box(GlobalScript.paragraphInGame, "In order to save both Planets, a new way of life needs to take place ", PrefabLoaderScript.instance.bioFont);
			
			if(instructPhoto != null)
			{
				Rect r;
				
				// The two planet types use slightly different left offsets, and both rects start
				// partly off the left edge of the screen.
				if(m_planetType == PlanetType.Manufactured)
					r = new Rect(Screen.width*-0.035f, Screen.height*0.45f, 
						Screen.width*0.1825f, Screen.height*0.1825f);
				else
					r = new Rect(Screen.width*-0.045f, Screen.height*0.45f, 
						Screen.width*0.1825f, Screen.height*0.1825f);

				GUI.DrawTexture(r, instructPhoto, ScaleMode.ScaleToFit, true, 0);
			}
			
			// The control hint depends on the planet's side and on the installation flag, giving
			// four possible strings.
			if(m_inFront)
			{
				if(GlobalScript.isInstallationVersion)
					Helper.DisplayByWidth(instruct360InputFront, GlobalScript.inputTextWidth, 
						GlobalScript.inputTextHeight, Screen.width*0.35f, PrefabLoaderScript.instance.instructionFont);
				else 
					Helper.DisplayByWidth(instructInputFront, GlobalScript.inputTextWidth, 
						GlobalScript.inputTextHeight, Screen.width*0.35f, PrefabLoaderScript.instance.instructionFont);
			}
			else 
			{
				if(GlobalScript.isInstallationVersion)
					Helper.DisplayByWidth(instruct360InputBack, GlobalScript.inputTextWidth, 
						GlobalScript.inputTextHeight, Screen.width*0.35f, PrefabLoaderScript.instance.instructionFont);
				else 
					Helper.DisplayByWidth(instructInputBack, GlobalScript.inputTextWidth, 
						GlobalScript.inputTextHeight, Screen.width*0.35f, PrefabLoaderScript.instance.instructionFont);
			}
		}
	}
	
	public override void OnGrab(PassInfo hitInfo)
	{
		// Stores the direction from the grab point to the pivot; GrabbedUpdate compares each later
		// frame's direction against it.
		m_dirToMouse = (pivotPoint.position - hitInfo.worldPos).normalized;
		
		// Clicking the back planet while input is on and no instructions show starts a switch.
		// Grabbing the front planet only prepares rotation.
		if(GlobalScript.inputEnabled && !InterfaceScript.currentlyShowingInstructions
			&& !m_inFront)
			SwitchPlanets();
	}

	public override void GrabbedGUI(PassInfo hitInfo){}
	
	void OnMouseExit()
	{
		InterfaceScript.currentlyHovering = false;
	}
	
	public override void GrabbedUpdate(PassInfo hitInfo)
	{
		if(GlobalScript.inputEnabled)
		{
			InterfaceScript.currentlyGrabbed = true;
			InterfaceScript.currentlyHovering = false;
		
			if(m_inFront)
			{
				// The rotation axis is perpendicular to the previous and current directions, and
				// the angle is a third of the angle between them, capped at 2 degrees a frame. A
				// 9-degree swing gives 3 degrees, which the cap cuts to 2.
				Vector3 planetPivotDir = (pivotPoint.position - hitInfo.worldPos).normalized;
				
				//clamped rotation towards the mouse
				transform.RotateAround(pivotPoint.position, -Vector3.Cross(planetPivotDir, m_dirToMouse).normalized, 
				                       Mathf.Min(Vector3.Angle(planetPivotDir, m_dirToMouse)/3, 2f));
				// Storing the new direction makes each frame rotate only by that frame's change.
				m_dirToMouse = planetPivotDir;
			}
		}
	}
	
	public override void OnLetGo(PassInfo hitInfo)
	{
		if(GlobalScript.inputEnabled)
		{
			InterfaceScript.currentlyGrabbed = false;
			// Releasing the planet turns descriptions back on, and HoverGUI needs them on.
			GlobalScript.objectDescription = true;
		}
	}
	
	public void AttachObject(ActiveObject obj, bool effects = true)
	{
		// Every object is listed and linked to this planet, but only one with InteractiveObject
		// changes the score, is reparented and raises UpdateHemisphere.
		m_attachedObjects.Add(obj);
		obj.m_planet = this;
		
		InteractiveObject intObj = obj.gameObject.GetComponent<InteractiveObject>();
		
		if(intObj != null)
		{
			UpdateCurrentHemisphere(intObj, true, effects);
			obj.transform.parent = this.transform;
			
			if(UpdateHemisphere != null)
				UpdateHemisphere();
		}
	}
	
	public void UnattachObject(ActiveObject obj, bool effects = true)
	{
		// Unlike AttachObject, this neither reparents the object nor checks for InteractiveObject.
		// UpdateCurrentHemisphere returns early on null, and the event still fires.
		m_attachedObjects.Remove(obj);
		
		InteractiveObject intObj = obj.gameObject.GetComponent<InteractiveObject>();
		
		UpdateCurrentHemisphere(intObj, false, effects);
		
		if(UpdateHemisphere != null)
			UpdateHemisphere();
	}
	
	public void UpdateCurrentHemisphere(InteractiveObject intObj, bool adding, bool effects = true)
	{
		// Objects without InteractiveObject change no score.
		if(intObj == null)
			return;
		
		AudioClip audioClip = null;
		GameObject particleSystem = null;
		
		// Captured before any change so the resident refresh below can tell whether the score
		// rose.
		float prevVal = m_hemisphere;
		
		// The score moves by object type and planet, and removal reverses each change: natural on
		// manufactured +1, natural on natural +2, manufactured on manufactured -3, manufactured on
		// natural -6, NatMan on manufactured +3, NatMan on natural +1. Inhabitant-tagged
		// manufactured objects change nothing.
		if(intObj.m_type == ObjectType.Natural)
		{
			//natural object now on manufactured planet
			if(m_planetType == PlanetType.Manufactured)
			{
				audioClip = PrefabLoaderScript.instance.coreRingNatBad;
				particleSystem = PrefabLoaderScript.coreRingNaturalBad;

				this.pSPos = coreRingPositionNatural.position;
					
				GlobalScript.numberofNatuObjonManuPlanet += ((adding)? 1 : -1);
					
				// Writing through m_hemisphere also starts that planet's core animation.
				InterfaceScript.manufacturedPlanet.m_hemisphere += ((adding)?1:-1);
			}
				
			//natural object now on your planet
			if(m_planetType == PlanetType.Natural)
			{
				audioClip = PrefabLoaderScript.instance.coreRingManBad;
				particleSystem = PrefabLoaderScript.coreRingManufacturedBad;

				this.pSPos = coreRingPositionManufactured.position;
				
				GlobalScript.numberofNatuObjonNatuPlan += ((adding)?1:-1);
					
				InterfaceScript.naturalPlanet.m_hemisphere += ((adding)?2:-2);
			}
		}
		else if(intObj.m_type == ObjectType.Manufactured)
		{
			//manufactured object now on manufactured planet
			if(m_planetType == PlanetType.Manufactured)
			{
				audioClip = PrefabLoaderScript.instance.coreRingNatGood;
				particleSystem = PrefabLoaderScript.coreRingNaturalGood;

				this.pSPos = coreRingPositionNatural.position;
					
				if(intObj.gameObject.tag != "inhabitant")
					InterfaceScript.manufacturedPlanet.m_hemisphere += ((adding)? -3 : 3);
			}
				
			//manufactured object now on natural planet
			if(m_planetType == PlanetType.Natural)
			{
				audioClip = PrefabLoaderScript.instance.coreRingManGood;
				particleSystem = PrefabLoaderScript.coreRingManufacturedGood;

				this.pSPos = coreRingPositionManufactured.position;
				
				if(intObj.gameObject.tag != "inhabitant")
				{
					GlobalScript.numberofBuildingsonNatuPlanet += ((adding)? 1 : -1);
					
					InterfaceScript.naturalPlanet.m_hemisphere += ((adding)?-6:6);
				}
			}
		}
		
		else if(intObj.m_type == ObjectType.NatMan)
		{
			//natural obj now on manufactured planet
			if(m_planetType == PlanetType.Manufactured)
			{
				audioClip = PrefabLoaderScript.instance.coreRingNatGood;
				particleSystem = PrefabLoaderScript.coreRingNaturalGood;

				this.pSPos = coreRingPositionNatural.position;
					
				GlobalScript.numberOfNatManBuildingsOnManuPlanet += ((adding)? 1 : -1);
					
				InterfaceScript.manufacturedPlanet.m_hemisphere += ((adding)?3:-3);
			}
				
			//natural obj now on natural planet
			if(m_planetType == PlanetType.Natural)
			{
				audioClip = PrefabLoaderScript.instance.coreRingManBad;
				particleSystem = PrefabLoaderScript.coreRingManufacturedBad;

				this.pSPos = coreRingPositionManufactured.position;
				
				GlobalScript.numberofBuildingsonNatuPlanet += ((adding)? 1 : -1);
					
				InterfaceScript.naturalPlanet.m_hemisphere += ((adding)?1:-1);
			}
		}
		
		// Sound and particles play only for changes on the back planet while input is on, and
		// never for inhabitants.
		if(effects && !m_inFront && GlobalScript.inputEnabled && intObj.gameObject.tag != "inhabitant")
			CreateParticle(audioClip, particleSystem, pSPos);
		
		// When this front planet's score rose, every attached resident InteractiveObject is told
		// to refresh.
		if(m_inFront && prevVal < m_hemisphere)
		{
			foreach(ActiveObject o in m_attachedObjects)
			{
				InteractiveObject i = o.GetComponent<InteractiveObject>();
				if(i != null && (i.resident))
				{
					i.UpdateHemisphere();
				}
			}
		}
	}
	
	public void CreateParticle(AudioClip audioClip, GameObject particleSystem, Vector3 psPosition)
	{
		SoundScript.Play(audioClip, 0.75f);
		
		// The effect is spawned with the planet's rotation and kept in psPool so a switch, hide or
		// show can remove it early.
		GameObject spawnedCore = Instantiate(particleSystem, psPosition,
		                                     transform.rotation) as GameObject;
		
		psPool.Add (spawnedCore);
		
		// Otherwise the effect is destroyed once its particle system's duration has passed.
		Destroy(spawnedCore, spawnedCore.gameObject.GetComponent<ParticleSystem>().duration);
	}
	
	public bool currentlyMoving = false;

	List<GameObject> psPool = new List<GameObject>();

	public IEnumerator SwitchPositions()
	{
		// Leftover effects are removed even when the planet is already moving and the switch is
		// skipped.
		foreach(var gO in psPool)
		{
			if (gO != null)
				DestroyImmediate(gO);	    
		}
		
		psPool.Clear();
		
		if(!currentlyMoving)
		{
			if(!TitleGUI.currentlyInSplash)
				GameScript.startTime = false;
			
			// Disabling the collider stops hovering and grabbing on this planet for the whole
			// move.
			collider.enabled = false;
			
			currentlyMoving = true;
			
			// The music method is chosen from the side the planet is leaving and runs one second
			// into the move.
			Invoke((m_inFront)? "PlayNaturalPlanetMusic":"PlayManufacturedPlanetMusic", 1f);
			
			yield return StartCoroutine(HidePlanetRoutine());
			
			// m_inFront flips only after the hide tween, so HidePlanetRoutine uses the old side
			// and ShowPlanetRoutine uses the new one.
			m_inFront = !m_inFront;
			
            if (SwitchPlanetEvent != null)
                SwitchPlanetEvent();
            
            foreach(Renderer r in this.gameObject.GetComponentsInChildren<Renderer>())
			{
				if(r.material != null && r.material.mainTexture != null)
					r.material.mainTexture.mipMapBias = ((m_inFront)? -100 : 0);
			}

            yield return StartCoroutine(ShowPlanetRoutine());
			
			currentlyMoving = false;
			collider.enabled = true;

			// The game timer stopped at the start of the move resumes only here, outside the
			// splash.
			if(!TitleGUI.currentlyInSplash)
				GameScript.startTime = true;
		}
		
		yield break;
	}
	
	IEnumerator MoveTheStars(float duration)
	{
		// A scene object named Stars must exist for the loop below.
		GameObject stars = GameObject.Find("Stars");
		
		float t = 0;
		
		while (t < 1)
		{
			// The square root moves the stars' texture offset fast at first and slowly at the end:
			// a quarter of the way through, the offset is already 0.5.
			t = Mathf.Clamp(t+Time.deltaTime/duration, 0, 1f);
			stars.renderer.material.mainTextureOffset = Vector3.right*Mathf.Sqrt(t);
			yield return new WaitForSeconds(0f);
		}
	}

	public void HidePlanet(bool animate = true)
	{
		StartCoroutine(HidePlanetRoutine(animate));
	}
	
	public IEnumerator HidePlanetRoutine(bool animate = true)
	{
		// Player rotation is locked at the start of every hide, and ShowPlanetRoutine unlocks it.
		TitleGUI.canRotate = false;
		
		planetsHidden = true;

		foreach(var gO in psPool)
		{
			if (gO != null)
				DestroyImmediate(gO);	    
		}
		
		psPool.Clear();
		
		SoundScript.Play(PrefabLoaderScript.instance.hidePlanet, 0.6f);
		
		// A front planet slides up and right while shrinking to 0.9 of the back slot's scale. A
		// back planet slides left and down toward the front slot at 0.3 of its scale.
		if(m_inFront)
		{
			if(animate)
			{
				SoundScript.stopPlayingMusic = true;

				yield return StartCoroutine(Go.to(transform, planetEaseDuration, new TweenConfig().
					position(transform.position+new Vector3(100,100,0), false).setEaseType(planetEaseType).
					scale(InterfaceScript.planetBackPos.localScale*0.9f, false)).waitForCompletion());
			}
				
			// These assignments set the end state whether or not the tween ran, so passing animate
			// as false jumps straight there.
			transform.localScale = InterfaceScript.planetBackPos.localScale*0.9f;
			transform.position = InterfaceScript.planetBackPos.position+new Vector3(100,100,-100);
		}
		else
		{
			if(animate)
			{
				yield return StartCoroutine(Go.to(transform, planetEaseDuration, new TweenConfig().
					position(transform.position+new Vector3(-400,-100,0), false).
					setEaseType(planetEaseType).scale(InterfaceScript.planetFrontPos.localScale*0.3f, false)).waitForCompletion());
			}
				
			transform.localScale = InterfaceScript.planetFrontPos.localScale*0.3f;
			transform.position = InterfaceScript.planetFrontPos.position+new Vector3(-400,-100,0);
		}
	}
	
	public void ShowPlanet(bool animate = true)
	{
		StartCoroutine(ShowPlanetRoutine(animate));
	}
	
	public IEnumerator ShowPlanetRoutine(bool animate = true)
	{
		// The event fires here as well as in SwitchPositions, so listeners such as PlanetVFX run
		// twice per switch.
		if (SwitchPlanetEvent != null)
			SwitchPlanetEvent ();
		
		planetsHidden = false;
		
		foreach(var gO in psPool)
		{
			if (gO != null)
				DestroyImmediate(gO);	    
		}
		
		psPool.Clear();
		
		SoundScript.Play(PrefabLoaderScript.instance.showPlanet, 0.75f);
		
		if(m_inFront)
		{
			if(animate)
			{
				// The planet starts from the left-down offset at 0.9 of the front scale and grows
				// into the front slot.
				transform.position = InterfaceScript.planetFrontPos.position+new Vector3(-400,-100,0);
				transform.localScale = InterfaceScript.planetFrontPos.localScale*0.9f;
				
				yield return StartCoroutine(Go.to(transform, planetEaseDuration, new TweenConfig().
					position(InterfaceScript.planetFrontPos.position, false).setEaseType(planetEaseType).
					scale(InterfaceScript.planetFrontPos.localScale, false)).waitForCompletion());
			
					//allow players to rotate the planets
					if(!TitleGUI.currentlyInSplash)
					{
						// Rotation is unlocked only on the animated front path outside the splash.
						TitleGUI.canRotate = true;
						showingInstruction = false;
					}
			}

			// These assignments snap the planet into the slot whether or not the tween ran.
			transform.localScale = InterfaceScript.planetFrontPos.localScale;
			transform.position = InterfaceScript.planetFrontPos.position;
		}
		else
		{
			if(animate)
			{
				transform.position = InterfaceScript.planetBackPos.position+new Vector3(100,100,-100);
				transform.localScale = InterfaceScript.planetBackPos.localScale*0.9f;
					
				yield return StartCoroutine(Go.to(transform, planetEaseDuration, new TweenConfig().
					position(InterfaceScript.planetBackPos.position, false).setEaseType(planetEaseType).
					scale(InterfaceScript.planetBackPos.localScale, false)).waitForCompletion());
			}
				
			transform.localScale = InterfaceScript.planetBackPos.localScale;
			transform.position = InterfaceScript.planetBackPos.position;
		}	
	}
	
	public static bool isMoving
	{
		get 
		{
			// True while either planet is inside SwitchPositions.
			return FrontPlanet.currentlyMoving || BackPlanet.currentlyMoving;
		}
	}

	//// sound methods
	void PlayNaturalPlanetMusic()
	{
	}
	
	void PlayManufacturedPlanetMusic()
	{
	}
}
