// The example host: does Unity's part for the game's scripts with the stand-in in stubs/. It reads
// one command a line and steps a frame after each; see README.md.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

Scenes.Register();
SceneManager.LoadScene(0);
Engine.Step();

string line;
while ((line = Console.ReadLine()) != null)
{
    var words = line.Trim().Split(' ', 2);
    var argument = words.Length > 1 ? words[1].Trim() : "";
    switch (words[0])
    {
        case "move":
            var xy = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            Input.mousePosition = new Vector3(Number(xy[0]), Number(xy[1]), 0f);
            break;
        case "press":
            Input.Press();
            break;
        case "release":
            Input.Release();
            break;
        case "click":
            var button = GameObject.Find(argument)?.GetComponent<Button>();
            if (button == null) Console.WriteLine("no button " + argument);
            else button.Click();
            break;
        case "wait":
            for (int frame = 1; frame < Number(argument) * Engine.framesPerSecond; frame++) Engine.Step();
            break;
        case "look":
            Look();
            continue;
        case "":
            continue;
        default:
            Console.WriteLine("commands: move X Y, press, release, click NAME, wait SECONDS, look");
            continue;
    }
    Engine.Step();
}

static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

// What the screen would show: each active object with what its parts show.
static void Look()
{
    foreach (var shown in Engine.activeObjects)
    {
        var text = $"  {shown.name} at {shown.transform.position} turned {shown.transform.eulerAngles}";
        var button = shown.GetComponent<Button>();
        if (button != null) text += button.interactable ? ", on" : ", off";
        var source = shown.GetComponent<AudioSource>();
        if (source != null) text += FormattableString.Invariant($", volume {source.volume:0.000}");
        var body = shown.GetComponent<Rigidbody>();
        if (body != null) text += body.force.y != 0f ? ", knocked over" : ", dropped";
        Console.WriteLine(text);
    }
}
