// The typed commands: input fed to the engine as a player would give it, frames run at 30 a second.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Commands
{
    public const float FrameTime = 1f / 30f;

    // The movement stick's finger, held still while an axis set by a command is non-zero.
    static readonly Touch Stick = new Touch { position = new Vector2(100, 100), phase = TouchPhase.Stationary };
    static readonly HashSet<string> axes = new HashSet<string>();

    const string Help = "commands: tap X Y | fire X Y SECONDS | drag X1 Y1 X2 Y2 SECONDS [OBJECT] | key NAME | axis NAME VALUE | call OBJECT METHOD [ARG] (OBJECT in \"quotes\" if it has spaces) | wait SECONDS | texts | quit";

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
        // Group 1 succeeds only for the quoted form and holds the text without its quotes. Any
        // other word is the whole match. For example, call "Main Camera" Shake gives call, Main
        // Camera, Shake. An empty pair of quotes gives an empty word.
        string[] p = new string[m.Count];
        for (int i = 0; i < p.Length; i++)
        {
            p[i] = m[i].Groups[1].Success ? m[i].Groups[1].Value : m[i].Value;
        }
        // A blank or all-space line runs nothing and keeps the command loop going.
        if (p.Length == 0)
        {
            return true;
        }
        // These are zeroed so the cases can read them; the when guards and the drag parse fill
        // them through Num's out parameter.
        float x = 0, y = 0, s = 0, x2 = 0, y2 = 0;
        // The key joins the command word and the word count, so tap 10 20 becomes tap/3. Command
        // words are case-sensitive. A wrong count, or a when guard whose number fails to parse,
        // matches no case and falls through to the help text.
        switch (p[0] + "/" + p.Length)
        {
            case "quit/1":
                return false;
            // The press and the release each get their own frame. The final Fingers() clears the
            // touches so no ended finger lingers into later commands.
            case "tap/3" when Num(p[1], out x) && Num(p[2], out y):
                Input.SetMousePosition(new Vector3(x, y, 0));
                Input.SetMouseButton(0, true);
                Fingers(Finger(x, y, TouchPhase.Began));
                Frames(1);
                Input.SetMouseButton(0, false);
                Fingers(Finger(x, y, TouchPhase.Ended));
                Frames(1);
                Fingers();
                return true;
            // Fire1 and a still finger are held for Count(s) frames, so 0.5 seconds gives 15
            // frames, then one released frame runs. With s of 0 the button is set and cleared with
            // no frame in between.
            case "fire/4" when Num(p[1], out x) && Num(p[2], out y) && Num(p[3], out s):
                Input.SetMousePosition(new Vector3(x, y, 0));
                Input.SetButton("Fire1", true);
                Fingers(Finger(x, y, TouchPhase.Stationary));
                Frames(Count(s));
                Input.SetButton("Fire1", false);
                Fingers();
                Frames(1);
                return true;
            case "drag/6":
            case "drag/7":
                // The two drag forms share one body, so the numbers are parsed here instead of in
                // a when guard; any bad number breaks to the help text.
                if (!Num(p[1], out x) || !Num(p[2], out y) || !Num(p[3], out x2) || !Num(p[4], out y2) || !Num(p[5], out s))
                {
                    break;
                }
                GameObject target = p.Length == 7 ? GameObject.Find(p[6]) : null;
                if (p.Length == 7 && target == null)
                {
                    output.WriteLine("no active object named " + p[6]);
                    return true;
                }
                // Math.Max keeps at least one move frame, which also keeps Drag from dividing its
                // distance by zero.
                Drag(new Vector3(x, y, 0), new Vector3(x2, y2, 0), Math.Max(1, Count(s)), target);
                return true;
            case "key/2":
                KeyCode key;
                // The name is matched ignoring case, so space finds KeyCode.Space.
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
            // The axis value stays set across later commands until another axis command changes
            // it. No frame runs here, but Fingers() adds or drops the stick finger at once.
            case "axis/3" when Num(p[2], out x):
                axes.Add(p[1]);
                Input.SetAxis(p[1], x);
                Fingers();
                return true;
            case "call/3":
            case "call/4":
                // GameObject.Find only finds active objects.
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
                    // Arg turns the argument text into an int, a float or a string before it is
                    // sent.
                    go.SendMessage(p[2], Arg(p[3]));
                }
                Frames(1);
                return true;
            case "wait/2" when Num(p[1], out s):
                // Negative seconds give a negative count, so no frames run.
                Frames(Count(s));
                return true;
            case "texts/1":
                foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text>())
                {
                    output.WriteLine(t.gameObject.name + ": " + t.text);
                }
                return true;
        }
        // Reached by unknown words, wrong word counts and failed number parses.
        output.WriteLine(Help);
        return true;
    }

    static Touch Finger(float x, float y, TouchPhase phase)
    {
        return new Touch { position = new Vector2(x, y), deltaPosition = Vector2.zero, phase = phase };
    }

    // The touches of this frame, after the movement stick's while it is held.
    static void Fingers(params Touch[] fingers)
    {
        // When any set axis reads non-zero, the stick is prepended, so it is touch 0 and the
        // command's fingers follow. Called with no fingers, this leaves either no touches or the
        // stick alone.
        Input.SetTouches(axes.Any(a => Input.GetAxis(a) != 0) ? fingers.Prepend(Stick).ToArray() : fingers);
    }

    // A finger (and mouse button 0) goes down, moves over the frames and lifts; the event system drags the target with it.
    static void Drag(Vector3 from, Vector3 to, int frames, GameObject target)
    {
        // One PointerEventData is shared by the begin, drag and end events. Send skips them all
        // when there is no target, so only the input state moves.
        PointerEventData data = new PointerEventData();
        void Send<T>(Action<T, PointerEventData> handler)
        {
            if (target != null)
            {
                ExecuteEvents.Execute(target, data, handler);
            }
        }
        // For example, from (0, 0) to (90, 30) over 3 frames gives a step of (30, 10). The
        // positions are (30, 10), (60, 20) and (90, 30), so the last one lands on to. The drag
        // takes frames + 2 frames in all.
        Vector3 step = (to - from) / frames;
        Input.SetMousePosition(from);
        Input.SetMouseButton(0, true);
        Fingers(Finger(from.x, from.y, TouchPhase.Began));
        Send(ExecuteEvents.beginDragHandler);
        Frames(1);
        for (int i = 1; i <= frames; i++)
        {
            Vector3 at = from + step * i;
            Input.SetMousePosition(at);
            Fingers(new Touch { position = at, deltaPosition = step, phase = TouchPhase.Moved });
            Send(ExecuteEvents.dragHandler);
            Frames(1);
        }
        Input.SetMouseButton(0, false);
        Fingers(Finger(to.x, to.y, TouchPhase.Ended));
        Send(ExecuteEvents.endDragHandler);
        Frames(1);
        Fingers();
    }

    static int Count(float seconds)
    {
        // Math.Round sends halves to the even number. Two seconds give 60 frames; 0.01 seconds
        // gives 0.3, which rounds to 0 frames.
        return (int)Math.Round(seconds * 30);
    }

    static bool Num(string text, out float value)
    {
        // The invariant culture makes 1.5 parse the same on every system locale.
        // NumberStyles.Float also accepts a sign, an exponent and surrounding spaces.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    // A button's argument: an int, else a float, else the string itself.
    static object Arg(string text)
    {
        int i;
        float f;
        // The int is tried first, so 3 arrives as an int and 3.5 as a float. 1e3 fails the integer
        // style and becomes the float 1000, while abc stays a string.
        if (int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
        {
            return i;
        }
        return Num(text, out f) ? f : text;
    }
}
