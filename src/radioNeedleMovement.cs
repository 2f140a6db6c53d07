using UnityEngine;

public class radioNeedleMovement : MonoBehaviour
{
    public Vector3 needlePos = new Vector3(1.296f, 0.557f, -0.287f);
    public Vector3 needleEnd = new Vector3(0.943f, 0.557f, -0.381f);

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Frequency 0 to 4 maps to 0 to 1 between the two needle positions; frequency 2 puts the
        // needle halfway.
        transform.localPosition = Vector3.Lerp(needlePos, needleEnd, RadioControls.radioFrequency / 4f );
    }
}
