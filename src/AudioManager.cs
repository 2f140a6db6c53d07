/*
 * Plays game sound through two AudioSources: noiseSource carries background noise started in
 * Start, while radioSounds plays clips that other scripts request, usually picked at random with a
 * random pitch.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public AudioSource radioSounds, noiseSource;
    public AudioClip noiseSFX;
    public List<AudioClip> hits, misses;
    public List<AudioClip> screams;
    public List<AudioClip> moveWest, moveEast, moveNorth, moveSouth;
    public float lowPitchRange = .9f;
    public float highPitchRange = 1.1f;

    void Start()
    {
        PlayNoise(noiseSFX);
    }
    void Update()
    {

    }

    //Stops active SFX and changes to radio SFX 
    public void PlaySingle(AudioClip clip) { 
        // Pitch is not reset here, so the clip keeps whatever pitch RandomizeSFX last set.
        radioSounds.clip = clip;
        radioSounds.Play();
    }

    public void PlayNoise(AudioClip clip) 
    { 
        noiseSource.clip = clip;
        float randomPitch = Random.Range(lowPitchRange, highPitchRange);
        noiseSource.pitch = randomPitch;
        noiseSource.Play(); 
    }

    public void StopNoise() { noiseSource.Stop(); }

    public void RandomizeSFX(List<AudioClip> clips)
    {
        // Integer Random.Range excludes its maximum, so three clips give index 0, 1 or 2, and an
        // empty list gives 0, which the indexer rejects.
        int randClip = Random.Range(0, clips.Count);
        float randomPitch = Random.Range(lowPitchRange, highPitchRange);

        radioSounds.pitch = randomPitch;
        radioSounds.clip = clips[randClip];
        radioSounds.Play();
    }
}
