/*
 * Turns the camera's yaw by horizontal mouse movement while the left button is up, and keeps a
 * running yaw total in camRotationTemp. A coroutine samples the mouse about 60 times a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CameraControls : MonoBehaviour
{
    public float camRotationTemp;
    public float maxLeft = -30f, maxRight = 30f;
    private Vector3 mouseStart, mouseOffset;

    private Vector3 rotateTemp;
    public float turnSpeed = 0.5f;


    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(camControl());
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    IEnumerator camControl()
    {
        mouseStart = Input.mousePosition;

        while(true)
        {
            if (!Input.GetMouseButton(0))
            {
                //Detects change in mouse position
                mouseOffset = Input.mousePosition - mouseStart;

                //Camera rotates based on change from mouse position
                rotateTemp.y = mouseOffset.x * turnSpeed;
                rotateTemp.y = Mathf.Clamp(rotateTemp.y, maxLeft, maxRight);

                // The limit is checked before the step is added, so the total can pass it once: at
                // -28, a step of -5 is still allowed and ends at -33.
                if (camRotationTemp >= maxLeft && rotateTemp.y < 0)
                {
                    camRotationTemp += rotateTemp.y;
                    this.transform.eulerAngles += rotateTemp;
                }

                if (camRotationTemp <= maxRight && rotateTemp.y > 0)
                {
                    camRotationTemp += rotateTemp.y;
                    this.transform.eulerAngles += rotateTemp;
                }
            }

            // This is reset on every tick, including while the button is held, so movement made
            // during a hold is dropped rather than applied on release.
            mouseStart = Input.mousePosition;
            yield return new WaitForSeconds(1f / 60f);
        }
        
    }
}
