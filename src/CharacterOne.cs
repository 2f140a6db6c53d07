using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary>
/// An enemy that wanders the 4×4 board, numbered 1 to 16 row by row, and reports each move over the
/// radio.
/// </summary>
public class CharacterOne : MonoBehaviour
{
    [Range(1, 16)]
    public int currLocation = 1;

    //A character will have a particular frequency
    [Range(0f, 4f)]
    public float pRadioFrequency = 1f; 
    public AudioManager audMgr;

    public bool alive = true;
    public float waitForNextMove = 6f, frequencyVariance = 0.3f, noiseFallRate = 0.08f;

    public GameObject voodoo;

    public static bool radioClicked = false;

    bool canMoveDown, canMoveUp, canMoveRight, canMoveLeft;

    // Start is called before the first frame update
    void Start()
    {
        //This method checks for the initialized values of character and makes sure they are in-bounds
        currLocation = Mathf.Clamp(currLocation, 1, 16);
        pRadioFrequency = Mathf.Clamp(pRadioFrequency, 0f, 4f);


        StartCoroutine("characterMovement");
    }

    // Update is called once per frame
    void Update()
    {
        if (!alive) {
            this.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Every waitForNextMove seconds of real time, sets the exits allowed from the current square
    /// and then takes one of them.
    /// </summary>
    IEnumerator characterMovement()
    {
       while(true)
        {
            //Finds what location the player is currently in
            switch (currLocation)
            {
                // Arguments are (left, right, up, down); these exits describe the map's paths, not
                // just the board edges, so square 5 leads only right and up.
                case 1: //Row 0
                    setPossibleDirections(false, true, false, true);
                    break;
                case 2: 
                    setPossibleDirections(true, true, false, true);
                    break;
                case 3: 
                    setPossibleDirections(true, true, false, true);
                    break;
                case 4:
                    setPossibleDirections(true, false, false, true);
                    break;
                case 5: //Row 1
                    setPossibleDirections(false, true, true, false);
                    break;
                case 6: 
                    setPossibleDirections(false, true, true, true);
                    break;
                case 7: 
                    setPossibleDirections(true, false, true, true);
                    break;
                case 8: 
                    setPossibleDirections(false, false, true, true);
                    break;
                case 9: //Row 2
                    setPossibleDirections(false, true, false, true);
                    break;
                case 10:
                    setPossibleDirections(true, true, true, true);
                    break;
                case 11:
                    setPossibleDirections(true, true, true, false);
                    break;
                case 12:
                    setPossibleDirections(true, false, true, true);
                    break;
                case 13: //Row 3
                    setPossibleDirections(false, true, true, false);
                    break;
                case 14:
                    setPossibleDirections(true, true, true, false);
                    break;
                case 15:
                    setPossibleDirections(true, true, false, false);
                    break;
                case 16:
                    setPossibleDirections(true, false, true, false);
                    break;
                // An out-of-range square keeps the previous exits, which could move the enemy off
                // the board.
                default:
                    break;
            }

            //Assigns next location
            RandomLocation(canMoveLeft, canMoveRight, canMoveUp, canMoveDown);
            
            //Waits then continues looping
            yield return new WaitForSecondsRealtime(waitForNextMove);
        }
    }

    //Sets possible directions where player can go to based on board locations
    public void setPossibleDirections(bool left, bool right, bool up, bool down)
    {
        canMoveLeft = left;
        canMoveRight = right;
        canMoveUp = up;
        canMoveDown = down;
    }

    //Makes the player choose a direction that is possible
    void RandomLocation(bool left, bool right, bool up, bool down)
    {
        // Steps are square offsets: ±1 moves west or east and ±4 moves north or south, so from
        // square 6 a step of 4 lands on 10.
        List<int> possibleDirections = new List<int>();

        if (left) {
            possibleDirections.Add(-1);
        }
        if (right) {
            possibleDirections.Add(1);
        }
        if (up) {
            possibleDirections.Add(-4);
        }
        if (down) {
            possibleDirections.Add(4);
        }


        //Gets a random index from the possible directions
        int newDirection = possibleDirections[Random.Range(0, possibleDirections.Count)];

        //If the radio is not clicked recently, then the enemy will go on notifying the player of it's movement
        //Otherwise, the enemy will not let the radio be interrupted when playing other sfx
        currLocation += newDirection;
        // The location still changes while a trap sound is playing; only the report is held back,
        // so the player can miss a move.
        if (!radioClicked) {
            playDirectionAudio(newDirection);
        }
    }

    /// <summary>
    /// A report is heard only when the dial is strictly inside pRadioFrequency ± frequencyVariance;
    /// with 1 and 0.3 that is between 0.7 and 1.3.
    /// </summary>
    void playDirectionAudio(int moved) {
        //If the enemy's frequency is near the radio's current frequency, the radio will transmit the SFX
        if (RadioControls.radioFrequency > pRadioFrequency - frequencyVariance &&
            RadioControls.radioFrequency < pRadioFrequency + frequencyVariance) 
        {
            switch (moved) 
            {
                //Moves west
                case -1:
                    audMgr.RandomizeSFX(audMgr.moveWest);
                    break;

                //Moves east
                case 1:
                    audMgr.RandomizeSFX(audMgr.moveEast);
                    break;

                //Moves north
                case -4:
                    audMgr.RandomizeSFX(audMgr.moveNorth);
                    break;

                //Moves south
                case 4:
                    audMgr.RandomizeSFX(audMgr.moveSouth);
                    break;
            }
        }
        else if (!audMgr.radioSounds.isPlaying) {
            
        }
    }
}
