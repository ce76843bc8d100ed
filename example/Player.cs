/*
 * Runs the app from a script of text commands. Setup turns the command-line options into the
 * device's platform, screen, gyroscope and preferences file, and picks the first scene, which
 * Start loads. Main then passes each script line to Run. Run splits a line into a command word and
 * numbers, then works through Engine: it steps time, sends tap messages, sets the tracker status,
 * fakes touches frame by frame through Touches, or prints an object with Show. Objects are named
 * by their slash-joined hierarchy path from PathOf.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Vuforia;

/// <summary>
/// Plays the app: sets up the device from the options, starts at Welcome (or one scene, as the
/// editor does) and carries out commands, one a line.
/// </summary>
public static class Player
{
    public static void Main(string[] args)
    {
        string file = Start(args);
        TextReader input = file == null ? Console.In : new StreamReader(file);
        for (string line; (line = input.ReadLine()) != null;)
        {
            try
            {
                // Blank lines are skipped, and so are lines whose very first character is #. An
                // indented # line is still run.
                if (line.Trim().Length > 0 && !line.StartsWith("#"))
                {
                    Run(line);
                }
            }
            catch (ArgumentException e)
            {
                // An ArgumentException, such as the one Find throws for a missing object, only
                // prints its message, and reading goes on with the next line.
                Console.WriteLine(e.Message);
            }
        }
    }

    /// <summary>
    /// Applies the options and loads the first scene; returns the commands file, if one is named.
    /// </summary>
    public static string Start(params string[] args)
    {
        (AppController.Scenes scene, string file) = Setup(args);
        Scenes.Load(scene);
        return file;
    }

    /// <summary>
    /// Applies the options to the device; returns the first scene and the commands file.
    /// </summary>
    public static (AppController.Scenes, string) Setup(params string[] args)
    {
        var platform = RuntimePlatform.Android;
        int width = 2048, height = 1536;
        float dpi = 264;
        bool gyroscope = true;
        string scene = nameof(AppController.Scenes.Welcome), prefs = null, file = null;
        for (int i = 0; i < args.Length; i++)
        {
            switch (args[i])
            {
                case "--platform":
                    // ios gives IPhonePlayer and desktop gives LinuxPlayer. Any other word falls
                    // back to Android.
                    platform = args[++i] == "ios" ? RuntimePlatform.IPhonePlayer : args[i] == "desktop" ? RuntimePlatform.LinuxPlayer : RuntimePlatform.Android;
                    break;
                case "--screen":
                    // The value is WIDTHxHEIGHT, so 1024x768 gives width 1024 and height 768.
                    string[] size = args[++i].Split('x');
                    width = int.Parse(size[0]);
                    height = int.Parse(size[1]);
                    break;
                case "--dpi":
                    dpi = Number(args[++i]);
                    break;
                case "--no-gyro":
                    gyroscope = false;
                    break;
                case "--prefs":
                    prefs = args[++i];
                    break;
                case "--scene":
                    scene = args[++i];
                    break;
                default:
                    // Any argument that is not an option is taken as the commands file. If several
                    // are given, the last wins.
                    file = args[i];
                    break;
            }
        }
        Engine.SetDevice(platform, gyroscope);
        Engine.SetScreen(width, height, dpi);
        Engine.UsePreferencesFile(prefs);
        Engine.SetTouches();
        Engine.SetAttitude(Vector3.zero);
        // Enum.Parse needs the scene name exactly, e.g. Interior. An unknown name throws
        // ArgumentException.
        return (Enum.Parse<AppController.Scenes>(scene), file);
    }

    public static void Run(string command)
    {
        // Splits off the command word and keeps everything after the first space together, so 'tap
        // Panel/Button' gives tap and Panel/Button.
        string[] words = command.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1].Trim() : "";
        // Each word of the rest is read as an invariant-culture number, and a non-number becomes
        // 0. So 'drag 100 200 300 400 0.5' gives n = 100, 200, 300, 400, 0.5.
        float[] n = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : 0).ToArray();
        switch (words[0])
        {
            case "wait":
                Engine.Run(n[0]);
                break;
            case "tap":
                GameObject tapped = Find(rest, true);
                // Sends press down, press up, then click, in the order a real tap produces them.
                tapped.SendMessage("OnPress", true);
                tapped.SendMessage("OnPress", false);
                tapped.SendMessage("OnClick");
                break;
            case "target":
                // 'target found' sets TRACKED, and any other word sets NOT_FOUND.
                Find("ArTarget", true).GetComponent<TrackableBehaviour>().OnTrackerUpdate(rest == "found" ? TrackableBehaviour.Status.TRACKED : TrackableBehaviour.Status.NOT_FOUND);
                break;
            case "drag":
                // drag x0 y0 x1 y1 seconds moves one finger in a straight line. Halfway from
                // (100,200) to (300,400) it is at (200,300).
                Touches(n[4], f => new[] { Finger(n[0] + (n[2] - n[0]) * f, n[1] + (n[3] - n[1]) * f) });
                break;
            case "pinch":
                float x = Screen.width / 2f, y = Screen.height / 2f;
                // pinch from to seconds puts two fingers on a horizontal line through the screen
                // centre, with their gap going from the first number to the second. On a 2048-wide
                // screen, pinch 200 600 starts them at 924 and 1124 and ends at 724 and 1324.
                Touches(n[2], f => new[] { Finger(x - (n[0] + (n[1] - n[0]) * f) / 2, y), Finger(x + (n[0] + (n[1] - n[0]) * f) / 2, y) });
                break;
            case "gyro":
                Engine.SetAttitude(new Vector3(n[0], n[1], n[2]));
                break;
            case "screen":
                Engine.SetScreen((int)n[0], (int)n[1], Screen.dpi);
                break;
            case "show":
                Console.WriteLine(Show(Find(rest, false)));
                break;
            default:
                Console.WriteLine("unknown command: " + command);
                break;
        }
    }

    /// <summary>
    /// The first object, active ones first, whose path ends with the given one.
    /// </summary>
    public static GameObject Find(string path, bool activeOnly)
    {
        // Putting / in front of both sides makes a match end on a name boundary: Button matches
        // Panel/Button but not Panel/MyButton. The stable sort puts active objects first.
        GameObject found = Engine.Objects.Where(o => ("/" + PathOf(o)).EndsWith("/" + path) && (o.activeInHierarchy || !activeOnly))
            .OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
        return found ?? throw new ArgumentException("no " + (activeOnly ? "active " : "") + "object " + path);
    }

    public static string Show(GameObject gameObject)
    {
        Transform t = gameObject.transform;
        var lines = new List<string> { $"{PathOf(gameObject)} active={gameObject.activeInHierarchy} position={t.localPosition} rotation={t.eulerAngles} scale={t.localScale}" };
        foreach (Component component in gameObject.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            // Keeps public instance fields and non-indexed properties, and leaves out those
            // declared on Component and UnityEngine.Object themselves.
            IEnumerable<MemberInfo> members = component.GetType().GetMembers(BindingFlags.Instance | BindingFlags.Public)
                .Where(m => (m is FieldInfo || m is PropertyInfo p && p.GetIndexParameters().Length == 0) && m.DeclaringType != typeof(Component) && m.DeclaringType != typeof(UnityEngine.Object));
            lines.Add("  " + component.GetType().Name + ":" + string.Concat(members.Select(m => Value(component, m)).Where(v => v != null)));
        }
        return string.Join(Environment.NewLine, lines);
    }

    private static string Value(Component component, MemberInfo member)
    {
        object value = member is FieldInfo f ? f.GetValue(component) : ((PropertyInfo)member).GetValue(component);
        // A material shows as its colour.
        value = value is Material material ? material.color : value;
        // Numbers, strings, bools, enums, vectors and colours are printed. Null and other values,
        // such as arrays or object references, give null and are dropped.
        bool plain = value is IConvertible || value is Vector2 || value is Vector3 || value is Color;
        return plain ? " " + member.Name + "=" + Convert.ToString(value, CultureInfo.InvariantCulture) : null;
    }

    private static string PathOf(GameObject gameObject) =>
        gameObject.transform.parent == null ? gameObject.name : PathOf(gameObject.transform.parent.gameObject) + "/" + gameObject.name;

    private static Touch Finger(float x, float y) => new Touch { position = new Vector2(x, y) };

    /// <summary>
    /// Fingers that touch down where fingers(0) puts them, move to fingers(1) over the seconds, lift
    /// and leave, one frame each way.
    /// </summary>
    private static void Touches(float seconds, Func<float, Touch[]> fingers)
    {
        // Uses at least one frame. For example, 0.5 seconds at a frame time of 0.02 gives 25
        // frames.
        int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime));
        Touch[] previous = fingers(0);
        // Runs frames + 2 steps: step 0 touches down at fingers(0), steps 1 to frames move toward
        // fingers(1), and the last step lifts at fingers(1).
        for (int i = 0; i <= frames + 1; i++)
        {
            Touch[] current = fingers(Math.Min(i, frames) / (float)frames);
            for (int k = 0; k < current.Length; k++)
            {
                current[k].phase = i == 0 ? TouchPhase.Began : i > frames ? TouchPhase.Ended : TouchPhase.Moved;
                // Each delta is measured from the previous step, so it is zero on touch-down and
                // on lift. This needs fingers to return the same number of touches on every call.
                current[k].deltaPosition = current[k].position - previous[k].position;
            }
            previous = current;
            Engine.SetTouches(current);
            Engine.Step();
        }
        Engine.SetTouches();
    }

    private static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
}
