using UnityEngine;

public class TrapActivation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    // Update is called once per frame
    void Update()
    {
        //USING RAYCAST
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit = new RaycastHit();
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // Clicks are tested only against objects within 15 units of the camera.
            if (Physics.Raycast(ray, out hit, 15f))
            {
               
            }
        }
    }

}
