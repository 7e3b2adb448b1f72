/*
 * Marks a drop slot on a planet and lights its particle effect during a drag when the slot can
 * take the grabbed object. Start hooks OnDragGUI to InterfaceScript's drag event and stops the
 * effect. Occupy and Unoccupy set the flag that OnDragGUI checks.
 */
using UnityEngine;

public class PlanetPosition : MonoBehaviour
{
    public bool Sky;
    public ParticleSystem planetPosVFX;

    public bool occupied;
    public PlanetScript planet;

    public Vector3 position
    {
        get
        {
            return this.transform.position;
        }
    }

    void Start()
    {
        InterfaceScript.instance.OnDragGUI += OnDragGUI;

        if (planetPosVFX != null)
            planetPosVFX.Stop();
    }
    
    public void OnDragGUI()
    {
        if (!occupied && GlobalScript.inputEnabled && planet.m_inFront && !GlobalScript.objectDescription)
        {
            InteractiveObject currObj = InterfaceScript.instance.m_grabbedObject.gameObject.GetComponent<InteractiveObject>();
            // A grabbed object whose sky-travel flag differs from Sky never lights this slot. An
            // object without InteractiveObject passes this check.
            if (currObj != null && currObj.m_canTravelSky != Sky) return;

            if (planetPosVFX != null)
                planetPosVFX.Play();
        }
    }

    public void Occupy()
    {
        occupied = true;
    }
    
    public void Unoccupy()
    {
        occupied = false;
    }
}
