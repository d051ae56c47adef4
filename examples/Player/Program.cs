// The start: a console host doing what Unity does for the game. It builds the scenes in code, runs
// frames, takes the player's commands from stdin and prints the game after each one.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
    const float FrameTime = 0.05f;
    const string Usage = "usage: Player play LEVEL.json [--bot] | play --campaign N | edit [LEVEL.json]";
    const string Commands = "commands: tap X Y, cast SPELL, click NAME, popup KIND, key KEYCODE [HELD...], wait SECONDS, quit";

    public static int Main(string[] args)
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        if (args.Length == 0 || (args[0] != "play" && args[0] != "edit"))
        {
            Console.WriteLine(Usage);
            return 2;
        }

        // Unity keeps a player's preferences in the home's config folder between launches.
        PlayerPrefs.UseFile(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "DefaultCompany", "Game", "prefs"));
        args = SceneBuilder.LaunchOptions(args);
        string level = null;
        int campaignLevel = -1;
        for (int i = 1; i < args.Length; i++)
        {
            if (args[i] == "--bot")
                GlobalSetup.bot = true;
            else if (args[i] == "--campaign" && i + 1 < args.Length)
            {
                if (!int.TryParse(args[++i], out campaignLevel))
                {
                    Console.WriteLine(Usage);
                    return 2;
                }
            }
            else
                level = args[i];
        }

        if (args[0] == "edit")
            return EditorHost.Run(level);

        if (campaignLevel >= 0)
            SceneBuilder.StartCampaign(campaignLevel);
        else if (level != null && File.Exists(level))
            SceneBuilder.StartDev(level);
        else
        {
            Console.WriteLine("no level: " + level);
            return 2;
        }
        if (SceneBuilder.Ended) // a campaign level the campaign doesn't have: refused, no map to print
            return 2;
        SceneBuilder.Launch();
        int result = PlayLoop();
        PlayerPrefs.Save(); // as Unity saves them when the player quits
        return result;
    }

    /// <summary>Runs frames until the game settles, then prints; commands come one per line.</summary>
    public static int PlayLoop()
    {
        Run(1f);
        Printer.Print();
        string line;
        while ((line = Console.ReadLine()) != null && !SceneBuilder.Ended)
        {
            string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            Console.WriteLine("> " + line.Trim());
            if (words[0] == "quit")
                return 0;
            try
            {
                if (!Command(words))
                {
                    Console.WriteLine(Commands);
                    continue;
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is OverflowException)
            {
                Console.WriteLine(Commands);
                continue;
            }
            Printer.Print();
        }

        // With no more input a bot game plays on until the level ends.
        if (GlobalSetup.bot)
        {
            for (int i = 0; i < 600 && !SceneBuilder.Ended && !SceneBuilder.LevelOver(); i++)
                Run(1f);
            Printer.Print();
        }
        return 0;
    }

    /// <summary>Runs one command of the player; false for an unknown one. A word that isn't a number or name throws.</summary>
    public static bool Command(string[] words)
    {
        if ((words[0] == "tap" || words[0] == "cast") && The.gameLogic == null)
        {
            Console.WriteLine("No level is played in this scene");
            return true;
        }
        switch (words[0])
        {
            case "tap":
                SceneBuilder.Tap(int.Parse(words[1]), int.Parse(words[2]));
                Run(1f);
                break;
            case "cast":
                The.gameLogic.CastBooster((SpellKind)Enum.Parse(typeof(SpellKind), words[1]));
                Run(1f);
                break;
            case "click":
                Printer.Click(words[1]);
                Run(1f);
                break;
            case "popup":
                IntegrationCallbacks.ShowPopup((PopupKind)Enum.Parse(typeof(PopupKind), words[1]), null);
                Run(1f);
                break;
            case "key":
                KeyCode[] held = new KeyCode[words.Length - 2];
                for (int i = 2; i < words.Length; i++)
                    held[i - 2] = (KeyCode)Enum.Parse(typeof(KeyCode), words[i]);
                Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), words[1]), held);
                Run(1f);
                break;
            case "wait":
                Run(float.Parse(words[1]));
                break;
            default:
                return false;
        }
        return true;
    }

    /// <summary>Runs frames for that much game time, or until a scene request ends the run.</summary>
    public static void Run(float seconds)
    {
        for (float t = 0; t < seconds && !SceneBuilder.Ended; t += FrameTime)
        {
            Engine.Frame(FrameTime);
            Printer.WatchTexts();
        }
    }
}
