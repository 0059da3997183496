// The start: builds the menu scene, runs the player loop and takes the user's typed commands.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Reads commands from the file named by the first argument, or from the console when no argument
/// is given, and hands each nonblank line to Shell.Execute until input ends or Execute returns
/// false. Before the first line, the scene is built and the engine stepped once. Shell turns each
/// command into an action on that scene: it opens a popup by name, taps a button, calls a component
/// or static method by reflection with JSON arguments, advances time, or prints a subtree. The
/// open, click, send and call commands step the engine once after acting, so the next command sees
/// the result. Exceptions raised while a command runs are printed as error lines, and reading goes
/// on.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // With a path argument, a script file is replayed; otherwise the user types the commands.
        TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
        // Scene.Build sets Scene.Root, which Shell.Find searches first, so it must run before any
        // command is read.
        Scene.Build();
        EngineLoop.Step();
        Console.WriteLine("Menu ready. Commands: open, click, send, wait, show, call, quit.");
        string line;
        // ReadLine returns null at end of input, which ends the run just as quit does.
        while ((line = input.ReadLine()) != null)
        {
            // Skipping whitespace-only lines also guarantees that Execute's split yields at least
            // one part.
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line);
            if (!Shell.Execute(line, Console.Out)) break;
        }
    }
}

/// <summary>
/// The typed commands: what a player's taps and swipes, and the server's calls, do in the game.
/// </summary>
public static class Shell
{
    /// <summary>Runs one command line; false after quit.</summary>
    public static bool Execute(string line, TextWriter output)
    {
        // Only the command word and the part count are used from this split. The argument is cut
        // again from the trimmed line so that its inner spaces survive: "send UI-Upgrade Foo.Bar 1
        // 2" gives the argument "UI-Upgrade Foo.Bar 1 2".
        var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string command = parts[0];
        string argument = parts.Length > 1 ? line.Trim().Substring(command.Length).Trim() : string.Empty;
        try
        {
            switch (command)
            {
                case "quit":
                    return false;
                case "open":
                    // Passing true includes inactive objects, so a closed popup is found by its
                    // GameObject name, and an unknown name fails here with a clear message before
                    // OpenPopup is reached.
                    if (!UnityEngine.Object.FindObjectsOfType<Popup>(true).Any(p => p.gameObject.name == argument))
                        throw new ArgumentException("no popup named " + argument);
                    ZUIManager.Instance.OpenPopup(argument);
                    EngineLoop.Step();
                    output.WriteLine("opened " + argument);
                    break;
                case "click":
                    Button button = Find(argument).GetComponent<Button>();
                    if (button == null) throw new ArgumentException(argument + " is not a button");
                    // Refuses what a player could not tap: a button under an inactive parent, or
                    // one with interactable off.
                    if (!button.gameObject.activeInHierarchy || !button.interactable)
                        throw new ArgumentException(argument + " can't be tapped now");
                    button.onClick.Invoke();
                    EngineLoop.Step();
                    output.WriteLine("clicked " + argument);
                    break;
                case "send":
                    Send(argument, output);
                    EngineLoop.Step();
                    break;
                case "wait":
                    // InvariantCulture makes "0.5" parse the same on any system locale.
                    EngineLoop.Run(float.Parse(argument, System.Globalization.CultureInfo.InvariantCulture));
                    output.WriteLine("waited " + argument + " s");
                    break;
                case "show":
                    Show(Find(argument), 0, output);
                    break;
                case "call":
                    Call(argument, output);
                    EngineLoop.Step();
                    break;
                default:
                    throw new ArgumentException("unknown command " + command);
            }
        }
        catch (Exception e)
        {
            // MethodInfo.Invoke wraps the called method's exception, so unwrapping it prints that
            // method's own message instead of the wrapper's.
            if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
            output.WriteLine("error: " + e.Message);
        }
        // Every command other than quit returns true, including those that failed.
        return true;
    }

    /// <summary>A path is the GameObject names joined by '/', from the scene's top objects.</summary>
    public static GameObject Find(string path)
    {
        // For "UI-Upgrade/UISelectAircraftManager/scrollSnap", the first name is looked up under
        // Scene.Root and each later name one level down with Transform.Find.
        var names = path.Split('/');
        Transform current = Scene.Root.transform.Find(names[0]);
        if (current == null)
        {
            // Fallback for objects that have no parent at all; inactive ones are included.
            current = UnityEngine.Object.FindObjectsOfType<Transform>(true)
                .FirstOrDefault(t => t.parent == null && t.gameObject.name == names[0]);
        }
        // The loop stops as soon as one step misses, and the null is then reported with the whole
        // path.
        for (int i = 1; i < names.Length && current != null; i++)
        {
            current = current.Find(names[i]);
        }
        if (current == null) throw new ArgumentException("no object at " + path);
        return current.gameObject;
    }

    static void Send(string argument, TextWriter output)
    {
        var parts = argument.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < 2 || !parts[1].Contains('.')) throw new ArgumentException("usage: send <path> <Component.Method> [args]");
        GameObject target = Find(parts[0]);
        // "UISlotUpgrade.Open" splits at the last dot into type "UISlotUpgrade" and method "Open".
        string typeName = parts[1].Substring(0, parts[1].LastIndexOf('.'));
        string methodName = parts[1].Substring(typeName.Length + 1);
        // Matches the component's short class name; the first such component on the object is
        // used.
        Component component = target.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == typeName)
            ?? throw new ArgumentException(parts[0] + " has no " + typeName);
        // Only public instance methods are searched; the text after the method is passed on as
        // JSON arguments.
        object result = Invoke(component.GetType(), component, methodName, parts.Length > 2 ? parts[2] : string.Empty,
            BindingFlags.Instance | BindingFlags.Public);
        // A void method returns null and prints "sent …"; any other result is printed as JSON.
        output.WriteLine(result == null ? "sent " + parts[1] : JsonConvert.SerializeObject(result, JsonSettings));
    }

    static void Call(string argument, TextWriter output)
    {
        var parts = argument.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length < 1 || !parts[0].Contains('.')) throw new ArgumentException("usage: call <Type.Method> [JSON args]");
        string typeName = parts[0].Substring(0, parts[0].LastIndexOf('.'));
        string methodName = parts[0].Substring(typeName.Length + 1);
        // Searches the game's assembly (the one defining ClientClassConverter) and Unity's engine
        // assembly, matching either the full or the short name; the first type found wins.
        Type type = new[] { typeof(ClientClassConverter).Assembly, typeof(GameObject).Assembly }
            .SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.FullName == typeName || t.Name == typeName)
            ?? throw new ArgumentException("no type " + typeName);
        // A null target with static flags restricts the search to public static methods.
        object result = Invoke(type, null, methodName, parts.Length > 1 ? parts[1] : string.Empty,
            BindingFlags.Static | BindingFlags.Public);
        output.WriteLine(result == null ? "ok" : JsonConvert.SerializeObject(result, JsonSettings));
    }

    /// <summary>
    /// Ignoring reference loops lets objects that point back to their parents be printed, and enums
    /// print as their names rather than as numbers.
    /// </summary>
    static readonly JsonSerializerSettings JsonSettings = new JsonSerializerSettings
    {
        ReferenceLoopHandling = ReferenceLoopHandling.Ignore,
        Converters = { new Newtonsoft.Json.Converters.StringEnumConverter() }
    };

    /// <summary>The arguments are JSON values separated by spaces, e.g. 500 or {"pilotRank":3} "en".</summary>
    static object Invoke(Type type, object target, string methodName, string jsonArgs, BindingFlags flags)
    {
        var values = new System.Collections.Generic.List<JToken>();
        // SupportMultipleContent lets one reader walk several top-level values in a row: `500
        // {"pilotRank":3} "en"` yields three tokens, and an empty string yields none.
        using (var reader = new JsonTextReader(new StringReader(jsonArgs)) { SupportMultipleContent = true })
        {
            while (reader.Read()) values.Add(JToken.ReadFrom(reader));
        }
        // A method fits when the number of values given is at least its required parameters and at
        // most all of its parameters. Among overloads that fit, the first one GetMethods returns
        // is used.
        MethodInfo method = type.GetMethods(flags)
            .FirstOrDefault(m => m.Name == methodName && m.GetParameters().Count(p => !p.IsOptional) <= values.Count
                                 && m.GetParameters().Length >= values.Count)
            ?? throw new ArgumentException("no method " + type.Name + "." + methodName + " taking " + values.Count + " argument(s)");
        var parameters = method.GetParameters();
        var arguments = new object[parameters.Length];
        for (int i = 0; i < parameters.Length; i++)
        {
            // Trailing parameters without a value take their declared defaults. A value that
            // cannot convert to the parameter type throws, and Execute prints the error.
            arguments[i] = i < values.Count ? values[i].ToObject(parameters[i].ParameterType) : parameters[i].DefaultValue;
        }
        return method.Invoke(target, arguments);
    }

    /// <summary>Prints the subtree: name, active, text, sprite, interactable and the like. An inactive
    /// object is shown without its children, as the player sees nothing of them.</summary>
    public static void Show(GameObject gameObject, int depth, TextWriter output)
    {
        // Indents two spaces per level of depth.
        var line = new StringBuilder(new string(' ', depth * 2)).Append(gameObject.name);
        if (!gameObject.activeSelf) line.Append(" (inactive)");
        // Each component matches at most one case; an Image without a sprite, and any unlisted
        // component, adds nothing to the line.
        foreach (var component in gameObject.GetComponents<Component>())
        {
            switch (component)
            {
                case TMPro.TextMeshProUGUI tmp: line.Append(" text=\"").Append(tmp.text).Append('"'); break;
                case Text text: line.Append(" text=\"").Append(text.text).Append('"'); break;
                case Button button: line.Append(button.interactable ? " [button]" : " [button, not interactable]"); break;
                case Image image when image.sprite != null: line.Append(" sprite=").Append(image.sprite.name); break;
                case Slider slider: line.Append(" value=").Append(slider.value); break;
                case Coffee.UIExtensions.UIEffect effect: line.Append(" tone=").Append(effect.toneLevel); break;
                case Spine.Unity.SkeletonGraphic skeleton: line.Append(" animation=").Append(skeleton.AnimationState.CurrentName); break;
            }
        }
        output.WriteLine(line);
        // Because the walk stops at inactive objects, every child printed below the starting
        // object has active ancestors up to it.
        if (!gameObject.activeSelf) return;
        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            Show(gameObject.transform.GetChild(i).gameObject, depth + 1, output);
        }
    }
}
