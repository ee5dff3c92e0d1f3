// Stand-in for NGUI, the widget library the game's screens are made of: a small working replacement with
// the widgets' state (text, sprite, colour, value) and their change events, drawn by nobody.
using System.Collections.Generic;
using UnityEngine;

public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback callback;

    public EventDelegate(Callback call)
    {
        callback = call;
    }

    /// <summary>Runs each delegate of the list; one added meanwhile runs too.</summary>
    public static void Execute(List<EventDelegate> list)
    {
        for (int i = 0; i < list.Count; i++)
        {
            list[i].callback();
        }
    }
}

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public Color color = Color.white;

    public float alpha
    {
        get { return color.a; }
        set { color.a = value; }
    }
}

public class UISlider : MonoBehaviour
{
    public float value;
}

/// <summary>A check box; toggles that share a group above 0 are radio buttons, one checked at a time.</summary>
public class UIToggle : MonoBehaviour
{
    /// <summary>The toggle whose onChange is running.</summary>
    public static UIToggle current;

    public int group;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private bool state;

    public bool value
    {
        get { return state; }
        set
        {
            if (state == value)
            {
                return;
            }
            state = value;
            if (value && group > 0)
            {
                foreach (UIToggle other in FindObjectsOfType<UIToggle>())
                {
                    if (other != this && other.group == group)
                    {
                        other.value = false;
                    }
                }
            }
            UIToggle previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }

    /// <summary>A tap flips the box; a checked radio button stays checked.</summary>
    void OnClick()
    {
        if (group == 0 || !value)
        {
            value = !value;
        }
    }
}

/// <summary>A text field; what is typed goes to the end, and the value shows in the input's label.</summary>
public class UIInput : MonoBehaviour
{
    public UILabel label;
    public List<EventDelegate> onChange = new List<EventDelegate>();
    private string text = "";

    public int cursorPosition { get { return text.Length; } }

    public string value
    {
        get { return text; }
        set
        {
            if (text == value)
            {
                return;
            }
            text = value;
            if (label != null)
            {
                label.text = value;
            }
            EventDelegate.Execute(onChange);
        }
    }
}

public static class NGUITools
{
    /// <summary>The sound device: a plain stand-in that logs the clip.</summary>
    public static void PlaySound(AudioClip clip, float volume, float pitch)
    {
        Debug.Log("sound " + (clip == null ? "(none)" : clip.name) + " volume " + volume + " pitch " + pitch);
    }
}
