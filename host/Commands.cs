// The typed commands: input fed to the engine as a player would give it, frames run at 30 a second.
using System;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    public const float FrameTime = 1f / 30f;

    const string Help = "commands: tap X Y | fire X Y SECONDS | key NAME | axis NAME VALUE | call OBJECT METHOD [ARG] (OBJECT in \"quotes\" if it has spaces) | wait SECONDS | texts | quit";

    public static void Frames(int n)
    {
        for (int i = 0; i < n; i++)
        {
            EngineHost.Step(FrameTime);
        }
    }

    // Runs one command line; false when it is quit.
    public static bool Run(string line, TextWriter output)
    {
        // Words split at spaces; "double quotes" keep a name with spaces ("Main Camera") in one.
        MatchCollection m = Regex.Matches(line, "\"([^\"]*)\"|(\\S+)");
        string[] p = new string[m.Count];
        for (int i = 0; i < p.Length; i++)
        {
            p[i] = m[i].Groups[1].Success ? m[i].Groups[1].Value : m[i].Value;
        }
        if (p.Length == 0)
        {
            return true;
        }
        float x = 0, y = 0, s = 0;
        switch (p[0] + "/" + p.Length)
        {
            case "quit/1":
                return false;
            case "tap/3" when Num(p[1], out x) && Num(p[2], out y):
                Input.SetMousePosition(new Vector3(x, y, 0));
                Input.SetMouseButton(0, true);
                Input.SetTouches(Finger(x, y, TouchPhase.Began));
                Frames(1);
                Input.SetMouseButton(0, false);
                Input.SetTouches(Finger(x, y, TouchPhase.Ended));
                Frames(1);
                Input.SetTouches();
                return true;
            case "fire/4" when Num(p[1], out x) && Num(p[2], out y) && Num(p[3], out s):
                Input.SetMousePosition(new Vector3(x, y, 0));
                Input.SetButton("Fire1", true);
                Input.SetTouches(Finger(x, y, TouchPhase.Stationary));
                Frames(Count(s));
                Input.SetButton("Fire1", false);
                Input.SetTouches();
                Frames(1);
                return true;
            case "key/2":
                KeyCode key;
                if (!Enum.TryParse(p[1], true, out key))
                {
                    output.WriteLine("no key named " + p[1]);
                    return true;
                }
                Input.SetKey(key, true);
                Frames(1);
                Input.SetKey(key, false);
                Frames(1);
                return true;
            case "axis/3" when Num(p[2], out x):
                Input.SetAxis(p[1], x);
                return true;
            case "call/3":
            case "call/4":
                GameObject go = GameObject.Find(p[1]);
                if (go == null)
                {
                    output.WriteLine("no active object named " + p[1]);
                    return true;
                }
                if (p.Length == 3)
                {
                    go.SendMessage(p[2]);
                }
                else
                {
                    go.SendMessage(p[2], Arg(p[3]));
                }
                Frames(1);
                return true;
            case "wait/2" when Num(p[1], out s):
                Frames(Count(s));
                return true;
            case "texts/1":
                foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
                {
                    output.WriteLine(t.gameObject.name + ": " + t.text);
                }
                return true;
        }
        output.WriteLine(Help);
        return true;
    }

    static Touch Finger(float x, float y, TouchPhase phase)
    {
        return new Touch { position = new Vector2(x, y), deltaPosition = Vector2.zero, phase = phase };
    }

    static int Count(float seconds)
    {
        return (int)Math.Round(seconds * 30);
    }

    static bool Num(string text, out float value)
    {
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    // A button's argument: an int, else a float, else the string itself.
    static object Arg(string text)
    {
        int i;
        float f;
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
        {
            return i;
        }
        return Num(text, out f) ? f : text;
    }
}
