using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

/// <summary>
/// The host: starts the game at the main menu and plays it from typed input lines.
/// </summary>
public static class Game
{
    public static void Start()
    {
        Engine.Reset();
        Scenes.Register();
        // The cursor starts at the centre of the screen, where the choice wheel is.
        InputSystem.SetControl("<Mouse>/position", Scenes.ScreenCentre);
        SceneManager.LoadScene(0);
    }

    // One input line: down KEY, up KEY (a key name, or a control path such as <Mouse>/leftButton),
    // stick X Y, mouse X Y (pixels), click BUTTON, wait SECONDS (then returns the state line).
    public static string Apply(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return null;
        }
        switch (words[0])
        {
            case "down":
            case "up":
                string path = words[1].StartsWith("<") ? words[1] : "<Keyboard>/" + words[1];
                InputSystem.SetControl(path, new Vector2(words[0] == "down" ? 1 : 0, 0));
                return null;
            case "stick":
                InputSystem.SetControl("<Gamepad>/leftStick", new Vector2(Number(words[1]), Number(words[2])));
                return null;
            case "mouse":
                InputSystem.SetControl("<Mouse>/position", new Vector2(Number(words[1]), Number(words[2])));
                return null;
            case "click":
                if (Scenes.Buttons.TryGetValue(words[1], out var button) && button.owner && button.owner.activeInHierarchy)
                {
                    button.onClick();
                    return null;
                }
                return "no button " + words[1] + " on screen";
            case "wait":
                Engine.Run(Number(words[1]));
                return State();
        }
        return "unknown input: " + line;
    }

    public static string State()
    {
        string state = FormattableString.Invariant($"[{SceneManager.GetActiveScene().name} t={Time.time:F2}] timeScale {Time.timeScale}");
        PlayerMovement player = UnityEngine.Object.FindObjectOfType<PlayerMovement>();
        if (player != null)
        {
            state += $" player {(Vector2)player.transform.position} velocity {player.GetComponent<Rigidbody2D>().velocity} item {player.GetComponent<Inventory>().GetCurrentItem()}";
        }
        return state;
    }

    static float Number(string word)
    {
        return float.Parse(word, CultureInfo.InvariantCulture);
    }
}
