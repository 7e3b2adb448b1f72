/*
 * Hides the renderer once the parent is inactive, never re-showing it.
 */
using UnityEngine;

public class SwitchOff : MonoBehaviour {

	// Update is called once per frame
	void Update () {

        if (!gameObject.transform.parent.active)
        {
            gameObject.renderer.enabled = false;
        }
	}
}
