/*
 * Sets the planet's material and condition every frame from the hemisphere score of the planet of
 * the same type held by InterfaceScript. Start shows the worst material on the manufactured planet
 * and the best on the natural one. Update then sorts the raw score into buckets, with separate
 * thresholds for each type.
 */
using UnityEngine;

public class PlanetTextureUpdate : MonoBehaviour 
{
	
	public Material textureBad;
	public Material textureSortaBad;
	public Material textureOk;
	public Material textureMostlyGood;
	public Material textureGood;
	
	public PlanetScript planet;

	void Start () 
	{
		if(planet.m_planetType == PlanetScript.PlanetType.Manufactured)
			renderer.material = textureBad;
		
		else renderer.material = textureGood;
	}

	void Update () 
	{
		if(planet.m_planetType == PlanetScript.PlanetType.Manufactured)
		{
			// Manufactured buckets: up to -18 is Bad2, -17 to -12 is Bad, -11 to 12 is Ok, 13 to
			// 23 is Good, and exactly 24 is Good2. A score above 24 matches no branch, so the
			// previous material and condition stay; a score of 0 gives Ok.
			if(InterfaceScript.manufacturedPlanet._hemisphere <= -18)
			{
				renderer.material = textureBad;
                InterfaceScript.manufacturedPlanet.m_planetCondition = PlanetScript.PlanetCondition.Bad2;
            }
			else if(InterfaceScript.manufacturedPlanet._hemisphere > -18 && InterfaceScript.manufacturedPlanet._hemisphere <= -12)
			{
				renderer.material = textureSortaBad;
                InterfaceScript.manufacturedPlanet.m_planetCondition = PlanetScript.PlanetCondition.Bad;
            }
			else if(InterfaceScript.manufacturedPlanet._hemisphere > -12 && InterfaceScript.manufacturedPlanet._hemisphere <= 12)
			{
				renderer.material = textureOk;
                InterfaceScript.manufacturedPlanet.m_planetCondition = PlanetScript.PlanetCondition.Ok;
            }
			else if(InterfaceScript.manufacturedPlanet._hemisphere > 12 && InterfaceScript.manufacturedPlanet._hemisphere < 24)
			{
				renderer.material = textureMostlyGood;
                InterfaceScript.manufacturedPlanet.m_planetCondition = PlanetScript.PlanetCondition.Good;
            }
            else if (InterfaceScript.manufacturedPlanet._hemisphere == 24)
			{
				renderer.material = textureGood;
                InterfaceScript.manufacturedPlanet.m_planetCondition = PlanetScript.PlanetCondition.Good2;
            }
		}
		else
		{
			// Natural buckets: up to -16 is Bad2, -15 to 7 is Bad, 8 to 16 is Ok, 17 to 23 is
			// Good, and 24 or more is Good2. A score of 16 passes both the Ok and Good tests and
			// takes Ok because that test comes first.
			if(InterfaceScript.naturalPlanet._hemisphere <= -16)
			{
				renderer.material = textureBad;
                InterfaceScript.naturalPlanet.m_planetCondition = PlanetScript.PlanetCondition.Bad2;
            }
			else if(InterfaceScript.naturalPlanet._hemisphere > -16 && InterfaceScript.naturalPlanet._hemisphere < 8)
			{
				renderer.material = textureSortaBad;
                InterfaceScript.naturalPlanet.m_planetCondition = PlanetScript.PlanetCondition.Bad;
            }
			else if(InterfaceScript.naturalPlanet._hemisphere >= 8 && InterfaceScript.naturalPlanet._hemisphere <= 16)
			{
				renderer.material = textureOk;
                InterfaceScript.naturalPlanet.m_planetCondition = PlanetScript.PlanetCondition.Ok;
            }
			else if(InterfaceScript.naturalPlanet._hemisphere >= 16 && InterfaceScript.naturalPlanet._hemisphere < 24)
			{
				renderer.material = textureMostlyGood;
                InterfaceScript.naturalPlanet.m_planetCondition = PlanetScript.PlanetCondition.Good;
            }
			else if(InterfaceScript.naturalPlanet._hemisphere >= 24)
			{
				renderer.material = textureGood;
                InterfaceScript.naturalPlanet.m_planetCondition = PlanetScript.PlanetCondition.Good2;
            }
		}
	}
}
