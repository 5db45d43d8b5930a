using UnityEngine.UI;
using Firebase.Analytics;

/// <summary>
/// Analytics events and button helpers shared by the menu and game scripts.
/// </summary>
public class DSUtil {

    public static void CustomEventAnalytics(string strEvent)
    {
        FirebaseAnalytics.LogEvent(strEvent);
    }

    public static void CustomEventAnalytics(string strEvent, string strValue)
    {
        FirebaseAnalytics.LogEvent(strEvent, "value", strValue);
    }

    /// <summary>
    /// Shows or hides the button's object; a button that is not there is skipped.
    /// </summary>
    public static void setBtnActive(ref Button btn, bool b1)
    {
        if (btn != null)
        {
            btn.gameObject.SetActive(b1);
        }
    }
}
