using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part: starts a game, turns typed commands into clicks, held axes and contacts,
/// runs the frames and prints what the screen shows.
/// </summary>
public static class Game
{
    public static GameAssets Assets;

    public static string New()
    {
        Engine.Reset();
        Assets = new GameAssets();
        Scenes.Register(Assets);
        SceneManager.LoadScene(0);
        Step();
        return Screen();
    }

    public static string Command(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        string rest = words.Length > 1 ? words[1].Trim() : "";
        float[] numbers = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries)
            .Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        if (verb == "click")
        {
            Button button = Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Button>())
                .FirstOrDefault(b => b != null && (b.gameObject.name == rest || Labels(b.gameObject).FirstOrDefault() == rest));
            if (button == null)
            {
                return "No visible button: " + rest;
            }
            button.onClick.Invoke();
        }
        else if (verb == "move" && numbers.Length == 3 && !numbers.Any(float.IsNaN))
        {
            Input.SetAxis("Horizontal", Math.Clamp(numbers[0], -1, 1));
            Input.SetAxis("Vertical", Math.Clamp(numbers[1], -1, 1));
            Run(numbers[2]);
            Input.SetAxis("Horizontal", 0);
            Input.SetAxis("Vertical", 0);
        }
        else if (verb == "touch")
        {
            GameObject player = Engine.Objects.FirstOrDefault(o => o.tag == "Player");
            GameObject other = Engine.Objects.FirstOrDefault(o => o != player && rest != "" && o.name.StartsWith(rest));
            if (player == null || other == null)
            {
                return "Nothing to touch: " + rest;
            }
            player.SendMessage("OnCollisionEnter2D", new Collision2D(other));
        }
        else if (verb == "wait" && numbers.Length == 1 && !float.IsNaN(numbers[0]))
        {
            Run(numbers[0]);
        }
        else if (verb == "quit")
        {
            Application.Quit();
        }
        else
        {
            return "Unknown command: " + line;
        }
        Step();
        return Screen();
    }

    private static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / Engine.FixedStep); i++)
        {
            Engine.Frame();
        }
    }

    // A scene loaded at the end of a frame shows after its own first frame.
    private static void Step()
    {
        if (Engine.Frame())
        {
            Engine.Frame();
        }
    }

    public static string Screen()
    {
        if (Engine.HasQuit)
        {
            return "The game has ended.";
        }
        StringBuilder screen = new StringBuilder("== scene " + Engine.SceneIndex + " ==\n");
        foreach (GameObject shown in Engine.Objects.Where(o => o.tag == "Player" || o.tag == "Enemy" || o.tag == "Item"))
        {
            screen.AppendLine(shown.tag + " " + shown.name + " at " + Position(shown.transform.position));
        }
        foreach (GameObject shown in Engine.Objects.Where(o => o.activeInHierarchy && !InButton(o)))
        {
            Text text = shown.GetComponent<Text>();
            if (text != null && text.text != "")
            {
                screen.AppendLine(text.text);
            }
        }
        foreach (GameObject shown in Engine.Objects.Where(o => o.activeInHierarchy && o.GetComponent<Button>() != null))
        {
            screen.Append("[" + string.Join(" ", Labels(shown).DefaultIfEmpty(shown.name)) + "] ");
        }
        return screen.ToString().TrimEnd();
    }

    private static string Position(Vector3 position)
    {
        return string.Format(CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00})", position.x, position.y);
    }

    private static string[] Labels(GameObject button)
    {
        return Enumerable.Range(0, button.transform.childCount).Select(i => button.transform.GetChild(i).GetComponent<Text>())
            .Where(t => t != null).Select(t => t.text).ToArray();
    }

    private static bool InButton(GameObject shown)
    {
        return shown.GetComponent<Button>() != null || (shown.transform.parent != null && InButton(shown.transform.parent.gameObject));
    }
}
