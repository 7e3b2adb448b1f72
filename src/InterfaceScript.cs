/*
 * Drives the game's software cursor, hover and grab interaction, pausing and restarting. Each
 * frame Update moves the cursor from mouse or axis input, sets the planet spin request, raycasts
 * from the cursor to find the hovered ActiveObject, and then hands grab, let-go and drag callbacks
 * to that object. Update builds m_passInfo twice: first from the cursor ray for hover handling,
 * then with the object found behind a grabbed object, which UpdateObjects and the next OnGUI
 * receive. The static instance, set in Awake, backs every static accessor and static helper, so
 * none of them work before Awake runs. Pause and restart run as coroutines that flip GlobalScript,
 * GameScript and TitleGUI flags and hide or show both planets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Per-frame snapshot handed to ActiveObject callbacks: the raycast hit point, the cursor's world
/// position at the chosen screen depth, and an ActiveObject that is either the hovered one or,
/// after Update's second pass, whatever lies in front of the grabbed object.
/// </summary>
public struct PassInfo
{
	public Vector3 hitPoint;
	public Vector3 worldPos;

	public ActiveObject hoveredObj;

	public PassInfo(Vector3 hitPoint, Vector3 worldPos, ActiveObject hoveredObj)
	{
		this.hitPoint = hitPoint;
		this.worldPos = worldPos;

		this.hoveredObj = hoveredObj;
	}
}

public class InterfaceScript : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake; all static properties and helpers below dereference it.
	/// </summary>
	public static InterfaceScript instance;
	
	public GameObject m_rightHand;
	public GameObject m_leftHand;

	public Texture m_handCursor;

	public ActiveObject m_hoveredObject;
	public ActiveObject m_grabbedObject;

	public bool m_mouseToggle = false;
	private Ray m_mouseRay;
	private bool m_mouseCollided;
	private RaycastHit m_mouseHit;

	/// <summary>
	/// Screen-space depth (z from WorldToScreenPoint) of the last hit collider or grabbed object;
	/// it keeps its old value on a frame where the ray misses.
	/// </summary>
	private float m_screenDistance;
	/// <summary>
	/// Set in OnGrab as object position minus cursor world point, and added only in Update's first
	/// pass.
	/// </summary>
	private Vector3 m_offset;

	private PassInfo m_passInfo;

	public PlanetScript m_naturalPlanet;
	public PlanetScript m_manufacturedPlanet;

	public Transform m_planetFrontPos;
	public Transform m_planetBackPos;

	/// <summary>
	/// Screen pixels with origin at bottom-left like Input.mousePosition; OnGUI flips y because GUI
	/// space starts at the top-left.
	/// </summary>
	public static Vector2 cursorPos = Vector2.zero;
	/// <summary>
	/// Reset to zero at the start of every Update; arrow keys make it +3 or -3, and the pad axis
	/// makes it axis value times 4.
	/// </summary>
	public static float xRot = 0;

	/// <summary>
	/// Once set, Update stops checking the skip combinations; nothing in this class sets it back to
	/// false.
	/// </summary>
	public static bool changedTimer = false;
	public static bool rotateCursorOverride = false;

	public delegate void DragEventDelegate();
	public event DragEventDelegate OnDrag;
	public event DragEventDelegate OnDragGUI;

	/// <summary>
	/// Shuffled each time the read index wraps back to 0; currentInstructions is empty while no
	/// instruction is shown, and currentInstructionNum is the next index to show.
	/// </summary>
	public List<string> instructionList = new List<string>();
	private string currentInstructions = string.Empty;
	private int currentInstructionNum = 0;

	public bool showCursor = false;
	public Texture2D cursor;
	public Texture2D defaultCursor;
	public Texture2D goldCursor;

	/// <summary>
	/// Keyboard and pad cursor movement sticks because the mouse position only overrides the cursor
	/// after the physical mouse actually moves.
	/// </summary>
	private Vector3 prevMousePos = Vector3.zero;
	
	/// <summary>
	/// True while spin input is held, so the stop sound plays once on the first frame with no spin
	/// input.
	/// </summary>
	public bool manuallySpinning = false;

	public static bool currentlyHovering = false;
	public static bool currentlyGrabbed = false;
	
	
	public PassInfo passInfo
	{
		get { return m_passInfo; }
		
	}


	public static PlanetScript naturalPlanet
	{
		get { return instance.m_naturalPlanet; }
	}
	public static PlanetScript manufacturedPlanet
	{
		get { return instance.m_manufacturedPlanet; }
	}

	public static Transform planetFrontPos
	{
		get { return instance.m_planetFrontPos; }
	}

	public static Transform planetBackPos
	{
		get { return instance.m_planetBackPos; }
	}

	public static bool currentlyShowingInstructions
	{
		get 
		{ 
			// Non-empty only between ShowRandomInstruction and the HideInstruction it schedules 4
			// seconds later.
			return instance.currentInstructions != string.Empty; 
		}
	}


	void Awake()
	{
		instance = this;

		// The OS cursor is hidden because OnGUI draws its own, which starts at screen centre, e.g.
		// (960, 540) on 1920x1080.
		Screen.showCursor = false;
		cursorPos = new Vector2(Screen.width * 0.5f, Screen.height * 0.5f);

	}

	// Use this for initialization
	void Start () 
	{
		cursor = defaultCursor;
		// Lets RestartGameRoutine play the fade-out sound once per restart.
		playOnce = false;
	}

	public bool playOnce;

	void OnGUI()
	{
		//Display behaviors based on the gameobject the mouse is hovering over
		if (m_hoveredObject != null)
		{
			m_hoveredObject.HoverGUI(m_passInfo);
		}

		if (m_grabbedObject != null)
		{
			// The drag GUI event is skipped for objects tagged Planet, but GrabbedGUI still runs
			// for them.
			if (OnDragGUI != null && m_grabbedObject.tag != "Planet")
			{
				OnDragGUI();
			}
			m_grabbedObject.GrabbedGUI(m_passInfo);
		}

		// Cursor size unit is 1% of screen height; the cursor is drawn 6 units square around
		// cursorPos, e.g. at 1080 high that is 64.8 px, offset 32.4 px.
		float cursorScale = (Screen.height / 100.0f);
		
		if (showCursor)
		{
			// RotateAroundPivot changes GUI.matrix, so it is saved here and restored after drawing
			// to keep the later debug and instruction GUI unrotated.
			var matrixBackup = GUI.matrix;

			// Hovering anything not tagged defaultCursorOverride, or the override flag, gives the
			// gold cursor spinning at 100 degrees per second; during the ending neither happens
			// and the previous texture stays.
			if ((m_hoveredObject != null && m_hoveredObject.gameObject.tag != "defaultCursorOverride") || rotateCursorOverride)
			{
				var newCursorPos = cursorPos;
				newCursorPos.y = Screen.height - newCursorPos.y;
				if (!TitleGUI.inEnding)
				{
					GUIUtility.RotateAroundPivot(Time.time * 100.0f, newCursorPos);
					cursor = goldCursor;
				}
			}
			else
			{
				cursor = defaultCursor;
			}

			
			//*** DRAW THE MAIN CUSTOM CURSOR ***
			GUI.DrawTexture(new Rect(cursorPos.x - (cursorScale * 3), Screen.height - cursorPos.y - (cursorScale * 3), cursorScale * 6, cursorScale * 6), cursor);
			
			GUI.matrix = matrixBackup;
		}

		//*** DEBUG INFORMATION ***

		if (GlobalScript.debugging)
		{
			// Developer readouts of both planets' hemispheres and GlobalScript counters, shown
			// only while debugging.
			GUI.Box(new Rect(Screen.width * 0.02f, Screen.height * 0.83f, Screen.width * 0.25f, Screen.height * 0.4f), "N: " + naturalPlanet.m_hemisphere, PrefabLoaderScript.instance.devFont);
			GUI.Box(new Rect(Screen.width * 0.02f, Screen.height * 0.93f, Screen.width * 0.25f, Screen.height * 0.4f), "M: " + m_manufacturedPlanet.m_hemisphere, PrefabLoaderScript.instance.devFont);
			GUI.Box(new Rect(Screen.width * 0.1f, Screen.height * 0.83f, Screen.width * 0.25f, Screen.height * 0.4f), "NOManu: " + GlobalScript.numberofNatuObjonManuPlanet, PrefabLoaderScript.instance.devFont);
			GUI.Box(new Rect(Screen.width * 0.1f, Screen.height * 0.93f, Screen.width * 0.25f, Screen.height * 0.4f), "NONatu: " + GlobalScript.numberofNatuObjonNatuPlan, PrefabLoaderScript.instance.devFont);
			GUI.Box(new Rect(Screen.width * 0.2f, Screen.height * 0.83f, Screen.width * 0.25f, Screen.height * 0.4f), "#trans: " + GlobalScript.numberOfBuildingsTransformed, PrefabLoaderScript.instance.devFont);
			GUI.Box(new Rect(Screen.width * 0.2f, Screen.height * 0.93f, Screen.width * 0.25f, Screen.height * 0.4f), "#transManu: " + GlobalScript.numberOfNatManBuildingsOnManuPlanet, PrefabLoaderScript.instance.devFont);
		}


		//if the game has started and currently pressing input
		if (GlobalScript.inputEnabled)
		{
			//DISPLAY INSTRUCTION

			if (currentlyShowingInstructions)
			{
				
				// The instruction box is drawn only while input is enabled, even if an instruction
				// is pending.
				GUI.Box(new Rect(Screen.width * 0.06f, Screen.height * 0.40f, Screen.width * 0.308f, Screen.height * 0.3806f), currentInstructions, PrefabLoaderScript.instance.bioFont);
			}
		}
	}


	// Update is called once per frame
	void Update () 
	{
		if (GlobalScript.inputEnabled)
		{
			// X button or Tab drops any held object.
			if (Input.GetButtonDown("XButton") || Input.GetKeyDown(KeyCode.Tab))
			{
				LetGo();
			}
		}

		//Spin axis of the Planets with input (Keyboard)
		//SPIN THE PLANETS WITH KEYBOARD INPUT
		xRot = 0.0f;
		// Mouse position takes over the cursor only on frames where it changed.
		if (prevMousePos != Input.mousePosition) //If the mouse moved last frame, update the position of the cursor
		{
			cursorPos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			// Clamp keeps x within [0, width-10] and y within [15, height], e.g. 0..1910 and
			// 15..1080 on 1920x1080.
			cursorPos = new Vector2(Mathf.Clamp(cursorPos.x, 0, Screen.width - 10), Mathf.Clamp(cursorPos.y, 15, Screen.height));
			prevMousePos = Input.mousePosition;
			showCursor = true;
		}
		
		
		float screenHorizontalAxis = Input.GetAxis("Horizontal");
		float screenVerticalAxis = Input.GetAxis("Vertical");
		// Full axis deflection moves the cursor half the screen per second, e.g. width 1920, dt
		// 0.016 gives about 15.4 px per frame.
		if (Mathf.Abs(screenHorizontalAxis) > float.Epsilon || Mathf.Abs(screenVerticalAxis) > float.Epsilon)
		{
			//Cursot
			cursorPos += (new Vector2(screenHorizontalAxis*Screen.width,screenVerticalAxis*Screen.height))*Time.deltaTime*0.5f;
			cursorPos = new Vector2(Mathf.Clamp(cursorPos.x, 0, Screen.width - 10), Mathf.Clamp(cursorPos.y, 15, Screen.height));
			showCursor = true;
		}

		var horizontal = Input.GetAxis("HorizontalTwoMac");
		var horizontal2 = Input.GetAxis("HorizontalTwoWin");
		// Spinning is allowed during play, or whenever the title screen permits it.
		bool canRotate = GlobalScript.inputEnabled || TitleGUI.canRotate;
		// Priority is left arrow, then right arrow, then pad axis; only when none is active does a
		// previous spin get its stop sound.
		if (canRotate && Input.GetKey(KeyCode.LeftArrow))
		{
			xRot += 3.0f;
			SoundScript.PlayLoop(PrefabLoaderScript.instance.planetRotateSustain);
			showCursor = true;

			manuallySpinning = true;
		}
		else if (canRotate && Input.GetKey(KeyCode.RightArrow))
		{
			xRot -= 3.0f;
			SoundScript.PlayLoop(PrefabLoaderScript.instance.planetRotateSustain);
			showCursor = true;

			manuallySpinning = true;
		}
		else if (canRotate && Mathf.Abs(horizontal2) > float.Epsilon)
		{
			// The pad axis replaces xRot instead of adding to it.
			xRot = horizontal2 * 4.0f;
			SoundScript.PlayLoop(PrefabLoaderScript.instance.planetRotateSustain);

			manuallySpinning = true;
		}
		else if (manuallySpinning)
		{
			SoundScript.StopLoop(PrefabLoaderScript.instance.planetRotateSustain);
			SoundScript.Play(PrefabLoaderScript.instance.planetRotateStop);
			manuallySpinning = false;
		}

		//IF THE GAMEPAD IS PRESSING ESC, PAUSE GAME OR START MENU
		if (GlobalScript.inputEnabled)
		{
			if (!changedTimer)
			{
				// Each combination accepts either key being newly pressed while the other is held,
				// so pressing them in either order triggers once; the timer becomes 11, which also
				// passes PauseGame's timer > 10 check.
				if (
					(
						Input.GetKeyDown(KeyCode.LeftAlt) && Input.GetKey(KeyCode.LeftControl) && !Input.GetKey(KeyCode.Escape)
					) ||
					(
						Input.GetKey(KeyCode.LeftAlt) && Input.GetKeyDown(KeyCode.LeftControl) && !Input.GetKey(KeyCode.Escape)
					))
				{
					GameScript.timer = 11f;
					changedTimer = true;
					SoundScript.Play(PrefabLoaderScript.instance.gameSkip);
				}


				if (
					(
						Input.GetButtonDown("LButton") && Input.GetButton ("RButton") && !Input.GetButton("SSController")  
					) ||
					(
						Input.GetButton("LButton") && Input.GetButtonDown ("RButton") && !Input.GetButton("SSController") 
					))
				{
					GameScript.timer = 11f;
					changedTimer = true;
					SoundScript.Play(PrefabLoaderScript.instance.gameSkip);
				}
			}


			// PauseGame applies its own conditions before pausing.
			if (Input.GetButtonDown("SSController") || Input.GetKeyDown(KeyCode.Escape))
			{
				PauseGame();
			}
		}

		// These combinations use held checks, so they trigger on every frame the keys stay down.
		if (!TitleGUI.displayTitle)
		{
			if( Input.GetKey(KeyCode.B) && Input.GetKey(KeyCode.I) && Input.GetKey(KeyCode.O) && Input.GetKey(KeyCode.End))
			{
				RestartGame();
			}

			if (Input.GetButton("Select") && Input.GetButton("BButton") && Input.GetButton("YButton") && !Input.GetButton("XButton"))
			{
				RestartGame();
			}
		}


		//*** CREATE A RAY(LINE) ON THE MOUSE CURSOR POSITION, and determine distance ***
		m_mouseRay = Camera.main.ScreenPointToRay(cursorPos);
		// The ray reaches up to 1000 units; m_mouseCollided drives HoverObjects.
		m_mouseCollided = Physics.Raycast(m_mouseRay, out m_mouseHit, 1000);

		
		if (m_mouseCollided)
		{
			// Depth comes from the hit collider's transform position, not from the hit point.
			m_screenDistance = Camera.main.WorldToScreenPoint(m_mouseHit.collider.transform.position).z;
		}

		Vector3 mouse = new Vector3(cursorPos.x, cursorPos.y, m_screenDistance);
		Vector3 pos = Camera.main.ScreenToWorldPoint(mouse) + m_offset;
	
		// First pass: includes the grab offset and the current hovered object, for HoverObjects.
		m_passInfo = new PassInfo(m_mouseHit.point, pos, m_hoveredObject);

		//Hover behaviors here
		HoverObjects();


		//*** IF WE'RE DRAGGING AN OBJECT, CAST THE RAY FROM OUR OBJECT ***
		ActiveObject tempActiveObject = null;

		// Second pass, only for a held non-planet object: casts from the object to find what lies
		// in front of it.
		if (m_grabbedObject && m_grabbedObject.tag != "Planet")
		{
			bool isColliderActive = m_grabbedObject.collider.enabled;

			// The grabbed ActiveObject behaviour is disabled during the cast and re-enabled
			// afterwards when its collider was enabled.
			if (isColliderActive && m_grabbedObject.m_grabbable)
			{
				m_grabbedObject.enabled = false;
			}

			m_screenDistance = Camera.main.WorldToScreenPoint(m_grabbedObject.transform.position).z;
			// Converting cursorPos gives a point at z 0, so its z is then replaced with the
			// object's own z.
			pos = Camera.main.ScreenToWorldPoint(cursorPos);
			pos.z = m_grabbedObject.transform.position.z;
			//Start the raycast slightly in front of the object. If we use its position we will hit ourselves
			m_mouseRay = new Ray(pos + m_grabbedObject.transform.forward * 0.001f, m_grabbedObject.transform.forward);

			if (Physics.Raycast(m_mouseRay, out m_mouseHit, 1000))
			{
				// Stays null when the cast hits nothing or the hit has no ActiveObject.
				tempActiveObject = m_mouseHit.collider.gameObject.GetComponent<ActiveObject>();
			}

			if (isColliderActive)
			{
				m_grabbedObject.enabled = true;
			}
		}


		//*** UPDATE THE GRABBED OBJECT AND HANDLE INPUT ***
		mouse = new Vector3(cursorPos.x, cursorPos.y, m_screenDistance);
		pos = Camera.main.ScreenToWorldPoint(mouse);
		// This second snapshot drops m_offset and carries the object in front of the grabbed one
		// (null when nothing is held); it replaces the first snapshot for UpdateObjects and OnGUI.
		m_passInfo = new PassInfo(m_mouseHit.point, pos, tempActiveObject);

		UpdateObjects();
	}//End Update()

	//Function to show a random instruction
	public static void ShowRandomInstruction()
	{
		int num = instance.currentInstructionNum;
		
		//shuffle the instructions
		if (num == 0)
		{
			// Fisher-Yates shuffle, run whenever the index is back at 0, so each full cycle shows
			// every instruction once in a fresh order; an empty list makes the indexing below
			// throw.
			int n = instance.instructionList.Count;
			while (n > 1)
			{
				n--;
				int k = UnityEngine.Random.Range(0, n + 1);
				string spareInstruction = instance.instructionList[k];
				instance.instructionList[k] = instance.instructionList[n];
				instance.instructionList[n] = spareInstruction;
			}
		}

		instance.currentInstructions = instance.instructionList[num];
		num++;
		// E.g. with 3 instructions the indices go 0, 1, 2, then wrap to 0 and the next call
		// reshuffles.
		if (num >= instance.instructionList.Count)
		{
			num = 0;
		}

		instance.currentInstructionNum = num;
		// Each call schedules its own hide, so a hide pending from an earlier call can clear text
		// set by a later one.
		instance.Invoke("HideInstruction", 4.0f);
	}

	//Function to hide an instruction
	void HideInstruction()
	{
		currentInstructions = string.Empty;
	}

	//Determine hover behaviors
	void HoverObjects()
	{
		//*** UPDATING THE HOVERED OBJECT AND CALLING INTERACTIONS ***
		ActiveObject newHoveredObject = m_mouseCollided ? m_mouseHit.collider.gameObject.GetComponent("ActiveObject") as ActiveObject : null;
		// Only objects with an enabled collider become hovered; switching objects calls Unhover on
		// the old one before Hover on the new one.
		if (newHoveredObject != null && newHoveredObject.collider.enabled)
		{
			if (m_hoveredObject != null && m_hoveredObject != newHoveredObject)
			{
				m_hoveredObject.Unhover(m_passInfo);
			}
			
			m_hoveredObject = newHoveredObject;
			// Hover is called on every frame the object stays hovered, not only when hovering
			// starts.
			m_hoveredObject.Hover(m_passInfo);
		}
		else
		{
			if (m_hoveredObject != null)
			{
				m_hoveredObject.Unhover(m_passInfo);
			}
			m_hoveredObject = null;
		}

		if (m_hoveredObject != null)
		{
			m_hoveredObject.HoverUpdate(m_passInfo);
		}
	}

	//Update all objects
	void UpdateObjects()
	{
		// A press while not toggled grabs and a press while toggled lets go; without a press, a
		// release lets go unless the held object has m_toggle set. Every branch requires input
		// enabled, planets not moving and this GameObject not named Moon.
		if ((Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetButtonDown("AButton")) && !m_mouseToggle)
		{
			if (GlobalScript.inputEnabled && !PlanetScript.isMoving && gameObject.name != "Moon")
				{
					OnGrab();
				}
		}
		else if ((Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetButtonDown("AButton")) && m_mouseToggle)
		{
			if (GlobalScript.inputEnabled && !PlanetScript.isMoving && gameObject.name != "Moon")
				{
					LetGo();
				}
		}

		else if (m_grabbedObject != null && !m_grabbedObject.m_toggle)
		{
			if (Input.GetMouseButtonUp(0) || Input.GetMouseButtonUp(1) || Input.GetButtonUp("AButton"))
			{
				if (GlobalScript.inputEnabled && !PlanetScript.isMoving && gameObject.name != "Moon")
				{
					LetGo();
				}
			}
		}

		//If we have an object
		if (m_grabbedObject != null && gameObject.name != "Moon")
		{
			// OnDrag fires every frame while anything, planets included, is held, and before
			// GrabbedUpdate.
			if (OnDrag != null )
			{
				OnDrag();
			}

			m_grabbedObject.GrabbedUpdate(m_passInfo);
		}
	}

	public void OnGrab()
	{
		// m_mouseToggle becomes true only when a grab actually happens.
		if (m_hoveredObject != null && m_hoveredObject.collider.enabled)
		{
			m_grabbedObject = m_hoveredObject;
			// The offset keeps the grab point fixed relative to the cursor at the current screen
			// depth.
			m_offset = m_grabbedObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(cursorPos.x, cursorPos.y, m_screenDistance));
			m_grabbedObject.OnGrab(m_passInfo);
			m_mouseToggle = true;
		}
	}

	public void LetGo()
	{
		if (m_grabbedObject != null)
		{
			m_grabbedObject.OnLetGo(m_passInfo);

			m_grabbedObject = null;
		}

		// Cleared even when nothing was held, so the next press grabs again.
		m_mouseToggle = false;

	}

	public static void PauseGame()
	{
		// Pausing needs a running game with more than 10 on the timer.
		if (GlobalScript.inputEnabled && GameScript.startTime && GameScript.timer > 10f)
		{
			instance.StartCoroutine(instance.PauseGameRoutine());
		}
	}

	public IEnumerator PauseGameRoutine()
	{
		// Set before LetGo so the released object's OnLetGo receives the front planet as the
		// hovered object.
		m_passInfo.hoveredObj = PlanetScript.FrontPlanet;

		//if we're currently dragging the building, let it go
		LetGo();
		

		GlobalScript.inputEnabled = false;
		
		GameScript.startTime = false;
		
		if (GlobalScript.isInstallationVersion)
		{
			TitleGUI.CurrentInstructions = "Hit Start Button to Unpause";
		}
		else
		{
			TitleGUI.CurrentInstructions = "Hit Escape to Unpause";
		}
		
		TitleGUI.CurrentSplash = string.Empty;

		TitleGUI.PauseMode = true;
		TitleGUI.instance.DisplayControls = true;

		TitleGUI.instance.FadeIn();

		m_manufacturedPlanet.HidePlanet(true);
		m_naturalPlanet.HidePlanet(true);

		// Unpause input is ignored for the first 2 seconds and is then polled about once per
		// frame.
		yield return new WaitForSeconds(2f);

		while (!Input.GetButtonDown("SSController") && !Input.GetKeyDown(KeyCode.Escape))
		{
			yield return new WaitForSeconds(0f);
		}

		m_manufacturedPlanet.ShowPlanet(true);
		m_naturalPlanet.ShowPlanet(true);

		TitleGUI.instance.FadeOut();

		yield return new WaitForSeconds(2f);

		TitleGUI.instance.DisplayControls = false;

		GameScript.startTime = true;

		TitleGUI.PauseMode = false;
		
		// Input stays disabled if the ending started while paused.
		if(!TitleGUI.inEnding)
		{
			GlobalScript.inputEnabled = true;
		}
	}

	public static void RestartGame()
	{
		instance.StartCoroutine(instance.RestartGameRoutine());
	}
	


	public IEnumerator RestartGameRoutine()
	{
		// The sound plays only once per restart, even though the key combinations start this
		// routine again on every held frame.
		if (!playOnce)
		{
			SoundScript.Play(PrefabLoaderScript.instance.fadeOutUI);
			playOnce = true;
		}

		// Planets are hidden and the timer is stopped at once, while the reset below waits 2
		// seconds for the fade.
		if (!PlanetScript.planetsHidden)
		{
			StartCoroutine(m_manufacturedPlanet.HidePlanetRoutine(true));
			StartCoroutine(m_naturalPlanet.HidePlanetRoutine(true));
		}
		if (GameScript.startTime)
		{
			GameScript.startTime = false;
		}

		yield return new WaitForSeconds(2f);

		if(TitleGUI.currentlyInSplash)
		{
			TitleGUI.currentlyInSplash = false;
		}

		// Game, input and title state are reset before the scene reloads.
		playOnce = false;
		GameScript.timer = 0f;
		GameScript.timerStart = 360f;
		GameScript.startTime = false;
		GameScript.timeElapsed = false;
		GlobalScript.inputEnabled = false;
		
		TitleGUI.RestartValues();
		Application.LoadLevel("GameScene");
	}
}
