// Stand-in for the Android intents plug-in (DSUnityAndroidUtils): share and e-mail are logged.
using UnityEngine;

public class DSUnityAndroidUtils
{
    public static DSUnityAndroidUtils instance { get; } = new DSUnityAndroidUtils();

    public void openShareIntent(string text) => Host.Log("Android share: " + text);

    public void SendFeedback(string address) => Host.Log("Android e-mail to " + address);
}
