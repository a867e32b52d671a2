// The start's commands: input state, frames and button clicks, each as a player gives them.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Host
{
    static Host() => Scenes.Register();

    public static void Open(string scene) => Engine.Load(scene);

    /// <summary>Runs one typed command: press NAME, release NAME, move X Y, wait SECONDS or click BUTTON.</summary>
    public static void Do(string line)
    {
        var word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (word.FirstOrDefault())
            {
                case null: break;
                case "press": Input.Set(word[1], true); break;
                case "release": Input.Set(word[1], false); break;
                case "move":
                    Input.SetAxis("Horizontal", Math.Clamp(Number(word[1]), -1, 1));
                    Input.SetAxis("Vertical", Math.Clamp(Number(word[2]), -1, 1));
                    break;
                case "wait":
                    for (int i = (int)Math.Round(Number(word[1]) / Engine.FrameTime); i > 0 && !Engine.quit; i--) Engine.Step();
                    Console.WriteLine(Status());
                    break;
                case "click": Click(word[1]); break;
                default: throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException or IndexOutOfRangeException)
        {
            Console.WriteLine("commands: press NAME, release NAME, move X Y, wait SECONDS, click BUTTON, quit");
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>A UI scene's button, as its onClick would call the scene changer; then two frames: the load, and the new scene's first.</summary>
    static void Click(string button)
    {
        var changer = Object.FindObjectsOfType<SceneChanger>().FirstOrDefault();
        Action onClick = (Engine.scene, button) switch
        {
            ("Start", "Play") => changer.SetScenePlay,
            ("Start", "Controls") => changer.SetSceneControls,
            ("Controls" or "End" or "Ded", "Title") => changer.SetSceneTitle,
            _ => null,
        };
        if (onClick == null)
        {
            Console.WriteLine($"no button {button} in {Engine.scene}");
            return;
        }
        onClick();
        Do("wait 0.04");
    }

    static string Status()
    {
        var line = $"t={Time.time:0.00} {Engine.scene}";
        var player = Object.FindObjectsOfType<PlayerController>().FirstOrDefault();
        if (player) line += $" player {(Vector2)player.transform.position} health {player.health:0} power {player.power:0}";
        line += string.Concat(Object.FindObjectsOfType<Text>().Select(t => " | " + t.text));
        if (!player) return line;
        line += $" | enemies {Object.FindObjectsOfType<EnemyTemplate>().Count(e => e.GetComponent<SpriteRenderer>().enabled)}";
        var boss = GlobalManager.instance.spawnedBoss;
        var vulnerable = typeof(Boss).GetField("vulnerable", BindingFlags.NonPublic | BindingFlags.Instance);
        if (boss) line += $" | boss lives {boss.lifePoints} health {boss.health:0} vulnerable {vulnerable.GetValue(boss)}";
        return line;
    }
}
