using UnityEngine;

public class Object : MonoBehaviour
{

    public Transform pivotPoint;
    /*
        Want the object to be created on the Natural Planet, Manufacture planet, or any of the opposite poles of either.

        Must have same ID
    */

    private bool existsOnNatural;//conditions 1 and 6
    private bool existsOnManufactured;//conditions 2 and 5

    private float m_screenDistance;
    private Vector3 m_offset;

    // Use this for initialization
    void Start()
    {
        existsOnNatural = true;
        existsOnManufactured = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnMouseDown()
    {
        m_screenDistance = Camera.main.WorldToScreenPoint(transform.position).z;
        //Where I clicked
        m_offset = transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, m_screenDistance));
    }

    void OnMouseDrag()
    {
        //Current screen position and, the z position we involved.
        Vector3 mouse = new Vector3(Input.mousePosition.x, Input.mousePosition.y, m_screenDistance);
        //convert the screen mouse position to world point, offset
        Vector3 pos = Camera.main.ScreenToWorldPoint(mouse) + m_offset;
        transform.position = pos;
    }
}
