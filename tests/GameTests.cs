/*
 * Plays the example scenes frame by frame with xUnit and checks the resulting game state, clips
 * and transforms. The tests set the pointer and button through Input and advance with Engine.Step.
 * Each test begins with Load, which clears the game's static flags and frequency, because a scene
 * load keeps statics. Tests run one at a time, since the engine's objects, its coroutines and
 * those statics are shared.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the example's scenes through the stand-in's input and frame step.</summary>
public class GameTests
{
    static GameTests() => Scenes.Register();

    /// <summary>Loads a scene as the program does, the pointer at (x, y), and runs its first frame.</summary>
    static void Load(int scene, float x = 0f, float y = 0f)
    {
        GameManager.win = GameManager.lose = CharacterOne.radioClicked = false;
        RadioControls.radioFrequency = 0f;
        // Release leaves the up flag set only for the coming frame, and that frame's end clears
        // it, so a held button never carries into the new scene.
        Input.Release();
        Input.mousePosition = new Vector3(x, y, 0f);
        SceneManager.LoadScene(scene);
        // The first step finishes the current scene and builds the new one at its end. The second
        // runs the new objects' Awake, Start and first Update.
        Engine.Step();
        Engine.Step();
    }

    static void Wait(float seconds)
    {
        // Steps seconds times 60 frames, rounded up: Wait(0.5f) is 30 frames and Wait(6) is 360.
        for (int frame = 0; frame < seconds * Engine.framesPerSecond; frame++) Engine.Step();
    }

    static void Move(float x, float y)
    {
        Input.mousePosition = new Vector3(x, y, 0f);
        Engine.Step();
    }

    static void Press()
    {
        Input.Press();
        Engine.Step();
    }

    /// <summary>
    /// Find only sees active objects, so this throws for an inactive or absent name.
    /// </summary>
    static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    static AudioSource Radio => Get<AudioSource>("Radio");

    [Fact]
    public void PlayOnTheMenuLoadsTheGame()
    {
        Load(0);
        Get<Button>("Play").Click();
        // The click only asks for scene 1, and this step swaps the scenes at its end.
        Engine.Step();
        Assert.Null(GameObject.Find("Play"));
        Assert.NotNull(GameObject.Find("Game Manager"));
    }

    // The squares that each square 1..16 leads to.
    static readonly int[][] exits = {
        new[] { 2, 5 }, new[] { 1, 3, 6 }, new[] { 2, 4, 7 }, new[] { 3, 8 },
        new[] { 6, 1 }, new[] { 7, 2, 10 }, new[] { 6, 3, 11 }, new[] { 4, 12 },
        new[] { 10, 13 }, new[] { 9, 11, 6, 14 }, new[] { 10, 12, 7 }, new[] { 11, 8, 16 },
        new[] { 14, 9 }, new[] { 13, 15, 10 }, new[] { 14, 16 }, new[] { 15, 12 } };

    [Fact]
    public void EnemiesMoveOnlyAlongTheMapsExits()
    {
        Load(1);
        var enemy = Get<CharacterOne>("Enemy 1");
        // With the wait at zero the test expects a move on every frame. No square lists itself
        // among its exits, so standing still fails Contains.
        enemy.waitForNextMove = 0f;
        Wait(6);
        for (int move = 0; move < 500; move++)
        {
            int from = enemy.currLocation;
            Engine.Step();
            Assert.Contains(enemy.currLocation, exits[from - 1]);
        }
    }

    [Fact]
    public void AMoveIsReportedOnlyInTuneAndNotWhileATrapSoundPlays()
    {
        Load(1);
        var audio = Get<AudioManager>("Audio Manager");
        var enemy = Get<CharacterOne>("Enemy 1");
        // The keys are the change in square number: 1 is east or west and 4 is south or north,
        // which makes the map four squares wide.
        var reports = new Dictionary<int, List<AudioClip>> {
            [-1] = audio.moveWest, [1] = audio.moveEast, [-4] = audio.moveNorth, [4] = audio.moveSouth };
        // At 1.25, a quarter away from Enemy 1's frequency, a report is expected. At 1.5 none is.
        RadioControls.radioFrequency = 1.25f;
        int from = enemy.currLocation;
        Wait(6);
        Assert.Contains(Radio.clip, reports[enemy.currLocation - from]);

        Radio.clip = null;
        RadioControls.radioFrequency = 1.5f;
        Wait(6);
        Assert.Null(Radio.clip);

        RadioControls.radioFrequency = 1f;
        // Enemy 1 is in tune here, yet while radioClicked is set it still moves and no report is
        // played.
        CharacterOne.radioClicked = true;
        from = enemy.currLocation;
        Wait(6);
        Assert.NotEqual(from, enemy.currLocation);
        Assert.Null(Radio.clip);
    }

    [Fact]
    public void DraggingTheDialSetsTheFrequencyWithin0To4AndTheNeedleFollows()
    {
        Load(1, 0f, -200f);
        var needle = Get<radioNeedleMovement>("Needle");
        Press();
        Move(150f, -200f);
        Engine.Step();
        // A 150-pixel drag to the right is expected to read 1.5, with the needle at that fraction
        // of its 0 to 4 travel.
        Assert.Equal(1.5f, RadioControls.radioFrequency, 3);
        Assert.Equal(Vector3.Lerp(needle.needlePos, needle.needleEnd, 1.5f / 4f).x, needle.transform.localPosition.x, 3);
        Move(1000f, -200f);
        Assert.Equal(4f, RadioControls.radioFrequency);
        Move(-1000f, -200f);
        Assert.Equal(0f, RadioControls.radioFrequency);

        // A press off the dial does not turn it.
        Input.Release();
        Engine.Step();
        Press();
        // Pixel (0, 0) misses the dial and hits the map, so this drag leaves the frequency alone.
        Move(0f, 0f);
        Move(150f, 0f);
        Assert.Equal(0f, RadioControls.radioFrequency);
    }

    [Fact]
    public void TheStaticFadesWhileAnEnemyIsInTuneAndComesBackToItsCap()
    {
        Load(1);
        var noise = Get<AudioSource>("Static");
        RadioControls.radioFrequency = 1f;
        Wait(0.5f);
        // From its starting 0.1, the volume is expected to drop near 0.06 after half a second in
        // tune.
        Assert.InRange(noise.volume, 0.05f, 0.07f);

        CharacterOne.radioClicked = true;
        RadioControls.radioFrequency = 2f;
        Wait(0.5f);
        Assert.InRange(noise.volume, 0.05f, 0.07f);

        CharacterOne.radioClicked = false;
        Wait(2);
        // With the flag cleared and no enemy in tune, the volume climbs past its start to a cap
        // near 0.12.
        Assert.InRange(noise.volume, 0.12f, 0.1215f);
    }

    [Fact]
    public void ATrapThatCatchesAnEnemyPlaysAHitThenAScreamAndDropsItsDoll()
    {
        Load(1);
        var audio = Get<AudioManager>("Audio Manager");
        var enemy = Get<CharacterOne>("Enemy 1");
        enemy.currLocation = 1;
        Get<Button>("Trap 1").Click();
        Assert.Contains(Radio.clip, audio.hits);
        Assert.True(enemy.voodoo.GetComponent<Rigidbody>().useGravity);
        // The enemy's object goes inactive on the next frame, not at the click.
        Engine.Step();
        Assert.False(enemy.gameObject.activeSelf);
        Wait(1);
        // The scream comes a second after the hit, and radioClicked stays set until about 2.5
        // seconds in.
        Assert.Contains(Radio.clip, audio.screams);
        Assert.True(CharacterOne.radioClicked);
        Wait(1.5f);
        Assert.False(CharacterOne.radioClicked);
        Assert.False(Get<Button>("Trap 1").interactable);
        // The stand is expected to carry a Rigidbody with this force after a catch, while a miss
        // records a torque instead.
        Assert.Equal(new Vector3(0f, 400f, 400f), Get<Rigidbody>("Stand 1").force);
    }

    [Fact]
    public void ATrapThatMissesPlaysAMissClip()
    {
        Load(1);
        var audio = Get<AudioManager>("Audio Manager");
        Get<Button>("Trap 2").Click();
        Assert.Contains(Radio.clip, audio.misses);
        Assert.True(Get<CharacterOne>("Enemy 1").alive && Get<CharacterOne>("Enemy 2").alive);
        Assert.False(Get<Button>("Trap 2").interactable);
        Assert.Equal(new Vector3(30f, 30f, 0f), Get<Rigidbody>("Stand 2").torque);
        Wait(1);
        Assert.False(CharacterOne.radioClicked);
    }

    [Fact]
    public void TheGameIsWonOnlyWhenEveryEnemyIsCaught()
    {
        Load(1);
        var game = Get<GameManager>("Game Manager");
        Get<CharacterOne>("Enemy 1").currLocation = 1;
        Get<CharacterOne>("Enemy 2").currLocation = 3;
        // Trap 1 catches Enemy 1, but Enemy 2 is still free, so there is no win yet.
        Get<Button>("Trap 1").Click();
        Wait(2.1f);
        Assert.False(GameManager.win);
        // The last trap catches the last enemy: a win, not a loss as well.
        for (int trap = 3; trap <= 6; trap++) Get<Button>("Trap " + trap).Click();
        // Traps 3 to 6 are spent first, so that Trap 2, the last one, is the trap that catches
        // Enemy 2 on square 3.
        Get<Button>("Trap 2").Click();
        Wait(2.1f);
        Assert.True(GameManager.win);
        Assert.True(game.winMessage.gameObject.activeSelf);
        Assert.False(GameManager.lose);
        Assert.False(game.loseMessage.gameObject.activeSelf);
    }

    [Fact]
    public void SpendingEveryTrapLosesAndRestartStartsANewGameWithNoMessage()
    {
        Load(1);
        Get<CharacterOne>("Enemy 1").currLocation = 1;
        // None of these traps catches on square 16, so spending all six ends in a loss.
        Get<CharacterOne>("Enemy 2").currLocation = 16;
        for (int trap = 2; trap <= 6; trap++) Get<Button>("Trap " + trap).Click();
        Wait(1.1f);
        // The last trap catches an enemy, so the hit and scream still play when Restart is clicked.
        Get<Button>("Trap 1").Click();
        Wait(2.1f);
        Assert.True(GameManager.lose && !GameManager.win);
        Assert.NotNull(GameObject.Find("YOU LOSE"));

        Get<Button>("Restart").Click();
        Engine.Step();
        // One step swaps the scene, and the next runs its Awake and Start.
        Engine.Step();
        // These statics survive a scene load, so the test expects the game's own restart path to
        // clear them.
        Assert.False(GameManager.lose);
        Assert.False(CharacterOne.radioClicked);
        Assert.Null(GameObject.Find("YOU WIN!"));
        Assert.Null(GameObject.Find("YOU LOSE"));
        Assert.True(Get<Button>("Trap 1").interactable);
    }

    [Fact]
    public void TheCameraTurnsWithTheMouseUpToItsLimitAndNotWhileTheButtonIsHeld()
    {
        Load(1);
        var camera = Get<Transform>("Main Camera");
        Move(20f, 0f);
        // A 20-pixel move is expected to turn the camera 10 degrees about y, and the turn stops at
        // 40.
        Assert.Equal(10f, camera.eulerAngles.y, 3);
        Move(1000f, 0f);
        Assert.Equal(40f, camera.eulerAngles.y, 3);
        Move(2000f, 0f);
        Assert.Equal(40f, camera.eulerAngles.y, 3);
        Press();
        Move(0f, 0f);
        Assert.Equal(40f, camera.eulerAngles.y, 3);
    }

    [Fact]
    public void TheCoinIsDraggedAcrossTheMapOnlyWhenPickedUp()
    {
        // This pointer is over the map, not the coin, so the press does not pick the coin up.
        Load(1, -100f, 200f);
        var coin = Get<Transform>("Coin");
        Press();
        Move(-150f, 250f);
        Assert.Equal(new Vector3(1f, 0.5f, 5.5f), coin.position);

        Input.Release();
        // The reload puts the pointer over the coin. The drag then places the coin under pixel
        // (-150, 250), which at 100 pixels a unit is x -1.5, y 2.5.
        Load(1, 100f, 50f);
        coin = Get<Transform>("Coin");
        Press();
        Move(-150f, 250f);
        Assert.Equal(-1.5f, coin.position.x, 3);
        Assert.Equal(2.5f, coin.position.y, 3);
        Input.Release();
        Move(-150f, 250f);
        Move(0f, 250f);
        Assert.Equal(-1.5f, coin.position.x, 3);
    }

    [Fact]
    public void TheDollSwingsBackAtItsLimits()
    {
        Load(1);
        var doll = Get<Transform>("Doll 1");
        // With x at 270 the doll lies flat and the Transform reads the whole turn as y, so these
        // settings read back as set.
        doll.eulerAngles = new Vector3(270f, 95f, 0f);
        Engine.Step();
        Assert.True(doll.eulerAngles.y > 95f);
        doll.eulerAngles = new Vector3(270f, 235f, 0f);
        Engine.Step();
        Assert.True(doll.eulerAngles.y < 235f);
        doll.eulerAngles = new Vector3(270f, 200f, 0f);
        Engine.Step();
        Assert.True(doll.eulerAngles.y < 200f);
    }

    [Fact]
    public void PlayerPathsPicksSquaresFrom1ToMapMax()
    {
        Load(0);
        var paths = new GameObject("Paths").AddComponent<PlayerPaths>();
        paths.mapMax = 2;
        var seen = new HashSet<int>();
        for (int pick = 0; pick < 30; pick++)
        {
            // Over 30 six-second waits, both squares 1 and 2 are expected to come up.
            Wait(6);
            seen.Add(paths.currLocation);
        }
        Assert.Equal(new HashSet<int> { 1, 2 }, seen);
    }

    [Fact]
    public void AudioManagerPlaysRadioClipsAndTheStaticOnItsOwnSource()
    {
        Load(1);
        var audio = Get<AudioManager>("Audio Manager");
        // Hit clips last one second, so the radio still counts as playing right after Play.
        audio.PlaySingle(audio.hits[1]);
        Assert.Same(audio.hits[1], Radio.clip);
        Assert.True(Radio.isPlaying);
        audio.PlayNoise(audio.noiseSFX);
        Assert.InRange(audio.noiseSource.pitch, 0.9f, 1.1f);
        Assert.Same(audio.hits[1], Radio.clip);
        audio.StopNoise();
        Assert.False(audio.noiseSource.isPlaying);
        Assert.True(Radio.isPlaying);
    }

    [Fact]
    public void TheStaticStartsWithTheGame()
    {
        Load(1);
        var audio = Get<AudioManager>("Audio Manager");
        // The static's clip is expected on its source and playing by the end of Load's second
        // step.
        Assert.Same(audio.noiseSFX, audio.noiseSource.clip);
        Assert.True(audio.noiseSource.isPlaying);
    }

    [Fact]
    public void ACaughtEnemysFrequencyNoLongerQuietsTheStatic()
    {
        Load(1);
        var noise = Get<AudioSource>("Static");
        Get<CharacterOne>("Enemy 1").currLocation = 1;
        Get<Button>("Trap 1").Click();
        // After 2.6 seconds the catch has finished, and tuning to the caught enemy's frequency
        // must not lower the volume.
        Wait(2.6f);
        RadioControls.radioFrequency = 1f;
        float before = noise.volume;
        Wait(0.5f);
        Assert.True(noise.volume >= before);
    }
}
