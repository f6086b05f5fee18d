/*
 * Drives the game from standard input. Main registers the scenes, loads the Menu and passes each
 * line to Run until input ends, a line reads quit, or Engine.Stopped is set. Run splits a line
 * into a command and up to three arguments, and Execute dispatches it. The clock then advances so
 * the command's effects play out. Commands reach objects by name and use reflection on the object
 * and its components to call methods and to read or write fields and properties. Any exception
 * ends only that command and is printed as an error line.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using CnControls;

// Plays the engine player's part: loads the Menu, then runs one typed command and one frame at a time.
public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        Run("load Menu");
        string line;
        while (!Engine.Stopped && (line = Console.ReadLine()) != null && line.Trim() != "quit") Run(line);
    }

    public static void Run(string line)
    {
        // The count of 4 leaves the rest of the line, spaces included, in the last word: set
        // Message text Game over gives set, Message, text and Game over.
        var words = line.Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        try
        {
            Execute(words[0], words.Skip(1).ToArray());
            // A new scene wakes, starts and runs its first frame before any input reaches it.
            if (Engine.Frame(0.02f)) Engine.Run(0.04f);
        }
        catch (Exception e)
        {
            Console.WriteLine("error: " + e.Message);
        }
    }

    static void Execute(string command, string[] args)
    {
        switch (command)
        {
            case "load": SceneManager.LoadScene(args[0]); break;
            case "click": Click(Find(args[0]), args[1], args.ElementAtOrDefault(2)); break;
            case "enter": case "stay": case "exit": Touch(Find(args[0]), Find(args[1]), command); break;
            case "set": Member(Find(args[0]), args[1], args[2]); break;
            case "show": Console.WriteLine($"{args[0]}.{args[1]} = {Text(Show(Find(args[0]), args[1]))}"); break;
            case "key": Engine.Press(Enum.Parse<KeyCode>(args[0], true)); break;
            case "hold": CnInputManager.Hold(args[0]); break;
            case "release": CnInputManager.Release(args[0]); break;
            // wait 1 advances 50 frames of 0.02 s, and wait 0 still advances one, both before the
            // frame that Run always adds.
            case "wait": Engine.Run(float.Parse(args[0], CultureInfo.InvariantCulture)); break;
            case "prefs": foreach (var pref in Engine.Prefs) Console.WriteLine($"{pref.Key} = {pref.Value}"); break;
            default: throw new ArgumentException("unknown command " + command);
        }
    }

    static GameObject Find(string name) => GameObject.Find(name) ?? throw new ArgumentException(name + " not found");

    // The object itself first, then its components in order.
    static IEnumerable<object> Targets(GameObject go) => go.GetComponents<Component>().Prepend<object>(go);

    static void Click(GameObject go, string method, string arg)
    {
        foreach (var target in Targets(go))
        {
            // This calls the first public method with that name that takes one parameter when an
            // argument was given, or none otherwise. The GameObject is searched before its
            // components, so click PauseButton SetActive false reaches GameObject.SetActive.
            var m = target.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1));
            if (m == null) continue;
            var args = arg == null ? null : new[] { Value(m.GetParameters()[0].ParameterType, arg) };
            m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            return;
        }
        throw new ArgumentException($"{go.name} has no {method}");
    }

    static void Touch(GameObject trigger, GameObject other, string contact)
    {
        var collider = other.GetComponent<Collider>() ?? throw new ArgumentException(other.name + " has no Collider");
        // A trigger whose own Collider is disabled ignores the contact, as the Key does with its
        // SphereCollider off. A trigger with no Collider still gets the message, with enter
        // becoming OnTriggerEnter.
        if (trigger.GetComponent<Collider>() is Collider own && !own.enabled) return;
        trigger.SendMessage("OnTrigger" + char.ToUpper(contact[0]) + contact.Substring(1), collider);
    }

    // Reads a public field or property of the first target that has it, or writes it when a value is given.
    static object Member(GameObject go, string name, string value = null)
    {
        foreach (var target in Targets(go))
        {
            var member = target.GetType().GetMember(name).FirstOrDefault(m => m is FieldInfo || m is PropertyInfo);
            if (member is FieldInfo field)
            {
                if (value != null) field.SetValue(target, Value(field.FieldType, value));
                return field.GetValue(target);
            }
            if (member is PropertyInfo property)
            {
                if (value != null) property.SetValue(target, Value(property.PropertyType, value));
                return property.GetValue(target);
            }
        }
        throw new ArgumentException($"{go.name} has no {name}");
    }

    // A dotted path reads on into the value, as in Grenade.Ammo.
    static object Show(GameObject go, string path)
    {
        var names = path.Split('.');
        var value = Member(go, names[0]);
        // For show Player Grenade.Ammo, Member finds CharacterMotor.Grenade and this loop reads
        // its Ammo field. A field wins over a property, and a name with neither, or a null along
        // the path, throws.
        foreach (var name in names.Skip(1))
            value = value.GetType().GetField(name)?.GetValue(value) ?? value.GetType().GetProperty(name).GetValue(value);
        return value;
    }

    /// <summary>
    /// Turns command text into the needed type: a GameObject by name, a component as the first of
    /// that type on the named object, and an enum case-insensitively. Anything else is converted
    /// with the invariant culture, so 0.5 reads the same in every locale.
    /// </summary>
    static object Value(Type type, string text) =>
        type == typeof(GameObject) ? Find(text)
        : typeof(Component).IsAssignableFrom(type) ? Find(text).GetComponents<Component>().First(type.IsInstanceOfType)
        : type.IsEnum ? Enum.Parse(type, text, true)
        : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);

    /// <summary>
    /// Unity objects print their name, or null once destroyed. Strings are caught before
    /// IEnumerable so they don't print as characters. Lists are joined, so show Player weaponBars
    /// gives RifleBar, SniperBar, PistolBar.
    /// </summary>
    static string Text(object value) =>
        value is UnityEngine.Object o ? (o ? o.name : "null")
        : value is string s ? s
        : value is IEnumerable list ? string.Join(", ", list.Cast<object>().Select(Text))
        : value?.ToString() ?? "null";
}
