/*
 * Loops an iTween rotation of turn revolutions every speed seconds about the axis named by axis,
 * such as "x" or "z".
 */
using UnityEngine;

public class ConstantRotateSpore : MonoBehaviour 
{
    public int speed = 0;
    public int turn = 0;
    public string turnType;
    public string axis;
	// Use this for initialization
	void Start () 
    {
        iTween.RotateBy(gameObject, iTween.Hash(axis, turn, "easeType", turnType, "loopType", "loop", "time", speed));
	}
	
	// Update is called once per frame
	void Update () 
    {
	}
}
