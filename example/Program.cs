/*
 * Plays the game from a console on top of the engine stub. The constructor registers the scene
 * builders and loads StartScreen. Main prints the first report, then runs each line it reads until
 * Application.hasQuit is set or input ends. Run splits a line into a command word and the rest,
 * then acts through buttons, held axes or keys, or by placing the bot on a named object, and
 * advances frames through Frames. Changes compares the scene name and each active text with what
 * it last printed, so each report lists only what differed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// Does the engine's part for a player at a console: loads StartScreen, turns each typed command
/// into input and frames, and reports the texts and the scene that changed.
/// </summary>
public class Session
{
    /// <summary>
    /// Last printed text per object. An object seen for the first time counts as having shown "",
    /// so an empty text is not reported until it gets content.
    /// </summary>
    private readonly Dictionary<GameObject, string> shown = new Dictionary<GameObject, string>();
    private string shownScene;

    public Session()
    {
        Scenes.Register();
        Application.hasQuit = false;
        SceneManager.LoadScene("StartScreen");
        // LoadScene only sets a pending name, so this frame builds StartScreen at its end. Frames
        // then sees the scene change and runs one more frame, in which the new scripts get Awake
        // and Start.
        Frames(0);
    }

    public static void Main()
    {
        var session = new Session();
        Console.Write(session.Changes());
        string line;
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
            Console.Write(session.Run(line));
    }

    /// <summary>Runs one command, at least one frame, and returns what it printed.</summary>
    public string Run(string line)
    {
        // The split makes at most two parts, so "click Open Fabricator" keeps its label whole. An
        // empty line gives the word "" and falls through to the help text.
        var words = line.Trim().Split(' ', 2);
        var rest = words.Length > 1 ? words[1].Trim() : "";
        var output = new StringBuilder();
        switch (words[0])
        {
            case "click":
                // Takes the first active button whose label matches. A greyed-out button is found,
                // but clicking it does nothing and prints nothing.
                var button = Buttons().FirstOrDefault(b => Label(b) == rest);
                if (button == null)
                    output.AppendLine("No button " + rest + " here.");
                else if (button.interactable)
                    button.onClick.Invoke();
                Frames(0);
                break;
            case "move":
                var numbers = rest.Split(' ').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
                // "move 0 -1 0.5" holds Vertical at -1 for 25 frames. The axes are cleared
                // afterwards, so later commands start with no input held.
                Input.axesHeld["Horizontal"] = numbers[0];
                Input.axesHeld["Vertical"] = numbers[1];
                Frames(numbers[2]);
                Input.axesHeld.Clear();
                break;
            case "wait":
                Frames(float.Parse(rest, CultureInfo.InvariantCulture));
                break;
            case "touch":
                var bot = Object.FindObjectOfType<player>();
                var target = Named(rest).OrderBy(o => bot == null ? 0 : Distance(o, bot.gameObject)).FirstOrDefault();
                if (bot == null || target == null)
                    output.AppendLine("Nothing to touch.");
                else if (!bot.canMove || !Object.FindObjectOfType<world>().gameIsRunning)
                    output.AppendLine("The bot can't move.");
                else
                    bot.transform.position = target.transform.position;
                Frames(0);
                break;
            case "key":
                var key = Enum.Parse<KeyCode>(rest);
                // The key is held for exactly one frame, so GetKey sees it once.
                Input.keysHeld.Add(key);
                Frames(0);
                Input.keysHeld.Remove(key);
                break;
            case "look":
                Frames(0);
                output.AppendLine("Scene: " + Engine.scene);
                var player = Object.FindObjectOfType<player>();
                if (player != null)
                    output.AppendLine("Bot: " + player.transform.position);
                foreach (var shownButton in Buttons())
                    output.AppendLine("[" + Label(shownButton) + "]" + (shownButton.interactable ? "" : " (greyed out)"));
                break;
            case "where":
                Frames(0);
                foreach (var found in Named(rest))
                    output.AppendLine(found.name + " " + found.transform.position);
                break;
            default:
                output.AppendLine("Commands: click LABEL, move H V SECONDS, wait SECONDS, touch NAME, key NAME, look, where NAME");
                Frames(0);
                break;
        }
        return output.Append(Changes()).ToString();
    }

    /// <summary>The scene, when it changed, then each shown text that changed since the last report.</summary>
    public string Changes()
    {
        var output = new StringBuilder();
        if (shownScene != Engine.scene)
            output.AppendLine("== " + (shownScene = Engine.scene) + " ==");
        foreach (var shownObject in Engine.Active())
        {
            // On an object that has both, a Text is read in preference to an InputField.
            var text = shownObject.GetComponent<Text>()?.text ?? shownObject.GetComponent<InputField>()?.text;
            if (text != null && (shown.TryGetValue(shownObject, out var before) ? before : "") != text)
                output.AppendLine(shownObject.name + ": " + (shown[shownObject] = text));
        }
        return output.ToString();
    }

    private static void Frames(float seconds)
    {
        // One frame per 0.02 s, rounded, with at least one: "wait 1" runs 50 frames and "wait 0"
        // runs 1. The loop stops early once Quit has been called.
        var count = Math.Max(1, (int)Math.Round(seconds / Engine.frameTime));
        var scene = Engine.scene;
        for (var i = 0; i < count && !Application.hasQuit; i++)
            Engine.Frame();
        // A scene built at the end of the last frame gets one extra frame, so its scripts have run
        // Awake and Start before the report.
        if (Engine.scene != scene)
            Engine.Frame();
    }

    private static IEnumerable<Button> Buttons() => Engine.Active().Select(o => o.GetComponent<Button>()).Where(b => b != null);

    private static string Label(Button button)
    {
        var text = button.GetComponentInChildren<Text>()?.text;
        // A missing or empty child text falls back to the object name. For example, "Time
        // Stabilizer (200)" has no child Text and is listed by its name.
        return string.IsNullOrEmpty(text) ? button.gameObject.name : text;
    }

    /// <summary>
    /// Also matches Instantiate copies, whose names end in "(Clone)".
    /// </summary>
    private static IEnumerable<GameObject> Named(string name) => Engine.Active().Where(o => o.name == name || o.name == name + "(Clone)");

    private static float Distance(GameObject a, GameObject b)
    {
        var delta = a.transform.position - b.transform.position;
        // This is squared distance over x and y only. It is used just for ordering, so the square
        // root is left out.
        return delta.x * delta.x + delta.y * delta.y;
    }
}
