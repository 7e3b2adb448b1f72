/*
 * Launches one of four comets at random intervals by setting its CometMove.go flag; the comets are
 * found by path under CometSystem.
 */
using UnityEngine;
using System.Collections;

public class CometFire : MonoBehaviour
{
    int waitTime;
    int cometToFire;
    GameObject[]    comets;
    CometMove       script;

    public GameObject comet1;
    public GameObject comet2;
    public GameObject comet3;
    public GameObject comet4;
    bool go = false;


    void Start()
    {
        comets = new GameObject[4];

        comets[0] = GameObject.Find("CometSystem/Comet 1");
        comets[1] = GameObject.Find("CometSystem/Comet 2");
        comets[2] = GameObject.Find("CometSystem/Comet 3");
        comets[3] = GameObject.Find("CometSystem/Comet 4");

        go = true;
    }

    void Update()
    {
        if(go == true)
        {
            StartCoroutine(CallComet());
        }
    }

    IEnumerator CallComet()
    {
        // Clearing go first keeps Update from starting another coroutine, so only one wait runs at
        // a time.
        go = false;

        // Integer Random.Range excludes the maximum, so waits are 15 to 29 seconds and the comet
        // index is 0 to 3.
        waitTime = Random.Range(15, 30);

        cometToFire = Random.Range(0, 4);

        yield return new WaitForSeconds(waitTime);

        script = comets[cometToFire].GetComponent<CometMove>();
        script.go = true;

        go = true;
    }
}
