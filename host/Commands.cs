// The host's commands: typed taps and keys, waits, pauses and prints, each followed by a frame.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Commands
{
    public const float FrameTime = 1f / 30f;

    /// <summary>
    /// Runs one command and then exactly one frame, even when the command is unknown or throws,
    /// because errors are caught and logged. Only a blank line returns early, with no frame run.
    /// </summary>
    public static void Run(string line)
    {
        // Splitting into at most two parts keeps the argument whole, so "tap X.M a b" passes "X.M
        // a b" on to Tap.
        string[] words = line.Trim().Split(new[] { ' ' }, 2);
        string arg = words.Length > 1 ? words[1].Trim() : null;
        try
        {
            switch (words[0])
            {
                case "": return;
                case "wait":
                    // Example: "wait 1" gives Math.Round(1 / (1/30)) = 30 frames. The loop runs 29
                    // of them and the frame after the switch makes the 30th. A wait under half a
                    // frame still gets that one trailing frame. A missing argument makes
                    // float.Parse throw, and the error is logged.
                    int frames = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / FrameTime);
                    for (int i = 1; i < frames; i++)
                        PlayerLoop.RunFrame(FrameTime);
                    break;
                case "tap": Tap(arg); break;
                case "key": PlayerLoop.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg)); break;
                case "pause": PlayerLoop.SendApplicationPause(true); break;
                case "resume": PlayerLoop.SendApplicationPause(false); break;
                case "print": Console.WriteLine(Format(Print(arg))); break;
                default: Console.WriteLine("Unknown command: " + line); break;
            }
        }
        catch (Exception e)
        {
            // Methods called by reflection wrap their exceptions in TargetInvocationException, so
            // the inner one is logged to show the game's own error.
            Debug.LogError((e is TargetInvocationException ? e.InnerException : e).ToString());
        }
        PlayerLoop.RunFrame(FrameTime);
    }

    // tap Type.Method [ARG]: a button press, the public method of the loaded object.
    static void Tap(string arg)
    {
        string[] words = arg.Split(new[] { ' ' }, 2);
        // The last dot splits type from method, so "A.B.C.M" gives type "A.B.C" and method "M".
        // With no dot, Substring(0, -1) throws.
        int dot = words[0].LastIndexOf('.');
        Type type = GameType(words[0].Substring(0, dot));
        string name = words[0].Substring(dot + 1);
        // The method is chosen by name and by count of parameters: one when an argument follows,
        // none otherwise. First throws when no public method matches.
        int count = words.Length > 1 ? 1 : 0;
        MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
            .First(m => m.Name == name && m.GetParameters().Length == count);
        object[] parameters = new object[count];
        if (count == 1)
        {
            Type p = method.GetParameters()[0].ParameterType;
            // Enum parameters are parsed by name. Other types go through the invariant culture, so
            // "0.5" reads as one half whatever the locale.
            parameters[0] = p.IsEnum ? Enum.Parse(p, words[1]) : Convert.ChangeType(words[1], p, CultureInfo.InvariantCulture);
        }
        method.Invoke(method.IsStatic ? null : Loaded(type), parameters);
    }

    // print Type.member.member...: a value of a loaded object (or a static one); a number indexes a list.
    static object Print(string arg)
    {
        string[] names = arg.Split('.');
        Type type = GameType(names[0]);
        const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic;
        // If the type has a static member named by the first step, the walk starts at null and
        // reads statics; otherwise it starts at the loaded instance. A bare type name throws here.
        bool isStatic = type.GetMember(names[1], any | BindingFlags.Static).Length > 0;
        object value = isStatic ? null : Loaded(type);
        for (int i = 1; i < names.Length; i++)
        {
            // Example: "GameMgr.Scenes.ScenePrefabs.1" reads the array filled with {home, rival}
            // and gives the rival scene.
            if (value is IList list && int.TryParse(names[i], out int index))
            {
                value = list[index];
                continue;
            }
            Type current = value == null ? type : value.GetType();
            BindingFlags flags = any | (value == null ? BindingFlags.Static : BindingFlags.Instance);
            FieldInfo field = current.GetField(names[i], flags);
            // A name that is neither field nor property leaves GetProperty null, and the throw is
            // logged by Run.
            value = field != null ? field.GetValue(value) : current.GetProperty(names[i], flags).GetValue(value);
        }
        return value;
    }

    static string Format(object value)
    {
        // Lists print recursively in brackets, e.g. an int[] {1, 2} as "[1, 2]". Strings are
        // excluded although they enumerate chars.
        if (value == null) return "null";
        if (value is IEnumerable list && !(value is string))
            return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
        return Convert.ToString(value, CultureInfo.InvariantCulture);
    }

    static Type GameType(string name)
    {
        // Needs the full name, namespace included, because the lookup is in GameMgr's assembly.
        return typeof(GameMgr).Assembly.GetType(name) ?? throw new ArgumentException("No such type: " + name);
    }

    static object Loaded(Type type)
    {
        // The type is only known from the command text, so the generic FindObjectOfType is closed
        // over it at run time and called with no arguments.
        MethodInfo find = typeof(Object).GetMethods().First(m => m.Name == "FindObjectOfType" && m.IsGenericMethod);
        return find.MakeGenericMethod(type).Invoke(null, null) ?? throw new ArgumentException("No loaded " + type.Name);
    }
}
