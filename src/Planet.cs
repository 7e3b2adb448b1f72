/*
 * Swaps between large and small planet views. Start shows the large manufactured and small natural
 * planets and hides the other two. Update spins this object around pivotPoint at 5 degrees per
 * second unless a press is held. Dragging rotates it about y, and a double-click on either small
 * planet swaps which pair is active.
 */
using UnityEngine;

public class Planet : MonoBehaviour 
{
	public GameObject naturalPlanet;
	public GameObject naturalPlanetSmall;

	public GameObject manufacturedPlanet;
	public GameObject manufacturedPlanetSmall;
	
	GameObject naturalObject;

	public Transform pivotPoint;
	/// <summary>
	/// Time of the last release; a release within 0.3 s counts as a double-click and sets it to -1,
	/// so a third quick release starts a new pair.
	/// </summary>
	private float doubleClickStart = 0.0f;
	
	Vector3 mousePositionWhenClicked = new Vector3();
	
	bool spinning = true;

	// Use this for initialization
	void Start () 
	{
		naturalObject = GameObject.FindWithTag("NaturalObject");

		naturalPlanet.active = false;
		manufacturedPlanetSmall.active = false;

		manufacturedPlanet.active = true;
		naturalPlanetSmall.active = true;
	}

	// Update is called once per frame
	void Update()
	{
		//spin the planet while it is not being dragged
		if (spinning)
		{
			transform.RotateAround(pivotPoint.position, Vector3.forward, -5 * Time.deltaTime);
		}
	}

	void OnMouseDown()
	{
		spinning = false;
		mousePositionWhenClicked = Input.mousePosition;
	}

	void OnMouseDrag()
	{
		// Direction comes only from x relative to the press point; the rotation rate is the
		// cursor's y times deltaTime, e.g. y 500 at 60 fps is about 8.3 degrees per frame.
		if(mousePositionWhenClicked == Input.mousePosition)
		{
			Debug.Log ("nothing");
		}
		else if(mousePositionWhenClicked.x > Input.mousePosition.x)
		{
			Debug.Log ("movedleft");
			transform.Rotate(new Vector3(0, -Input.mousePosition.y,0) * Time.deltaTime);
		}
		else if(mousePositionWhenClicked.x < Input.mousePosition.x)
		{
			Debug.Log ("movedright");
			transform.Rotate(new Vector3(0, Input.mousePosition.y,0) * Time.deltaTime);
		}
	}

	void OnMouseUp()
	{
		if ( Time.time - doubleClickStart < 0.3f)
		{
			OnDoubleClick();
			doubleClickStart = -1.0f;
		}
		else
		{
			doubleClickStart = Time.time;
		}
		spinning = true;
	}

	void OnDoubleClick()
	{
		// Matched against this GameObject's name; any other name does nothing.
		if(this.name == "NaturalPlanetSmall")
		{
			naturalPlanet.active = true;
			manufacturedPlanetSmall.active = true;

			manufacturedPlanet.active = false;
			naturalPlanetSmall.active = false;
		}

		if(this.name == "ManufacturedPlanetSmall")
		{
			naturalPlanet.active = false;
			manufacturedPlanetSmall.active = false;

			manufacturedPlanet.active = true;
			naturalPlanetSmall.active = true;
		}
	}
      
}
