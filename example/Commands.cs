// The example host's input: each command line does what the Unity player would, through the
// stand-in in stubs/.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    public const float Step = 1 / 50f;

    /// <summary>
    /// Runs one command; a wrong one gets a line on standard error.
    /// </summary>
    public static void Execute(string line)
    {
        // A blank line gives no words and falls into the "" case, which does nothing.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "":
                    break;
                case "click":
                    Click(words);
                    break;
                case "wait":
                    // Seconds become whole frames of Step (0.02 s). "wait 1" runs 50 frames. "wait
                    // 0.05" gives 2.5, which MathF.Round takes to the even 2. A negative wait, or
                    // one under 0.01, runs none.
                    for (int frames = (int)MathF.Round(Number(words[1]) / Step); frames > 0; frames--)
                    {
                        Host.RunFrame(Step);
                    }
                    break;
                case "mouse":
                    // The pointer moves before the button changes, so the single frame below sees
                    // the press or release at the new point. A word other than down or up only
                    // moves it.
                    Host.MoveMouse(Number(words[2]), Number(words[3]));
                    if (words[1] == "down")
                    {
                        Host.Press("Fire1");
                    }
                    else if (words[1] == "up")
                    {
                        Host.Release("Fire1");
                    }
                    Host.RunFrame(Step);
                    break;
                case "scroll":
                    Host.Scroll(Number(words[1]));
                    // The key, if given, is held for exactly the one frame that sees the scroll.
                    if (words.Length > 2)
                    {
                        Host.Press(words[2]);
                    }
                    Host.RunFrame(Step);
                    if (words.Length > 2)
                    {
                        Host.Release(words[2]);
                    }
                    break;
                case "show":
                    Show();
                    break;
                case "seed":
                    UnityEngine.Random.InitState(int.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                default:
                    Console.Error.WriteLine("unknown command: " + words[0]);
                    break;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            Console.Error.WriteLine("bad command: " + line);
        }
    }

    static float Number(string word)
    {
        // Invariant culture, so "0.5" reads the same under any machine locale.
        return float.Parse(word, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// What a UI button or slider does: a public method of a script on the named object. The
    /// object's name may take two words ("Main Camera").
    /// </summary>
    static void Click(string[] words)
    {
        int at = 2;
        GameObject target = GameObject.Find(words[1]);
        // The two-word name is tried only when the one-word name finds no active object and a
        // method word can still follow. "click Main Camera X" finds no "Main", then finds "Main
        // Camera" and takes X from words[3].
        if (target == null && words.Length > 3)
        {
            target = GameObject.Find(words[1] + " " + words[2]);
            at = 3;
        }
        if (target == null)
        {
            Console.Error.WriteLine("unknown object: " + words[1]);
            return;
        }
        // The first script in component order that has a public method of that name gets the call;
        // no later script is tried.
        foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
        {
            MethodInfo handler = script.GetType().GetMethod(words[at]);
            if (handler == null)
            {
                continue;
            }
            // Parameter i takes words[at + 1 + i], converted to its type, so a float parameter
            // after "click Obj M 0.5" gets 0.5f. Extra words are ignored; too few raise an
            // IndexOutOfRangeException that Execute reports.
            object[] arguments = handler.GetParameters()
                .Select((p, i) => Convert.ChangeType(words[at + 1 + i], p.ParameterType, CultureInfo.InvariantCulture))
                .ToArray();
            try
            {
                // Invoke wraps what the handler throws in TargetInvocationException, and only the
                // inner exception is printed.
                handler.Invoke(script, arguments);
            }
            catch (TargetInvocationException e)
            {
                Console.Error.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
            return;
        }
        Console.Error.WriteLine("unknown method: " + words[at] + " on " + target.name);
    }

    /// <summary>
    /// The screen: the camera, every active object under the Canvas with its text or colour, and
    /// the ships in flight.
    /// </summary>
    static void Show()
    {
        if (Camera.main != null)
        {
            Console.WriteLine("camera " + Camera.main.transform.position + " timeScale " + Time.timeScale.ToString(CultureInfo.InvariantCulture));
        }
        GameObject canvas = GameObject.Find("Canvas");
        if (canvas != null)
        {
            ShowChildren(canvas.transform, "");
        }
        foreach (GameObject ship in GameObject.FindGameObjectsWithTag("Attack").Concat(GameObject.FindGameObjectsWithTag("Cargo")))
        {
            Console.WriteLine(ship.name + " " + ship.transform.position);
        }
    }

    static void ShowChildren(Transform parent, string indent)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            // An inactive child is skipped with everything under it, since the recursion below
            // runs only for active children.
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            TextMeshProUGUI label = child.GetComponent<TextMeshProUGUI>();
            Image image = child.GetComponent<Image>();
            // Text wins over colour when an object has both; an object with neither prints its
            // bare name.
            Console.WriteLine(indent + child.gameObject.name + (label != null ? ": " + label.text : image != null ? ": " + image.color : ""));
            ShowChildren(child, indent + "  ");
        }
    }
}
