using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// Typed commands standing in for the touch screen, one a line: wait N, click NAME, slide NAME V,
/// type NAME TEXT, back and show.
/// </summary>
public static class Commands
{
    public static void Run(string line, TextWriter output)
    {
        string[] words = line.Trim().Split(' ', 2);
        string rest = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "":
                break;
            case "wait":
                for (int i = int.Parse(rest); i > 0; i--)
                {
                    Engine.Frame();
                }
                break;
            case "click":
                Tap(rest, output);
                break;
            case "slide":
                int space = rest.LastIndexOf(' ');
                UISlider slider = Visible(rest.Substring(0, Math.Max(space, 0)), output)?.GetComponent<UISlider>();
                if (slider != null)
                {
                    float value = float.Parse(rest.Substring(space + 1), CultureInfo.InvariantCulture);
                    Engine.Frame(() => slider.value = value);
                }
                break;
            case "type":
                string[] nameAndText = rest.Split(' ', 2);
                UIInput input = Visible(nameAndText[0], output)?.GetComponent<UIInput>();
                if (input != null && nameAndText.Length > 1)
                {
                    foreach (char typed in nameAndText[1])
                    {
                        Engine.Frame(() => input.value += typed);
                    }
                }
                break;
            case "back":
                Engine.Press(KeyCode.Escape);
                break;
            case "show":
                Show(output);
                break;
            default:
                output.WriteLine("unknown command: " + words[0] + " (wait N, click NAME, slide NAME V, type NAME TEXT, back, show)");
                break;
        }
    }

    /// <summary>A tap on a visible object: OnClick to its components within a frame.</summary>
    static void Tap(string name, TextWriter output)
    {
        GameObject target = Visible(name, output);
        if (target != null)
        {
            Engine.Frame(() => Engine.Message(target, "OnClick"));
        }
    }

    static GameObject Visible(string name, TextWriter output)
    {
        GameObject found = GameObject.Find(name);
        if (found == null)
        {
            output.WriteLine("nothing visible is named " + name);
        }
        return found;
    }

    /// <summary>Prints the visible window and what each visible object in it shows.</summary>
    static void Show(TextWriter output)
    {
        for (int i = 0; i < Scene.windows.Length; i++)
        {
            if (Scene.windows[i].activeSelf)
            {
                output.WriteLine("window " + i + " " + Scene.windows[i].name);
                ShowChildren(Scene.windows[i].transform, "  ", output);
            }
        }
    }

    static void ShowChildren(Transform parent, string indent, TextWriter output)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            GameObject shown = parent.GetChild(i).gameObject;
            if (!shown.activeSelf)
            {
                continue;
            }
            string text = indent + shown.name;
            UILabel label = shown.GetComponent<UILabel>();
            if (label != null)
            {
                text += " \"" + label.text + "\"" + (label.color == Color.gray ? " grey" : "");
            }
            UISprite sprite = shown.GetComponent<UISprite>();
            if (sprite != null)
            {
                text += " [" + sprite.spriteName + "]" + (sprite.color == Color.gray ? " grey" : "") + (sprite.alpha < 1 ? " half-transparent" : "");
            }
            UIToggle toggle = shown.GetComponent<UIToggle>();
            if (toggle != null)
            {
                text += toggle.value ? " checked" : " unchecked";
            }
            UISlider slider = shown.GetComponent<UISlider>();
            if (slider != null)
            {
                text += " slider " + slider.value.ToString(CultureInfo.InvariantCulture);
            }
            output.WriteLine(text);
            ShowChildren(shown.transform, indent + "  ", output);
        }
    }
}

public static class Program
{
    public static void Main()
    {
        Scene.Build();
        Engine.Start();
        string line;
        while (!Engine.quitRequested && (line = Console.ReadLine()) != null)
        {
            Commands.Run(line, Console.Out);
        }
        // The player saves PlayerPrefs when it closes.
        if (!Engine.quitRequested)
        {
            Application.Quit();
        }
    }
}
