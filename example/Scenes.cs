/*
 * Records two scene builders with the engine, and each builder creates its scene's objects and
 * wires their fields and button handlers directly. Add makes a new GameObject, which enters the
 * engine's object list as it is constructed, and attaches one component. All fields are set before
 * the next frame runs Awake and Start. Components that take the enemies or the trap buttons get
 * their own copy of the list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the two scenes as Unity's Inspector would wire them: 0 is the main menu, 1 the game.
/// The camera looks along +z from the origin, so with the stand-in's 100 pixels to a unit the dial
/// is under pixel (0, -200), the coin under (100, 50) and the map spans pixels -200..200 by -100..300.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Only stores the builders by build index. A scene is built at the end of the Step that
    /// follows SceneManager.LoadScene, after the old objects are cleared.
    /// </summary>
    public static void Register()
    {
        Engine.RegisterScene(0, Menu);
        Engine.RegisterScene(1, Game);
    }

    /// <summary>
    /// Each call makes a new object. Positions are in world units, and the screen maps 100 pixels
    /// to one unit.
    /// </summary>
    static T Add<T>(string name, float x = 0f, float y = 0f, float z = 0f) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        gameObject.transform.position = new Vector3(x, y, z);
        return gameObject.AddComponent<T>();
    }

    /// <summary>
    /// Starts inactive, so GameObject.Find, the frame step and Click all pass it over until
    /// something activates it.
    /// </summary>
    static Button Hidden(string name)
    {
        var button = Add<Button>(name);
        button.gameObject.SetActive(false);
        return button;
    }

    /// <summary>
    /// Each list holds two clips of the same length. A source counts as playing for that length
    /// divided by its pitch.
    /// </summary>
    static List<AudioClip> Clips(string name, float length) =>
        new List<AudioClip> { new AudioClip(name + " 1", length), new AudioClip(name + " 2", length) };

    static void Menu()
    {
        var menu = Add<PlayGame>("Menu");
        Add<Button>("Play").onClick += menu.playGame;
    }

    static void Game()
    {
        Add<Camera>("Main Camera").gameObject.AddComponent<CameraControls>();

        var audio = Add<AudioManager>("Audio Manager");
        audio.radioSounds = Add<AudioSource>("Radio");
        audio.noiseSource = Add<AudioSource>("Static");
        audio.noiseSource.volume = 0.1f;
        audio.noiseSFX = new AudioClip("static", 30f);
        audio.hits = Clips("hit", 1f);
        audio.misses = Clips("miss", 1f);
        audio.screams = Clips("scream", 1.5f);
        audio.moveWest = Clips("moves west", 1f);
        audio.moveEast = Clips("moves east", 1f);
        audio.moveNorth = Clips("moves north", 1f);
        audio.moveSouth = Clips("moves south", 1f);

        // The dial's 0.4 box spans z 4.8 to 5.2, in front of the map's 5.9 to 6.1, so a ray from
        // pixel (0, -200) meets the dial first.
        var dial = Add<RadioControls>("Dial", 0f, -2f, 5f);
        dial.frequencyChange = 0.01f;
        dial.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.4f, 0.4f, 0.4f);
        Add<radioNeedleMovement>("Needle");

        var enemies = new List<CharacterOne>();
        // Enemy 1 starts on square 6 at frequency 1, and Enemy 2 on square 11 at frequency 3.
        float[] frequencies = { 1f, 3f };
        int[] squares = { 6, 11 };
        for (int i = 0; i < frequencies.Length; i++)
        {
            var enemy = Add<CharacterOne>("Enemy " + (i + 1));
            enemy.pRadioFrequency = frequencies[i];
            enemy.currLocation = squares[i];
            enemy.audMgr = audio;
            var doll = Add<VoodooRotate>("Doll " + (i + 1), i - 1f, 3.5f, 5.5f);
            doll.rotationSpeed = 20f;
            doll.transform.eulerAngles = new Vector3(270f, 160f, 0f);
            enemy.voodoo = doll.gameObject;
            enemies.Add(enemy);
        }

        var noise = Add<NoiseVolumeControl>("Noise Volume");
        noise.audMgr = audio;
        noise.enemies = new List<CharacterOne>(enemies);

        var traps = Add<RadioTrapButtons>("Traps");
        traps.enemy = new List<CharacterOne>(enemies);
        traps.audMgr = audio;
        traps.buttonList = new List<Button>();
        traps.stands = new List<GameObject>();
        var wired = new System.Action[] { traps.activateTrap1, traps.activateTrap2, traps.activateTrap3,
            traps.activateTrap4, traps.activateTrap5, traps.activateTrap6 };
        // Trap i + 1 gets the i-th handler and the i-th stand, and the stands sit at x -1.25,
        // -0.75, ..., 1.25.
        for (int i = 0; i < wired.Length; i++)
        {
            var button = Add<Button>("Trap " + (i + 1));
            button.onClick += wired[i];
            traps.buttonList.Add(button);
            traps.stands.Add(new GameObject("Stand " + (i + 1)));
            traps.stands[i].transform.position = new Vector3(i * 0.5f - 1.25f, -0.5f, 5.5f);
        }

        var game = Add<GameManager>("Game Manager");
        game.buttons = new List<Button>(traps.buttonList);
        game.enemies = new List<CharacterOne>(enemies);
        game.winMessage = Hidden("YOU WIN!");
        game.loseMessage = Hidden("YOU LOSE");
        game.restart = Hidden("Restart");
        game.restart.onClick += game.Restart;

        Add<BoxCollider>("Map", 0f, 1f, 6f).size = new Vector3(4f, 4f, 0.2f);
        var coin = Add<CoinDrag>("Coin", 1f, 0.5f, 5.5f);
        coin.Coin = coin.gameObject;
        // The coin's box spans z 5.45 to 5.55, nearer than the map, so a ray at pixel (100, 50)
        // returns the coin before the map.
        coin.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.3f, 0.3f, 0.1f);
    }
}
