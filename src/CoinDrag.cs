using UnityEngine;

/// <summary>
/// Lets the player pick up the coin by clicking it and slide it across the object named "Map".
/// </summary>
public class CoinDrag : MonoBehaviour
{
    public bool draggingCoin;

    //Store coin object
    public GameObject Coin;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            RaycastHit hit = new RaycastHit();
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            if (Physics.Raycast(ray, out hit, 100.0f))
            {
                // Matching is by name, so any other object with the coin's name also starts a
                // drag.
                if (hit.transform.name == Coin.name)
                {
                    draggingCoin = true;
                }
            }
        }

        //Stop coin dragging when released
        if (Input.GetMouseButtonUp(0))
        {
            draggingCoin = false;
        }

        //If the mouse button is held down, dragging will occur
        if (draggingCoin)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            // RaycastAll is used so that the coin or another object in front of the map does not
            // block the map hit.
            RaycastHit[] hits = Physics.RaycastAll(ray, 100.0f);

            for (int i = 0; i < hits.Length; i++)
            {
                if (hits[i].transform.name == "Map")
                {
                    Coin.transform.position = hits[i].point;
                }
            }
        }
    }
}
