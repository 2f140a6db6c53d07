using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Watches enemies and trap buttons and shows the win or lose message.
/// </summary>
public class GameManager : MonoBehaviour
{
    public List<Button> buttons;
    /// <summary>
    /// The flags are static, so they stay set when the scene reloads; Restart clears both.
    /// </summary>
    public static bool win = false, lose = false;

    public List<CharacterOne> enemies;
    public int aliveCheck, buttonCheck;
    public Button winMessage, loseMessage, restart;

    void Awake()
    {
        
    }


    // Start is called before the first frame update
    void Start()
    {
        aliveCheck = enemies.Count;
        buttonCheck = buttons.Count;

        StartCoroutine(checkState());
    }

    // Update is called once per frame
    void Update()
    {
        
        if (win)
        {
            winMessage.gameObject.SetActive(true);
            Debug.Log("YOU WIN!");
        }

        if (lose)
        {
            restart.gameObject.SetActive(true);
            loseMessage.gameObject.SetActive(true);
        }
        
    }



    IEnumerator checkState()
    {
        while(true) {
            // Counts down from the total each pass; reaching 0 means every enemy is dead, and
            // otherwise the count is reset for the next pass.
            for(int i = 0; i < enemies.Count; i++)
            {
                if (enemies[i].alive == false)
                {
                    aliveCheck--;
                }
            }

            if (aliveCheck == 0)
            {
                win = true;
            }
            else
            {
                aliveCheck = enemies.Count;
            }

            // Every trap button being non-interactable means all traps are spent, which loses the
            // game unless it is already won.
            for(int i = 0; i < buttons.Count; i++)
            {
                if (buttons[i].interactable == false)
                {
                    buttonCheck--;
                }
            }

            if (buttonCheck == 0 && !win)
            {
                lose = true;
                Debug.Log("MY ISLAND NOW, IDIOT");
            }
            else
            {
                buttonCheck = buttons.Count;
            }

            yield return new WaitForSeconds(2);
        }  
    }

    public void Restart()
    {
        lose = false;
        win = false;
        CharacterOne.radioClicked = false;
        loseMessage.gameObject.SetActive(false);
        restart.gameObject.SetActive(false);

        // Reloads the game scene, which restarts every coroutine and enemy.
        SceneManager.LoadScene(1);
    }

}
