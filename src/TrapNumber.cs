using UnityEngine;

/// <summary>
/// Holds a number set in the Inspector on a trap object.
/// </summary>
public class TrapNumber : MonoBehaviour
{
    public int num;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
