// Stand-in for Unity's UI, EventSystems and Ads packages (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.Advertisements): the members that the game's scripts call.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public struct ColorBlock
    {
        public float colorMultiplier;
    }

    public class Button : Behaviour
    {
        public ColorBlock colors = new ColorBlock { colorMultiplier = 1 };
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class RawImage : Behaviour
    {
        public Texture2D texture;
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// The host selects the object of the button that it presses.
    /// </summary>
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();
        public GameObject currentSelectedGameObject;
    }
}

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    /// <summary>
    /// Unity Ads: an ad is always ready, and each one shown ends with result: watched to the end
    /// unless a test sets another.
    /// </summary>
    public static class Advertisement
    {
        public static ShowResult result = ShowResult.Finished;

        public static bool IsReady(string placementId) => true;

        public static void Show(string placementId, ShowOptions options)
        {
            Host.Log("Unity Ads: showing " + placementId);
            options.resultCallback?.Invoke(result);
        }
    }
}
