/*
 * Runs the game from text lines, one action each. Run splits off the action word and Act picks the
 * handler. Touch, key and lifecycle actions feed EngineHost or Input and then advance one frame of
 * FrameTime each through Frame. Find locates objects by name and FindComponent locates components
 * by type or by holder name; Call and Press reach game methods and buttons through reflection.
 * Screen prints what is visible and ends with "--". Failures other than TargetInvocationException
 * are answered with "? " and the line, and Run reports whether the game has quit.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of a run: the frame loop in game time and the player's actions, one a line.
/// </summary>
public static class Host
{
    /// <summary>
    /// Thirty frames per game second; each input step advances exactly one frame of this length.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    public static void Frame()
    {
        EngineHost.Tick(FrameTime);
    }

    /// <summary>
    /// Carries out one action line and returns false when the game has quit.
    /// </summary>
    public static bool Run(string line, TextWriter output)
    {
        // A count of 2 keeps everything after the first word together, e.g. "call Shop.Buy 3"
        // gives "call" and "Shop.Buy 3"; a blank line gives no words and is skipped.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return true;
        string rest = words.Length > 1 ? words[1].Trim() : "";
        try
        {
            Act(words[0], rest, output);
        }
        catch (Exception e) when (!(e is TargetInvocationException))
        {
            // An unknown action or a mistyped object, member or number: the line is answered and
            // the game goes on.
            output.WriteLine("? " + line);
        }
        // Checked after every line, failed ones included, so a quit caused by the action ends the
        // input loop.
        return !EngineHost.QuitRequested;
    }

    static void Act(string action, string rest, TextWriter output)
    {
        switch (action)
        {
            case "tap": Tap(Find(rest)); break;
            case "call": Call(rest); break;
            case "press": Press(rest); break;
            // The invariant culture makes "1.5" parse the same under any locale setting.
            case "wait": EngineHost.Run(float.Parse(rest, CultureInfo.InvariantCulture), FrameTime); break;
            // Pause drops focus before pausing, and resume unpauses before regaining focus; both
            // then run one frame.
            case "pause": EngineHost.SendApplicationFocus(false); EngineHost.SendApplicationPause(true); Frame(); break;
            case "resume": EngineHost.SendApplicationPause(false); EngineHost.SendApplicationFocus(true); Frame(); break;
            case "back": Input.PressKey(KeyCode.Escape); Frame(); break;
            case "swipe": Swipe(rest); break;
            case "pinch": Pinch(float.Parse(rest, CultureInfo.InvariantCulture)); break;
            case "screen": Screen(output); break;
            default: throw new ArgumentException("no action " + action);
        }
    }

    public static GameObject Find(string name)
    {
        // An active object with the name wins; otherwise the first one with that name is taken
        // even if it is inactive.
        GameObject found = EngineHost.AllObjects.FirstOrDefault(g => g.name == name && g.activeInHierarchy)
            ?? EngineHost.AllObjects.FirstOrDefault(g => g.name == name);
        if (found == null)
            throw new ArgumentException("no object " + name);
        return found;
    }

    /// <summary>
    /// A touch on the object where the camera sees it: down one frame, up the next.
    /// </summary>
    public static void Tap(GameObject target)
    {
        BoxCollider box = target.GetComponent<BoxCollider>();
        // Aims at the box collider's centre in world space when there is one, else at the
        // transform's origin; converting to Vector2 drops the screen depth.
        Vector3 point = box != null ? target.transform.TransformPoint(box.center) : target.transform.position;
        Vector3 screen = Camera.main.WorldToScreenPoint(point);
        Vector2 at = screen;
        Touch(new Touch { fingerId = 0, position = at, phase = TouchPhase.Began });
        Touch(new Touch { fingerId = 0, position = at, phase = TouchPhase.Ended });
    }

    static void Touch(params Touch[] touches)
    {
        // Every touch step is followed by one frame, so a tap spans two frames and a swipe or a
        // pinch spans three.
        Input.SetTouches(touches);
        Frame();
    }

    static void Swipe(string args)
    {
        // "swipe 0 -200" starts at the screen centre, moves to centre plus (0, -200) in a single
        // Moved frame whose deltaPosition is the whole move, then ends there.
        float[] d = args.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
        Vector2 start = new Vector2(Camera.main.pixelWidth / 2, Camera.main.pixelHeight / 2);
        Vector2 delta = new Vector2(d[0], d[1]);
        Touch(new Touch { fingerId = 0, position = start, phase = TouchPhase.Began });
        Touch(new Touch { fingerId = 0, position = start + delta, deltaPosition = delta, phase = TouchPhase.Moved });
        Touch(new Touch { fingerId = 0, position = start + delta, phase = TouchPhase.Ended });
    }

    static void Pinch(float d)
    {
        Vector2 centre = new Vector2(Camera.main.pixelWidth / 2, Camera.main.pixelHeight / 2);
        // The fingers start 200 px apart around the centre and each moves d/2 outward, so "pinch
        // 100" ends 300 px apart and a negative d brings them closer.
        Vector2 a = centre - new Vector2(100, 0), b = centre + new Vector2(100, 0), half = new Vector2(d / 2, 0);
        Touch(new Touch { fingerId = 0, position = a, phase = TouchPhase.Began }, new Touch { fingerId = 1, position = b, phase = TouchPhase.Began });
        Touch(new Touch { fingerId = 0, position = a - half, deltaPosition = Vector2.zero - half, phase = TouchPhase.Moved },
            new Touch { fingerId = 1, position = b + half, deltaPosition = half, phase = TouchPhase.Moved });
        Touch(new Touch { fingerId = 0, position = a - half, phase = TouchPhase.Ended }, new Touch { fingerId = 1, position = b + half, phase = TouchPhase.Ended });
    }

    /// <summary>
    /// "Type.Member" names a component by its type, or by the name of the object that holds it.
    /// </summary>
    static Component FindComponent(string owner, string member)
    {
        Component byType = EngineHost.AllObjects.Where(g => g.activeInHierarchy)
            .SelectMany(g => g.GetComponents<Component>()).FirstOrDefault(c => c.GetType().Name == owner);
        if (byType != null)
            return byType;
        // Reached only when no active object holds a component of that type name; First throws
        // when the object has no component with a public member of that name, and Run answers the
        // line with "?".
        return Find(owner).GetComponents<Component>().First(c => c.GetType().GetMember(member).Length > 0);
    }

    /// <summary>
    /// What a UI button's persistent call does: a public method with at most one argument.
    /// </summary>
    static void Call(string args)
    {
        string[] parts = args.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        // LastIndexOf lets the owner contain dots; with no dot, Substring(0, -1) throws and the
        // line is answered with "?".
        int dot = parts[0].LastIndexOf('.');
        string methodName = parts[0].Substring(dot + 1);
        Component target = FindComponent(parts[0].Substring(0, dot), methodName);
        // The overload is chosen by arity: one parameter when an argument follows the name, none
        // otherwise.
        MethodInfo method = target.GetType().GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == (parts.Length > 1 ? 1 : 0));
        object[] values = parts.Length > 1 ? new[] { ParseArgument(parts[1], method.GetParameters()[0].ParameterType) } : new object[0];
        // A slider's call is the slider moved to that value.
        Slider slider = EngineHost.AllObjects.Select(g => g.GetComponent<Slider>()).FirstOrDefault(s => s != null && s.onValueChanged.Calls(target, methodName));
        // Unity's Slider raises onValueChanged when its value changes. values[0] must box a float,
        // or the cast throws and the line is answered with "?".
        if (slider != null)
            slider.value = (float)values[0];
        else
            method.Invoke(target, values);
        Frame();
    }

    static object ParseArgument(string text, Type type)
    {
        // Enum names match regardless of case; other types go through Convert with the invariant
        // culture.
        if (type.IsEnum)
            return Enum.Parse(type, text, true);
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    static void Press(string args)
    {
        int dot = args.LastIndexOf('.');
        string field = args.Substring(dot + 1);
        Component owner = FindComponent(args.Substring(0, dot), field);
        // The field must be a public field holding a Button; a hidden or non-interactable button
        // is not clicked, but the frame still runs.
        Button button = (Button)owner.GetType().GetField(field).GetValue(owner);
        if (button.gameObject.activeInHierarchy && button.interactable)
            button.onClick.Invoke();
        Frame();
    }

    /// <summary>
    /// What the player sees: every active text and slider, with its object's name, and where the
    /// main camera stands.
    /// </summary>
    public static void Screen(TextWriter output)
    {
        // An active object can print two lines, its text and then its slider; newlines in a text
        // become " / " so each item stays on one line.
        foreach (GameObject g in EngineHost.AllObjects.Where(o => o.activeInHierarchy))
        {
            Text text = g.GetComponent<Text>();
            if (text != null && !string.IsNullOrEmpty(text.text))
                output.WriteLine("{0}: {1}", g.name, text.text.Replace("\n", " / "));
            Slider slider = g.GetComponent<Slider>();
            if (slider != null)
                output.WriteLine("{0}: {1}", g.name, slider.value.ToString(CultureInfo.InvariantCulture));
        }
        output.WriteLine("{0}: {1}", Camera.main.name, Camera.main.transform.position);
        output.WriteLine("--");
    }
}
