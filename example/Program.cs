// The example host: it does Unity's part for the game's scripts. It registers the two scene
// builders, loads "MainMenu", then runs the commands read from standard input, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Reads commands until standard input ends. Each command works on the loaded scene, and most end
/// with one Engine.Frame so the change is seen by Start, Update and due timers.
/// </summary>
public static class Program
{
    /// <summary>
    /// The usage text is printed once at start and is also the error message for any unknown
    /// command word.
    /// </summary>
    const string Help = "commands: wait SECONDS | call OBJECT METHOD [ARG] | set OBJECT MEMBER VALUE | get OBJECT MEMBER | key NAME | trigger enter|stay|exit BODY TRIGGER | show";

    public static void Main()
    {
        // Setting the invariant culture on this thread and on new ones makes "wait 0.5" parse with
        // a dot whatever the machine's locale.
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        // Prefs persist between runs in prefs.txt under the local application data folder.
        // GetFolderPath with Create makes the base folder, and PlayerPrefs.Save makes the
        // subfolder on the first write.
        PlayerPrefs.Open(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "fps-example", "prefs.txt"));
        ConsoliAds.Instance.productName = "Example";
        ConsoliAds.Instance.rateUsURL = "https://play.google.com/store/apps/details?id=com.example.game";
        // Builders must be registered before Load, which looks the name up in Engine.scenes. The
        // Frame after it runs the new scene's Start calls before any command is read.
        Scenes.Register();
        Engine.Load("MainMenu");
        Engine.Frame();
        Console.WriteLine(Help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Text after a '#' is dropped and blank lines are skipped, so input may carry
            // comments.
            line = line.Split('#')[0].Trim();
            if (line == "") continue;
            Console.WriteLine("> " + line);
            try
            {
                // A null separator splits on any whitespace, and RemoveEmptyEntries drops the
                // gaps, so "call  a  b" gives three words.
                Run(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                // Any failure, such as a missing word, a bad number or an unknown name, is printed
                // and the loop goes on. Reflection wraps a script's own exception in
                // TargetInvocationException, so the inner message is shown.
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
    }

    static void Run(string[] w)
    {
        // Cases that return skip the closing Frame: wait steps its own frames, key runs one
        // inside, and get and show only read.
        switch (w[0])
        {
            case "wait":
                // Engine.Step rounds seconds over frameTime, so "wait 1" runs 50 frames of 0.02 s.
                Engine.Step(float.Parse(w[1]));
                return;
            case "key":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
                Engine.KeyDown(key);
                // The key counts as down for exactly this frame, because Frame clears Input.down
                // at its end and KeyUp then drops it from held.
                Engine.Frame();
                Engine.KeyUp(key);
                return;
            case "call":
                GameObject target = Find(w[1]);
                // The object's MonoBehaviours are searched in order and the first public method of
                // that name wins.
                MethodInfo method = target.GetComponents<MonoBehaviour>().Select(c => c.GetType().GetMethod(w[2])).FirstOrDefault(m => m != null);
                if (method == null) throw new Exception(w[1] + " has no method " + w[2]);
                // Names declared by IGSSInAppPurchases are refused, so purchase answers come only
                // through PELDERIXInAppPurchases.PurchaseItem.
                if (typeof(IGSSInAppPurchases).GetMethod(w[2]) != null) throw new Exception(w[2] + " is the billing's answer, not a button");
                ParameterInfo[] ps = method.GetParameters();
                // The component is found by the method's declaring type. At most one argument is
                // passed, converted from w[3] by Value.
                method.Invoke(target.GetComponent(method.DeclaringType), ps.Length == 0 ? null : new[] { Value(ps[0].ParameterType, w[3]) });
                break;
            case "set":
                Component owner;
                MemberInfo member = Member(w[1], w[2], out owner);
                FieldInfo f = member as FieldInfo;
                PropertyInfo p = member as PropertyInfo;
                // Member returns a field when one of the name exists, so a property is set only
                // when no field has that name.
                if (f != null) f.SetValue(owner, Value(f.FieldType, w[3]));
                else p.SetValue(owner, Value(p.PropertyType, w[3]));
                break;
            case "get":
                member = Member(w[1], w[2], out owner);
                f = member as FieldInfo;
                // A null value prints as nothing after the object and member names.
                Console.WriteLine(w[1] + " " + w[2] + " " + (f != null ? f.GetValue(owner) : ((PropertyInfo)member).GetValue(owner)));
                return;
            case "trigger":
                // Only enter, stay and exit map to the trigger message names; any other word
                // leaves null and gives the usage error.
                string message = w[1] == "enter" ? "OnTriggerEnter" : w[1] == "stay" ? "OnTriggerStay" : w[1] == "exit" ? "OnTriggerExit" : null;
                Collider body = Find(w[2]).GetComponent<Collider>();
                if (message == null || body == null) throw new Exception("usage: trigger enter|stay|exit BODY TRIGGER, the body with a collider");
                // As in the engine, a trigger that is inactive or whose collider is off hears nothing.
                GameObject zone = Find(w[3]);
                Collider trigger = zone.GetComponent<Collider>();
                if (zone.activeInHierarchy && trigger != null && trigger.enabled) zone.SendMessage(message, body);
                break;
            case "show":
                Show();
                return;
            default:
                throw new Exception(Help);
        }
        Engine.Frame();
    }

    /// <summary>The public instance field or property of that name on the object's first component that has one.</summary>
    static MemberInfo Member(string name, string memberName, out Component owner)
    {
        foreach (Component c in Find(name).GetComponents<Component>())
        {
            owner = c;
            // A field wins over a property of the same name. Components are tried in the order
            // GetComponents returns them, and owner is the one that matched.
            MemberInfo member = (MemberInfo)c.GetType().GetField(memberName, BindingFlags.Public | BindingFlags.Instance) ?? c.GetType().GetProperty(memberName, BindingFlags.Public | BindingFlags.Instance);
            if (member != null) return member;
        }
        throw new Exception(name + " has no field " + memberName);
    }

    static object Value(Type type, string text)
    {
        // A GameObject argument is written as the object's name. A Vector3 is written "x,y,z", so
        // "1,2.5,0" gives (1, 2.5, 0). Other types go through Convert.ChangeType, which covers
        // values such as ints, floats, bools and strings.
        if (type == typeof(GameObject)) return Find(text);
        if (type == typeof(Vector3))
        {
            float[] v = text.Split(',').Select(n => float.Parse(n, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>The object of that name, an active one first.</summary>
    public static GameObject Find(string name)
    {
        // OrderBy on !activeInHierarchy sorts active objects (false) first. The sort is stable, so
        // among equals the object made first wins.
        GameObject found = Engine.objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
        if (found == null) throw new Exception("no object named " + name);
        return found;
    }

    /// <summary>What a player sees: the active objects (not the sound sources) and their texts.</summary>
    static void Show()
    {
        // Objects with an AudioSource are left out. Only enabled Text components with non-empty
        // text get a line of their own.
        var shown = Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<AudioSource>() == null).ToList();
        Console.WriteLine("showing: " + string.Join(", ", shown.Select(o => o.name)));
        foreach (UnityEngine.UI.Text t in shown.Select(o => o.GetComponent<UnityEngine.UI.Text>()).Where(t => t != null && t.enabled && t.text != ""))
        {
            Console.WriteLine("  " + t.name + ": " + t.text);
        }
    }
}
