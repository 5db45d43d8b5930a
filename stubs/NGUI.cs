// Stand-in for the NGUI user-interface plug-in: UILabel, UIPopupList, EventDelegate and
// Localization, with the members that the game's scripts call.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : Behaviour
{
    public string text = string.Empty;
}

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    EventDelegate(Callback call) => callback = call;

    public static void Add(List<EventDelegate> list, Callback callback) => list.Add(new EventDelegate(callback));

    internal static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) d.callback();
    }
}

/// <summary>
/// Setting value raises onChange, with current set to this list while it runs.
/// </summary>
public class UIPopupList : Behaviour
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string selection;

    public string value
    {
        get => selection;
        set
        {
            selection = value;
            UIPopupList previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}

/// <summary>
/// The chosen language is kept in PlayerPrefs, and logged when it is set.
/// </summary>
public static class Localization
{
    public static string[] knownLanguages;

    public static string language
    {
        get => PlayerPrefs.GetString("Language", "English");
        set
        {
            Debug.Log("Language " + value);
            PlayerPrefs.SetString("Language", value);
        }
    }
}
