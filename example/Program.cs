// The start: builds the scene and plays it, one typed command a line, each followed by one frame.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Builds the scene and runs one frame before reading; the loop's step runs Engine.Frame after
    /// every line, even a blank or unknown one, until input ends.
    /// </summary>
    public static void Main()
    {
        Scene.Build();
        Engine.Frame();
        for (string line; (line = Console.ReadLine()) != null; Engine.Frame())
        {
            // Empty entries are dropped, so repeated spaces don't shift the words; a blank line
            // gives no words, FirstOrDefault returns null and the default case prints the help.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            switch (words.FirstOrDefault())
            {
                // The when guards send click or wait without an argument to the help line.
                case "click" when words.Length > 1:
                    Click(words[1], words.ElementAtOrDefault(2));
                    break;
                case "tap":
                    Engine.Tap();
                    break;
                case "back":
                    Engine.Back();
                    break;
                case "wait" when words.Length > 1:
                    // Invariant culture, so 0.5 means half a second on any locale; text that isn't
                    // a number throws FormatException.
                    Engine.Seconds(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "show":
                    Show();
                    break;
                default:
                    Console.WriteLine("commands: click Type.Method [arg], tap, back, wait S, show");
                    break;
            }
        }
    }

    // A button press: the public method on the active object of that type.
    private static void Click(string button, string arg)
    {
        string[] names = button.Split('.');
        Type type = typeof(GameManager).Assembly.GetType(names[0]);
        // The method must match the last dotted name and take one parameter when an argument was
        // given, none otherwise.
        MethodInfo method = type?.GetMethods().FirstOrDefault(m => m.Name == names.Last() && m.GetParameters().Length == (arg == null ? 0 : 1));
        // Active components only; IsInstanceOfType also accepts subclasses, so UIScale.Show
        // reaches whichever screen derived from UIScale is found first.
        Component target = type == null ? null : Object.FindObjectsOfType<Component>().FirstOrDefault(type.IsInstanceOfType);
        if (names.Length != 2 || method == null)
        {
            Console.WriteLine("no such button: " + button + (arg == null ? "" : " " + arg));
        }
        else if (target == null)
        {
            Console.WriteLine("no active " + names[0]);
        }
        else
        {
            // The argument text is converted to the parameter's type, e.g. 3 to an int or true to
            // a bool.
            method.Invoke(target, arg == null ? null : new[] { Convert.ChangeType(arg, method.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) });
        }
    }

    // The active screens, then each active text, then the energy gauge.
    private static void Show()
    {
        Transform canvas = Object.FindObjectOfType<GUIManager>().transform;
        Console.WriteLine("screens: " + string.Join(", ", Enumerable.Range(0, canvas.childCount).Select(canvas.GetChild).Where(t => t.gameObject.activeSelf).Select(t => t.name)));
        foreach (Text text in Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine("  " + text.name + ": " + text.text);
        }
        foreach (GaugeBar bar in Object.FindObjectsOfType<GaugeBar>())
        {
            // A fillAmount of 0.456 prints 45%, because the cast truncates.
            Console.WriteLine("  energy: " + (int)(bar.GetComponent<Image>().fillAmount * 100f) + "%");
        }
    }
}
