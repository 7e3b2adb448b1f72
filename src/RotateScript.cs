/*
 * Spins the object in place about the world's negative Z axis at speed degrees per second while
 * m_spinning is true, which Start sets.
 */
using UnityEngine;

public class RotateScript : MonoBehaviour {

	public bool m_spinning;
	public float speed;
	public Vector3 rotateDir;
	public Transform pivotPoint;
	// Use this for initialization
	void Start () {
		m_spinning = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (m_spinning)
			transform.RotateAround (transform.position, -Vector3.forward, speed * Time.deltaTime);
	}
}
