/*
 * Lets the player tune the radio by dragging an object named Dial sideways. The result is stored
 * in the static radioFrequency, which the enemy, noise and needle scripts read.
 */
using UnityEngine;


public class RadioControls : MonoBehaviour
{
    [Range(0f, 4f)]
    public static float radioFrequency = 0;
    Vector3 mouseStart;
    Vector3 mouseOffset;
    public bool isDragging;

    public float frequencyChange = 0.4f;

    // Update is called once per frame
    void Update()
    {
        TurnDial();
    }

    void TurnDial()
    {
        RaycastHit hit = new RaycastHit();
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

        if (Input.GetMouseButtonDown(0))
        {
            if (Physics.Raycast(ray, out hit, 100.0f))
            {
                if (hit.transform.name == "Dial")
                {
                    Debug.Log("HIT THE TRANSFORM");
                    isDragging = true;
                    mouseStart = Input.mousePosition;
                }
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            isDragging = false;
        }

        //If the mouse button is held down, dragging will occur
        if (isDragging)
        {
            mouseOffset.x = Input.mousePosition.x - mouseStart.x;

            // mouseStart moves every frame, so each frame adds only that frame's pixels: 3 pixels
            // right at 0.4 adds 1.2, and the sum is then clamped to the range 0 to 4.
            radioFrequency += mouseOffset.x * frequencyChange;

            radioFrequency = Mathf.Clamp(radioFrequency, 0f, 4f);


            mouseStart = Input.mousePosition;
        }
    }
}
