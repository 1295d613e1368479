// The example host: does the engine's part on the stand-in. It builds the scenes, loads scene 0,
// then reads one event a line from standard input and runs frames between them.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Host
{
    /// <summary>
    /// Show prints these keys and then each name in Scenes.colours as key=value from PlayerPrefs;
    /// speedX is read as a float in invariant format, and every other key as an int.
    /// </summary>
    static readonly string[] keys = { "gamesPlayed", "tutorial", "color", "level", "blockCount", "lifes", "speedX", "gameOver", "highscore", "qrCode", "controlling", "vol", "MenuColor" };

    public static void Main()
    {
        Start(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
        }
    }

    public static void Start(int scene)
    {
        // Register fills Engine.scenes, where Engine's Build looks up the builder for an index, so
        // it has to run before the first load.
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length == 0 ? "" : words[0];
        GameObject a = null;
        GameObject b = null;
        if (words.Length == 3 && (command == "hit" || command == "enter"))
        {
            // One line for an unknown name, then the run goes on.
            a = Find(words[1]);
            // The second name is looked up only when the first was found, so a bad pair prints a
            // single unknown-object line.
            b = a == null ? null : Find(words[2]);
            if (b == null)
            {
                // Returning here keeps the line out of the else chain, so no unknown-command line
                // follows.
                return;
            }
        }
        if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds))
        {
            // Seconds become frames at 60 per second, rounded: wait 1.5 runs 90 frames, while wait
            // 0.005 gives 0.3, which rounds to 0 and runs none. The invariant culture keeps 1.5
            // readable whatever the machine's locale.
            for (int i = 0; i < Math.Round(seconds * 60); i++)
            {
                Engine.Frame();
            }
        }
        else if (command == "tap" && words.Length == 2 && (words[1] == "left" || words[1] == "right"))
        {
            // The tap falls a quarter of the screen width in from the left or the right edge and
            // is delivered as the frame's input, before any script's Start or Update in that
            // frame.
            Engine.Frame(() => Input.Tap(new Vector3(Screen.width * (words[1] == "left" ? 0.25f : 0.75f), 0, 0)));
        }
        else if (command == "click" && words.Length == 2)
        {
            GameObject clicked = Find(words[1]);
            if (clicked != null)
            {
                Button button = clicked.GetComponent<Button>();
                // A Button runs its wired action as the frame's input, and if that action is null
                // the frame runs with no input; an object without a Button gets OnMouseDown sent
                // to each of its scripts.
                Engine.Frame(button != null ? button.onClick : () => clicked.SendMessage("OnMouseDown", null));
            }
        }
        else if (command == "hit" && a != null)
        {
            Engine.Frame(() =>
            {
                // Each side is told of the other, a first and then b, within one frame.
                a.SendMessage("OnCollisionEnter", new Collision(b));
                b.SendMessage("OnCollisionEnter", new Collision(a));
            });
        }
        else if (command == "enter" && a != null)
        {
            Engine.Frame(() =>
            {
                // Each side receives the other's Collider, which is null when that object has
                // none.
                a.SendMessage("OnTriggerEnter", b.GetComponent<Collider>());
                b.SendMessage("OnTriggerEnter", a.GetComponent<Collider>());
            });
        }
        else if (command == "show" && words.Length == 1)
        {
            Show();
            Engine.Frame();
        }
        else
        {
            Console.WriteLine("unknown command: " + line);
        }
    }

    // NAME is the first live object of that name, NAME#N the Nth, in creation order.
    public static GameObject Find(string name)
    {
        string[] parts = name.Split('#');
        // Enemy#2 gives n = 2 and skips one match; a missing or unparsable number gives 1, the
        // first match.
        int n = parts.Length == 2 && int.TryParse(parts[1], out int number) ? number : 1;
        GameObject found = Engine.objects.Where(o => o.name == parts[0] && o.activeInHierarchy).Skip(n - 1).FirstOrDefault();
        if (found == null)
        {
            Console.WriteLine("unknown object: " + name);
        }
        return found;
    }

    static void Show()
    {
        Console.WriteLine("scene " + Engine.scene);
        Console.WriteLine(string.Join(" ", keys.Concat(Scenes.colours).Select(key => key + "=" + (key == "speedX" ? PlayerPrefs.GetFloat(key).ToString(CultureInfo.InvariantCulture) : PlayerPrefs.GetInt(key).ToString()))));
        foreach (GameObject o in Engine.objects.Where(o => o.activeInHierarchy))
        {
            // A UI Text is preferred over a TextMesh; objects with no text, or an empty one, print
            // nothing.
            string text = o.GetComponent<Text>()?.text ?? o.GetComponent<TextMesh>()?.text;
            if (!string.IsNullOrEmpty(text))
            {
                Console.WriteLine(o.name + ": " + text);
            }
        }
    }
}
