/*
 * Runs the title screen, the narrated tutorial, the controls, credits and info pages, and the
 * ending pages, all drawn with Unity's immediate-mode GUI. Update reads keys and clicks on the
 * four title buttons and starts StartSplash coroutines. OnGUI draws whatever the static strings
 * CurrentSplash, CurrentInstructions and EndTitle hold, tinted by the shared alpha fader that
 * Update ramps after each FadeIn or FadeOut call. During the tutorial, RegisterInput coroutines
 * wait for one planet action at a time and mark the targets with attention particles. Static flags
 * such as gameStart, currentlyInSplash, onLastPage and inEnding are shared with other scripts and
 * reset by RestartValues. Once SkipSplash is set, the next page checkpoint and any waiting
 * RegisterInput loop stop the tutorial.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TitleGUI : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start. RestartValues dereferences it, so Restart must not run before this
	/// component has started.
	/// </summary>
	public static TitleGUI instance;

    /// <summary>
    /// The instance flag that the rest of the game toggles. Update copies it into the static
    /// displayTitle each frame, and OnGUI and the title input read that static copy.
    /// </summary>
    [HideInInspector]
	public bool DisplayTitle;

	public string splashPage1;

	/// <summary>
	/// Text for the two pages of each ending, set in the inspector. Every ending case in
	/// StartSplash shows Page1, waits for a press, fades, then shows Page2.
	/// </summary>
	public string endingGoodPage1;
	public string endingGoodPage2;
	public string endingOkPage1;
	public string endingOkPage2;
	public string endingNeutralPage1;
	public string endingNeutralPage2;
	public string endingBadPage1;
	public string endingBadPage2;
	public string endingNatBadPage1;
	public string endingNatBadPage2;
	public string endingManBadPage1;
	public string endingManBadPage2;

	/// <summary>
	/// Set true as soon as any StartSplash begins and forced back to false by OnGUI whenever the
	/// title is displayed. Title keys and clicks are handled only while it is false.
	/// </summary>
	public static bool gameStart = false;
	/// <summary>
	/// True from the start of StartSplash until its switch finishes, or until SkipDuringSplash or
	/// SkippedSplash clear it. While true, the title buttons are hidden and splash text is drawn.
	/// </summary>
	public static bool currentlyInSplash = false;
	/// <summary>
	/// True while the final page reached by a skip is waiting for a press. It blocks another Escape
	/// skip in Update and silences the fade-out sound in FadeOut.
	/// </summary>
	public static bool onLastPage = false;
	/// <summary>
	/// While true, OnGUI draws EndTitle above the splash text. Each ending case sets it at its
	/// first page and clears it after its second.
	/// </summary>
	public static bool inEnding = false;
	/// <summary>
	/// While true, OnGUI draws the splash strings even outside a splash, and Update refuses the
	/// Escape skip. RestartValues clears it.
	/// </summary>
	public static bool PauseMode = false;
	/// <summary>
	/// Each value selects one case of StartSplash. Start is the tutorial; Good, Ok, Neutral, Bad,
	/// BadNat, BadMan and ManOver are two-page endings that finish with Restart; Credits, Controls
	/// and EVNOLIN return to the title.
	/// </summary>
	public enum SplashType
	{
		Start,
		Good,
		Ok,
		Neutral,
		Bad,
		BadNat,
		BadMan,
		Credits,
		Controls,
		EVNOLIN,
		ManOver
	}
	/// <summary>
	/// The type passed to the latest StartSplash call. The Credits, Controls and EVNOLIN cases
	/// compare against it after each wait and quit if a newer splash has replaced theirs. Update
	/// allows the Escape skip only while it equals Start.
	/// </summary>
	public SplashType currentSplash;
    /// <summary>
    /// Set true when the tutorial hands over to play. RegisterInput sets it to its enableRotation
    /// argument for the length of each step and to false afterwards.
    /// </summary>
    public static bool canRotate = false;
    /// <summary>
    /// Blocks the Escape skip in Update while true. In this class it is only ever cleared, by
    /// RestartValues.
    /// </summary>
    public static bool currentlyInEnd;

    public Texture2D title;
    public Texture2D title360;
    public Texture2D titleUnderline;
    public Texture2D buttonHover;
	/// <summary>
	/// Computed once in Start from the screen size, like the other Rect fields.
	/// </summary>
	private Rect titleArea;
	public GUIStyle bioFont;
	public PlanetScript planetScript;

    /// <summary>
    /// When it is already true at the title, Play goes straight to gameplay through SkippedSplash
    /// after one second. SkipDuringSplash sets it mid-tutorial, which makes every page checkpoint
    /// in StartSplash and every RegisterInput loop exit.
    /// </summary>
    public bool SkipSplash = false;

    private GameScript gameScript;

	/// <summary>
	/// An inspector-editable header and description pair for the credits pages.
	/// </summary>
	[System.Serializable]
	public class Credit
	{
		public string header;
		public string desc;

		/// <summary>
		/// rightOffset is a fraction of the screen width added to every x. For example, 0.5 on a
		/// 1920-pixel screen moves the header from x 38.4 to 998.4, so two credits sit side by
		/// side.
		/// </summary>
		public void Display(float rightOffset = 0)
		{
			// Empty fields are skipped, so an entry may have only a header or only a description.
			if(header != string.Empty)
			{
				Helper.DisplayByWidth(header, Screen.width * 0.02f + rightOffset * Screen.width, Screen.height * 0.375f, Screen.width * 0.25f, PrefabLoaderScript.instance.bioFontHeader);
			}

			if(desc != string.Empty)
			{
				GUI.Box(new Rect(Screen.width * 0.115f + rightOffset * Screen.width, Screen.height * 0.425f, Screen.width * 0.275f, Screen.height * 0.3f), desc, PrefabLoaderScript.instance.bioSplash);
			}
		}
	}
	public Credit[] credits;
	/// <summary>
	/// -1 hides the credit pairs. A value n draws credits[2n] on the left and credits[2n+1] on the
	/// right half. This class only ever sets it to -1.
	/// </summary>
	private int CreditsReel = -1;

	public bool DisplayControls;
	/// <summary>
	/// Chosen in Start between ControlsTexture and ControlsTexture360 by the installation flag.
	/// </summary>
	private Texture2D CurrentControlsTexture;
	public Texture2D ControlsTexture;
	public Texture2D ControlsTexture360;
	private Rect displayControlsRect;

	/// <summary>
	/// The four title buttons, in the order Play, Controls, Credits and info. Their index matches
	/// buttonTextures and the i checks in Update and OnGUI, so buttonTextures needs at least four
	/// entries.
	/// </summary>
	private Rect[] buttonRects;
	public Texture2D[] buttonTextures;

	/// <summary>
	/// The text OnGUI draws each frame. An empty string means that element is not drawn at all.
	/// </summary>
	public static string CurrentSplash = string.Empty;
	public static string CurrentInstructions = string.Empty;
	public static string EndTitle = string.Empty;

	public AudioClip endBadSong;
	public AudioClip endOkSong;
	public AudioClip endGoodSong;

	public InteractiveObject sciTutorialObject;
	public InteractiveObject manuTutorialObject;
	public InteractiveObject natTutorialObject;

    /// <summary>
    /// Set once the tutorial has shown the planets, so SkipDuringSplash neither shows them again
    /// nor waits a second for them.
    /// </summary>
    private bool planetShown = false;
    private bool sciMoved = false;

    private bool ecoObjCreated;

    /// <summary>
    /// The attention particles created by the current RegisterInput step. They are destroyed at the
    /// start and at the end of each step.
    /// </summary>
    private GameObject[] particleList;

    /// <summary>
    /// Keeps FadeIn and FadeOut silent. It is cleared after the first tutorial page and set again
    /// every frame while the title is shown.
    /// </summary>
    public bool doNotPlayFadeSFX = true;

	void Start () 
	{
		// doNotPlayFadeSFX starts true and currentlyInSplash false, so this first call only sets
		// the fade direction and plays no sound.
		FadeIn();

		DisplayTitle = true;

		instance = this;

        // Looked up by object name, so the scene needs a camera object called "MainCamera"
        // carrying GameScript.
        gameScript = GameObject.Find("MainCamera").gameObject.GetComponent<GameScript>();

        // Lets the skip sound in Update play on the first Escape press.
        playedOnce = false;

		// All rects are fractions of the screen captured once here, so they keep their pixel size
		// if the resolution changes later. At 1920x1080 the title area is (432, 378, 1152, 364.5).
		titleArea = new Rect(Screen.width * 0.225f, Screen.height * 0.35f, Screen.width * 0.6f, Screen.height * 0.3375f);

		// Four buttons at 78% of the height, each 20% wide, starting at 3%, 23%, 43% and 70.8% of
		// the width. At 1920 wide the first spans x 57.6 to 441.6, and the second starts exactly
		// where the first ends.
		buttonRects = new Rect[] { new Rect(Screen.width * 0.03f, Screen.height * 0.78f, Screen.width * 0.20f, Screen.height * 0.1f), 
									new Rect(Screen.width * 0.23f, Screen.height * 0.78f, Screen.width * 0.20f, Screen.height * 0.1f),
									new Rect(Screen.width * 0.43f, Screen.height * 0.78f, Screen.width * 0.20f, Screen.height * 0.1f), 
				new Rect(Screen.width * 0.708f, Screen.height * 0.78f, Screen.width * 0.20f, Screen.height * 0.1f) };

		defaultsplashTextRect = new Rect(Screen.width * 0.06f, Screen.height * 0.40f, Screen.width * 0.308f, Screen.height * 0.3806f);
		evnolinSplashTextRect = new Rect(Screen.width * 0.2f, Screen.height * 0.176f, Screen.width * 0.6f, Screen.height * 0.825f);
		creditsSplashTextRect = new Rect(Screen.width * 0.2f, Screen.height * 0.176f, Screen.width * 0.6f, Screen.height * 0.825f);

		// Splash text uses the default rect until the Credits or EVNOLIN case swaps in its wider
		// rect; both restore it on the way out.
		splashTextRect = defaultsplashTextRect;

		// Both branches set the same rect; only the controls texture differs between the two
		// builds.
		if(GlobalScript.isInstallationVersion)
		{
			displayControlsRect = new Rect(0, Screen.height * 0.125f, Screen.width, Screen.height);
			CurrentControlsTexture = ControlsTexture360;
		}
		else
		{
			displayControlsRect = new Rect(0, Screen.height * 0.125f, Screen.width, Screen.height);
			CurrentControlsTexture = ControlsTexture;
		}
		// Starting from alpha 0, the title fades in over about 0.9 seconds at the rate Update
		// uses.
		fader = 0;
		FadeIn();
	}

    public static bool displayTitle = true;
	void Update () 
	{   
        // The static copy is what OnGUI and other scripts read, so it is refreshed from the
        // instance flag every frame.
        if(DisplayTitle)
        {
            displayTitle = true;
        }
        else if(!DisplayTitle)
        {
            displayTitle = false;
        }

		// Title state with no splash running: Space or SSController starts the tutorial, or jumps
		// straight into play when SkipSplash is already set.
		if(!gameStart && !currentlyInSplash && displayTitle && !GlobalScript.inputEnabled)
		{
			if(Input.GetKeyDown(KeyCode.Space) || Input.GetButtonDown("SSController"))
			{
                if (SkipSplash)
                {
                    DisplayTitle = false;
                    // SkippedSplash is invoked by name one second later, with the title already
                    // hidden.
                    Invoke("SkippedSplash", 1);
                }
                else
                {
                    SoundScript.Play(PrefabLoaderScript.instance.startGame);
                    StartCoroutine(StartSplash(SplashType.Start));
                }
			}
		}
		else if(!GlobalScript.inputEnabled && !PlanetScript.isMoving)
		{
			if(Input.GetKeyDown(KeyCode.Escape) || Input.GetButtonDown("SSController"))
			{
				// Only the Start splash can be skipped, and not once it has reached its last page,
				// while paused or during an ending.
				if(!PauseMode && !onLastPage && !currentlyInEnd && currentSplash == SplashType.Start)
				{
                    // playedOnce is set here, so later skip presses in this session stay silent.
                    if (!playedOnce)
                    {
                        SoundScript.Play(PrefabLoaderScript.instance.gameSkip);
                        playedOnce = true;
                    }

					// Restores the default text rect before the remaining tutorial page is shown.
					splashTextRect = defaultsplashTextRect;
					StartCoroutine(SkipDuringSplash());
				}
			}
		}

		// While the title is up, this block reruns every frame. It clears the ending flags, keeps
		// gameplay input off, sets the splash font, stops any ending music and zeroes the building
		// count.
		if(displayTitle && !gameStart)
		{
            onLastPage = false;
            inEnding = false;

			GlobalScript.inputEnabled = false;
            InterfaceScript.changedTimer = false;

			// 3.5% of the screen height. At 1080 pixels that is FloorToInt(37.8) = 37.
			PrefabLoaderScript.instance.bioSplash.fontSize = Mathf.FloorToInt(Screen.height * 0.035f);

            if(audio.isPlaying)
            {
                audio.Stop();
            }

            GlobalScript.numberOfBuildingsTransformed = 0;        

            doNotPlayFadeSFX = true;

            // Flipped so y grows downward, as the GUI rects in buttonRects expect.
            Vector2 mousePos = InterfaceScript.cursorPos;
			mousePos.y = Screen.height - mousePos.y;
		
			for(int i = 0; i < buttonRects.Length; i++)
			{    
                // A press is tested against each rect in turn. Rect.Contains excludes the right
                // edge, so a press on a shared edge between two buttons selects only one of them.
                if (Input.GetButtonDown("AButton") || Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
				{
                    if (!currentlyInSplash && buttonRects[i].Contains(mousePos))
					{
						// The Play button follows the same SkipSplash rule as Space does above.
						if(i == 0 && SkipSplash)
						{
                            DisplayTitle = false;
                            Invoke("SkippedSplash", 1);
						}
						else if(i == 0)
						{
                            SoundScript.Play(PrefabLoaderScript.instance.startGame);
                            StartCoroutine(StartSplash(SplashType.Start));
						}
						if(i == 1)
						{
							StartCoroutine(StartSplash(SplashType.Controls));
						}
						if(i == 2)
						{
							StartCoroutine(StartSplash(SplashType.Credits));
						}
						if(i == 3)
						{
							StartCoroutine(StartSplash(SplashType.EVNOLIN));
						}
					}
				}
			
			}
		}

		// Alpha changes by 1.1 per second, so a full fade takes about 0.91 seconds, or about 0.018
		// per frame at 60 fps. The clamp lands exactly on 0 or 1, which lets the equality test
		// switch back to Idle.
		if(fadeType == FadeType.FadeIn)
		{
            fader = Mathf.Clamp(fader + Time.deltaTime * 1.1f, 0f, 1);
			if(fader == 1)
            {
				fadeType = FadeType.Idle;
            }
		}
		else if(fadeType == FadeType.FadeOut)
		{
            fader = Mathf.Clamp(fader - Time.deltaTime * 1.1f, 0f, 1);
			if(fader == 0)
            {
				fadeType = FadeType.Idle;
            }
        }
	}

	/// <summary>
	/// Sets the direction that Update ramps fader toward. The fade-in sound plays only during a
	/// splash once doNotPlayFadeSFX has been cleared.
	/// </summary>
	public void FadeIn()
	{
		fadeType = FadeType.FadeIn;
        if(!doNotPlayFadeSFX && currentlyInSplash)
        {
		    SoundScript.Play(PrefabLoaderScript.instance.fadeInUI);
        }
	}

	/// <summary>
	/// Like FadeIn, but it also stays silent on the last page reached by a skip.
	/// </summary>
	public void FadeOut()
	{
		fadeType = FadeType.FadeOut;
        if(!doNotPlayFadeSFX && !onLastPage && currentlyInSplash)
        {
		    SoundScript.Play(PrefabLoaderScript.instance.fadeOutUI);
        }
	}

	IEnumerator SkipDuringSplash()
	{
		// Guards against repeated skips. Once SkipSplash is set, later calls end at once.
		if(SkipSplash)
		{
			yield break;
		}

        // Setting this first makes the running StartSplash stop at its next page checkpoint and
        // any waiting RegisterInput loop exit.
        SkipSplash = true;
        gameStart = true;
        // LetGo runs with input briefly enabled and input is turned off again. This is the same
        // bracket RegisterInput uses around OnGrab and LetGo.
        GlobalScript.inputEnabled = true;
		InterfaceScript.instance.LetGo();
		GlobalScript.inputEnabled = false;
		// From the tutorial, the skip jumps to its final page. Any other splash type is cleared
		// and the title is shown again.
		if(currentSplash == SplashType.Start)
		{
            // If the tutorial had not yet shown the planets, they appear here and get one second
            // before the page text.
            if(!planetShown)
            {
                InterfaceScript.naturalPlanet.ShowPlanet(true);
                InterfaceScript.manufacturedPlanet.ShowPlanet(true);
                yield return new WaitForSeconds(1);  
            }

            // Marks the last page so Update won't start another skip and FadeOut plays no sound.
            onLastPage = true;
            yield return new WaitForSeconds(0.1f);

			FadeIn();
            CurrentSplash = "Hover over a planet’s core to monitor its health. You have six minutes to live out what you think happened to the planets, so use your time wisely";
			if(GlobalScript.isInstallationVersion)
			{
				CurrentInstructions = "Press (A) Button\nto continue";
			}
			else
			{
				CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			}

            // The attention effect plays on whichever planet is in front.
            if(InterfaceScript.manufacturedPlanet.m_inFront)
            {
                GameObject.Find("AttentionVFXManu").gameObject.GetComponent<ParticleSystem>().Play();
            }
            else if(InterfaceScript.naturalPlanet.m_inFront)
            {
                GameObject.Find("AttentionVFXNatu").gameObject.GetComponent<ParticleSystem>().Play();
            }

			// Polls once per frame, since WaitForSeconds(0) resumes on the next frame, until one
			// of the continue inputs is pressed.
			while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				!Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton"))
			{
				yield return new WaitForSeconds(0);
			}
		
			FadeOut();

            // Stops whichever of the two attention effects is still playing.
            if(GameObject.Find("AttentionVFXManu").gameObject.GetComponent<ParticleSystem>().isPlaying)
            {
                GameObject.Find("AttentionVFXManu").gameObject.GetComponent<ParticleSystem>().Stop();
            }
            else if(GameObject.Find("AttentionVFXNatu").gameObject.GetComponent<ParticleSystem>().isPlaying)
            {
                GameObject.Find("AttentionVFXNatu").gameObject.GetComponent<ParticleSystem>().Stop();
            }

            SoundScript.Play(PrefabLoaderScript.instance.startGame);
            CurrentSplash = string.Empty;
			CurrentInstructions =  string.Empty;

            // If the natural planet is in front, both planets are hidden, the front flags are
            // swapped after two seconds and both are shown again. Play therefore begins with the
            // manufactured planet in front.
            if(!InterfaceScript.manufacturedPlanet.m_inFront)
            {
                InterfaceScript.manufacturedPlanet.HidePlanet(true);
                InterfaceScript.naturalPlanet.HidePlanet(true);
                yield return new WaitForSeconds(2);
                InterfaceScript.manufacturedPlanet.m_inFront = true;
                InterfaceScript.naturalPlanet.m_inFront = false;
                InterfaceScript.manufacturedPlanet.ShowPlanet(true);
                InterfaceScript.naturalPlanet.ShowPlanet(true);
            }

            // Hands over to gameplay, then holds input off for two more seconds before enabling
            // it.
            SkippedSplash();

            GlobalScript.inputEnabled = false;
            yield return new WaitForSeconds(2);
            GlobalScript.inputEnabled = true;
            onLastPage = false;
		}
		else
		{
            StopCoroutine("FadeIn");
            StopCoroutine("StartSplash");

			CurrentSplash = string.Empty;
			CurrentInstructions =  string.Empty;
			CreditsReel = -1;
			DisplayControls = false;
            currentlyInSplash = false;
            DisplayTitle = true;
			FadeIn();
		}
	}

    /// <summary>
    /// Called directly or invoked by name. It fades out, ends the splash, starts the game timer,
    /// enables input and shows the planets again if they were hidden.
    /// </summary>
    void SkippedSplash()
    {
        StopCoroutine("FadeIn");
        StopCoroutine("StartSplash");
        FadeOut();
        currentlyInSplash = false;
        GameScript.startTime = true;
        GlobalScript.inputEnabled = true;

        if (PlanetScript.planetsHidden)
        {
            InterfaceScript.naturalPlanet.ShowPlanet(true);
            InterfaceScript.manufacturedPlanet.ShowPlanet(true);
        }
    }

	/// <summary>
	/// The alpha applied to every GUI draw in OnGUI. It is ramped only by Update and reset to 0 by
	/// Start and RestartValues.
	/// </summary>
	public float fader;
	void OnGUI()
	{
		// GUI.color tints everything drawn later in this call, so one fade covers the title, the
		// text and the textures alike.
		Color temp = GUI.color;
		temp.a = fader;
		GUI.color = temp;

        // Becomes true when the cursor is over a title button and is passed to InterfaceScript at
        // the end of the call.
        bool rotateCursorOverride = false;

		if(displayTitle)
		{
			// Drawing the title forces gameStart back to false on every GUI pass.
			gameStart = false;
			Vector2 mousePos = InterfaceScript.cursorPos;
			mousePos.y = Screen.height - mousePos.y;

			if(GlobalScript.isInstallationVersion)
			{
				GUI.DrawTexture(titleArea, title360);
			}
			else
			{
				GUI.DrawTexture(titleArea, title);
			}
			GUI.DrawTexture(new Rect(Screen.width * 0.015f, Screen.height * 0.85f, Screen.width * 0.969375f, Screen.height * 0.0275f), titleUnderline);

			// Buttons and their hover hints appear only when no splash is running.
			if(!currentlyInSplash)
			{ 
				for(int i = 0; i < buttonRects.Length; i ++)
				{
					GUI.DrawTexture(buttonRects[i], buttonTextures[i], ScaleMode.ScaleToFit);

					if(!currentlyInSplash && buttonRects[i].Contains(mousePos))
					{
						// The highlight is inset 5% of the width on each side, lowered by 7.5% of
						// the height and raised by 0.5%. The last button keeps its full width. For
						// button 0 at 1920x1080 the highlight is (153.6, 837, 192, 27).
						Rect temprect = new Rect(buttonRects[i].x + Screen.width * (i == 3 ? 0 : 0.05f), buttonRects[i].y + Screen.height * -0.005f, buttonRects[i].width - Screen.width * (i == 3 ? 0 : 0.1f), buttonRects[i].height - Screen.height * 0.075f);
						GUI.DrawTexture(temprect, buttonHover, ScaleMode.StretchToFill);

                        rotateCursorOverride = true;

						if(i == 0)
						{
							if(GlobalScript.isInstallationVersion)
							{
								CurrentInstructions = "Press (A) Button to play BioHarmonious";
							}
							else
							{
								CurrentInstructions = "Click mouse to play BioHarmonious";
							}
						}
						else if(i == 1)
						{
							if(GlobalScript.isInstallationVersion)
							{
								CurrentInstructions = "Press (A) Button to view Controls";
							}
							else
							{
								CurrentInstructions = "Click mouse to view Controls";
							}
						}
						else if(i == 2)
						{
							if(GlobalScript.isInstallationVersion)
							{
								CurrentInstructions = "Press (A) Button to view Credits";
							}
							else
							{
								CurrentInstructions = "Click mouse to view Credits";
							}
						}
						else if(i == 3)
						{
							if(GlobalScript.isInstallationVersion)
							{
								CurrentInstructions = "Press (A) Button to learn about\nGreen Canvas Collective";
							}
							else
							{
								CurrentInstructions = "Click mouse to learn about\nGreen Canvas Collective";
							}
						}
					}
				}

				// With no button hovered, the hint explains how to move the cursor.
				if(!rotateCursorOverride)
				{
					if(GlobalScript.isInstallationVersion)
					{
						CurrentInstructions = "Use Right Stick to move Cursor";
					}
					else
					{
						CurrentInstructions = "Use Mouse to move Cursor";
					}
				}
				
				Helper.DisplayByWidth(CurrentInstructions, GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
			}
		}

		// Splash content is drawn during any splash or while paused. Each element is skipped when
		// its string is empty or its flag is off.
		if(currentlyInSplash || PauseMode)
		{
			if(CurrentSplash != string.Empty)
			{
				GUI.Box(splashTextRect, CurrentSplash, PrefabLoaderScript.instance.bioSplash);
			}
			if(CurrentInstructions != string.Empty)
			{
				Helper.DisplayByWidth(CurrentInstructions, GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
			}
			// CreditsReel n shows the pair at indices 2n and 2n+1, the second shifted to the right
			// half.
			if(CreditsReel >= 0)
			{
				if(credits.Length >= CreditsReel * 2)
				{
					credits[CreditsReel * 2].Display();
				}
				if(credits.Length >= CreditsReel * 2 + 1)
				{
					credits[CreditsReel * 2 + 1].Display(0.5f);
				}
			}
			if(DisplayControls)
			{
				GUI.DrawTexture(displayControlsRect, CurrentControlsTexture, ScaleMode.ScaleToFit);
			}

            // The ending's heading is drawn at the left, above the splash text.
            if(inEnding)
            {
                Helper.DisplayByWidth(EndTitle, Screen.width * 0.02f, Screen.height * 0.35f, Screen.width * 0.25f, PrefabLoaderScript.instance.bioFontHeader);
            }
		}

		// Written on every GUI pass, so the override drops back to false as soon as no button is
		// hovered.
		InterfaceScript.rotateCursorOverride = rotateCursorOverride;
	}

	/// <summary>
	/// The text rect in use, plus the three layouts it switches between. All are set once in Start.
	/// </summary>
	Rect defaultsplashTextRect;
	Rect splashTextRect;
	Rect evnolinSplashTextRect;
	Rect creditsSplashTextRect;

	Rect endingSplashRect;

	/// <summary>
	/// Starts at Idle, the enum's first value, until Start calls FadeIn.
	/// </summary>
	FadeType fadeType;

	private enum FadeType
	{
		Idle,
		FadeIn,
		FadeOut
	}

    /// <summary>
    /// Reset in Start and set by the first Escape skip, so the skip sound plays at most once per
    /// session.
    /// </summary>
    public bool playedOnce;
	/// <summary>
	/// Runs one splash sequence chosen by type. It clears the previous splash's text, credits and
	/// controls, marks the splash and game as started, and records the type. Each case then fades
	/// pages in and out, waiting on timed delays and on presses polled frame by frame.
	/// </summary>
	public IEnumerator StartSplash(SplashType type = SplashType.Start)
	{
		GlobalScript.inputEnabled = false;
		currentlyInSplash = true;
		CurrentSplash = string.Empty;
		CurrentInstructions = string.Empty;
		CreditsReel = -1;
		DisplayControls = false;
		// This stops title input in Update until OnGUI clears it again while the title is shown.
		gameStart = true;
		currentSplash = type;
        
		switch(type)
		{
		    // The tutorial fades out the title over one second, hides it and shows the first page,
		    // which needs only a press.
		    case SplashType.Start:
			    FadeOut();
			    yield return new WaitForSeconds(1);

			    DisplayTitle = false;

			    FadeIn();
			    CurrentSplash = "There once was a story of\n two planets whose fates were intertwined ";
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button to continue\n\nPress Start at any time \nto skip the tutorial";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse to continue\n\nPress Escape key at any time \nto skip the tutorial";
			    }
			    // The first page is polled directly, without RegisterInput, because the planets
			    // are not shown yet. Escape is handled separately in Update.
			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton"))
			    {
				    yield return new WaitForSeconds(0);
			    }

                // From here on, fade transitions play their sounds.
                doNotPlayFadeSFX = false;
			    FadeOut();
                yield return new WaitForSeconds(1);

                // Each page ends with this check, so a skip stops the tutorial at a page boundary
                // and SkipDuringSplash takes over the screen.
                if(SkipSplash)
                {
                    yield break;
                }
			
			    // The planets first appear here, and planetShown records that for the skip path.
			    InterfaceScript.naturalPlanet.ShowPlanet(true);
			    InterfaceScript.manufacturedPlanet.ShowPlanet(true);
                planetShown = true;

			    CurrentSplash = "One was a Manufactured Planet, with limited signs of life";
			    FadeIn();

			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Rotate the Right Stick to Rotate the Planet";
			    }
			    else
			    {
				    CurrentInstructions = "Use the left and right arrows on your keyboard to rotate the planet";
			    }
			    // Yielding on StartCoroutine suspends this coroutine until the step finishes,
			    // which happens when the player has turned the planet enough or a skip happens.
			    yield return StartCoroutine(RegisterInput("TurnPlanet"));

                // Success sound for the rotation step. The later steps advance without one.
                PlaySuccess();
			
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) while hovering Cursor over the planet in the back to switch views";
                }
			    else
			    {
				    CurrentInstructions = "Click the planet in the back to switch views";
			    }
			
			    // Waits until the player switches the front and back planets.
			    yield return StartCoroutine(RegisterInput("WaitForSwitch"));

                CurrentInstructions = string.Empty;

			    FadeOut();
			    yield return new WaitForSeconds(2);

                if(SkipSplash)
                {
                    yield break;
                }

			    FadeIn();

			    CurrentSplash = "The other was a Natural Planet, flourishing with life and prosperous creatures ";
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    yield return StartCoroutine(RegisterInput("TurnPage"));

			    FadeOut();
			    yield return new WaitForSeconds(2);

                if(SkipSplash)
                {
                    yield break;
                }

			    FadeIn();
			    CurrentSplash = "One day, scientists from the Manufactured Planet learned \nthat the Natural Planet was starting to suffer from the illness \nof the Manufactured Planet";
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    yield return StartCoroutine(RegisterInput("TurnPage"));

			    FadeOut();
			    yield return new WaitForSeconds(2);

                if(SkipSplash)
                {
                    yield break;
                }

			    FadeIn();
			    CurrentSplash = "From their research, they realized that the Manufactured Planet needed to improve its health if both planets were to survive ";
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    yield return StartCoroutine(RegisterInput("TurnPage"));

			    FadeOut();
			    yield return new WaitForSeconds(2);

                if(SkipSplash)
                {
                    yield break;
                }

			    FadeIn();
                CurrentSplash = "They decided to take a Natural creature home to the Manufactured Planet in hopes it would help begin the healing";
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) while hovering Cursor over a Natural Object to pick it up";
			    }
			    else
			    {
				    CurrentInstructions = "Click on a Natural Object to pick it up";
			    }
			    // Grab a natural object on the front planet, then drop it on the back planet.
			    yield return StartCoroutine(RegisterInput("PickUpNatural"));

			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) while hovering the Natural Object over the planet in the back to take it to the Manufactured Planet";
			    }
			    else
			    {
				    CurrentInstructions = "Click on the planet in the back while hovering the Natural Object over it to take it to the Manufactured Planet";
			    }
			    yield return StartCoroutine(RegisterInput("WaitForDrop"));
                CurrentInstructions = string.Empty;
			    FadeOut();
			    yield return new WaitForSeconds(2);

                if(SkipSplash)
                {
                    yield break;
                }

			    FadeIn();
			    CurrentSplash = "Taking the Natural Object from its home caused the Natural Planet's health to diminish and \nthe Manufactured Planet's \nhealth to improve";
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Click on a Scientist to pick one up. Use left and right arrows to rotate the Planet if you cannot see any";
			    }
			    else
			    {
				    CurrentInstructions = "Click on the Scientist to pick her up. Use left and right arrows to rotate the Planet if you cannot see her";
			    }
			    // The same carry step with a person: an object whose name contains "resident" or
			    // "scientist".
			    yield return StartCoroutine(RegisterInput("PickUpPerson"));
			
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) while hovering the Scientist over the planet in the back to take her home";
			    }
			    else
			    {
				    CurrentInstructions = "Click on the planet in the back while hovering the Scientist over it to take her home";
			    }
			    yield return StartCoroutine(RegisterInput("WaitForDrop"));
                CurrentInstructions = string.Empty;
			    FadeOut();
			    yield return new WaitForSeconds(2);

                if(SkipSplash)
                {
                    yield break;
                }

			    FadeIn();			
			    CurrentSplash = "The Scientists knew that in order to save both planets: compromises would be needed";
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) while hovering Cursor over the planet in the back to switch views";
			    }
			    else
			    {
				    CurrentInstructions = "Click the planet in the back to switch views";
			    }
			    yield return StartCoroutine(RegisterInput("WaitForSwitch"));
                CurrentInstructions = string.Empty;
			
			    FadeOut();
			    yield return new WaitForSeconds(2);

                if(SkipSplash)
                {
                    yield break;
                }

			    FadeIn();
			    CurrentSplash = "Time was slipping away. If they didn't act quickly and boldly, both planets would be in danger";
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    yield return StartCoroutine(RegisterInput("TurnPage"));

			    FadeOut();
			    yield return new WaitForSeconds(2);

                if(SkipSplash)
                {
                    yield break;
                }

                FadeIn();
                CurrentSplash = "The Scientists knew that the inhabitants could improve their lives by transforming their Manufactured Buildings using Natural Objects";
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) while hovering over the Natural Object to pick it up. Rotate the planet by using the Right Stick if you cannot see it";
			    }
			    else
			    {
				    CurrentInstructions = "Find the Natural Object and pick it up. Use left and right arrows to rotate the Planet if it is not in view ";
			    }
			    yield return StartCoroutine(RegisterInput("PickUpNatural"));

			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) while hovering over the Natural Object over a Manufatcured Building to transform it into a Naturally Manufactured Building";
			    }
			    else
			    {
				    CurrentInstructions = "Click a Manufactured Building while hovering the Natural Object over it to transform it into a Naturally Manufactured Building";
			    }
			    // Drops the held natural object onto a manufactured building of the front planet.
			    yield return StartCoroutine(RegisterInput("Transform"));
			    CurrentInstructions = string.Empty;

			    FadeOut();
			    yield return new WaitForSeconds(2);

                if(SkipSplash)
                {
                    yield break;
                }

			    FadeIn();
			    CurrentSplash = "They decided to call this process BioHarmony - sharing the planet's wisdom about how to live and prosper in harmony with the natural world";
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    // The reading pages pass false, so canRotate stays off while they wait for a
			    // press.
			    yield return StartCoroutine(RegisterInput("TurnPage", false));

			    FadeOut();
			    yield return new WaitForSeconds(2);

                if(SkipSplash)
                {
                    yield break;
                }

			    FadeIn();
			    CurrentSplash = "The Scientists determined that they only had eight short moon phases to save both planets, which translates into six minutes on Earth ";
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    yield return StartCoroutine(RegisterInput("TurnPage", false));

			    FadeOut();
			    yield return new WaitForSeconds(2);

                if(SkipSplash)
                {
                    yield break;
                }

			    FadeIn();
			    CurrentSplash = "Some say the inhabitants never learned from their mistakes, unable to improve their buildings' designs. Others say they took too much from nature, causing both planets to suffer";
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    yield return StartCoroutine(RegisterInput("TurnPage", false));
			
			    FadeOut();
			    yield return new WaitForSeconds(2);

                if(SkipSplash)
                {
                    yield break;
                }

			    FadeIn();
			    CurrentSplash = "And yet there are few who think that the inhabitants were able to find the perfect harmony of nature and machine";
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    yield return StartCoroutine(RegisterInput("TurnPage", false));

			    FadeOut();
			    yield return new WaitForSeconds(2);

                if(SkipSplash)
                {
                    yield break;
                }

			    FadeIn();
			    CurrentSplash = "What do you think happened? There are seven possible endings, play the game in different ways to discover them all  ";
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    yield return StartCoroutine(RegisterInput("TurnPage", false));

			    FadeOut();
			    yield return new WaitForSeconds(2);

                if(SkipSplash)
                {
                    yield break;
                }

			    FadeIn();
			    CurrentSplash = "Hover over interactable objects to learn more about them. Clicking on some will pick them up or give you more information";
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    yield return StartCoroutine(RegisterInput("TurnPage", false));

			    FadeOut();
			    yield return new WaitForSeconds(2);

			    if(SkipSplash)
			    {
				    yield break;
			    }

				FadeIn();
				CurrentSplash = "Hover over a planet’s core to monitor its health. You have six minutes to live out what you think happened to the planets, so use your time wisely";
				if(GlobalScript.isInstallationVersion)
				{
					CurrentInstructions = "Press (A) Button\nto continue";
				}
				else
				{
					CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
				}

				 // The last page points at the front planet with its attention effect, as the skip
				 // path does.
				 if(InterfaceScript.manufacturedPlanet.m_inFront)
				{
					GameObject.Find("AttentionVFXManu").gameObject.GetComponent<ParticleSystem>().Play();
				}
				else if(InterfaceScript.naturalPlanet.m_inFront)
				{
					GameObject.Find("AttentionVFXNatu").gameObject.GetComponent<ParticleSystem>().Play();
				}

				yield return StartCoroutine(RegisterInput("TurnPage", false));

                // Clears the text and stops the attention effect before play begins.
                CurrentSplash = string.Empty;
                CurrentInstructions = string.Empty;

                if(GameObject.Find("AttentionVFXManu").gameObject.GetComponent<ParticleSystem>().isPlaying)
                {
                    GameObject.Find("AttentionVFXManu").gameObject.GetComponent<ParticleSystem>().Stop();
                }
                else if(GameObject.Find("AttentionVFXNatu").gameObject.GetComponent<ParticleSystem>().isPlaying)
                {
                    GameObject.Find("AttentionVFXNatu").gameObject.GetComponent<ParticleSystem>().Stop();
                }

                // Start sound, then a one-second pause before input, the game timer and rotation
                // are enabled.
                SoundScript.Play(PrefabLoaderScript.instance.startGame);

                yield return new WaitForSeconds(1);

			    GlobalScript.inputEnabled = true;
			    GameScript.startTime = true;
                canRotate = true;

			    break;
		    // Endings start the song in parallel, which plays after 2.5 seconds. Each shows two
		    // pages, each waiting for a press and a two-second fade. The ending then stops the
		    // music, clears the text and invokes Restart after half a second.
		    case SplashType.Good:

                StartCoroutine(PlayEndSong(endGoodSong));

                FadeIn();

                inEnding = true;
			    CurrentSplash = endingGoodPage1;
                EndTitle = "Ending: BioHarmonious!";
			
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }

			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton"))
			    {
				    yield return new WaitForSeconds(0);
			    }

			    FadeOut();
			    yield return new WaitForSeconds(2);

			    FadeIn();
			    CurrentSplash = endingGoodPage2;
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }

			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton"))
			    {
				    yield return new WaitForSeconds(0);
			    }
			    FadeOut();
			    yield return new WaitForSeconds(2);

                audio.Stop();

                inEnding = false;
                EndTitle = string.Empty;
			    CurrentSplash = string.Empty;
			    CurrentInstructions = string.Empty;
			    // Restart is invoked by name, so it runs after this coroutine has reached the end
			    // of its switch.
			    Invoke("Restart", 0.5f);

			    break;
		    case SplashType.Ok:
                
                StartCoroutine(PlayEndSong(endOkSong));

			    FadeIn();

                inEnding = true;
                EndTitle = "Ending: Stable...";
			    CurrentSplash = endingOkPage1;
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			
			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton"))
			    {
				    yield return new WaitForSeconds(0);
			    }
			
			    FadeOut();
			    yield return new WaitForSeconds(2);

			    FadeIn();
			    CurrentSplash = endingOkPage2;
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton"))
			    {
				    yield return new WaitForSeconds(0);
			    }
			    FadeOut();
			    yield return new WaitForSeconds(2);

                audio.Stop();

                inEnding = false;
                EndTitle = string.Empty;
			    CurrentSplash = string.Empty;
			    CurrentInstructions = string.Empty;
			    Invoke("Restart", 0.5f);
			
			    break;
		    case SplashType.Neutral:
                
                // The neutral ending reuses the Ok song.
                StartCoroutine(PlayEndSong(endOkSong));

			    FadeIn();

                inEnding = true;
                EndTitle = "Ending: Unfortunate Attempt";
			    CurrentSplash = endingNeutralPage1;
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton"))
			    {
				    yield return new WaitForSeconds(0);
			    }
			
			    FadeOut();
			    yield return new WaitForSeconds(2);

			    FadeIn();
			    CurrentSplash = endingNeutralPage2;
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton"))
			    {
				    yield return new WaitForSeconds(0);
			    }
			    FadeOut();
			    yield return new WaitForSeconds(2);
			
                audio.Stop();

                inEnding = false;
                EndTitle = string.Empty;
			    CurrentSplash = string.Empty;
			    CurrentInstructions = string.Empty;
			    Invoke("Restart", 0.5f);

			    break;
		    case SplashType.Bad:
                
                StartCoroutine(PlayEndSong(endBadSong));
			
			    FadeIn();

                inEnding = true;
                // This heading string starts with a space, unlike the other ending titles.
                EndTitle = " Ending: Destroyed";
			    CurrentSplash = endingBadPage1;
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			
			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton"))
			    {
				    yield return new WaitForSeconds(0);
			    }
			
			    FadeOut();
			    yield return new WaitForSeconds(2);
			
			    FadeIn();
			    CurrentSplash = endingBadPage2;
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton"))
			    {
				    yield return new WaitForSeconds(0);
			    }
			    FadeOut();
			    yield return new WaitForSeconds(2);
			
                audio.Stop();

                inEnding = false;
                EndTitle = string.Empty;
			    CurrentSplash = string.Empty;
			    CurrentInstructions = string.Empty;
			    Invoke("Restart", 0.5f);
			
			    break;
		
		    case SplashType.BadNat:
                
                StartCoroutine(PlayEndSong(endBadSong));

			    FadeIn();

                inEnding = true;
                EndTitle = "Ending: Unnaturally Imbalanced";
			    CurrentSplash = endingNatBadPage1;
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton"))
			    {
				    yield return new WaitForSeconds(0);
			    }
			
			    FadeOut();
			    yield return new WaitForSeconds(2);
			
			    FadeIn();
			    CurrentSplash = endingNatBadPage2;
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton"))
			    {
				    yield return new WaitForSeconds(0);
			    }
			    FadeOut();
			    yield return new WaitForSeconds(2);
			
                audio.Stop();

                inEnding = false;
                EndTitle = string.Empty;
			    CurrentSplash = string.Empty;
			    CurrentInstructions = string.Empty;
			    Invoke("Restart", 0.5f);
			
			    break;
		
		    case SplashType.BadMan:
			
                StartCoroutine(PlayEndSong(endBadSong));

			    FadeIn();

                inEnding = true;
                EndTitle = "Ending: A Manufactured Disproportion";
			    CurrentSplash = endingManBadPage1;
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton"))
			    {
				    yield return new WaitForSeconds(0);
			    }
			
			    FadeOut();
			    yield return new WaitForSeconds(2);
			
			    FadeIn();
			    CurrentSplash = endingManBadPage2;
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton"))
			    {
				    yield return new WaitForSeconds(0);
			    }
			    FadeOut();
			    yield return new WaitForSeconds(2);
			
                audio.Stop();

                inEnding = false;
                EndTitle = string.Empty;
			    CurrentSplash = string.Empty;
			    CurrentInstructions = string.Empty;
			    Invoke("Restart", 0.5f);
			
			    break;
		    // Credits fade out the title, shrink the splash font to 2.7% of the height (29 pixels
		    // at 1080) and use the wide credits rect.
		    case SplashType.Credits:
			    FadeOut();
			    yield return new WaitForSeconds(1);

			    PrefabLoaderScript.instance.bioSplash.fontSize = Mathf.FloorToInt(Screen.height * 0.027f);

			    DisplayTitle = false;

			    splashTextRect = creditsSplashTextRect;

                // If another StartSplash changed currentSplash during the wait, this older run
                // stops without touching the screen.
                if(currentSplash != SplashType.Credits)
                {
                    yield break;
                }

			    FadeIn();

			    // A fixed string shown as a single page. CreditsReel stays at -1, so no Credit
			    // entries are drawn with it.
			    CurrentSplash = "\nJordan Vale\nDesigner, Developer, Writer & Project Manager\n\nSam Rivers\nArt Director, Concept & In-Game Artist\n\nAlex Morrow\nProgrammer\n\nChris Lantern\nSound Designer & Composer\n\nRobin Hale\nAnimator, Concept & Visual Effects Artist\n\nTaylor Quill\nQuality Assurance Tester\n\nBioHarmonious is made possible with generous support from the Bright Horizon Trust ";
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    // Besides the usual inputs, Escape and SSController also leave the credits.
			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton") &&
					!Input.GetKeyDown(KeyCode.Escape) && !Input.GetButtonDown("SSController"))
			    {
				    yield return new WaitForSeconds(0);
			    }
			    FadeOut();

                // Checked again after the press so a newer splash keeps control of the screen.
                if(currentSplash != SplashType.Credits)
                {
                    yield break;
                }

			    yield return new WaitForSeconds(2);

			    // Restores the default rect and font size before the title returns, since the
			    // tutorial and the endings share them.
			    splashTextRect = defaultsplashTextRect;
			    CurrentSplash = string.Empty;
			    CurrentInstructions = string.Empty;

			    PrefabLoaderScript.instance.bioSplash.fontSize = Mathf.FloorToInt(Screen.height * 0.035f);

			    DisplayTitle = true;

			    FadeIn();
			    yield return new WaitForSeconds(1);
			    break;
		    // Controls show the full-screen controls texture. Y, Escape and SSController also
		    // close it.
		    case SplashType.Controls:

			    FadeOut();
			    yield return new WaitForSeconds(1);

			    DisplayTitle = false;

                if(currentSplash != SplashType.Controls)
                {
                    yield break;
                }
            
			    FadeIn();

			    DisplayControls = true;
			
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }

			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton") && !Input.GetButtonDown("YButton") &&
					!Input.GetKeyDown(KeyCode.Escape) && !Input.GetButtonDown("SSController"))
			    {
				    yield return new WaitForSeconds(0);
			    }
			    FadeOut();

                if(currentSplash != SplashType.Controls)
                {
                    yield break;
                }

			    yield return new WaitForSeconds(2);

			    DisplayControls = false;
			    CurrentSplash = string.Empty;
			    CurrentInstructions = string.Empty;

                // Checked a third time because the two-second fade leaves room for another splash
                // to start.
                if(currentSplash != SplashType.Controls)
                {
                    yield break;
                }

			    DisplayTitle = true;

			    FadeIn();
			    yield return new WaitForSeconds(1);
			    break;
		    // Shows a fixed text page in the wide rect and restores the default rect before
		    // returning to the title.
		    case SplashType.EVNOLIN:
			
			    FadeOut();
			    yield return new WaitForSeconds(1);
			
			    DisplayTitle = false;
			
			    splashTextRect = evnolinSplashTextRect;
                
                if(currentSplash != SplashType.EVNOLIN)
                {
                    yield break;
                }

			    FadeIn();
			
			    CurrentSplash = "\nGreen Canvas Collective creates \ncontemporary art exhibitions and projects \naround the world to address \ncritical, social and environmental issues.\nWe harness the power of art to promote awareness, \nprovoke dialogue and inspire action.\n\nFollow us on Twitter \n@GreenCanvasArt \n\nLike us on Facebook \n\nor visit us at \ngreencanvas.example\n";
			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }
			    // This page closes on Escape or the Select button rather than SSController.
			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton") &&
					!Input.GetKeyDown(KeyCode.Escape) && !Input.GetButtonDown("Select"))
			    {
				    yield return new WaitForSeconds(0);
			    }
			    FadeOut();

                if(currentSplash != SplashType.EVNOLIN)
                {
                    yield break;
                }

                yield return new WaitForSeconds(1);
			    splashTextRect = defaultsplashTextRect;
			    CurrentSplash = string.Empty;
			    CurrentInstructions = string.Empty;
			    DisplayTitle = true;
			    FadeIn();
			    yield return new WaitForSeconds(2);
			    break;
		
            // An ending whose two pages are fixed strings instead of inspector fields. It uses the
            // Ok song.
            case SplashType.ManOver:
			    
                StartCoroutine(PlayEndSong(endOkSong));

                FadeIn();

                inEnding = true;
                EndTitle = "Ending: Over Manufacturing";
			    CurrentSplash = "The Manufactured Planet prospered but ultimately took too much away from the Natural Planet";

			    if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }

			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton"))
			    {
				    yield return new WaitForSeconds(0);
			    }
			
			    FadeOut();
			    yield return new WaitForSeconds(2);

			    FadeIn();

			    CurrentSplash = "The Natural Planet could not sustain itself, causing both planets to die";

                if(GlobalScript.isInstallationVersion)
			    {
				    CurrentInstructions = "Press (A) Button\nto continue";
			    }
			    else
			    {
				    CurrentInstructions = "Press Space Bar or Click Mouse\nto continue";
			    }

			    while(!Input.GetKeyDown(KeyCode.Space) && !Input.GetMouseButtonDown(0) && 
				    !Input.GetMouseButtonDown(1) && !Input.GetButtonDown("AButton"))
			    {
				    yield return new WaitForSeconds(0);
			    }
			    FadeOut();
			    yield return new WaitForSeconds(2);

                audio.Stop();

                inEnding = false;
                EndTitle = string.Empty;
			    CurrentSplash = string.Empty;
			    CurrentInstructions = string.Empty;
			    Invoke("Restart", 0.5f);
			    break;
		}
        
        // Reached only when the chosen case runs to its end. A tutorial cut short by a skip leaves
        // this to SkipDuringSplash and SkippedSplash.
        currentlyInSplash = false;
    }

    /// <summary>
    /// Plays the clip on this object's AudioSource after 2.5 seconds. The ending case stops it once
    /// its pages are done.
    /// </summary>
    public IEnumerator PlayEndSong(AudioClip clip)
    {
        yield return new WaitForSeconds(2.5f);
        audio.clip = clip;
        audio.Play();
    }

    /// <summary>
    /// Waits for one tutorial action named by inputType and also returns as soon as SkipSplash is
    /// set. The front and back planets are chosen once, on entry, from naturalPlanet.m_inFront. A
    /// name that matches no case leaves the switch at once and only runs the cleanup.
    /// </summary>
    public IEnumerator RegisterInput(string inputType, bool enableRotation = true)
    {
        bool conditionMet = false;

        PlanetScript frontPlanet = InterfaceScript.naturalPlanet.m_inFront ? InterfaceScript.naturalPlanet : InterfaceScript.manufacturedPlanet;
        PlanetScript backPlanet = InterfaceScript.naturalPlanet.m_inFront ? InterfaceScript.manufacturedPlanet : InterfaceScript.naturalPlanet;

        InteractiveObject interObj = null;

        // Removes the particles left by the previous step before new ones are made.
        if(particleList != null && particleList.Length > 0)
        {
            foreach(var particle in particleList)
            {
                DestroyImmediate(particle);
            }
        }

        // canRotate holds enableRotation for the length of the step and is cleared when the step
        // ends.
        canRotate = enableRotation;

        switch(inputType)
        {
            // Any continue input ends the step. The front planet still follows the rotation input
            // meanwhile.
            case "TurnPage":
                while(!conditionMet && !SkipSplash)
                {
                    frontPlanet.RotatePlanet(InterfaceScript.xRot);
                    if (Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0) ||
                        Input.GetMouseButtonDown(1) || Input.GetButtonDown("AButton"))
                    {
                        conditionMet = true;
                    }
                    yield return new WaitForSeconds(0);
                }
                break;
            case "TurnPlanet":

                float rotationAmount = 0;

                // Adds up the absolute rotation input each frame until it reaches 100. With |xRot|
                // of 2.5 per frame that takes 40 frames. A key pressed on the frame the total
                // passes 100 delays the exit by one frame.
                while((rotationAmount < 100f || Input.anyKeyDown) && !SkipSplash)
                {
                    PlayErrorOnBadInput();
                    rotationAmount += Mathf.Abs(InterfaceScript.xRot);
                    frontPlanet.RotatePlanet(InterfaceScript.xRot);
                    yield return new WaitForSeconds(0);
                }

                break;
            case "WaitForSwitch":

                // Marks the back planet. X or Tab switch the planets directly. A click switches
                // them only if the back planet is hovered; any other click plays the error sound.
                particleList = CreateAttentionParticle(backPlanet.gameObject);

                while(!conditionMet && !SkipSplash)
                {
                    PlayErrorOnBadInput();
                    frontPlanet.RotatePlanet(InterfaceScript.xRot);

                    if(Input.GetButtonDown("XButton") || Input.GetKey(KeyCode.Tab))
                    {
                        planetScript.SwitchPlanets();
                        conditionMet = true;
                    }
                    if (Input.GetButtonDown("AButton") || Input.GetButtonDown("XButton") || Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
                    {
                        if (InterfaceScript.instance.m_hoveredObject == backPlanet)
                        {
                            planetScript.SwitchPlanets();
                            conditionMet = true;
                        }

                        if(!conditionMet)
                        {
                            PlayError();
                        }
                    }
                    yield return new WaitForSeconds(0);
                }
                
                break;
            case "PickUpNatural":

                // Marks every natural object under the front planet, then waits for a click on a
                // hovered natural object and grabs it.
                InteractiveObject[] objects = frontPlanet.gameObject.GetComponentsInChildren<InteractiveObject>();

                List<GameObject> objectList = new List<GameObject>();
                foreach(InteractiveObject obj in objects)
                {
                    if(obj.m_type == ObjectType.Natural)
                    {
                        objectList.Add(obj.gameObject);
                    }
                }
                particleList = CreateAttentionParticle(objectList.ToArray());

                while(!conditionMet && !SkipSplash)
                {
                    PlayErrorOnBadInput();
                    
                    frontPlanet.RotatePlanet(InterfaceScript.xRot);  
                    
                    interObj = InterfaceScript.instance.m_hoveredObject != null ? InterfaceScript.instance.m_hoveredObject.gameObject.GetComponent<InteractiveObject>() : null;

                    if(Input.GetButtonDown("AButton") || Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
                    {
						if(interObj != null && interObj.m_type == ObjectType.Natural)
                        {
							// Input is enabled only for the OnGrab call and disabled again, so
							// gameplay input stays off between tutorial steps.
							GlobalScript.inputEnabled = true;
                            InterfaceScript.instance.OnGrab();
                            GlobalScript.inputEnabled = false;
							conditionMet = true;
                        }
						
						if(!conditionMet)
						{
							PlayError();
						}
                    }

                    yield return new WaitForSeconds(0);
                }
                break;
            case "PickUpManufactured":

                 // The same as PickUpNatural, but the targets are manufactured objects not tagged
                 // "inhabitant".
                 objects = frontPlanet.gameObject.GetComponentsInChildren<InteractiveObject>();

                 objectList = new List<GameObject>();
                foreach(InteractiveObject obj in objects)
                {
                    if(obj.m_type == ObjectType.Manufactured && obj.tag != "inhabitant")
                    {
                        objectList.Add(obj.gameObject);
                    }
                }
                particleList = CreateAttentionParticle(objectList.ToArray());
                
                while(!conditionMet && !SkipSplash)
                {
                    PlayErrorOnBadInput();
                    
                    frontPlanet.RotatePlanet(InterfaceScript.xRot);  
                    
                    interObj = InterfaceScript.instance.m_hoveredObject != null ? InterfaceScript.instance.m_hoveredObject.gameObject.GetComponent<InteractiveObject>() : null;

                    if(Input.GetButtonDown("AButton") || Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
                    {                     
						if(interObj != null && interObj.m_type == ObjectType.Manufactured && interObj.tag != "inhabitant")
                        {
							GlobalScript.inputEnabled = true;
                            InterfaceScript.instance.OnGrab();
                            GlobalScript.inputEnabled = false;
							conditionMet = true;
                        }
						
						if(!conditionMet)
						{
							PlayError();
						}
                    }

                    yield return new WaitForSeconds(0);
                }
                break;
            case "PickUpPerson":

                List<GameObject> peopleList = new List<GameObject>();
                objects = frontPlanet.gameObject.GetComponentsInChildren<InteractiveObject>();
                foreach(InteractiveObject obj in objects)
                {
                    // People are matched by a case-insensitive name test. The same test decides a
                    // valid click below.
                    if(obj.name.ToLower().Contains("resident") || obj.name.ToLower().Contains("scientist"))
                    {
                        peopleList.Add(obj.gameObject);
                    }
                }
                particleList = CreateAttentionParticle(peopleList.ToArray());
                
                while(!conditionMet && !SkipSplash)
                {
                    PlayErrorOnBadInput();
                    
                    frontPlanet.RotatePlanet(InterfaceScript.xRot);

					interObj = InterfaceScript.instance.m_hoveredObject != null ? InterfaceScript.instance.m_hoveredObject.gameObject.GetComponent<InteractiveObject>() : null;

                    if (Input.GetButtonDown("AButton") || Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
                    {                     
						if(interObj != null)
                        {
							if(interObj.name.ToLower().Contains("resident") || interObj.name.ToLower().Contains("scientist"))
							{
								GlobalScript.inputEnabled = true;
                            	InterfaceScript.instance.OnGrab();
                            	GlobalScript.inputEnabled = false;
								conditionMet = true;
							}
                        }
						
						if(!conditionMet)
						{
							PlayError();
						}
                    }

                    yield return new WaitForSeconds(0);
                }
                break;
            case "Transform":

                // Marks the manufactured buildings. A click counts only when the raycast through
                // the held object lands on one of them, and LetGo then drops the object there.
                objects = frontPlanet.gameObject.GetComponentsInChildren<InteractiveObject>();

                objectList = new List<GameObject>();
                foreach(InteractiveObject obj in objects)
                {
                    if(obj.m_type == ObjectType.Manufactured && obj.tag != "inhabitant")
                    {
                        objectList.Add(obj.gameObject);
                    }
                }
                particleList = CreateAttentionParticle(objectList.ToArray());

                while(!conditionMet && !SkipSplash)
                {
                    PlayErrorOnBadInput();

                    frontPlanet.RotatePlanet(InterfaceScript.xRot);

                    interObj = InterfaceScript.instance.m_hoveredObject != null ? InterfaceScript.instance.m_hoveredObject.gameObject.GetComponent<InteractiveObject>() : null;

                    if(Input.GetButtonDown("AButton") || Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
                    {    
						// GetHit looks past the hovered object to whatever lies under the cursor.
						GameObject hit = interObj == null ? null : GetHit(interObj.gameObject);
						InteractiveObject hitObj = hit == null ? null : hit.gameObject.GetComponent<InteractiveObject>();
						if(hitObj != null && hitObj.m_type == ObjectType.Manufactured && hitObj.tag != "inhabitant")
                        {
							GlobalScript.inputEnabled = true;
                            InterfaceScript.instance.LetGo();
                            GlobalScript.inputEnabled = false;
							conditionMet = true;
                        }
						
						if(!conditionMet)
						{
							PlayError();
						}
                    }

                    yield return new WaitForSeconds(0);
                }
                break;
            case "WaitForDrop":

                // Marks the back planet. Clicks count only while something is hovered, and success
                // needs the ray through it to hit the back planet's PlanetScript. Other clicks
                // with something hovered play the error sound.
                particleList = CreateAttentionParticle(backPlanet.gameObject);

                while(!conditionMet && !SkipSplash)
                {
                    PlayErrorOnBadInput();
                    frontPlanet.RotatePlanet(InterfaceScript.xRot);

                    interObj = InterfaceScript.instance.m_hoveredObject != null ? InterfaceScript.instance.m_hoveredObject.gameObject.GetComponent<InteractiveObject>() : null;

                    if(interObj != null)
                    {
						if(Input.GetButtonDown("AButton") || Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
						{    
							GameObject hit = GetHit(interObj.gameObject);
							PlanetScript planet = hit == null ? null : hit.gameObject.GetComponent<PlanetScript>();
							if(planet == backPlanet)
							{
								GlobalScript.inputEnabled = true;
								InterfaceScript.instance.LetGo();
								GlobalScript.inputEnabled = false;
								conditionMet = true;
							}
							
							if(!conditionMet)
							{
								PlayError();
							}
						}
                    }

                    yield return new WaitForSeconds(0);
                }
                break;
        }
        canRotate = false;

        // Removes this step's particles so none remain on the planets after the step ends.
        if(particleList != null && particleList.Length > 0)
        {
            foreach(var particle in particleList)
            {
                DestroyImmediate(particle);
            }
        }
    }

	/// <summary>
	/// Turns the cursor position into a world point at the object's depth and casts 1000 units
	/// along the object's forward axis. The ray starts 0.001 past that point. It returns the first
	/// collider's object, or null when nothing is hit.
	/// </summary>
	private GameObject GetHit(GameObject obj)
	{
		Vector3 p = InterfaceScript.cursorPos;
		p = Camera.main.ScreenToWorldPoint(p);
		p.z = obj.transform.position.z;
		
		Ray ray = new Ray(p + obj.transform.forward * 0.001f, obj.transform.forward);
		
		RaycastHit hit;
		if(Physics.Raycast(ray, out hit, 1000f))
		{
			return hit.collider.gameObject;
		}      
		
		return null;
	}

    /// <summary>
    /// Plays the error sound for keys and buttons that no tutorial step uses, or Space during
    /// action steps. TurnPage does not call it, so Space is not an error there.
    /// </summary>
    public void PlayErrorOnBadInput()
    {
        if(Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.LeftAlt) || Input.GetKeyDown(KeyCode.LeftControl) ||
			Input.GetButtonDown("LButton") || Input.GetButtonDown("RButton"))
        {
            PlayError();
        }
    }

    /// <summary>
    /// The sound played when a tutorial step succeeds, used after the rotation step.
    /// </summary>
    public void PlaySuccess()
    {
        SoundScript.Play(PrefabLoaderScript.instance.coreRingManGood);
    }

    public void PlayError()
    {
        SoundScript.Play(PrefabLoaderScript.instance.errorSound);
    }

    /// <summary>
    /// Wraps a single object in an array so both overloads share one body.
    /// </summary>
    public GameObject[] CreateAttentionParticle(GameObject obj)
    {
        return CreateAttentionParticle(new GameObject[] { obj });
    }
    /// <summary>
    /// Spawns one attention prefab per object, keeps the prefab's rotation and parents it to the
    /// object so it moves with the planet. Each is moved one unit toward negative z and scaled to
    /// 5. The caller owns the returned objects and must destroy them, as RegisterInput does.
    /// </summary>
    public GameObject[] CreateAttentionParticle(GameObject [] objs)
    {
        List<GameObject> returnList = new List<GameObject>();
        foreach(GameObject obj in objs)
        {
            GameObject particle = Instantiate(PrefabLoaderScript.instance.attentionPS, obj.transform.position, PrefabLoaderScript.instance.attentionPS.transform.rotation) as GameObject;
            particle.transform.parent = obj.transform;
            particle.transform.position -= new Vector3(0, 0, 1);
            particle.transform.localScale = Vector3.one * 5;
            returnList.Add(particle);
        }

        return returnList.ToArray();
    }

	/// <summary>
	/// Invoked by name at the end of each ending. It resets this class's static state before asking
	/// InterfaceScript to restart the game.
	/// </summary>
	void Restart()
	{
		RestartValues();
		InterfaceScript.RestartGame();
	}

	/// <summary>
	/// Static, but it writes instance.fader, so instance must have been set by Start. Alpha 0 makes
	/// the next FadeIn start from fully transparent.
	/// </summary>
	public static void RestartValues()
	{
		instance.fader = 0;
		displayTitle = true;
		gameStart = false;
		currentlyInSplash = false;
		onLastPage = false;
		inEnding = false;
		PauseMode = false;
		canRotate = false;
		currentlyInEnd = false;
	}
}
