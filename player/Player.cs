/*
 * Drives a game from text commands. Start boots Engine with the prefs file, screen size and seed,
 * registers the Scenes builders and loads LoaderScene; after that, each Execute call handles one
 * line. Commands name objects, which Find looks up depth-first over Engine.roots. Reach adds the
 * OnScreen test, printing why an object is missing or hidden and returning null. Show prints the
 * visible tree, pruning it with the same inactive and zero-scale rules.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The host's part that Unity would play: it starts the game on the scenes of Scenes and turns
/// typed commands into taps, text, keys and waits. Time passes only in wait.
/// </summary>
public static class Player
{
    public static string DefaultPrefsFile =>
        Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "unity3d", "player", "PlayerPrefs.json");

    /// <summary>A fresh launch that loads LoaderScene.</summary>
    public static void Start(string prefsFile, int width, int height, int seed)
    {
        Engine.Boot(prefsFile, width, height, seed);
        Scenes.Register();
        Engine.LoadScene("LoaderScene");
    }

    public static void Execute(string line)
    {
        // Splits into at most three words, and the third keeps the rest of the line with its inner
        // spaces, so "type Player1 Ann Lee" sets the text "Ann Lee".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        // Blank lines and any line whose first word starts with # are skipped, so scripts can
        // carry remarks.
        if (words.Length == 0 || words[0].StartsWith("#"))
            return;
        string name = words.Length > 1 ? words[1] : null;
        // The when guards send a missing or bad argument to the usage line: "tap" alone, "key
        // enter" and "wait 0,5" all reach default, because seconds are parsed in the invariant
        // culture, while "wait 0.5" runs half a second.
        switch (words[0])
        {
            case "tap" when name != null:
                Tap(name);
                break;
            case "type" when name != null:
                Type(name, words.Length > 2 ? words[2] : "");
                break;
            case "key" when name == "escape":
                Engine.HoldKey(KeyCode.Escape);
                break;
            case "wait" when float.TryParse(name, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds):
                Engine.Run(seconds);
                break;
            case "show":
                Console.Write(Show(name));
                break;
            default:
                Console.WriteLine("unknown command: " + line.Trim() + " (tap NAME, type NAME TEXT, key escape, wait SECONDS, show [NAME])");
                break;
        }
    }

    /// <summary>The first loaded object of that name, active or not.</summary>
    public static GameObject Find(string name) => Engine.roots.Select(root => Find(root.transform, name)).FirstOrDefault(go => go != null);

    /// <summary>
    /// Tests a node before its children, and earlier children before later ones, so when two
    /// objects share a name the one met first wins, even if it is inactive.
    /// </summary>
    static GameObject Find(Transform t, string name)
    {
        if (t.name == name)
            return t.gameObject;
        for (int i = 0; i < t.childCount; i++)
        {
            GameObject found = Find(t.GetChild(i), name);
            if (found != null)
                return found;
        }
        return null;
    }

    /// <summary>Active, and under no panel at scale 0.</summary>
    public static bool OnScreen(GameObject go)
    {
        // Walks from the object up to its root; a zero x or y scale at any level hides it, which
        // is how Scenes.Panel closes panels while they stay active.
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            if (t.localScale.x == 0f || t.localScale.y == 0f)
                return false;
        }
        return go.activeInHierarchy;
    }

    static GameObject Reach(string name)
    {
        GameObject go = Find(name);
        if (go == null)
            Console.WriteLine("no object named " + name);
        else if (!OnScreen(go))
            Console.WriteLine(name + " is not on screen");
        else
            return go;
        return null;
    }

    /// <summary>A Button's onClick, or else OnMouseDown of the object's scripts.</summary>
    public static void Tap(string name)
    {
        GameObject go = Reach(name);
        if (go == null)
            return;
        // A Button takes priority; an object without one, such as a token, is sent OnMouseDown
        // instead.
        Button button = go.GetComponent<Button>();
        if (button != null)
            button.onClick.Invoke();
        else
            go.SendMessage("OnMouseDown");
    }

    public static void Type(string name, string text)
    {
        InputField field = Reach(name)?.GetComponent<InputField>();
        if (field != null)
            field.text = text;
    }

    /// <summary>What is on screen (or NAME's subtree): one object a line, indented under its parent.</summary>
    public static string Show(string name = null)
    {
        var screen = new StringBuilder();
        if (name == null)
        {
            foreach (GameObject root in Engine.roots)
                Show(root.transform, 0, screen);
            return screen.ToString();
        }
        GameObject go = Reach(name);
        if (go != null)
            Show(go.transform, 0, screen);
        return screen.ToString();
    }

    static void Show(Transform t, int depth, StringBuilder screen)
    {
        // An inactive or zero-scale object is dropped together with its whole subtree, so a closed
        // panel prints nothing.
        if (!t.gameObject.activeSelf || t.localScale.x == 0f || t.localScale.y == 0f)
            return;
        // Two spaces of indent per level, then the extras in a fixed order; a Text named UserName
        // one level down holding Ann prints as two spaces, then UserName "Ann".
        screen.Append(new string(' ', 2 * depth)).Append(t.name);
        Camera camera = t.GetComponent<Camera>();
        if (camera != null)
            screen.Append(" size ").Append(Number(camera.orthographicSize));
        Text text = t.GetComponent<Text>();
        if (text != null)
            screen.Append(" \"").Append(text.text).Append('"');
        InputField field = t.GetComponent<InputField>();
        if (field != null)
            screen.Append(" [").Append(field.text).Append(']');
        SpriteRenderer sprite = t.GetComponent<SpriteRenderer>();
        if (sprite != null && sprite.sprite != null && sprite.color.a > 0f)
            screen.Append(" <").Append(sprite.sprite.name).Append('>');
        // Scale is printed only when it is not 1: a token at 0.3 on both axes gets " scale 0.3",
        // and an uneven scale prints the whole vector.
        if (t.localScale.x != 1f || t.localScale.y != 1f)
            screen.Append(" scale ").Append(t.localScale.x == t.localScale.y ? Number(t.localScale.x) : t.localScale.ToString());
        if (t.localPosition.x != 0f || t.localPosition.y != 0f)
            screen.Append(" at (").Append(Number(t.localPosition.x)).Append(", ").Append(Number(t.localPosition.y)).Append(')');
        if (t.eulerAngles.z != 0f)
            screen.Append(" turned ").Append(t.eulerAngles.z.ToString("0", CultureInfo.InvariantCulture)).Append('°');
        screen.AppendLine();
        for (int i = 0; i < t.childCount; i++)
            Show(t.GetChild(i), depth + 1, screen);
    }

    // Adding 0 turns a -0 left by rounding into 0.
    static string Number(float value) => (MathF.Round(value, 2) + 0f).ToString("0.##", CultureInfo.InvariantCulture);
}
