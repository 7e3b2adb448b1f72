/*
 * Makes a planet core hoverable: while hovered it shows the planet's name, condition and picture,
 * and clicking it switches to that planet when it is not already in front. Update enables the box
 * collider only when object descriptions are on and the splash screen is gone, so the core cannot
 * be hovered otherwise. HoverGUI raises InterfaceScript.currentlyHovering, and OnMouseExit clears
 * it.
 */
using UnityEngine;

public class CoreInteraction : ActiveObject 
{
    public Texture2D            coreTexture;
    private bool                displayUI;
    public PlanetScript         planet;
	// Use this for initialization
	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        // Toggling the collider each frame keeps hover and clicks from reaching the core during
        // the splash or while descriptions are off.
        if (GlobalScript.objectDescription == false || TitleGUI.currentlyInSplash == true)
        {
            gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            gameObject.GetComponent<BoxCollider>().enabled = true;
        }
	}

    public override void HoverUpdate(PassInfo hitInfo)
    {
        // This is the same gate as the on-screen prompt in HoverGUI: the front planet's core shows
        // no prompt and cannot be clicked.
        if (!planet.m_inFront && GlobalScript.inputEnabled && GlobalScript.objectDescription)
        {
            // Button-down checks are true only on the press frame, so holding a button switches
            // once; either mouse button or the A or X button counts.
            if (Input.GetButtonDown("AButton") || 
               Input.GetButtonDown("XButton") ||
               Input.GetMouseButtonDown(0) ||
               Input.GetMouseButtonDown(1))
            {
                planet.SwitchPlanets();
            }

        }
    }

    public override void HoverGUI(PassInfo hitInfo)
    {

        // Nothing is drawn while instructions are showing or input is disabled, so the hover flag
        // is not set then either.
        if(GlobalScript.inputEnabled == true && InterfaceScript.currentlyShowingInstructions == false)
        {

            InterfaceScript.currentlyHovering = true;

                // The header follows this core's planet type, but the condition text reads the
                // matching static InterfaceScript.manufacturedPlanet or naturalPlanet rather than
                // planet itself.
                if(planet.m_planetType == PlanetScript.PlanetType.Manufactured)
                {
                    Helper.DisplayByWidth("Manufactured Core", Screen.width * 0.02f, Screen.height * 0.375f, Screen.width * 0.25f, PrefabLoaderScript.instance.bioFontHeader);

                    // Bad2 and Good2 are the extreme states, shown as Very Bad and Very Good; any
                    // other condition value draws no condition line.
                    if (InterfaceScript.manufacturedPlanet.m_planetCondition == PlanetScript.PlanetCondition.Bad2)
                    {
                        GUI.Box(GlobalScript.paragraphInGame, "Condition: Very Bad\n", PrefabLoaderScript.instance.bioFont);
                    }
                    else if (InterfaceScript.manufacturedPlanet.m_planetCondition == PlanetScript.PlanetCondition.Bad)
                    {
                        GUI.Box(GlobalScript.paragraphInGame, "Condition: Bad\n", PrefabLoaderScript.instance.bioFont);
                    }
                    else if (InterfaceScript.manufacturedPlanet.m_planetCondition == PlanetScript.PlanetCondition.Ok)
                    {
                        GUI.Box(GlobalScript.paragraphInGame, "Condition: Ok\n", PrefabLoaderScript.instance.bioFont);
                    }
                    else if (InterfaceScript.manufacturedPlanet.m_planetCondition == PlanetScript.PlanetCondition.Good)
                    {
                        GUI.Box(GlobalScript.paragraphInGame, "Condition: Good\n", PrefabLoaderScript.instance.bioFont);
                    }
                    else if (InterfaceScript.manufacturedPlanet.m_planetCondition == PlanetScript.PlanetCondition.Good2)
                    {
                        GUI.Box(GlobalScript.paragraphInGame, "Condition: Very Good\n", PrefabLoaderScript.instance.bioFont);
                    }
                }
                else
                {
                    Helper.DisplayByWidth("Natural Core", Screen.width * 0.02f, Screen.height * 0.375f, Screen.width * 0.25f, PrefabLoaderScript.instance.bioFontHeader);

                    if (InterfaceScript.naturalPlanet.m_planetCondition == PlanetScript.PlanetCondition.Bad2)
                    {
                        GUI.Box(GlobalScript.paragraphInGame, "Condition: Very Bad\n", PrefabLoaderScript.instance.bioFont);
                    }
                    else if (InterfaceScript.naturalPlanet.m_planetCondition == PlanetScript.PlanetCondition.Bad)
                    {
                        GUI.Box(GlobalScript.paragraphInGame, "Condition: Bad\n", PrefabLoaderScript.instance.bioFont);
                    }
                    else if (InterfaceScript.naturalPlanet.m_planetCondition == PlanetScript.PlanetCondition.Ok)
                    {
                        GUI.Box(GlobalScript.paragraphInGame, "Condition: Ok\n", PrefabLoaderScript.instance.bioFont);
                    }
                    else if (InterfaceScript.naturalPlanet.m_planetCondition == PlanetScript.PlanetCondition.Good)
                    {
                        GUI.Box(GlobalScript.paragraphInGame, "Condition: Good\n", PrefabLoaderScript.instance.bioFont);
                    }
                    else if (InterfaceScript.naturalPlanet.m_planetCondition == PlanetScript.PlanetCondition.Good2)
                    {
                        GUI.Box(GlobalScript.paragraphInGame, "Condition: Very Good\n", PrefabLoaderScript.instance.bioFont);
                    }
                }

                // Installation builds prompt for the A button and other builds for a click; only
                // the wording differs, since HoverUpdate accepts both kinds of input in either
                // build.
                if (!planet.m_inFront)
                {
                    if (planet.m_planetType == PlanetScript.PlanetType.Manufactured)
                    {
                        if (GlobalScript.isInstallationVersion)
                        {
                            Helper.DisplayByWidth("Press (A) to go to the Manufactured Planet", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
                        }
                        else
                        {
                            Helper.DisplayByWidth("Click to go to the Manufactured Planet", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
                        }

                    }
                    else
                    {
                        if (GlobalScript.isInstallationVersion)
                        {
                            Helper.DisplayByWidth("Press (A) to go to the Natural Planet", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
                        }
                        else
                        {
                            Helper.DisplayByWidth("Click to go to the Natural Planet", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
                        }
                    }
                }


            // ScaleToFit keeps the image's proportions while fitting it inside the
            // GlobalScript.photoInGame rectangle.
            GUI.DrawTexture(GlobalScript.photoInGame, coreTexture, ScaleMode.ScaleToFit);

        }
    }

    /// <summary>
    /// Clears the hover flag that HoverGUI sets, so interface code no longer treats the pointer as
    /// over a core.
    /// </summary>
    void OnMouseExit()
    {
        InterfaceScript.currentlyHovering = false;
    }
}
