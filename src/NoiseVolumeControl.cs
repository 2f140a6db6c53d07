/*
 * Fades the background noise while the radio is tuned near any living enemy, and brings it back
 * otherwise. A coroutine runs about 60 times a second: it counts matching enemies in isTrue,
 * prunes dead ones from its list and nudges noiseSource's volume.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NoiseVolumeControl : MonoBehaviour
{
    public List<float> diff = new List<float>();
    public AudioManager audMgr;
    public List<CharacterOne> enemies;

    public float frequencyVariance = 0.25f, noiseFallRate = 0.05f;

    public int isTrue = 0;


    // Start is called before the first frame update
    void Start()
    {
        // The rate is taken from the first enemy, so the list needs at least one entry at Start.
        noiseFallRate = enemies[0].noiseFallRate;
        StartCoroutine(FindDifference());
    }

    // Update is called once per frame
    void Update()
    {
        
    }


    IEnumerator FindDifference()
    {
        //Counts the enemies whose frequency is near the radio's frequency
        int removeLocation = 0;

        bool takeOut = false;

        while (true)
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                // This uses this script's own frequencyVariance, and both bounds are open: with
                // 0.25 and an enemy at 1.0, the radio must be strictly between 0.75 and 1.25.
                if (RadioControls.radioFrequency > enemies[i].pRadioFrequency - frequencyVariance &&
                    RadioControls.radioFrequency < enemies[i].pRadioFrequency + frequencyVariance)
                {
                    isTrue++;
                }

                // Only the last dead index found is removed per pass, so two deaths take two
                // passes.
                if (!enemies[i].alive)
                {
                    takeOut = true;
                    removeLocation = i;
                }
            }

            if (takeOut)
            {
                enemies.RemoveAt(removeLocation);
                takeOut = false;
            }

            if (isTrue > 0)
            {
                // deltaTime is the frame's duration, so a rate of 0.08 over a 0.016 s frame lowers
                // the volume by 0.00128.
                audMgr.noiseSource.volume -= noiseFallRate * Time.deltaTime;
            }
            else if (isTrue == 0 && !CharacterOne.radioClicked && audMgr.noiseSource.volume < 0.12f)
            { //Otherwise noise is added back up to a limit
                audMgr.noiseSource.volume += noiseFallRate * Time.deltaTime;
            }

            isTrue = 0;
            yield return new WaitForSeconds(1f / 60f);
        }
    }

}
