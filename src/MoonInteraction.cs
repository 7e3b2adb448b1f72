/*
 * A moon that circles a pivot and reflects the game's ending state. Update rotates it about the z
 * axis through pivotPoint and, from GameScript.gameEnd, picks a bad, ok or good material plus a
 * matching health texture. As an ActiveObject it receives InterfaceScript's hover callbacks:
 * HoverUpdate spawns a timed smoke effect with sound on a click, and HoverGUI draws a title, a
 * description and the health texture.
 */
using UnityEngine;

public class MoonInteraction : ActiveObject 
{
    //variable to rotate the moon relative to the 
    public float speed;
    public Transform pivotPoint;

    /// <summary>
    /// Current health image; set to the bad one in Start, then chosen each frame in Update.
    /// </summary>
    private Texture2D moonTexture;
    public Texture2D moonTextureBad;
    public Texture2D moonTextureOk;
    public Texture2D moonTextureGood;

    public Material textureBad;
    public Material textureOk;
    public Material textureGood;

    //Showcasing moon health
    private Rect moonTextureArea;

	public GameObject moonSmokePrefab;
	public Transform moonSmokePosition;

    private bool displayUI;

	void Start () 
	{
        moonTextureArea = new Rect(Screen.width * 0.02f, Screen.height * 0.5f, Screen.width * 0.11f, Screen.height * 0.264f);
        moonTexture = moonTextureBad;
	}

    private void Update()
    {
        // Speed is in degrees per second around the world z axis through the pivot.
        transform.RotateAround(pivotPoint.position, Vector3.forward, speed * Time.deltaTime);

        // badBoth, badNat, badMan and neutral map to bad; ok and manuOver map to ok; Good maps to
        // good; any other value leaves the last material in place.
        if (GameScript.gameEnd == GameScript.GameEnd.badBoth || GameScript.gameEnd == GameScript.GameEnd.badNat || 
            GameScript.gameEnd == GameScript.GameEnd.badMan || GameScript.gameEnd == GameScript.GameEnd.neutral)
        {
            renderer.material = textureBad;
            moonTexture = moonTextureBad;
        }
        else if (GameScript.gameEnd == GameScript.GameEnd.ok || GameScript.gameEnd == GameScript.GameEnd.manuOver)
        {
            renderer.material = textureOk;
            moonTexture = moonTextureOk;
        }
        else if (GameScript.gameEnd == GameScript.GameEnd.Good)
        {
            renderer.material = textureGood;
            moonTexture = moonTextureGood;
        }
    }

    public override void HoverUpdate(PassInfo hitInfo)
    {
		// HoverUpdate runs every hovered frame, so the press-frame check fires once per click; it
		// does not check input enabled or grab state.
		if (Input.GetButtonDown("AButton") || Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1))
        {
            if (GlobalScript.objectDescription)
            {
                GameObject newGameObject = Instantiate(moonSmokePrefab, moonSmokePosition.transform.position, transform.rotation) as GameObject;
				SoundScript.Play(PrefabLoaderScript.instance.moonAction, 0.5f);
                // The clone is removed after the prefab's particle duration.
                Destroy(newGameObject, moonSmokePrefab.gameObject.GetComponent<ParticleSystem>().duration);
            }
        }
    }

    public override void HoverGUI(PassInfo hitInfo)
    {        
        // Nothing is drawn while an instruction box is showing.
        if (GlobalScript.inputEnabled && !InterfaceScript.currentlyShowingInstructions)
        {
            if (GlobalScript.objectDescription)
            {
                InterfaceScript.currentlyHovering = true;
				
				Helper.DisplayByWidth("Manufactured Moon",Screen.width * 0.02f, Screen.height * 0.375f, Screen.width * 0.25f, PrefabLoaderScript.instance.bioFontHeader);
                
                if (GameScript.gameEnd == GameScript.GameEnd.Good)
                {
                    GUI.Box(GlobalScript.paragraphInGame, "Due to both Planets' healthy conditions, the Moon has regained its orbit and now pulls the ship, rather than being propelled by it  ", PrefabLoaderScript.instance.bioFont);
                }
                else
                {
					GUI.Box(GlobalScript.paragraphInGame, "As a temporary solution, the inhabitants of the Manufactured Planet built a ship in order to help the Moon orbit  ", PrefabLoaderScript.instance.bioFont);
                }
				
				// The prompt wording switches between pad and mouse control.
				if (GlobalScript.isInstallationVersion)
				{
					Helper.DisplayByWidth("Press (A) to interact", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
				}
				else
				{
					Helper.DisplayByWidth("Click to interact", GlobalScript.inputTextWidth, GlobalScript.inputTextHeight, Screen.width * 0.35f, PrefabLoaderScript.instance.instructionFont);
				}
                
                // A negative x places the image partly past the left edge; ScaleToFit keeps its
                // aspect ratio.
                GUI.DrawTexture(new Rect(Screen.width * -0.03f, Screen.height * 0.45f, Screen.width * 0.1825f, Screen.height * 0.1825f), moonTexture, ScaleMode.ScaleToFit);
            }
        }
    }

    void OnMouseExit()
    {
    }
}
