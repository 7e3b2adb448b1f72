/*
 * Keeps one scene-wide set of inspector-assigned prefabs, effects, audio clips, textures and GUI
 * styles, and hands it out through the static instance field so other scripts can reach these
 * assets without holding a reference. The static properties read through instance at call time, so
 * they only work after Awake has run; before that they dereference a null instance and throw.
 * Awake also sizes the text styles once from the screen height, so a later resolution change
 * leaves the fonts at their first size.
 */
using UnityEngine;

public class PrefabLoaderScript : MonoBehaviour {

    /// <summary>
    /// Set only in Awake; if several of these components exist, whichever wakes last wins, and
    /// nothing here clears the field when that object is destroyed.
    /// </summary>
    public static PrefabLoaderScript instance;
	public GameObject m_naturalObject;
	public GameObject m_manufacturedObject;
	public GameObject m_naturalManuObject;
	
	/// <summary>
	/// Buildings and vehicles come in four variants each (frog, beetle, spore, goat), and every one
	/// has a matching static property.
	/// </summary>
	public GameObject m_industrialFrogBuilding;
	public GameObject m_industrialBeetleBuilding;
	public GameObject m_industrialSporeBuilding;
	public GameObject m_industrialGoatBuilding;

	public GameObject m_residentialRaisedFrogBuilding;
	public GameObject m_residentialRaisedGoatBuilding;
	public GameObject m_residentialRaisedBeetleBuilding;
	public GameObject m_residentialRaisedSporeBuilding;

	public GameObject m_residentialRockBeetleBuilding;
	public GameObject m_residentialRockFrogBuilding;
	public GameObject m_residentialRockGoatBuilding;
	public GameObject m_residentialRockSporeBuilding;

	public  GameObject m_orbiterGoatVehicle;
	public  GameObject m_orbiterFrogVehicle;
	public  GameObject m_orbiterBeetleVehicle;
	public GameObject m_orbiterSporeVehicle;

    /// <summary>
    /// Awake leaves the skin alone; only the named styles that follow have their font size
    /// rewritten.
    /// </summary>
    public GUISkin skin;
    /// <summary>
    /// Any font size set in the inspector for these styles is replaced at startup, so editing it
    /// there has no effect at runtime.
    /// </summary>
    public GUIStyle bioFont;
    public GUIStyle instructionFont;
    public GUIStyle timerFont;
    public GUIStyle devFont;
    public GUIStyle bioSplash;
    public GUIStyle inhabitantFont;
    public GUIStyle bioFontHeader;
	/// <summary>
	/// The effect prefabs, audio clips, textures and the constantly changing objects have no static
	/// shortcut, so callers must go through instance to read them.
	/// </summary>
	public GameObject TransformationVFX;
	public GameObject TransformationCompleteVFX;

    //audio
    //object grab
    public AudioClip frogGrab;
    public AudioClip goatGrab;
    public AudioClip beetleGrab;
    public AudioClip sporeGrab;
    public AudioClip transformation;
    public AudioClip transformationComplete;
    //metamorph
    public AudioClip manObjGrabRes;
    public AudioClip manObjGrabInd;
    public AudioClip manObjGrabRocket;
    public AudioClip manObjGrabOrbiter;
    //man resident
    public AudioClip objGrabResident;
    //object drop
    public AudioClip objectDrop;
    public AudioClip objectSeparate;
    //planet rot
    public AudioClip coreRingManGood;
    public AudioClip coreRingManBad;
    public AudioClip coreRingNatGood;
    public AudioClip coreRingNatBad;
    public AudioClip planetRotateSustain;
    public AudioClip planetRotateStop;
    //moon rot
    public AudioClip moonAction;
    //planet pos
    public AudioClip showPlanet;
    public AudioClip hidePlanet;
    //planet ambience
    public AudioClip manuAmbience;
    public AudioClip natuAmbience;
    public AudioClip tenSecondsRemain;
    public AudioClip startGame;
    //ui
    public AudioClip fadeInUI;
    public AudioClip fadeOutUI;
    //resident good happen
    public AudioClip residentCheer;
    public AudioClip residentCry;
    //errors
    public AudioClip errorSound;
    //stingers
    public AudioClip stingerBothBad;
    public AudioClip stingerBadNat;
    public AudioClip stingerNeutral;
    public AudioClip stingerOK;
    public AudioClip stingerGood;
    public AudioClip stingerBadManu;
    public AudioClip bioHarmoniousGet;
    public AudioClip antiBioHarmoniousGet;
    //fireworks
    public AudioClip fireworks;
    //skip
    public AudioClip gameSkip;

    //textures
    public Texture2D planetPosCircle;
    public Texture2D textBox;

    //stuff
    public GameObject m_coreRingManufacturedPosition;
    public GameObject m_coreRingNaturalPosition;
    public GameObject m_coreRingManufacturedGood;
    public GameObject m_coreRingManufacturedBad;
    
    public GameObject m_coreRingNaturalGood;
    public GameObject m_coreRingNaturalBad;
    public ParticleSystem m_coreRingNaturalBadPulse;
    public GameObject m_glowEffect;

    //stuff that is constantly updated and changed
    public GameObject attentionPS;
    public GameObject bioHarmoniousFront;
    public GameObject bioHarmoniousBack;
    public GameObject antiBioHarmoniousFront;
    public GameObject anitBioHarmoniousBack;
    public GameObject celebratePS;


    //for easy access of prefabs
    public static GameObject naturalObject
	{
		// Each accessor reads the current instance's field when called, so a reassigned field is
		// seen at once, and an unassigned inspector slot comes back equal to null.
		get { return instance.m_naturalObject; }
	}
	
	public static GameObject manufacturedObject
	{
		get { return instance.m_manufacturedObject; }
	}
	
	public static GameObject naturalManuObject
	{
		get { return instance.m_naturalManuObject; }
	}
	
	public static GameObject industrialFrogBuilding 
	{
		get { return instance.m_industrialFrogBuilding;}
	}
	
	public static GameObject industrialBeetleBuilding
	{
		get { return instance.m_industrialBeetleBuilding; }
	}

	public static GameObject industrialSporeBuilding
	{
		get { return instance.m_industrialSporeBuilding; }
	}

	public static GameObject industrialGoatBuilding
	{
		get { return instance.m_industrialGoatBuilding; }
	}

	public static GameObject residentialRaisedFrogBuilding
	{
		get { return instance.m_residentialRaisedFrogBuilding;}
	}
	
	public static GameObject residentialRaisedGoatBuilding
	{
		get { return instance.m_residentialRaisedGoatBuilding; }
	}

	public static GameObject residentialRaisedBeetleBuilding
	{
		get { return instance.m_residentialRaisedBeetleBuilding; }
	}

	public static GameObject residentialRaisedSporeBuilding
	{
		get { return instance.m_residentialRaisedSporeBuilding; }
	}

	public static GameObject residentialRockBeetleBuilding
	{
		get { return instance.m_residentialRockBeetleBuilding; }
	}

	public static GameObject residentialRockFrogBuilding
	{
		get { return instance.m_residentialRockFrogBuilding; }
	}

	public static GameObject residentialRockGoatBuilding
	{
		get { return instance.m_residentialRockGoatBuilding; }
	}

	public static GameObject residentialRockSporeBuilding
	{
		get { return instance.m_residentialRockSporeBuilding; }
	}

	public static GameObject orbiterGoatVehicle
	{
		get { return instance.m_orbiterGoatVehicle; }
	}

	public static GameObject orbiterFrogVehicle
	{
		get { return instance.m_orbiterFrogVehicle; }
	}

	public static GameObject orbiterBeetleVehicle
	{
		get { return instance.m_orbiterBeetleVehicle; }
	}

	public static GameObject orbiterSporeVehicle
	{
		get { return instance.m_orbiterSporeVehicle; }
	}

	
	public static GameObject coreRingManufacturedPosition
	{
		get { return instance.m_coreRingManufacturedPosition; }
	}
	
	public static GameObject coreRingNaturalPosition
	{
		get { return instance.m_coreRingNaturalPosition; }
	}
	
	public static GameObject coreRingManufacturedGood
	{
		get { return instance.m_coreRingManufacturedGood; }
	}
	
	public static GameObject coreRingManufacturedBad
	{
		get { return instance.m_coreRingManufacturedBad; }
	}
	
	public static GameObject coreRingNaturalGood
	{
		get { return instance.m_coreRingNaturalGood; }
	}
	
	public static GameObject coreRingNaturalBad
	{
		get { return instance.m_coreRingNaturalBad; }
	}
	
	/// <summary>
	/// The only accessor typed as ParticleSystem rather than GameObject, so the pulse comes back as
	/// the component itself.
	/// </summary>
	public static ParticleSystem coreRingNaturalBadPulse
	{
		get { return instance.m_coreRingNaturalBadPulse; }
	}

    public static GameObject glowEffect
    {
        get { return instance.m_glowEffect; }
    }


    /// <summary>
    /// Runs before any Start in the scene, so other scripts can use the static properties from
    /// their own Start; another script's Awake may run first and find instance null.
    /// </summary>
    void Awake()
	{
        //way of having a single instance of an object with variables that can be assigned in the inspector
        //so don't set these variables, set them in the inspector
		instance = this;
        // Sizes are a fraction of the screen height, floored to whole points: at 1080 pixels tall,
        // 0.035 gives 37.8, so 37.
        inhabitantFont.fontSize = Mathf.FloorToInt(Screen.height * 0.035f);
        bioFont.fontSize = Mathf.FloorToInt(Screen.height * 0.035f);
        bioSplash.fontSize = Mathf.FloorToInt(Screen.height * 0.035f);
        instructionFont.fontSize = Mathf.FloorToInt(Screen.height * 0.035f);
        // Timer and header text use the larger 0.045 fraction, 48 at 1080 pixels; at 480 pixels
        // the body styles floor to 16.
        timerFont.fontSize = Mathf.FloorToInt(Screen.height * 0.045f);
        bioFontHeader.fontSize = Mathf.FloorToInt(Screen.height * 0.045f);
        // The dev style is the smallest at 0.025, giving 27 at 1080 pixels; a window under 40
        // pixels tall floors it to 0.
        devFont.fontSize = Mathf.FloorToInt(Screen.height * 0.025f);
    }
	
}
