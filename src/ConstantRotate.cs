/*
 * Spins the object forever about its y axis with iTween, turn revolutions every speed seconds,
 * using the named easing.
 */
using UnityEngine;

public class ConstantRotate : MonoBehaviour 
{
    public int speed = 0;
    public int turn = 0;
    public string turnType;
	// Use this for initialization
	void Start () 
    {
        iTween.RotateBy(gameObject, iTween.Hash("y", turn, "easeType", turnType, "loopType", "loop", "time", speed));
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
