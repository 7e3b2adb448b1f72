/*
 * Each frame, sets the attached AudioSource volume to volumeFront or volumeBack according to
 * planet.m_inFront, and leaves it unchanged while planets are hidden.
 */
using UnityEngine;

public class Ambience : MonoBehaviour {
	public PlanetScript planet;


	public float volumeFront;
	public float volumeBack;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	public void Update () {
	if(!PlanetScript.planetsHidden)
	{
	if(planet.m_inFront){
		audio.volume = volumeFront;
		} else {
		audio.volume = volumeBack;
		}
	}
	
	}
}
