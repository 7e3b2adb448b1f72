/*
 * Base behaviour for interactive scene objects. Virtual hover and grab callbacks set m_hovered and
 * m_grabbed, and subclasses override these along with the per-frame GUI and update hooks. Start
 * records the object's starting placement. FadeOut uses GoKit to tween renderer colours under the
 * object to clear and stops child particle emission. OnDestroy kills GoKit tweens targeting this
 * GameObject.
 */
using UnityEngine;

/// <summary>
/// Anything which has special behaviour when interacted with
/// (e.g. hover and grab actions) should extend from this class
/// </summary>
public class ActiveObject : MonoBehaviour {
    public bool m_instructive;
    [HideInInspector] public bool m_grabbed;
    [HideInInspector] public bool m_hovered;

    [HideInInspector] public Vector3 m_origPos;
    [HideInInspector] public Vector3 m_origScale;
    [HideInInspector] public Transform m_origParent;

    [HideInInspector] public PlanetScript m_planet;
    public bool m_grabbable = true;
    public bool m_toggle = true;

    [HideInInspector] private Vector3 m_originalPos;

    /////////////// LOGIC /////////////////////////

    
    public virtual void Start () {
        SetPermPlacement();
    }

    /// <summary>
    /// Public so the recorded position, scale and parent can be captured again after the object is
    /// moved.
    /// </summary>
    public void SetPermPlacement() {
        m_originalPos = transform.position;
        m_origPos = transform.localPosition;
        m_origScale = transform.localScale;
        m_origParent = transform.parent;
    }

    public void OnDestroy()
    {
        Go.killAllTweensWithTarget(gameObject);
    }

    public virtual void OnGUI() { }

    /// <summary>
    /// Overrides should call base so that m_hovered stays accurate; the same applies to the grab
    /// callbacks and m_grabbed.
    /// </summary>
    public virtual void Hover (PassInfo hitInfo)
    {
        m_hovered = true;
    }

    public virtual void Unhover (PassInfo hitInfo)
    {
        m_hovered = false;
    }

    public virtual void HoverGUI (PassInfo hitInfo) { }
    public virtual void HoverUpdate (PassInfo hitInfo) { }

    public virtual void OnGrab (PassInfo hitInfo)
    {
        m_grabbed = true;
    }

    public virtual void OnLetGo (PassInfo hitInfo)
    {
        m_grabbed = false;
    }

    public virtual void GrabbedGUI (PassInfo hitInfo) { }
    public virtual void GrabbedUpdate (PassInfo hitInfo) { }

    public void FadeOut(float fadeDuration = 2.5f, Transform trans = null)
    {
        // A null trans marks the outer call. It recurses from this object's own transform, then
        // stops emission so no new particles appear.
        if (trans == null)
        {
            FadeOut(fadeDuration, transform);
            foreach (ParticleSystem system in GetComponentsInChildren<ParticleSystem>())
            {
                system.enableEmission = false;
            }
        }
        else
        {
       
            // Only renderers whose material has _Color are tweened, but the recursion still visits
            // every child.
            if (trans.renderer != null && trans.renderer.material.HasProperty("_Color"))
                Go.to(trans, fadeDuration, new TweenConfig().materialColor(Color.clear));
            foreach (Transform t in trans)
                FadeOut(fadeDuration, t);
        }
    }
}
