/*
 * Drives the clock hands from the game's static timer: while GameScript.startTime is set, the
 * seconds hand steps once per whole elapsed second and a tick sound plays on each step.
 */
using UnityEngine;

public class ClockAnimator : MonoBehaviour 
{
    const float minutesToDegrees = 360f;
    const float secondsToDegrees = 1.985f;

    public float                                    prevRot = -1;
    public Transform                                hours;
    public Transform                                minutes;
    public Transform                                seconds;
    public AudioClip                                clip;

    private GameScript      gameScript;

    void Start()
    {

        gameScript  = GameObject.Find("MainCamera").gameObject.GetComponent<GameScript>();
    }

    void Update()
    {

        if (GameScript.startTime)
        {
            float rot = 0;
            
            if (Mathf.Floor(GameScript.timerStart - GameScript.timer) >= 1)
            {
                // Each whole second moves the hand 6 degrees clockwise: 15.7 seconds floors to 15,
                // giving -90 degrees.
                rot = -360f * (Mathf.Floor(GameScript.timerStart - GameScript.timer) / 60);
            }

            minutes.localRotation =
                Quaternion.Euler(0f, 0f, -minutesToDegrees * ((GameScript.timerStart - GameScript.timer) / 3600));
            
            seconds.localRotation =
                Quaternion.Euler(0f, 0f, rot);
        
            // prevRot starts at -1, which no step value equals, so the first frame also ticks.
            if (prevRot != rot)
            {
                SoundScript.Play(clip, 0.25f);
                prevRot = rot;
            }
        }
    
    }

}
