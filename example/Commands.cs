// Turns typed lines into what a phone and the engine would give the game: frames, button events,
// tilt, taps, and a remote client's joining and commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Turns one typed command into engine actions and a reply string; Run dispatches on the first
/// word, while Call, Show, Screen and Fighter build the replies.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Seconds in one simulated frame, 1/60; wait converts its seconds into a count of these, and
    /// Program advances the first frame with it.
    /// </summary>
    public const float Step = 1f / 60;

    /// <summary>Runs one command line and gives its reply.</summary>
    public static string Run(string line)
    {
        // Each match is either a double-quoted run, which may hold spaces, or a run of non-space
        // characters, and the quotes are trimmed: click "Play Button" Go gives click, Play Button
        // and Go.
        string[] words = Regex.Matches(line, "\"[^\"]*\"|\\S+").Select(m => m.Value.Trim('"')).ToArray();
        if (words.Length == 0) return "";
        // Each case reads its arguments by position, so a command needs at least as many words as
        // its case reads.
        string[] args = words.Skip(1).ToArray();
        switch (words[0])
        {
            case "wait":
                // Seconds are rounded to whole frames: wait 0.5 gives 0.5 / (1/60) = 30 frames,
                // and wait 0.005 rounds to 0 frames.
                int frames = (int)Math.Round(Number(args[0]) / Step);
                // The loop also ends once Application.quitting is set; the reply gives Time.time
                // to two decimals.
                for (int i = 0; i < frames && !Application.quitting; i++) Engine.Frame(Step);
                return "time " + Time.time.ToString("F2");
            case "click":
                GameObject target = GameObject.Find(args[0]);
                if (target == null) return "no active object " + args[0];
                // false lets Call use only public methods; args[1] names the method, and the words
                // after it become its arguments.
                return Call(target, args[1], args.Skip(2).ToArray(), false);
            case "tilt":
                Input.acceleration = new Vector3(Number(args[0]), Number(args[1]), Number(args[2]));
                return "tilt " + Input.acceleration;
            case "tap":
                Input.Tap(new Vector3(Number(args[0]), Number(args[1]), 0));
                return "tap at " + args[0] + " " + args[1];
            case "seed":
                // The same seed gives the same sequence of UnityEngine.Random draws, such as
                // Enemy's choice among its five attacks.
                UnityEngine.Random.InitState(int.Parse(args[0]));
                return "seed " + args[0];
            case "join":
                if (!NetworkServer.active) return "no host runs";
                return "player " + NetworkManager.singleton.AddRemotePlayer().GetComponent<NetworkIdentity>().netId + " joined";
            case "remote":
                GameObject player = NetworkServer.FindLocalObject(new NetworkInstanceId(uint.Parse(args[0])));
                if (player == null) return "no player " + args[0];
                // true lets Call use only methods marked [Command], public or not.
                return Call(player, args[1], args.Skip(2).ToArray(), true);
            case "show":
                return Show();
            default:
                return "unknown command " + words[0];
        }
    }

    static float Number(string text) { return float.Parse(text, CultureInfo.InvariantCulture); }

    /// <summary>Calls the public method on each component of the object that has it, the arguments
    /// converted to its parameters; a remote client may call [Command] methods only.</summary>
    static string Call(GameObject target, string method, string[] args, bool command)
    {
        List<string> called = new List<string>();
        foreach (Component c in target.GetComponents<Component>())
        {
            // Private methods are searched too, so [Command] methods of any visibility match;
            // overloads are told apart only by parameter count, and the first with the right name
            // and count wins.
            MethodInfo m = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(x =>
                x.Name == method && x.GetParameters().Length == args.Length && (command ? x.GetCustomAttribute<CommandAttribute>() != null : x.IsPublic));
            if (m == null) continue;
            // Enum parameters parse by case-insensitive name, so "ai" gives AI; all other types go
            // through Convert.ChangeType in invariant culture, so "3" becomes int 3.
            object[] values = m.GetParameters().Select((p, i) => p.ParameterType.IsEnum ? Enum.Parse(p.ParameterType, args[i], true)
                : Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            // An exception inside the called method arrives wrapped; its inner exception goes to
            // stderr, the loop goes on to the next component, and this one still counts as called.
            try { m.Invoke(c, values); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
            called.Add(c.GetType().Name + "." + method);
        }
        return called.Count == 0 ? "nothing on " + target.name + " has " + method : "called " + string.Join(", ", called);
    }

    static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendFormat("scene {0} ({1}), time scale {2}\n", SceneManager.GetActiveScene().buildIndex, SceneManager.GetActiveScene().name, Time.timeScale);
        // Sliders print with up to two decimals: 0.5 as 0.5, and 3.0 as 3.
        foreach (Text text in Object.FindObjectsOfType<Text>()) s.AppendFormat("  {0}: \"{1}\"\n", text.name, text.text);
        foreach (Slider slider in Object.FindObjectsOfType<Slider>()) s.AppendFormat("  {0}: {1:0.##}\n", slider.name, slider.value);
        // The two fighter classes are read in separate loops, and each passes its own fields to
        // the shared Fighter formatter.
        foreach (FighterSP f in Object.FindObjectsOfType<FighterSP>()) Fighter(s, f, f.fighterName, f.health, f.currentState, f.punchStreak);
        foreach (Fighter f in Object.FindObjectsOfType<Fighter>()) Fighter(s, f, f.fighterName, f.health, f.currentState, f.punchStreak);
        foreach (Component p in Object.FindObjectsOfType<PickUp>().Concat<Component>(Object.FindObjectsOfType<PickUpMP>()))
            s.AppendFormat("  pick-up at {0}, on screen {1}\n", p.transform.position, Screen(p.transform));
        return s.ToString().TrimEnd();
    }

    static string Screen(Transform t)
    {
        // Projects the point one unit above the origin, where Scenes centres fighter and pick-up
        // colliders, to pixel coordinates usable with tap; with no main camera it gives (0, 0).
        Vector3 at = Camera.main == null ? Vector3.zero : Camera.main.WorldToScreenPoint(t.position + new Vector3(0, 1, 0));
        return string.Format("({0:F0}, {1:F0})", at.x, at.y);
    }

    static void Fighter(StringBuilder s, Component f, string name, float health, FighterStates state, int streak)
    {
        s.AppendFormat("  fighter {0} \"{1}\": health {2}, {3}, punch streak {4}, at {5}, on screen {6}\n",
            f.name, name, health, state, streak, f.transform.position, Screen(f.transform));
    }
}
