/*
 * Handles the trap buttons: each activateTrap handler checks one fixed board cell for enemies,
 * disables its button and knocks over its stand. A check marks the enemies in that cell dead and
 * silences their movement audio through CharacterOne.radioClicked until a hit-and-scream or miss
 * sound finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RadioTrapButtons : MonoBehaviour
{
    public List<CharacterOne> enemy;
    public List<Button> buttonList;
    public AudioManager audMgr;

    public List<GameObject> stands;
    // Start is called before the first frame update
    void Start()
    {
        
    }
    
    public void activateTrap1()
    {
        // Buttons 1 to 6 check cells 1, 3, 5, 8, 12 and 14; the button and stand indices are one
        // lower than the button number.
        checkForPlayer(1);
        Debug.Log("Clicked Button 1");
        DeactivateButton(0);
        standBounce(0);

    }

    public void activateTrap2()
    {
        checkForPlayer(3);
        Debug.Log("Clicked Button 2");
        DeactivateButton(1);
        standBounce(1);
    }

    public void activateTrap3()
    {
        checkForPlayer(5);
        DeactivateButton(2);
        standBounce(2);
    }

    public void activateTrap4()
    {
        checkForPlayer(8);
        DeactivateButton(3);
        standBounce(3);
    }

    public void activateTrap5()
    {
        checkForPlayer(12);
        DeactivateButton(4);
        standBounce(4);

    }

    public void activateTrap6()
    {
        checkForPlayer(14);
        DeactivateButton(5);
        standBounce(5);
    }

    public void activateTrap7()
    {

    }

    public void activateTrap8()
    {

    }

    public void activateTrap9()
    {

    }

    public void checkForPlayer(int i)
    {
        bool killed = false;
        //If a player is in the current location the clicked, kill the player
        foreach (CharacterOne e in enemy)
        {



            if (e.currLocation == i)
            {
                // Every enemy in the cell dies, not just the first, and its voodoo figure falls
                // under the gravity of the added Rigidbody.
                e.voodoo.AddComponent<Rigidbody>().useGravity = true;
                e.alive = false;
                killed = true;
            }
        }

        // This is set before the sound starts so that CharacterOne skips its movement clip rather
        // than cutting off the hit or miss sound; both coroutines clear it when they finish.
        CharacterOne.radioClicked = true;

        if (killed)
        {
            StartCoroutine(KillSound());
        }
        else
        {
            StartCoroutine(MissSound());
        }
    }

    public void DeactivateButton(int i)
    {
        // GameManager counts non-interactable buttons, so disabling the last one can trigger a
        // loss.
        buttonList[i].interactable = false;
    }


    IEnumerator KillSound()
    {

        audMgr.RandomizeSFX(audMgr.hits);
        yield return new WaitForSeconds(audMgr.radioSounds.clip.length);


        audMgr.RandomizeSFX(audMgr.screams);
        yield return new WaitForSeconds(audMgr.radioSounds.clip.length);
        CharacterOne.radioClicked = false;

    }

    public IEnumerator MissSound()
    {
        audMgr.RandomizeSFX(audMgr.misses);
        yield return new WaitForSeconds(audMgr.radioSounds.clip.length);
        CharacterOne.radioClicked = false;
    }

    public void standBounce(int i)
    {

        stands[i].AddComponent<Rigidbody>();
        stands[i].GetComponent<Rigidbody>().AddForce(0f, 400f, 400f);
        stands[i].GetComponent<Rigidbody>().AddTorque(30f, 30f, 0f);
    }
}
