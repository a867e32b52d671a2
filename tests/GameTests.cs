using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test plays the start's scenes with typed commands, as a player would.</summary>
public class GameTests
{
    /// <summary>Opens a scene as a fresh start would: nothing held, no rewound time carried over.</summary>
    static void Open(string scene)
    {
        foreach (var name in new[] { "Fire1", "Fire2", "Fire3", "space", "escape" }) Input.Set(name, false);
        (GlobalManager.gameTime, GlobalManager.reversing, Engine.quit) = (0, false, false);
        Host.Open(scene);
        Do("move 0 0", "wait 0.02");
    }

    static void Do(params string[] lines)
    {
        foreach (var line in lines) Host.Do(line);
    }

    static T[] All<T>() => Object.FindObjectsOfType<T>();
    static PlayerController Player => GlobalManager.instance.player;
    static Boss TheBoss => GlobalManager.instance.spawnedBoss;
    static string Score => All<ScoreManager>()[0].GetComponent<Text>().text;
    static LineRenderer Bar(string name) => GameObject.Find(name).GetComponent<LineRenderer>();
    static Enemy1 Enemy1At(float x) => All<Enemy1>().Single(e => e.startPos.x == x);

    [Fact]
    public void TitleButtonsChangeScenes()
    {
        Open("Start");
        Do("click Controls");
        Assert.Equal("Controls", Engine.scene);
        Do("click Title");
        Assert.Equal("Start", Engine.scene);
        Do("click Play");
        Assert.Equal("SampleScene", Engine.scene);
    }
}
