using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayGame : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //Loads the game when main menu play button is clicked
    public void playGame() {
        // Scene index 1 is the game scene, the same one Restart loads.
        SceneManager.LoadScene(1);
    }
}
