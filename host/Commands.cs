/*
 * Interprets one line of the text protocol: it splits the line into command, argument and
 * remainder, finds the target object, runs the action through Engine, and steps one or two frames
 * so the game reacts before the next command. Find adds NAME#N segments to GameObject.Find, and
 * show prints the active hierarchy with each component's visible state. Run returns false on quit
 * or once the game has asked to quit.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The typed commands: wait, click, press, release, key, swipe, aim, send, show, quit.
/// </summary>
public static class Commands
{
    /// <summary>Runs one command line; false when the program should end.</summary>
    public static bool Run(string line, TextWriter output)
    {
        // At most three words are kept, so the last one holds the rest of the line: "send Player
        // Hit 3" gives words[2] = "Hit 3".
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : null;
        switch (words[0])
        {
            case "wait":
                // Engine.Run rounds to whole 0.02 s frames, so "wait 0.5" runs 25 frames.
                Engine.Run(float.Parse(arg, CultureInfo.InvariantCulture));
                break;
            case "click":
            case "press":
            case "release":
            case "aim":
            case "send":
                // Null when the path names no active object, or when a #N segment finds no match.
                GameObject target = Find(arg);
                if (target == null) { output.WriteLine("no active object " + arg); break; }
                // Inside Guard, an exception thrown by game code is only logged, so the frame step
                // below still runs.
                Engine.Guard(() =>
                {
                    if (words[0] == "click") Engine.Click(target);
                    else if (words[0] == "press") Engine.PointerDown(target);
                    else if (words[0] == "release") Engine.PointerUp(target);
                    else if (words[0] == "aim") Camera.main.transform.LookAt(target.transform.position);
                    else target.SendMessage(words[2].Split(' ')[0], words[2].Contains(' ') ? words[2].Substring(words[2].IndexOf(' ') + 1) : null);
                });
                Engine.Step();
                break;
            case "key":
                // The key name must match a KeyCode member exactly.
                Engine.KeyDown((KeyCode)Enum.Parse(typeof(KeyCode), arg));
                Engine.Step();
                break;
            case "swipe":
                Engine.Swipe(float.Parse(arg, CultureInfo.InvariantCulture));
                Engine.Step();
                Engine.Step();
                break;
            case "show":
                // With no argument, every active root is printed; with a path, only that subtree
                // is printed, and nothing if it isn't found.
                foreach (GameObject root in arg == null ? Engine.Roots.Where(r => r.activeSelf) : new[] { Find(arg) }.Where(g => g != null))
                    Show(root.transform, 0, output);
                break;
            case "quit":
                return false;
            default:
                output.WriteLine("unknown command " + words[0]);
                break;
        }
        // A game-side quit request ends the loop as "quit" does.
        return !Engine.QuitRequested;
    }

    /// <summary>GameObject.Find, where a segment NAME#N is the N-th active object of that name among its siblings (from 1).</summary>
    static GameObject Find(string path)
    {
        // A path without '#' goes to Unity's GameObject.Find, which sees only active objects.
        if (!path.Contains('#')) return GameObject.Find(path);
        var level = Engine.Roots.Select(r => r.transform);
        Transform found = null;
        foreach (string part in path.Split('/'))
        {
            string[] nameAndIndex = part.Split('#');
            // A segment with no # counts as #1: "Button#2" is the second active sibling named
            // Button, in child order.
            int index = nameAndIndex.Length > 1 ? int.Parse(nameAndIndex[1]) : 1;
            found = level.Where(c => c.name == nameAndIndex[0] && c.gameObject.activeSelf).Skip(index - 1).FirstOrDefault();
            if (found == null) return null;
            // Enumerating a Transform yields its children, so the next segment searches one level
            // down.
            level = found.Cast<Transform>();
        }
        return found.gameObject;
    }

    static void Show(Transform t, int depth, TextWriter output)
    {
        string details = string.Concat(t.gameObject.GetComponents<Component>().Where(c => !(c is Transform)).Select(Describe));
        // Only objects with a collider show their world position.
        if (t.GetComponent<Collider>() != null) details += " pos=" + t.position;
        output.WriteLine(new string(' ', depth * 2) + t.name + details);
        foreach (Transform child in t)
            if (child.gameObject.activeSelf) Show(child, depth + 1, output);
    }

    static string Describe(Component c)
    {
        string s = " [" + c.GetType().Name;
        if (c is Behaviour b && !b.enabled) s += " disabled";
        if (c is Text text) s += " \"" + text.text + "\"";
        if (c is Image image)
        {
            if (image.sprite != null) s += " sprite=" + image.sprite.name;
            // Fill is printed only below 1, so full images stay short.
            if (image.fillAmount < 1) s += " fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture);
        }
        // White is the default and is left out.
        if (c is Graphic graphic && graphic.color != Color.white) s += " color=" + graphic.color;
        if (c is CanvasGroup group) s += " alpha=" + group.alpha.ToString("0.##", CultureInfo.InvariantCulture) + (group.blocksRaycasts ? "" : " blocks=off");
        if (c is Light light) s += " intensity=" + light.intensity.ToString("0.##", CultureInfo.InvariantCulture) + " color=" + light.color;
        if (c is Slider slider) s += " value=" + slider.value.ToString("0.##", CultureInfo.InvariantCulture);
        if (c is Scrollbar scrollbar) s += " value=" + scrollbar.value.ToString("0.##", CultureInfo.InvariantCulture);
        if (c is Toggle toggle) s += toggle.isOn ? " on" : " off";
        if (c is AudioSource audio) s += (audio.clip != null ? " clip=" + audio.clip.name : "") + (audio.isPlaying ? " playing" : "") + " volume=" + audio.volume.ToString("0.##", CultureInfo.InvariantCulture);
        return s + "]";
    }
}
