// The player's input, one command a line: hold, release, press, mouse, set, click, wait, show.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
    public static void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string rest = string.Join(" ", words.Skip(2));
        switch (words.FirstOrDefault())
        {
            case null: break;
            case "hold": Input.Hold(Key(words[1])); break;
            case "release": Input.Release(Key(words[1])); break;
            case "press": Input.Press(Key(words[1])); break;
            case "mouse": Input.Mouse(Number(words[1]), Number(words[2])); break;
            case "set": Set(words[1], rest); break;
            case "click": Click(words[1], words.Length > 2 ? rest : null); break;
            case "wait": for (int n = words.Length > 1 ? int.Parse(words[1]) : 1; n > 0; n--) Engine.Frame(); break;
            case "show": Show(); break;
            default: Console.WriteLine("unknown command: " + line); break;
        }
    }

    static KeyCode Key(string name) => Enum.Parse<KeyCode>(name, true);
    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>Types into the InputField, moves the Slider or ticks the Toggle of the scene object of that name.</summary>
    static void Set(string objectName, string value)
    {
        GameObject g = Engine.SceneObjects.FirstOrDefault(o => o.name == objectName);
        if (g == null) { Console.WriteLine("no object " + objectName); return; }
        if (g.GetComponent<InputField>() is InputField field) field.text = value;
        if (g.GetComponent<Slider>() is Slider slider) slider.value = Number(value);
        if (g.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = bool.Parse(value);
    }

    /// <summary>As a UI button: calls the public method on the first active behaviour that has it.</summary>
    static void Click(string method, string argument)
    {
        foreach (MonoBehaviour b in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled))
        {
            MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance);
            if (m == null) continue;
            object[] args = m.GetParameters().Select(p => Convert.ChangeType(argument, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
            m.Invoke(b, args);
            return;
        }
        Console.WriteLine("nothing shown has " + method);
    }

    /// <summary>Each shown object: name, position, its text, and the clip it plays.</summary>
    static void Show()
    {
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            string text = t.GetComponent<Text>()?.text ?? t.GetComponent<InputField>()?.text ?? t.GetComponent<TextMeshPro>()?.text;
            AudioSource audio = t.GetComponent<AudioSource>();
            Console.WriteLine($"{t.name} {t.position}" + (text == null ? "" : $" \"{text}\"") + (audio != null && audio.isPlaying ? " playing " + audio.clip.name : ""));
        }
    }
}
