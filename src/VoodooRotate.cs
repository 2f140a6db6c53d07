/*
 * Sways the object back and forth about its local z axis, reversing when its y Euler angle drops
 * below 100 or passes 230; between those values it keeps its direction.
 */
using UnityEngine;

public class VoodooRotate : MonoBehaviour
{
    public float rotationSpeed = 0.5f;
    private bool rotateCW;


    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void FixedUpdate() {

       
        if (transform.eulerAngles.y < 100) {
            rotateCW = true;
        }

        if (transform.eulerAngles.y > 230) {
            rotateCW = false;
        }

        if (rotateCW) {
            transform.Rotate(Vector3.forward * Time.deltaTime * rotationSpeed);
        } else {
            transform.Rotate(-Vector3.forward * Time.deltaTime * rotationSpeed);
        }
        
    }
}
