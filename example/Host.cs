using System;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>The click of a UI button, wired to a script's method as a scene wires OnClick.</summary>
public class Button : Component
{
    public Action onClick;
}

/// <summary>
/// What the player does and sees: each command (hold KEYS SECONDS, wait SECONDS, click NAME,
/// set NAME VALUE) ends with one frame with no key held, and then the screen is told in one line.
/// </summary>
public static class Host
{
    public static void Start(string prefsFile)
    {
        Engine.Reset(prefsFile);
        Scenes.Register();
        SceneManager.LoadScene("Menu");
        Frames(1);
    }

    public static string Command(string line)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "hold" when words.Length == 3 && Number(words[2], out var seconds):
                var keys = words[1].Split(',').Select(k => Enum.TryParse<KeyCode>(k, out var key) ? key : KeyCode.None).ToArray();
                if (keys.Contains(KeyCode.None))
                {
                    return "unknown key in " + words[1];
                }
                Frames(Math.Max(1, Count(seconds)), keys);
                break;
            case "wait" when words.Length == 2 && Number(words[1], out var seconds):
                Frames(Count(seconds));
                break;
            case "click" when words.Length == 2:
                var button = GameObject.Find(words[1])?.GetComponent<Button>();
                if (button == null)
                {
                    return "no button " + words[1] + " is shown";
                }
                button.onClick();
                break;
            case "set" when words.Length == 3 && Number(words[2], out var value):
                var slider = GameObject.Find(words[1])?.GetComponent<Slider>();
                if (slider == null)
                {
                    return "no slider " + words[1] + " is shown";
                }
                slider.value = value;
                break;
            default:
                return "not understood: " + line;
        }
        Frames(1);
        return Screen();
    }

    /// <summary>The scene, the time, the texts and bars shown, the cursor, the player, and the spawned objects counted by name (where one stands alone, its position).</summary>
    public static string Screen()
    {
        var player = GameObject.Find("Player");
        var texts = Object.FindObjectsOfType<TextMeshProUGUI>().Select(t => t.text);
        var bars = Object.FindObjectsOfType<Slider>().Where(s => !Spawned(s.transform)).Select(s => FormattableString.Invariant($"{s.gameObject.name} {s.value:0.##}"));
        var spawned = Object.FindObjectsOfType<GameObject>().Where(go => Spawned(go.transform) && go.transform.parent == null)
            .GroupBy(go => go.name.Replace("(Clone)", "")).Select(g => g.Key + (g.Count() == 1 ? " at " + g.First().transform.position : " x" + g.Count()));
        return string.Join(" | ",
            FormattableString.Invariant($"{SceneManager.GetActiveScene().name} t={Time.time:0.00}"),
            string.Join(", ", texts),
            "bars: " + string.Join(", ", bars),
            Cursor.visible ? "cursor shown" : "cursor hidden",
            player == null ? "no player" : "player " + player.transform.position,
            "objects: " + string.Join(", ", spawned));
    }

    static void Frames(int count, params KeyCode[] keys)
    {
        for (int i = 0; i < count && !Engine.quit; i++)
        {
            Engine.Frame(keys);
        }
    }

    static int Count(float seconds) => (int)Math.Round(seconds / Engine.frameStep);

    static bool Number(string word, out float value) =>
        float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && value >= 0f;

    static bool Spawned(Transform part)
    {
        while (part.parent != null)
        {
            part = part.parent;
        }
        return part.gameObject.name.EndsWith("(Clone)");
    }
}
