/*
 * Turns the camera in place to frame a chosen ActiveObject and back, tweening rotation and field
 * of view without moving it. Start records the default pose that SetCameraTarget returns to when
 * the same object is chosen again.
 */
using UnityEngine;

public class CameraScript : MonoBehaviour
{
    public static CameraScript instance;
    ActiveObject attachedTarget     = null;
    Vector3 defaultPos;
    Quaternion defaultRot;
    float defaultFOV;

    public MotionBlur motionBlur;
    public GrayscaleEffect greyScale;
    public bool blurSwitchOn = false;
    
    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        motionBlur = gameObject.GetComponent<MotionBlur>();
        greyScale = gameObject.GetComponent<GrayscaleEffect>();
        defaultFOV      = camera.fov;
        defaultPos      = transform.position;
        defaultRot      = transform.rotation;
    }
    
    void Update()
    {
        // Because this runs every frame, enabling MotionBlur directly is overwritten; set
        // blurSwitchOn instead.
        if (blurSwitchOn)
        {
            motionBlur.enabled = true;
        }
        else
        {
            motionBlur.enabled = false;
        }
    }

    public System.Collections.IEnumerator SetCameraTarget(ActiveObject obj)
    {
        float tween;
        Quaternion originalRot, targetRot;
        float originalFov, targetFov;

        if (attachedTarget == obj)
        {
            attachedTarget  = null;

            originalRot     = transform.rotation;
            targetRot       = defaultRot;

            originalFov     = camera.fieldOfView;
            targetFov       = defaultFOV;
        }

        else
        {
            attachedTarget  = obj;

            // The aim point is offset by half the object's scale along its right and up axes: a
            // scale of (4, 2) puts it 2 units right and 1 up.
            Vector3 targetPos = obj.transform.position + obj.transform.right * obj.transform.localScale.x * 0.5f + obj.transform.up * obj.transform.localScale.y * 0.5f;

            originalRot     = transform.rotation;
            targetRot       = Quaternion.LookRotation(targetPos - transform.position);

            originalFov     = camera.fieldOfView;
            targetFov       = CalculateFieldOfView(obj);

        }

        float t = 0;

        while (t < 1)
        {
            // Dividing by 1 makes the linear tween take about a second, and clamping lands the
            // last frame exactly on the target.
            t = Mathf.Clamp(t + Time.deltaTime / 1, 0, 1);
            tween = t;

            transform.rotation = Quaternion.Slerp(originalRot, targetRot, tween);
            camera.fieldOfView = Mathf.Lerp(originalFov, targetFov, tween);

            yield return new WaitForSeconds(0);
        }
    }

    private float CalculateFieldOfView(ActiveObject target)
    {
        Vector3 one, two;
        
        one = transform.position;
        two = one;

        Vector3 targetPos = target.transform.position;

        Vector3 endXbefore = targetPos + target.transform.right * target.transform.localScale.x;
        Vector3 endYbefore = targetPos + target.transform.up * target.transform.localScale.y;
        Vector3 endXYbefore = targetPos + target.transform.right * target.transform.localScale.x + target.transform.up * target.transform.localScale.y;

        // Each cross product is the normal of a plane through the camera and one horizontal edge
        // of the object, so the angle between them approximates the object's vertical angular
        // size, which becomes the new field of view.
        return Vector3.Angle(Vector3.Cross(targetPos - two, endXbefore - two).normalized, Vector3.Cross(endYbefore - two, endXYbefore - two).normalized);
    }
}
