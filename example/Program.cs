// The example host: it does Unity's part for the game's scripts. It registers the two scene
// builders, loads "MainMenu", then runs the commands read from standard input, one a line.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
    const string Help = "commands: wait SECONDS | call OBJECT METHOD [ARG] | set OBJECT MEMBER VALUE | key NAME | trigger enter|stay|exit BODY TRIGGER | show";

    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        PlayerPrefs.Open(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "fps-example", "prefs.txt"));
        ConsoliAds.Instance.productName = "Example";
        ConsoliAds.Instance.rateUsURL = "https://play.google.com/store/apps/details?id=com.example.game";
        Scenes.Register();
        Engine.Load("MainMenu");
        Engine.Frame();
        Console.WriteLine(Help);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Split('#')[0].Trim();
            if (line == "") continue;
            Console.WriteLine("> " + line);
            try
            {
                Run(line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + (e is TargetInvocationException ? e.InnerException : e).Message);
            }
        }
    }

    static void Run(string[] w)
    {
        switch (w[0])
        {
            case "wait":
                Engine.Step(float.Parse(w[1]));
                return;
            case "key":
                KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
                Engine.KeyDown(key);
                Engine.Frame();
                Engine.KeyUp(key);
                return;
            case "call":
                GameObject target = Find(w[1]);
                MethodInfo method = target.GetComponents<MonoBehaviour>().Select(c => c.GetType().GetMethod(w[2])).FirstOrDefault(m => m != null);
                if (method == null) throw new Exception(w[1] + " has no method " + w[2]);
                ParameterInfo[] ps = method.GetParameters();
                method.Invoke(target.GetComponent(method.DeclaringType), ps.Length == 0 ? null : new[] { Value(ps[0].ParameterType, w[3]) });
                break;
            case "set":
                target = Find(w[1]);
                foreach (Component c in target.GetComponents<Component>())
                {
                    FieldInfo f = c.GetType().GetField(w[2], BindingFlags.Public | BindingFlags.Instance);
                    PropertyInfo p = c.GetType().GetProperty(w[2], BindingFlags.Public | BindingFlags.Instance);
                    if (f != null) f.SetValue(c, Value(f.FieldType, w[3]));
                    else if (p != null) p.SetValue(c, Value(p.PropertyType, w[3]));
                    else continue;
                    Engine.Frame();
                    return;
                }
                throw new Exception(w[1] + " has no field " + w[2]);
            case "trigger":
                string message = w[1] == "enter" ? "OnTriggerEnter" : w[1] == "stay" ? "OnTriggerStay" : w[1] == "exit" ? "OnTriggerExit" : null;
                Collider body = Find(w[2]).GetComponent<Collider>();
                if (message == null || body == null) throw new Exception("usage: trigger enter|stay|exit BODY TRIGGER, the body with a collider");
                Find(w[3]).SendMessage(message, body);
                break;
            case "show":
                Show();
                return;
            default:
                throw new Exception(Help);
        }
        Engine.Frame();
    }

    static object Value(Type type, string text)
    {
        if (type == typeof(GameObject)) return Find(text);
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    /// <summary>The object of that name, an active one first.</summary>
    public static GameObject Find(string name)
    {
        GameObject found = Engine.objects.Where(o => o.name == name).OrderBy(o => !o.activeInHierarchy).FirstOrDefault();
        if (found == null) throw new Exception("no object named " + name);
        return found;
    }

    /// <summary>What a player sees: the active objects (not the sound sources) and their texts.</summary>
    static void Show()
    {
        var shown = Engine.objects.Where(o => o.activeInHierarchy && o.GetComponent<AudioSource>() == null).ToList();
        Console.WriteLine("showing: " + string.Join(", ", shown.Select(o => o.name)));
        foreach (UnityEngine.UI.Text t in shown.Select(o => o.GetComponent<UnityEngine.UI.Text>()).Where(t => t != null && t.enabled && t.text != ""))
        {
            Console.WriteLine("  " + t.name + ": " + t.text);
        }
    }
}
