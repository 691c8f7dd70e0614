using System;
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the example's host afresh, on prefs of its own, and plays typed commands.</summary>
public abstract class Play : IDisposable
{
    protected readonly string prefs = Path.GetTempFileName();

    protected Play() => Host.Start(prefs);

    public void Dispose() => File.Delete(prefs);

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands)
        {
            Assert.Contains(" | ", Host.Command(command));
        }
    }

    /// <summary>What is printed, sounds among it, while the commands play.</summary>
    protected static string Heard(params string[] commands)
    {
        var output = Console.Out;
        var heard = new StringWriter();
        Console.SetOut(heard);
        try
        {
            Do(commands);
        }
        finally
        {
            Console.SetOut(output);
        }
        return heard.ToString();
    }

    protected static void StartGame() => Do("click Play", "wait 0.1");

    protected static Transform Player => GameObject.Find("Player").transform;

    /// <summary>The corner that no wave, shot or boss unit crosses.</summary>
    protected static void KeepSafe() => Player.position = new Vector3(20f, 5f, -12f);

    protected static GameObject[] Spawned(string name) => Object.FindObjectsOfType<GameObject>().Where(go => go.name == name + "(Clone)").ToArray();

    protected static GameObject[] Tagged(string tag) => Object.FindObjectsOfType<GameObject>().Where(go => go.tag == tag).ToArray();

    /// <summary>A shown bar's value, or null where it is not shown.</summary>
    protected static float? Bar(string name) => GameObject.Find(name)?.GetComponent<Slider>().value;

    protected static string Text(string name) => GameObject.Find(name)?.GetComponent<TextMeshProUGUI>().text;
}
