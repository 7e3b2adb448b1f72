/*
 * Moves a comet diagonally across the sky once each time its go flag is set, then parks it at its
 * start point. While idle it is pinned to (startX, startY, 111) every frame and armed with
 * setOnce. The first moving frame picks a speed and may pick a new start, and movement stops once
 * x passes endX. cometInverse mirrors the horizontal direction.
 */
using UnityEngine;

public class CometMove : MonoBehaviour 
{
    float       speedX;
    float       speedY;
    Vector3     newPos;
    bool        setOnce;

    public int      startX;
    public int      startY;
    public bool     randomX;
    public bool     randomY;
    public bool     go      = false;
    public bool     cometInverse;
    public int      endX;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
        //Normal comet pass by
        if (cometInverse == false)
        {
            if (go == true)
            {
                if (setOnce == true)
                {
                    // Only the objects named Comet 1 to Comet 4 get a random start, and randomX
                    // takes precedence over randomY. The new value applies only at the next rest,
                    // since the comet is already leaving from the old start.
                    if (randomX == true)
                    {
                        if (this.name == "Comet 2")
                        {
                            startX = Random.Range(-195, -68);
                        }
                        else if (this.name == "Comet 4")
                        {
                            startX = Random.Range(141, -75);
                        }
                    }
                    else if (randomY == true)
                    {
                        if (this.name == "Comet 1")
                        {
                            startY = Random.Range(-150, -5);
                        }
                        else if (this.name == "Comet 3")
                        {
                            startY = Random.Range(-120, 10);
                        }
                    }

                    // Integer arguments give a whole speed of 3 to 7 units per frame. The vertical
                    // speed is half that, so 7 gives 3.5, and the path always rises one unit for
                    // every two across.
                    speedX = Random.Range(3, 8);
                    speedY = speedX / 2;

                    setOnce = false;
                }

                // Speed is added per frame, not scaled by time, so the crossing speed follows the
                // frame rate.
                newPos = this.transform.position;
                newPos.x = this.transform.position.x + speedX;
                newPos.y = this.transform.position.y + speedY;

                this.transform.position = newPos;

                // Clearing go sends the comet back to its start on the next frame through the idle
                // branch.
                if(this.transform.position.x >= endX)
                {
                    go = false;
                }
            }
            else
            {
                // Resetting every idle frame holds the comet still until CometFire sets go.
                newPos.x = startX;
                newPos.y = startY;
                newPos.z = 111;

                this.transform.position = newPos;

                setOnce = true;
            }
        }
        //Comet goes opposite way
        else
        {
            if(go == true)
            {
                if (setOnce == true)
                {
                    if (randomX == true)
                    {
                        if (this.name == "Comet 2")
                        {
                            startX = Random.Range(-195, -68);
                        }
                        else if (this.name == "Comet 4")
                        {
                            startX = Random.Range(141, -75);
                        }
                    }
                    else if (randomY == true)
                    {
                        if (this.name == "Comet 1")
                        {
                            startY = Random.Range(-150, -5);
                        }
                        else if (this.name == "Comet 3")
                        {
                            startY = Random.Range(-120, 10);
                        }
                    }

                    speedX = Random.Range(3, 8);
                    speedY = speedX / 2;

                    setOnce = false;
                }

                newPos = this.transform.position;
                // This mirrors the branch above: x decreases, and the pass ends once x falls to
                // endX.
                newPos.x = this.transform.position.x - speedX;
                newPos.y = this.transform.position.y + speedY;

                this.transform.position = newPos;

                if (this.transform.position.x <= endX)
                {
                    go = false;
                }
            }
            else
            {
                newPos.x = startX;
                newPos.y = startY;
                newPos.z = 111;

                this.transform.position = newPos;

                setOnce = true;
            }
        }

        
	}

    

}
