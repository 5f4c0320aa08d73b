// The start: plays the engine's part for the level (`<map 0-3> <hero 0-2> <seconds>`) or the main
// menu (`menu [sound] [music]`), and prints what the scene computed.
using System;
using System.Linq;
using UnityEngine;

static class Program
{
    static int Main(string[] args)
    {
        if (args.Length > 0 && args[0] == "menu") return Menu(args.Skip(1).ToArray());
        if (args.Length != 3 || !int.TryParse(args[0], out int map) || map < 0 || map > 3
            || !int.TryParse(args[1], out int hero) || hero < 0 || hero > 2 || !float.TryParse(args[2], out float seconds))
        {
            Console.Error.WriteLine("usage: <map 0-3> <hero 0-2> <seconds> | menu [sound] [music]");
            return 2;
        }
        Level level = Level.Load(map, hero);
        AudioSource.Played += s => Console.WriteLine("  sound " + (SoundS)Array.IndexOf(level.sound.GetComponents<AudioSource>(), s) + (s.mute ? " (muted)" : ""));
        bool over = false, killed = false;
        for (int frame = 1; frame <= seconds * 60; frame++)
        {
            Engine.Frame(1f / 60f);
            if (!Data.isThrowClick && !Data.isGameOver) level.PressThrow();
            if (frame % 60 != 0) continue;
            var boss = Engine.Objects.Select(g => (MonoBehaviour)g.GetComponent<BossController>() ?? g.GetComponent<Boss2Controller>()).FirstOrDefault(b => b != null);
            string health = boss is BossController b1 ? b1.heathBar.value.ToString() : boss is Boss2Controller b2 ? b2.heathBar.value.ToString() : "-";
            Console.WriteLine($"{frame / 60,4}s score {Data.score,5} kills {Data.killNumber,3} heart {HearBar.heartBar.vitalityBar.fillAmount:F2}"
                + $" enemies {Count<EnemySP1>() + Count<EnemySP2>() + Count<EnemySP3>() + Count<EnemySP4>() + Count<EnemySP5>()}"
                + $" barriers {Count<BarrierController>() + Count<BarrierPoison>()} boss {health}"
                + (Data.isGameOver && !over ? " GAME OVER" : "") + (Data.isKillBoss && !killed ? " BOSS KILLED" : ""));
            over = Data.isGameOver;
            killed = Data.isKillBoss;
        }
        return 0;
    }

    static int Count<T>() where T : class => Engine.Objects.Count(g => g.GetComponent<T>() != null);

    static int Menu(string[] buttons)
    {
        SoundManager menu = Level.Menu();
        Engine.Frame(1f / 60f);
        foreach (string button in buttons)
        {
            if (button == "sound") menu.CheckSound();
            else if (button == "music") menu.CheckMusic();
            else { Console.Error.WriteLine("unknown button: " + button); return 2; }
        }
        Console.WriteLine($"Sound: {Label(menu.txtSound)} (saved {PlayerPrefs.GetInt("Sound")})");
        Console.WriteLine($"Music: {Label(menu.txtMusic)} (saved {PlayerPrefs.GetInt("Music")}, menu music {(menu.GetComponents<AudioSource>()[(int)SoundS.bg_mainmenu].isPlaying ? "playing" : "stopped")})");
        return 0;
    }

    static string Label(UnityEngine.UI.Text t) => t.text == "" ? "(not set)" : t.text + (t.color.r == 1f ? " (red)" : " (black)");
}
