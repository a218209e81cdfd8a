// Stands in for the phone's screen and the native app: loads a scene, then runs typed commands.
using System;
using System.Globalization;
using UnityEngine;

static class Program
{
    static void Main(string[] args)
    {
        // Registration runs before the first command so that the scene named below can be loaded.
        SceneBook.RegisterAll();
        // Engine log lines go to the console, so they show up in order with the output of each
        // command.
        Engine.Log += Console.WriteLine;
        // The first argument names the starting scene; it goes through the same Run path as typed
        // commands, so a bad name is reported like any other error.
        Run("scene " + (args.Length > 0 ? args[0] : "CALMEZO"));
        string line;
        // ReadLine returns null at the end of input, which ends the loop just as "quit" does.
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line == "quit") break;
            // Blank lines and lines starting with # are skipped, so a script file can hold
            // comments.
            if (line.Length > 0 && !line.StartsWith("#")) Run(line);
        }
    }

    static void Run(string line)
    {
        // Repeated spaces give no empty words: "click   ok" splits into ["click","ok"].
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            // A missing word (index out of range) or a bad number (format error) throws into the
            // catch below, so one error line is printed and the loop goes on.
            if (!Do(w, line)) Console.WriteLine("error: unknown command: " + line);
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.GetType().Name + ": " + e.Message);
        }
    }

    /// <summary>
    /// The invariant culture makes "0.5" parse the same whatever the machine's locale is.
    /// </summary>
    static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    // the rest of the line after the first n words
    static string Rest(string line, int n)
    {
        // Each pass drops leading spaces and one word: Rest("type  box hello world", 2) drops
        // "type", then "box", and returns "hello world"; with fewer than n words it returns "".
        for (int i = 0; i < n; i++)
        {
            line = line.TrimStart();
            int sp = line.IndexOf(' ');
            line = sp < 0 ? "" : line.Substring(sp + 1);
        }
        return line.Trim();
    }

    static bool Do(string[] w, string line)
    {
        // w always has a first word, because Main passes only non-empty trimmed lines.
        switch (w[0])
        {
            case "scene": Driver.LoadScene(w[1]); return true;
            case "click": Driver.Click(w[1]); return true;
            case "hold": Driver.Hold(w[1], F(w[2])); return true;
            case "type": Driver.Type(w[1], Rest(line, 2)); return true;
            case "wait": Driver.Wait(F(w[1])); return true;
            case "show": Console.WriteLine(Driver.Show(w[1])); Driver.Step(); return true;
            case "gui": Driver.Gui(int.Parse(w[1])); return true;
            case "touch": Driver.Touch(F(w[1]), F(w[2])); return true;
            // The fifth number is optional and defaults to 0.3.
            case "drag": Driver.Drag(F(w[1]), F(w[2]), F(w[3]), F(w[4]), w.Length > 5 ? F(w[5]) : 0.3f); return true;
            case "pinch": Driver.Pinch(F(w[1])); return true;
            case "swipe": Driver.Swipe(w[1]); return true;
            case "key": Driver.Key(w[1]); return true;
            case "send": Driver.Send(w[1], w[2], Rest(line, 3)); return true;
            case "scan": Driver.Scan(w[1], Rest(line, 2)); return true;
            case "lose": Driver.Lose(); return true;
            case "find": Driver.FindTarget(); return true;
            case "prefs": Console.WriteLine(Driver.Prefs(w[1])); Driver.Step(); return true;
            case "tree": Console.Write(Driver.Tree()); Driver.Step(); return true;
            // An unknown native subcommand returns false, so it gets the unknown-command error.
            case "native": return Native(w, line);
        }
        return false;
    }

    static bool Native(string[] w, string line)
    {
        switch (w[1])
        {
            case "login": Driver.Native("NIsLogIn", w[2]); break;
            case "location":
                // The coordinates come as one "lon,lat" word: the raw text goes to the native call
                // and the two parsed numbers go to Input.
                string[] ll = w[2].Split(',');
                Driver.Native("NGetLonLat", w[2]);
                Input.SetLocation(F(ll[0]), F(ll[1]));
                break;
            case "param": Driver.Native("GetParameter", Rest(line, 2)); break;
            // Only "1" means reachable; any other word means unreachable.
            case "net": Application.SetInternetReachable(w[2] == "1"); break;
            default: return false;
        }
        Driver.Step();
        return true;
    }
}
