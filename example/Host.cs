using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text;
using System.Threading;
using Facebook.Unity.Example;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Does the engine host's part: builds the scene, runs its frames, and turns typed commands into
/// the taps, typing and presses a user would make. The start runs it in real time; the tests run
/// it with a fixed step, faster than real time.
/// </summary>
public class Host
{
    public const float FrameTime = 1f / 60;
    /// <summary>Real time: each frame lasts its 1/60 s. Otherwise frames follow each other at once.</summary>
    public bool RealTime;
    /// <summary>A pause after each frame when not in real time, to let the network threads answer.</summary>
    public int SleepMs;
    public readonly GameObject Canvas;
    readonly Stopwatch clock = Stopwatch.StartNew();
    double nextFrame;

    public Host(bool realTime)
    {
        RealTime = realTime;
        Canvas = Scene.Build();
        Frame();
    }

    public const string Help =
        "tap PATH METHOD [ARG]   tap the button that calls METHOD on the object at PATH\n" +
        "type PATH TEXT          type TEXT into the input field at PATH\n" +
        "cell ROW COLUMN         tap a board cell\n" +
        "press PATH / release PATH   press or release the pressable object at PATH\n" +
        "activate PATH           activate the object at PATH\n" +
        "wait SECONDS            let the game run\n" +
        "show                    what is on screen\n" +
        "board                   the board's marks (X O: the winning line)\n" +
        "quit";

    public void Frame()
    {
        if (RealTime)
        {
            double wait = nextFrame - clock.Elapsed.TotalSeconds;
            if (wait > 0) Thread.Sleep(TimeSpan.FromSeconds(wait));
            nextFrame = Math.Max(nextFrame, clock.Elapsed.TotalSeconds - FrameTime) + FrameTime;
        }
        else if (SleepMs > 0) Thread.Sleep(SleepMs);
        Engine.Step(FrameTime);
    }

    public void Wait(float seconds)
    {
        for (float t = 0; t < seconds; t += FrameTime) Frame();
    }

    /// <summary>Runs frames until the condition holds or the seconds of game time run out.</summary>
    public bool WaitUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += FrameTime)
        {
            if (condition()) return true;
            Frame();
        }
        return condition();
    }

    /// <summary>Runs one command; returns what it prints, or null for quit.</summary>
    public string Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#")) return string.Empty;
        string rest = words.Length > 2 ? words[2] : string.Empty;
        switch (words[0])
        {
            case "quit": return null;
            case "help": return Help;
            case "show": return Show();
            case "board": return Board();
            case "wait":
                Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
                return string.Empty;
        }
        if (words.Length < 2) return "usage:\n" + Help;
        if (words[0] == "cell") return TapCell(int.Parse(words[1]), int.Parse(rest));
        GameObject go = Find(words[1]);
        if (go == null) return "no object " + words[1];
        if (words[0] == "activate")
        {
            go.SetActive(true);
            return string.Empty;
        }
        if (!Visible(go)) return words[1] + " is not on screen";
        switch (words[0])
        {
            case "tap": return Tap(go, rest);
            case "type":
                if (go.GetComponent<MenuBase>() != null) go.GetComponent<MenuBase>().Type(rest);
                else if (go.GetComponent<InputField>() != null) go.GetComponent<InputField>().text = rest;
                else return words[1] + " takes no typing";
                return string.Empty;
            case "press":
            case "release":
                EventTrigger trigger = go.GetComponent<EventTrigger>();
                if (trigger == null) return words[1] + " can't be pressed";
                if (words[0] == "press") trigger.OnPointerDown(new PointerEventData());
                else trigger.OnPointerUp(new PointerEventData());
                return string.Empty;
        }
        return "unknown command " + words[0] + "\n" + Help;
    }

    string Tap(GameObject go, string call)
    {
        Transform blocker = go.transform.Find("DontTouch");
        if (blocker != null && blocker.gameObject.activeSelf) return go.name + " is locked";
        string[] parts = call.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0) return "tap needs a method";
        foreach (MonoBehaviour b in go.GetComponents<MonoBehaviour>())
        {
            foreach (MethodInfo m in b.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public))
            {
                if (m.Name != parts[0] || m.GetParameters().Length != (parts.Length > 1 ? 1 : 0)) continue;
                object[] args = parts.Length > 1
                    ? new[] { Convert.ChangeType(parts[1], m.GetParameters()[0].ParameterType, System.Globalization.CultureInfo.InvariantCulture) }
                    : new object[0];
                return Call(() => m.Invoke(b, args));
            }
        }
        MenuBase menu = go.GetComponent<MenuBase>();
        if (menu == null) return "no " + parts[0] + " on " + go.name;
        menu.Press(call);
        return string.Empty;
    }

    string TapCell(int row, int column)
    {
        if (BoardController.chessBoard == null || row < 0 || column < 0 || row >= BoardController.chessBoard.Count || column >= BoardController.chessBoard[row].Count)
            return "no cell " + row + " " + column;
        GameObject cell = BoardController.chessBoard[row][column];
        if (!Visible(cell)) return "the board is not on screen";
        // A cell is tapped through its Empty image, which a placed mark hides.
        if (!cell.transform.Find("Empty").gameObject.activeSelf) return "cell " + row + " " + column + " is taken";
        return Call(() => cell.GetComponent<CellController>().onButtonTouched());
    }

    static string Call(Action action)
    {
        try
        {
            action();
            return string.Empty;
        }
        catch (Exception e)
        {
            Exception inner = e is TargetInvocationException ? e.InnerException : e;
            UnityEngine.Debug.LogException(inner);
            return "error: " + inner.Message;
        }
    }

    /// <summary>The object at PATH: a path from a root or below one, or the end of such a path.</summary>
    public GameObject Find(string path)
    {
        GameObject found = null;
        foreach (KeyValuePair<string, GameObject> e in AllObjects())
        {
            if (e.Key != path && !e.Key.EndsWith("/" + path)) continue;
            if (Visible(e.Value)) return e.Value;
            if (found == null) found = e.Value;
        }
        return found;
    }

    static List<KeyValuePair<string, GameObject>> AllObjects()
    {
        var list = new List<KeyValuePair<string, GameObject>>();
        foreach (GameObject root in Engine.RootObjects) Walk(root, root.name, list);
        return list;
    }

    static void Walk(GameObject go, string path, List<KeyValuePair<string, GameObject>> list)
    {
        list.Add(new KeyValuePair<string, GameObject>(path, go));
        foreach (Transform child in go.transform) Walk(child.gameObject, path + "/" + child.name, list);
    }

    /// <summary>Active, not shrunk to nothing by a closed popup's scale, and not slid off the screen.</summary>
    public static bool Visible(GameObject go)
    {
        if (go == null || !go.activeInHierarchy) return false;
        for (Transform t = go.transform; t != null; t = t.parent)
            if (t.localScale.x == 0 || t.localScale.y == 0) return false;
        Vector3 p = go.transform.position;
        return Math.Abs(p.x) < 858 && Math.Abs(p.y) < 1137;
    }

    /// <summary>The screens and popups on show, with their visible texts and input fields.</summary>
    public string Show()
    {
        var sb = new StringBuilder();
        CGui gui = Canvas.GetComponent<CGui>();
        foreach (Transform screen in gui.Screens.transform)
            if (Visible(screen.gameObject)) ShowTree("screen", screen, sb);
        foreach (Transform popup in gui.Popups.transform)
            if (Visible(popup.gameObject)) ShowTree("popup", popup, sb);
        foreach (GameObject root in Engine.RootObjects)
            if (root.GetComponent<MenuBase>() != null && Visible(root))
                sb.Append("menu " + root.name + ": " + root.GetComponent<MenuBase>().LastResponse + "\n");
        return sb.ToString().TrimEnd('\n');
    }

    static void ShowTree(string kind, Transform top, StringBuilder sb)
    {
        sb.Append(kind + " " + top.name + "\n");
        ShowTexts(top, sb);
    }

    /// <summary>
    /// One line a text or input field; an object with two or more texts among its children (a
    /// row, a tile, a profile) gets one line with all of its texts, eight at the most.
    /// </summary>
    static void ShowTexts(Transform t, StringBuilder sb)
    {
        if (!Visible(t.gameObject) || t.name == "ImageBoard") return;
        int leaves = 0;
        foreach (Transform child in t)
            if (child.childCount == 0 && Line(child) != null) leaves++;
        var parts = new List<string>();
        Collect(t, parts);
        if (leaves >= 2 && parts.Count <= 8)
        {
            sb.Append("  " + t.name + ": " + string.Join("; ", parts) + "\n");
            return;
        }
        string line = Line(t);
        if (line != null) sb.Append("  " + line + "\n");
        foreach (Transform child in t) ShowTexts(child, sb);
    }

    static void Collect(Transform t, List<string> parts)
    {
        if (!Visible(t.gameObject)) return;
        string line = Line(t);
        if (line != null) parts.Add(line);
        foreach (Transform child in t) Collect(child, parts);
    }

    static string Line(Transform t)
    {
        if (!Visible(t.gameObject)) return null;
        string label = t.name == "Text" || t.name == "TextNumber" ? t.parent.name + "/" + t.name : t.name;
        Text text = t.GetComponent<Text>();
        if (text != null && text.text != string.Empty) return label + ": " + text.text.Replace("\n", " / ");
        InputField input = t.GetComponent<InputField>();
        if (input != null) return label + " [input]: " + input.text;
        Dropdown dropdown = t.GetComponent<Dropdown>();
        if (dropdown != null) return label + " [dropdown]: " + string.Join(" | ", dropdown.options.ConvertAll(o => o.text));
        Image image = t.GetComponent<Image>();
        if (image != null && t.name == "Image" && image.sprite != null) return label + ": " + image.sprite.name;
        return null;
    }

    /// <summary>The board's marks, a row a line: x and o, X and O on the winning line, . empty.</summary>
    public string Board()
    {
        if (BoardController.chessBoard == null || BoardController.chessBoard.Count == 0) return "no board";
        var sb = new StringBuilder();
        foreach (List<GameObject> row in BoardController.chessBoard)
        {
            foreach (GameObject cell in row)
            {
                string mark = cell.GetComponentInChildren<Text>().text;
                Transform shown = mark == "x" || mark == "o" ? cell.transform.Find(mark) : null;
                if (shown == null) sb.Append('.');
                else sb.Append(shown.Find("Toi").gameObject.activeSelf ? mark.ToUpperInvariant() : mark);
            }
            sb.Append('\n');
        }
        return sb.ToString().TrimEnd('\n');
    }
}
