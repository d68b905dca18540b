/*
 * Turns one typed line into input for the game and prints what happened. Key words go into
 * Input.held, the touch controls are driven through their EasyButton and EasyJoystick components,
 * clicks and sliders go through GUI, and physics messages are delivered with Engine.Send. Only the
 * frames, click and slide commands advance the game; every other command changes state that the
 * next frame reads. Argument errors are printed instead of thrown. Run returns false after quit,
 * or once the engine has asked to quit.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;

/// <summary>
/// Does the Unity player's part: runs frames and turns typed commands into the input the game's
/// scripts read, then prints what they did.
/// </summary>
public static class Host
{
    public const string Usage = "commands: frames N | key NAME down|up | button NAME down|up | stick NAME X Y | click TEXT | click X Y"
        + " | slide N VALUE | trigger OBJECT OTHER enter|exit | collide OBJECT OTHER | put OBJECT X Y Z | where OBJECT | screen | sleep SECONDS | quit";

    /// <summary>Carries out one command line; false once the game should end.</summary>
    public static bool Run(string line)
    {
        // RemoveEmptyEntries lets repeated spaces separate words without making empty ones. A
        // blank line returns true at once and runs no frame.
        var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0) return true;
        try
        {
            switch (w[0])
            {
                // With no count, one frame runs. "frames 0" or a negative count runs none, because
                // the loop in Frames never starts.
                case "frames": Frames(w.Length > 1 ? int.Parse(w[1]) : 1); break;
                case "key":
                    // Key names are matched ignoring case, so "key w down" works. An unknown name
                    // throws ArgumentException, and a missing state word throws
                    // IndexOutOfRangeException; both are caught below.
                    var key = Enum.Parse<KeyCode>(w[1], true);
                    if (Down(w[2])) Input.held.Add(key); else Input.held.Remove(key);
                    break;
                case "button":
                    if (!ComponentOf<EasyButton>(w[1]).Touch(Down(w[2]))) Console.WriteLine(w[1] + " takes no touch now (off or hidden)");
                    break;
                case "stick": ComponentOf<EasyJoystick>(w[1]).axis = new Vector2(Num(w[2]), Num(w[3])); break;
                case "click":
                    // Exactly two words after "click", with the first a number, are read as
                    // coordinates. So a two-word label whose first word parses as a number is
                    // taken as a position, and its second word then fails Num.
                    if (w.Length == 3 && float.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var x)) GUI.ClickAt(x, Num(w[2]));
                    else GUI.ClickText(string.Join(" ", w.Skip(1)));
                    // One frame runs between queueing the click and reading clickTaken, and a
                    // second frame runs after the report.
                    Frames(1);
                    Console.WriteLine(GUI.clickTaken ? "clicked" : "no such button on the screen");
                    Frames(1);
                    break;
                case "slide": GUI.Slide(int.Parse(w[1]), Num(w[2])); Frames(1); break;
                // Any fourth word other than "exit" counts as enter. OTHER must carry a Collider,
                // and that collider is what the message carries.
                case "trigger": Engine.Send(Find(w[1]), w[3] == "exit" ? "OnTriggerExit" : "OnTriggerEnter", ComponentOf<Collider>(w[2])); break;
                // Always an enter message, with a new Collision whose only set field is the other
                // object.
                case "collide": Engine.Send(Find(w[1]), "OnCollisionEnter", new Collision { gameObject = Find(w[2]) }); break;
                case "put": Find(w[1]).transform.position = new Vector3(Num(w[2]), Num(w[3]), Num(w[4])); break;
                case "where": Where(Find(w[1])); break;
                case "screen": Screen(); break;
                // Blocks the thread in real time; no frames run during the pause.
                case "sleep": Thread.Sleep(TimeSpan.FromSeconds(Num(w[1]))); break;
                case "quit": return false;
                default: Console.WriteLine("unknown command: " + w[0] + "; " + Usage); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is NullReferenceException)
        {
            // Only these four exception types are reported here; any other escapes Run. A command
            // with too few words shows up as an IndexOutOfRangeException message.
            Console.WriteLine("cannot do '" + line.Trim() + "': " + e.Message);
        }
        // A command that succeeds still returns false if a frame it ran asked the engine to quit.
        return !Engine.QuitRequested;
    }

    static void Frames(int n)
    {
        for (int i = 0; i < n && !Engine.QuitRequested; i++) Engine.Frame();
    }

    /// <summary>
    /// Case-sensitive: only the exact words "down" and "up" are accepted.
    /// </summary>
    static bool Down(string state) => state == "down" ? true : state == "up" ? false : throw new FormatException("say down or up");
    /// <summary>
    /// The invariant culture makes "0.25" parse the same whatever the machine's locale.
    /// </summary>
    static float Num(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// Searches Engine.Objects, which includes inactive objects, unlike GameObject.Find. With
    /// duplicate names the first created object wins; "Camera" therefore gives the player's camera.
    /// </summary>
    static GameObject Find(string name) =>
        Engine.Objects.FirstOrDefault(o => o.name == name) ?? throw new ArgumentException("no object named " + name);

    static T ComponentOf<T>(string name) where T : Component =>
        Find(name).GetComponent<T>() ?? throw new ArgumentException(name + " has no " + typeof(T).Name);

    static void Where(GameObject go)
    {
        var t = go.transform;
        string text = $"{go.name}: {(go.activeInHierarchy ? "active" : "inactive")}, position {t.position}, facing {t.forward}";
        if (go.GetComponent<Rigidbody>() is Rigidbody body) text += ", velocity " + body.velocity;
        // Animator values come from the object and its direct children only; "where RobotA1", for
        // example, includes the animator on its Body child.
        foreach (var o in Engine.Objects)
            if ((o == go || o.transform.parent == t) && o.GetComponent<Animator>() is Animator anim && anim.floats.Count > 0)
                text += ", animator " + string.Join(" ", anim.floats.Select(f => f.Key + "=" + f.Value.ToString("0.##", CultureInfo.InvariantCulture)));
        Console.WriteLine(text);
    }

    static void Screen()
    {
        foreach (var d in GUI.drawn)
            Console.WriteLine($"{d.kind} {(d.rect is Rect r ? r + " " : "")}\"{d.text}\"");
        foreach (var o in Engine.Objects)
        {
            if (o.GetComponent<EasyButton>() is EasyButton b)
                Console.WriteLine($"control {o.name}: {(b.onScreen ? "shown" : "hidden")}, {(b.isActivated ? "on" : "off")}, image {(b.NormalTexture ? b.NormalTexture.name : "default")}");
            if (o.GetComponent<EasyJoystick>() is EasyJoystick j)
                Console.WriteLine($"control {o.name}: {(j.onScreen ? "shown" : "hidden")}");
        }
        // The aim line is read from the DrawLine on the first active object tagged MainCamera.
        // Each ?. step yields null when a link is absent.
        var line = GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<DrawLine>()?.lineRenderer;
        // A line counts only when it has exactly two points and they are not both at the origin. A
        // line left at zero prints "aim line: none".
        if (line && line.positions.Length == 2 && line.positions[0].magnitude + line.positions[1].magnitude > 0)
            Console.WriteLine($"aim line {line.startColor} from {line.positions[0]} to {line.positions[1]}");
        else
            Console.WriteLine("aim line: none");
    }
}
