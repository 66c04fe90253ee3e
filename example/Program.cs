// The host's part: builds the level, runs it in frames of 1/60 s and reads the player's lines from
// standard input, printing the state after each.
using System;
using System.Globalization;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;

const float frameTime = 1 / 60f;
string[] traps = { "spikes", "laser", "trapdoor", "floor", "wall", "plank", "platform", "flipL", "flipR" };

Level.Build();
Engine.Frame(frameTime);
Print();
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    int frames = 1;
    try
    {
        if (Enum.TryParse(words[0], out KeyCode key) && Enum.IsDefined(key))
        {
            Input.Press(key);
        }
        else if (words[0] == "wait")
        {
            frames = (int)Math.Round(Number(words[1]) / frameTime);
        }
        else if (words[0] == "move")
        {
            GameObject.Find(words[1]).transform.position = new Vector3(Number(words[2]), Number(words[3]), Number(words[4]));
        }
        else if (words[0] == "click")
        {
            GameObject.Find("menu").GetComponent<IngameMenu>().OnMenu();
        }
        else
        {
            throw new FormatException();
        }
    }
    catch (Exception)
    {
        Console.WriteLine("lines: a key (" + string.Join(", ", Enum.GetNames<KeyCode>()) + "), wait S, move NAME X Y Z, click");
        continue;
    }
    for (int i = 0; i < frames; i++)
    {
        Engine.Frame(frameTime);
    }
    Print();
}

float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

void Print()
{
    string scene = $"time scale {Time.timeScale}, scene {SceneManager.activeSceneBuildIndex}";
    if (SceneManager.activeSceneBuildIndex != 1)
    {
        Console.WriteLine(scene);
        return;
    }
    CameraController live = new[] { "cam1", "cam2", "cam3" }.Select(name => GameObject.Find(name).GetComponent<CameraController>())
        .OrderByDescending(camera => camera.GetComponentInChildren<CinemachineVirtualCamera>().Priority).First();
    GameObject artefact = GameObject.Find("artefact(Clone)");
    Console.WriteLine($"camera {live.gameObject.name}, trap {live.trapIndex}");
    Console.WriteLine("  " + string.Join(", ", traps.Select(name => name + " " + GameObject.Find(name).transform.position)));
    Console.WriteLine($"  runner {GameObject.Find("runner").transform.position}, artefact {(artefact == null ? "gone" : artefact.transform.position)}, "
        + $"bullets {Engine.objects.Count(o => o.name == "bullet(Clone)")}, fire {Playing("fire")}, smoke {Playing("smoke")}");
    Console.WriteLine($"  overlay {(GameObject.Find("overlay").activeSelf ? "shown" : "hidden")}, {scene}");
}

string Playing(string name) => GameObject.Find(name).GetComponent<ParticleSystem>().isPlaying ? "on" : "off";
