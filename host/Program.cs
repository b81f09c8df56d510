// The start: does Unity's part. Runs the frame loop and turns typed commands (click, touch, leave, wait,
// show) into taps, trigger contacts, game time and a printout of the scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Shell
{
    /// <summary>
    /// One step of game time, a thirtieth of a second. Each command ends with one step of this
    /// size, and wait counts its steps in it.
    /// </summary>
    const float Frame = 1f / 30;

    public static void Main()
    {
        // Passing null keeps the default persistent data path. Lines are then read until
        // Engine.Quit is set or input ends, each run through Do.
        Start(null);
        string line;
        while (!Engine.Quit && (line = Console.ReadLine()) != null) Do(line);
    }

    public static void Start(string dataPath)
    {
        Engine.Reset();
        // The data path is set after Engine.Reset, so the reset cannot overwrite it.
        if (dataPath != null) Application.persistentDataPath = dataPath;
        // Tutorial.process and GameManager.rateCount are static, so they are set back to zero here
        // for a fresh run.
        Tutorial.process = 0;
        GameManager.rateCount = 0;
        // The builder must be in place before LoadScene so that Scenes.Build makes the loading
        // scene. The step afterwards runs its first frame.
        SceneManager.Builder = Scenes.Build;
        SceneManager.LoadScene("LoadingScene");
        Engine.Step(Frame);
    }

    /// <summary>
    /// Console output is captured during both the command and the frame step. The finally block
    /// restores the real writer even if the step throws. The captured text is then echoed to the
    /// real console and returned, so callers get exactly what was printed.
    /// </summary>
    public static string Do(string line)
    {
        var echo = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try
        {
            try { Run(line.Trim()); }
            catch (Exception e) { Debug.LogException(e); }
            Engine.Step(Frame);
        }
        finally { Console.SetOut(echo); }
        echo.Write(output.ToString());
        return output.ToString();
    }

    static void Run(string line)
    {
        var cmd = line.Split(' ')[0];
        var arg = line.Substring(cmd.Length).Trim();
        // Empty entries are dropped, so "touch A  B" still gives two paths. A path containing a
        // space makes more than two parts, and touch or leave then falls through to unknown
        // command.
        var two = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (cmd == "") return;
        if (cmd == "click" && arg != "") Click(arg);
        else if ((cmd == "touch" || cmd == "leave") && two.Length == 2) Contact(cmd, two[0], two[1]);
        else if (cmd == "wait" && float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var s))
            for (var i = 1; i < Mathf.RoundToInt(s / Frame); i++) Engine.Step(Frame);
        else if (cmd == "show" && arg != "") foreach (var g in Find(arg)) Show(g.transform, "");
        else Console.WriteLine("unknown command: " + line + " (use click PATH, touch PATH PATH, leave PATH PATH, wait SECONDS, show PATH)");
    }

    public static List<GameObject> Find(string path)
    {
        var each = path.EndsWith("/*");
        var names = (each ? path.Substring(0, path.Length - 2) : path).Split('/');
        // The first name is matched against the root objects, taking the first root with that
        // name. The remaining names go through Transform.Find one level at a time.
        var t = Engine.Roots.FirstOrDefault(g => g.name == names[0])?.transform;
        for (var i = 1; t != null && i < names.Length; i++) t = t.Find(names[i]);
        if (t == null) Console.WriteLine("no object at " + path);
        if (t == null) return new List<GameObject>();
        return each ? t.Cast<Transform>().Select(c => c.gameObject).ToList() : new List<GameObject> { t.gameObject };
    }

    static void Click(string path)
    {
        foreach (var g in Find(path))
        {
            var button = g.GetComponent<Button>();
            var toggle = g.GetComponent<Toggle>();
            // Blocked is consulted only when a Button or Toggle exists. If both exist, the Button
            // is pressed and the Toggle is left alone.
            var why = button == null && toggle == null ? "it has no Button or Toggle" : Blocked(g);
            if (why != null) Console.WriteLine("click " + path + ": nothing happens, " + why);
            else if (button != null) button.onClick.Invoke();
            else toggle.isOn = !toggle.isOn;
        }
    }

    static string Blocked(GameObject g)
    {
        if (!g.activeInHierarchy) return "it is inactive";
        // GetComponent<Selectable> is not null here, because Click only calls this for objects
        // with a Button or Toggle, and both derive from Selectable.
        if (!g.GetComponent<Selectable>().IsInteractable()) return "it is not interactable";
        // The walk starts at the object itself and climbs to the root. The nearest blocking
        // CanvasGroup or disabled Canvas gives the reason.
        for (var t = g.transform; t != null; t = t.parent)
        {
            var group = t.GetComponent<CanvasGroup>();
            var canvas = t.GetComponent<Canvas>();
            if (group != null && !group.blocksRaycasts) return t.name + " blocks taps";
            if (canvas != null && !canvas.enabled) return "canvas " + t.name + " is off";
        }
        return null;
    }

    static void Contact(string cmd, string left, string right)
    {
        // Every left object is paired with every right object. why keeps only the last failing
        // reason, so the message names just one cause. Example: two left, one right, one inactive:
        // "1 of 2 pairs met".
        int pairs = 0, met = 0;
        string why = null;
        foreach (var a in Find(left))
        foreach (var b in Find(right))
        {
            pairs++;
            why = Apart(a) ?? Apart(b);
            if (why != null) continue;
            met++;
            if (cmd == "touch") Physics.Touch(a, b);
            else Physics.Leave(a, b);
        }
        if (met < pairs) Console.WriteLine(cmd + ": " + met + " of " + pairs + " pairs met" + ", " + why);
    }

    static string Apart(GameObject g)
    {
        if (!g.activeInHierarchy) return g.name + " is inactive";
        // An object can meet another only if it is active and has at least one enabled collider.
        return g.GetComponents<Collider>().Any(c => c.enabled) ? null : g.name + " has no enabled collider";
    }

    static void Show(Transform t, string indent)
    {
        var g = t.gameObject;
        var s = new StringBuilder(indent + g.name + (g.activeSelf ? " on" : " off"));
        if (g.tag != "Untagged") s.Append(" tag=" + g.tag);
        if (t is RectTransform r) s.Append(" at " + F(r.anchoredPosition.x) + "," + F(r.anchoredPosition.y));
        foreach (var c in g.GetComponents<Component>())
        {
            if (c is Text x) s.Append(" text=\"" + x.text + "\"");
            // The fill amount is shown only when below 1, and alpha only when below 1, so full
            // values stay out of the printout.
            if (c is Image i) s.Append(" image=" + (i.sprite ? i.sprite.name : "none") + (i.fillAmount < 1 ? " fill=" + F(i.fillAmount) : ""));
            if (c is Graphic h && h.color.a < 1) s.Append(" alpha=" + F(h.color.a));
            // Sliders are reported by their value on their own line below, not as interactable.
            if (c is Selectable b && !(c is Slider)) s.Append(" " + c.GetType().Name + (b.interactable ? " interactable" : " not-interactable"));
            if (c is RawImage w) s.Append(" texture=" + (w.texture ? w.texture.name : "none"));
            if (c is Canvas v && !v.enabled) s.Append(" canvas-off");
            if (c is Toggle o) s.Append(o.isOn ? " isOn" : " isOff");
            if (c is Slider l) s.Append(" value=" + F(l.value));
            if (c is CanvasGroup cg) s.Append(" group-alpha=" + F(cg.alpha) + (cg.blocksRaycasts ? "" : " blocks-taps"));
            if (c is Collider k) s.Append(k.enabled ? " collider-on" : " collider-off");
        }
        Console.WriteLine(s);
        // Children are printed depth first, each level indented two more spaces.
        foreach (Transform child in t) Show(child, indent + "  ");
    }

    /// <summary>
    /// Prints at most two decimals with invariant culture: 0.5 gives "0.5", 1 gives "1", 0.333
    /// gives "0.33".
    /// </summary>
    static string F(float v) => v.ToString("0.##", CultureInfo.InvariantCulture);
}
