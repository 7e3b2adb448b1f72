/*
 * Shows this particle system's renderer only while its nearest ancestor planet is in front, and
 * rechecks on every planet switch. OnEnable subscribes and checks at once; OnDisable unsubscribes.
 */
using UnityEngine;

public class PlanetVFX : MonoBehaviour 
{
	PlanetScript planet;

	void OnEnable () 
	{
		PlanetScript.SwitchPlanetEvent += UpdatePlanet;
		
		UpdatePlanet();
	}
	
	void OnDisable () 
	{
		PlanetScript.SwitchPlanetEvent -= UpdatePlanet;
	}
	
	public void UpdatePlanet()
	{
		Transform currParent = this.transform.parent;
		
		// Walks up the hierarchy to the first PlanetScript; if none is found, the renderer is left
		// as it is.
		while (currParent != null)
		{
			planet = currParent.gameObject.GetComponent<PlanetScript>();
			
			if(planet != null)
			{
				if(planet.m_inFront)
					this.particleSystem.renderer.enabled = true;
				else this.particleSystem.renderer.enabled = false;
				
				currParent = null;
			}
			else currParent = currParent.parent;
		}
	}

	public void DisableOnTransform()
	{
		this.particleSystem.renderer.enabled = false;
	}
}
