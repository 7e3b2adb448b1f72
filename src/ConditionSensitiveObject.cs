/*
 * Swaps an object's material among five looks according to its planet's hemisphere value,
 * rechecked whenever PlanetScript raises UpdateHemisphere.
 */
using UnityEngine;

public class ConditionSensitiveObject : ActiveObject 
{

    public int currentCondition = -1;
    public PlanetScript planet;
    public Material textureBad;
    public Material textureSortaBad;
    public Material textureOk;
    public Material textureMostlyGood;
    public Material textureGood;
    public float[] thresholds;

    void Awake()
    {
        // Subscribing in Awake to a static event means every instance is rechecked on each raise.
        PlanetScript.UpdateHemisphere += new PlanetScript.VoidDelegate(CheckConditions);

        // Without authored thresholds, each base value gets 1 to 3 added, so unconfigured objects
        // vary slightly from one another.
        if (thresholds.Length == 0)
        {
            thresholds = new float[4];
            thresholds[0] = -8 + Random.Range(1, 4);
            thresholds[1] = 0 + Random.Range(1, 4);
            thresholds[2] = 8 + Random.Range(1, 4);
            thresholds[3] = 20 + Random.Range(1, 4);
        }
    }

    public void CheckConditions()
    {
        if (planet == null)
            return;

        int condition = 0;

        // The first threshold the value does not exceed picks the condition: with thresholds {0,
        // 5, 10, 20}, a value of 7 gives 2 and a value of 25 gives 4.
        if (planet.m_hemisphere <= thresholds[0])
        {
            condition = 0;
        }
        else if (planet.m_hemisphere <= thresholds[1])
        {
            condition = 1;
        }
        else if (planet.m_hemisphere <= thresholds[2])
        {
            condition = 2;
        }
        else if (planet.m_hemisphere <= thresholds[3])
        {
            condition = 3;
        }
        else
        {
            condition = 4;
        }

        if (currentCondition != condition)
        {
            currentCondition = condition;
            SwitchCondition();

            // A missing material for a condition falls through one step to the next condition's
            // material. From 4, the bump reaches 5, which no case handles.
            if (renderer.sharedMaterial == null)
            {
                currentCondition++;
                SwitchCondition();
            }

        }
    }

    public void SwitchCondition()
    {
        switch (currentCondition)
        {
            case 0: renderer.sharedMaterial = textureBad;                   break;      //Dead
            case 1: renderer.sharedMaterial = textureSortaBad;              break;
            case 2: renderer.sharedMaterial = textureOk;                    break;      //Average
            case 3: renderer.sharedMaterial = textureMostlyGood;            break;
            case 4: renderer.sharedMaterial = textureGood;                  break;      //Lively
        }
    }
}
