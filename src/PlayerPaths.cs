/*
 * Every six real seconds, moves currLocation to a random cell from 1 to mapMax; the +1 is needed
 * because integer Random.Range excludes its maximum.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerPaths : MonoBehaviour
{
    public int mapMax = 16;
    [Range(1, 16)]
    public int currLocation = 1;
    private bool isRunning = true;

    void Awake()
    {
        StartCoroutine("pathMovement");
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator pathMovement()
    {
        while (isRunning)
        {
            currLocation = Random.Range(1, mapMax + 1);

            yield return new WaitForSecondsRealtime(6f);
        }
    }
}
