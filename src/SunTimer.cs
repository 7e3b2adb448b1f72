/*
 * Turns two dial hands from the seconds of the system clock every frame, while a flag keeps
 * copying game time into timer until it passes 10 seconds.
 */
using UnityEngine;

public class SunTimer : MonoBehaviour {

	private const float minutesToDegrees = 360f / 60f;
	private const float secondsToDegrees = 360f / 60f;
	private int allowedTime = 0;
    public Transform transformMinutes;
    public Transform transformSeconds;
    public float timer;
    bool go;
	
	// Use this for initialization
	void Start () 
    {
        go = true;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if(go)
        {
            StartTimer();
        }

        if(timer > 10)
        {
            StopTimer();
        }
        
        System.DateTime t_time = System.DateTime.Now;

        // Both hands move six degrees per clock second, offset by their own world position, so
        // they repeat every minute: at 15 seconds the added angle is 90.
        transformMinutes.localRotation = Quaternion.Euler(0, (transformMinutes.position.y + t_time.Second * secondsToDegrees * 1), 0);
        transformSeconds.localRotation = Quaternion.Euler((transformSeconds.position.x + t_time.Second * -secondsToDegrees * 1), 0, 0);
    }

    public void StartTimer()
    {
        timer = Time.time;
        go = true;
    }

    public void StopTimer()
    {
        go = false;
    }
}
