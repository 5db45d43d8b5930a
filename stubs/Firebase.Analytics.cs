// Stand-in for Firebase Analytics (Firebase.Analytics): each event is logged.
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name) => Host.Log("Analytics " + name);

        public static void LogEvent(string name, string parameterName, string parameterValue) =>
            Host.Log("Analytics " + name + " " + parameterName + "=" + parameterValue);
    }
}
