/*
 * Runs the game's scenes as a text console: Begin opens a scene and runs one frame, then each
 * input line is handed to Command, which presses keys, sets axes, steps frames, clicks UI methods
 * or lists texts. The main loop prints each command's reply, and any exception is printed as an
 * error line while the loop keeps going. Click finds a script by type name and calls one of its
 * methods by reflection, with arguments parsed from the line. Status reports the scene, pause
 * state and the player's numbers.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// The host: plays the scenes from typed commands, one a line, as Unity and its player would.
public static class Program
{
    public static void Main(string[] args)
    {
        // Invariant culture makes both parsing and printing use '.' as the decimal point, so "0.5"
        // reads the same on every machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".danandmec");
        Directory.CreateDirectory(folder);
        Console.WriteLine(Begin(args.Length > 0 ? args[0] : "MainMenu", folder));
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                Console.WriteLine(Command(line));
            }
            catch (Exception e)
            {
                // MethodInfo.Invoke wraps a thrown exception in TargetInvocationException, so the
                // inner one holds the real message from a clicked method.
                Console.WriteLine("error: " + (e.InnerException ?? e).Message);
            }
        }
    }

    public static string Begin(string scene, string saveFolder)
    {
        Application.persistentDataPath = saveFolder;
        Time.timeScale = 1;
        // Every KeyCode is released before the scene opens, so no key starts the scene held down.
        foreach (KeyCode key in Enum.GetValues(typeof(KeyCode))) { Input.Release(key); }
        Engine.build = Scenes.Build;
        Engine.Open(scene);
        Engine.Frame();
        return Status();
    }

    public static string Command(string line)
    {
        // RemoveEmptyEntries drops runs of spaces; a blank line gives no words, FirstOrDefault
        // gives null, and the help text is returned.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            // An unknown key name or a missing word throws here; the loop in Main prints it as an
            // error.
            case "down": Input.Press(Enum.Parse<KeyCode>(words[1])); break;
            case "up": Input.Release(Enum.Parse<KeyCode>(words[1])); break;
            case "axis": Input.SetAxis(words[1], Number(words[2])); break;
            // A count of zero or below runs no frames.
            case "frames": for (int i = int.Parse(words[1]); i > 0; i--) { Engine.Frame(); } break;
            case "click": Click(words[1], words.Skip(2).ToArray()); break;
            // Lists every active object that has a Text, as its full hierarchy path and text, with
            // the status line last.
            case "texts": return string.Join("\n", Engine.Active().Where(o => o.GetComponent<Text>()).Select(o => PathOf(o.transform) + ": " + o.GetComponent<Text>().text).Append(Status()));
            default: return "commands: down KEY, up KEY, axis Horizontal|Vertical VALUE, frames N, click [Object:]Script.Method [argument] [slider value], texts";
        }
        return Status();
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    /// <summary>
    /// Recursive: Value under Money under Head under HUD gives "HUD/Head/Money/Value".
    /// </summary>
    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    // a button, slider or touch button: calls that method of that script, as Unity's event system does
    static void Click(string target, string[] args)
    {
        // "Script.Method" splits into two parts and leaves obj null; "Obj:Script.Method" splits
        // into three, and the first part picks the object by name.
        string[] parts = target.Split(':', '.');
        string obj = parts.Length > 2 ? parts[0] : null, script = parts[parts.Length - 2], method = parts[parts.Length - 1];
        // First throws when no behaviour matches, and the caller reports that as an error.
        MonoBehaviour behaviour = UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().First(m => m.GetType().Name == script && (obj == null || m.name == obj));
        MethodInfo call = behaviour.GetType().GetMethod(method);
        // For a Touchpad with two or more arguments, the first is a slider index and the second
        // its value; this is set before the call. The same arguments still feed the method's
        // parameters by position below.
        if (behaviour is Touchpad touch && args.Length > 1) { touch.Levels[int.Parse(args[0])].value = Number(args[1]); }
        // Arguments are matched to parameters by position; extra words are ignored, and too few
        // throw.
        object[] values = call.GetParameters().Select((p, i) => Convert.ChangeType(args[i], p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        call.Invoke(behaviour, values);
    }

    public static string Status()
    {
        string scene = SceneManager.GetActiveScene().name;
        Player player = UnityEngine.Object.FindObjectOfType<Player>();
        // Scenes without a Player, such as the menu, report only their name.
        if (!player) { return scene; }
        Save save = UnityEngine.Object.FindObjectOfType<Save>();
        // These lookups need Pause, Save and PlayerUI objects in any scene that has a Player. The
        // position drops z, and fuel is printed with two decimals.
        return string.Format(CultureInfo.InvariantCulture, "{0} {1} player={2} health={3} ammo={4} money={5} emps={6} fuel={7:0.00}",
            scene, UnityEngine.Object.FindObjectOfType<Pause>().ispaused ? "paused" : "playing", (Vector2)player.transform.position,
            player.health.value, player.ammo.value, save.upgrades.money, save.upgrades.emps, UnityEngine.Object.FindObjectOfType<PlayerUI>().GadVal);
    }
}
