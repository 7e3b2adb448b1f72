/*
 * Turns the object about its local Y axis at speed degrees per second.
 */
using UnityEngine;

public class SunScript : MonoBehaviour {

    public float speed;
    
	// Use this for initialization
	void Start () {
	}

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(Vector3.up * Time.deltaTime * speed);
    }
}
