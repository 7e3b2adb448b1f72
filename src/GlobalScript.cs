/*
 * Watches the ending state every frame and runs the BioHarmonious celebration. When the good
 * ending is first reached during play, BioHarmonious plays sound and particle effects on both
 * planets and makes inhabitants celebrate. It also freezes the timer, input and rotation and shows
 * a message until ReturntoGame resumes play. If the ending later leaves the good state,
 * AntiBioHarmonious plays the reverse effects, and ReBioHarmonious replays the good ones when it
 * returns. Update must refresh which planet is in front before any of these spawn effects, and the
 * static fields are layout sizes, counters and flags shared with other scripts.
 */
using UnityEngine;

public class GlobalScript : MonoBehaviour {
	
	/// <summary>
	/// Inspector toggles; Start copies them into the static debugging and isInstallationVersion
	/// flags, and only ever switches those on, never off.
	/// </summary>
	public bool DEBUG;
	public bool InstallationVersion;
	public static bool inputEnabled;
	public static bool debugging;
	public static bool isInstallationVersion;
	
	public static bool objectDescription = true;
	
	/// <summary>
	/// Screen-relative size of the instruction box, set in Start; at 1920x1080 the width is 624 and
	/// the height 135, or 108 for the installation version.
	/// </summary>
	public static float inputTextWidth;
	public static float inputTextHeight;
	
	public static Rect paragraphInGame;
	public static Rect photoInGame;
	
	public static bool firstFiveSeconds;
	
	/// <summary>
	/// This class only resets these counters to zero in Start.
	/// </summary>
	public static int numberOfBuildingsTransformed, numberOfNatManBuildingsOnManuPlanet, numberofNatuObjonManuPlanet, numberofBuildingsonNatuPlanet, numberofNatuObjonNatuPlan;
	
	/// <summary>
	/// BioHarmoniousDisplay drives the OnGUI message and the skip controls; BioHarmoniousAchieved
	/// is cleared only in Start, so the first celebration runs once and later changes go through
	/// the Anti/Re pair, whose last run hasAchievedAntiBioHarmonious records.
	/// </summary>
	bool BioHarmoniousDisplay;
	bool hasAchievedBioHarmonious, hasAchievedAntiBioHarmonious;
	public static bool BioHarmoniousAchieved;
	/// <summary>
	/// Limits the ending celebration in Update to a single run, since TitleGUI.inEnding is checked
	/// every frame.
	/// </summary>
	bool playOnce;
	
	PlanetScript planetInFront, backPlanet;
	
	void Start () {
		if (InstallationVersion || isInstallationVersion) {
			inputTextWidth = Screen.width * 0.325f;
			inputTextHeight = Screen.height * 0.100f;
		}
		else {
			inputTextWidth = Screen.width * 0.325f;
			inputTextHeight = Screen.height * 0.125f;
		}
		
		paragraphInGame = new Rect(Screen.width * 0.105f, Screen.height * 0.4175f, Screen.width * 0.308f, Screen.height * 0.3806f);
		photoInGame = new Rect(Screen.width * -0.045f, Screen.height * 0.450f, Screen.width * 0.1825f, Screen.height * 0.1825f);
		
		numberOfBuildingsTransformed = 0;
		numberOfNatManBuildingsOnManuPlanet = 0;
		numberofNatuObjonManuPlanet = 0;
		numberofBuildingsonNatuPlanet = 0;
		numberofNatuObjonNatuPlan = 0;
		
		if (DEBUG) {
			debugging = true;
		}
		
		if (InstallationVersion) {
			isInstallationVersion = true;
		}
		
		BioHarmoniousDisplay = false;
		BioHarmoniousAchieved = false;
		hasAchievedAntiBioHarmonious = false;
		playOnce = false;
	}
	
	/// <summary>
	/// Draws the message and the skip/continue prompt only from BioHarmonious until ReturntoGame
	/// clears BioHarmoniousDisplay.
	/// </summary>
	void OnGUI () {
		if (BioHarmoniousDisplay) {
			GUI.Box(new Rect(Screen.width * 0.105f, Screen.height * 0.400f, Screen.width * 0.308f, Screen.height * 0.3806f), "You have achieved BioHarmonious!", PrefabLoaderScript.instance.bioFont);
			if (!isInstallationVersion) {
				Helper.DisplayByWidth("Press Left CTRL + Left ALT to skip to the end\n or Space to continue", inputTextWidth, inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
			}
			else {
				Helper.DisplayByWidth("Press Left Bumper + Right Bumper to skip to the end\n or Start to continue", inputTextWidth, inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
			}
		}
	}
	
	void Update () {
		// Reassigned every frame so effects spawned later attach to whichever planet is currently
		// in front.
		if (InterfaceScript.manufacturedPlanet.m_inFront) {
			planetInFront = InterfaceScript.manufacturedPlanet;
			backPlanet = InterfaceScript.naturalPlanet;
		}
		else {
			planetInFront = InterfaceScript.naturalPlanet;
			backPlanet = InterfaceScript.manufacturedPlanet;
		}
		
		// Both achievement flags must be false, so this fires only for the first good ending;
		// BioHarmonious also clears startTime, which blocks this check.
		if (GameScript.gameEnd == GameScript.GameEnd.Good && !TitleGUI.currentlyInSplash && GameScript.startTime && !BioHarmoniousAchieved && !hasAchievedAntiBioHarmonious) {
			BioHarmonious();
		}
		
		if (debugging) {
			if (Input.GetKeyDown(KeyCode.F1)) {
				ReBioHarmonious();
			}
			
			if (Input.GetKeyDown(KeyCode.F2)) {
				AntiBioHarmonious();
			}
		}
		
		if (BioHarmoniousAchieved && BioHarmoniousDisplay) {
			// Accepts either press order, one key pressed this frame while the other is already
			// held, so holding both does not retrigger; the skip path also sets GameScript.timer
			// to 11 and marks it changed.
			if (Input.GetKeyDown(KeyCode.LeftAlt) && Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.LeftControl)) {
				ReturntoGame();
				GameScript.timer = 11;
				InterfaceScript.changedTimer = true;
			}
			if (Input.GetButtonDown("LButton") && Input.GetButton("RButton") || Input.GetButton("LButton") && Input.GetButtonDown("RButton")) {
				ReturntoGame();
				GameScript.timer = 11;
				InterfaceScript.changedTimer = true;
			}
			// Continue only resumes play and leaves the timer as it was.
			if (Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("SSController")) {
				ReturntoGame();
			}
			// Restart checks held keys, so it fires on every frame while all of them are down.
			if (Input.GetKey(KeyCode.B) && Input.GetKey(KeyCode.I) && Input.GetKey(KeyCode.O) && Input.GetKey(KeyCode.End)) {
				InterfaceScript.RestartGame();
			}
			if (Input.GetButton("Select") && Input.GetButton("BButton") && Input.GetButton("YButton")) {
				InterfaceScript.RestartGame();
			}
		}
		
		// hasAchievedAntiBioHarmonious alternates these branches, so each plays once per change of
		// gameEnd away from or back to Good.
		if (BioHarmoniousAchieved && !hasAchievedAntiBioHarmonious && GameScript.gameEnd != GameScript.GameEnd.Good && !TitleGUI.currentlyInSplash && GameScript.startTime) {
			AntiBioHarmonious();
		}
		else if (BioHarmoniousAchieved && hasAchievedAntiBioHarmonious && GameScript.gameEnd == GameScript.GameEnd.Good && !TitleGUI.currentlyInSplash && GameScript.startTime) {
			ReBioHarmonious();
		}
		
		// Stops all three audio sources on every frame while in the ending, looking each one up
		// again by name.
		if (TitleGUI.inEnding) {
			GameObject.Find("NatuMusic").GetComponent<AudioSource>().Stop();
			GameObject.Find("ManuMusic").GetComponent<AudioSource>().Stop();
			GameObject.Find("Moon").GetComponent<AudioSource>().Stop();
			
			if (GameScript.gameEnd == GameScript.GameEnd.Good && !playOnce) {
				// Only attached objects whose InteractiveObject is marked resident celebrate.
				foreach (ActiveObject aO in planetInFront.m_attachedObjects) {
					InteractiveObject iO = aO.GetComponent<InteractiveObject>();
					
					if (iO != null && iO.resident) {
						iO.CelebrationMultiple();
					}
				}
				
				GameObject frontEffect = Instantiate(PrefabLoaderScript.instance.bioHarmoniousFront, planetInFront.transform.position, PrefabLoaderScript.instance.bioHarmoniousFront.transform.rotation) as GameObject;
            	frontEffect.transform.parent = planetInFront.transform;
            	// After parenting, the front effect is shifted 25 units along negative z, and the
            	// back effect 90.
            	frontEffect.transform.position -= Vector3.forward * 25;
				frontEffect.transform.localScale = Vector3.one * 5;
            
            	// Each clone is destroyed once its particle system's duration has passed.
            	Destroy(frontEffect, frontEffect.gameObject.GetComponent<ParticleSystem>().duration);
            
            	GameObject backEffect = Instantiate(PrefabLoaderScript.instance.bioHarmoniousBack, backPlanet.transform.position, PrefabLoaderScript.instance.bioHarmoniousBack.transform.rotation) as GameObject;
            	backEffect.transform.parent = backPlanet.transform;
            	backEffect.transform.position -= Vector3.forward * 90;
				backEffect.transform.localScale = Vector3.one * 5;
            
            	Destroy(backEffect, backEffect.gameObject.GetComponent<ParticleSystem>().duration);
                playOnce = true;
            }
		}
	}
	
	/// <summary>
	/// Replays the good effects when balance returns and clears hasAchievedAntiBioHarmonious, which
	/// lets Update call AntiBioHarmonious again on the next loss; unlike BioHarmonious, it neither
	/// pauses play nor shows the message.
	/// </summary>
	public void ReBioHarmonious () {
		SoundScript.Play(PrefabLoaderScript.instance.bioHarmoniousGet, 1);
		
		GameObject frontEffect = Instantiate(PrefabLoaderScript.instance.bioHarmoniousFront, planetInFront.transform.position, PrefabLoaderScript.instance.bioHarmoniousFront.transform.rotation) as GameObject;
        frontEffect.transform.parent = planetInFront.transform;
        frontEffect.transform.position -= Vector3.forward * 25;
		frontEffect.transform.localScale = Vector3.one * 5;
        
        Destroy(frontEffect, frontEffect.gameObject.GetComponent<ParticleSystem>().duration);
        
        GameObject backEffect = Instantiate(PrefabLoaderScript.instance.bioHarmoniousBack, backPlanet.transform.position, PrefabLoaderScript.instance.bioHarmoniousBack.transform.rotation) as GameObject;
        backEffect.transform.parent = backPlanet.transform;
        backEffect.transform.position -= Vector3.forward * 90;
		backEffect.transform.localScale = Vector3.one * 5;
        
        Destroy(backEffect, backEffect.gameObject.GetComponent<ParticleSystem>().duration);
		
		hasAchievedAntiBioHarmonious = false;
	}
	
	/// <summary>
	/// Plays the loss sound and effects, and sets hasAchievedAntiBioHarmonious so Update does not
	/// call it again until ReBioHarmonious clears it.
	/// </summary>
	public void AntiBioHarmonious () {
		SoundScript.Play(PrefabLoaderScript.instance.antiBioHarmoniousGet, 1);
		
		GameObject frontEffect = Instantiate(PrefabLoaderScript.instance.antiBioHarmoniousFront, planetInFront.transform.position, PrefabLoaderScript.instance.antiBioHarmoniousFront.transform.rotation) as GameObject;
        frontEffect.transform.parent = planetInFront.transform;
        frontEffect.transform.position -= Vector3.forward * 25;
		frontEffect.transform.localScale = Vector3.one * 5;
        
        Destroy(frontEffect, frontEffect.gameObject.GetComponent<ParticleSystem>().duration);
        
        GameObject backEffect = Instantiate(PrefabLoaderScript.instance.anitBioHarmoniousBack, backPlanet.transform.position, PrefabLoaderScript.instance.anitBioHarmoniousBack.transform.rotation) as GameObject;
        backEffect.transform.parent = backPlanet.transform;
        backEffect.transform.position -= Vector3.forward * 90;
		backEffect.transform.localScale = Vector3.one * 5;
        
        Destroy(backEffect, backEffect.gameObject.GetComponent<ParticleSystem>().duration);
		
		hasAchievedAntiBioHarmonious = true;
	}
	
	/// <summary>
	/// Runs once when the good ending is first reached; its flag changes at the end put Update into
	/// the paused display state, which the skip and continue controls handle.
	/// </summary>
	public void BioHarmonious () {
		SoundScript.Play(PrefabLoaderScript.instance.bioHarmoniousGet, 1);
		
		GameObject frontEffect = Instantiate(PrefabLoaderScript.instance.bioHarmoniousFront, planetInFront.transform.position, PrefabLoaderScript.instance.bioHarmoniousFront.transform.rotation) as GameObject;
		frontEffect.transform.position -= Vector3.forward * 35;
		frontEffect.transform.localScale = Vector3.one * 5;
		
		GameObject backEffect = Instantiate(PrefabLoaderScript.instance.bioHarmoniousBack, backPlanet.transform.position, PrefabLoaderScript.instance.bioHarmoniousBack.transform.rotation) as GameObject;
		backEffect.transform.position -= Vector3.forward * 90;
		backEffect.transform.localScale = Vector3.one * 5;
		
		// Collects children of the front planet tagged "inhabitant" first, then calls Celebration
		// on each in a second pass.
		InteractiveObject[] interactiveObjects = planetInFront.gameObject.GetComponentsInChildren<InteractiveObject>();
		
		var inhabitantsOnPlanet = new System.Collections.Generic.List<GameObject>();
		
		foreach (InteractiveObject i in interactiveObjects)
		{
			if (i.gameObject.tag == "inhabitant") {
				inhabitantsOnPlanet.Add(i.gameObject);
			}
		}
		
		foreach(GameObject inhabitant in inhabitantsOnPlanet)
		{
			inhabitant.GetComponent<InteractiveObject>().Celebration();
		}
		
		// Clearing startTime halts every Update check that requires it until ReturntoGame sets it
		// again.
		GameScript.startTime = false;
		inputEnabled = false;
		TitleGUI.canRotate = false;
		BioHarmoniousDisplay = true;
		BioHarmoniousAchieved = true;
	}
	
	/// <summary>
	/// Undoes the pause set by BioHarmonious and removes effect clones by name; GameObject.Find
	/// returns one object per name, so each call removes at most one clone of each effect.
	/// </summary>
	public void ReturntoGame () {
		BioHarmoniousDisplay = false;
		GameScript.startTime = true;
		inputEnabled = true;
		TitleGUI.canRotate = true;
		
		Destroy(GameObject.Find("BioHarmoniousBackPlanet(Clone)"));
		Destroy(GameObject.Find("BioHarmoniousFrontPlanet(Clone)"));
	}
}
