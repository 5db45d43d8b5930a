using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Takes screenshots, keeps them as PNG files in the persistent data folder, and loads them back
/// for the main menu's viewer.
/// </summary>
public class ScreenShot : MonoBehaviour {
    public static ScreenShot instance;
    public static Texture2D[] ssa = new Texture2D[0];
    public static int ssCount = 0;
    // -1 when no screenshot is selected.
    public static int ssLastClicked = -1;

    const string cstrFilePrefix = "screenshot_";

    void Awake()
    {
        instance = this;
    }

    public void btnShareClick()
    {
        string strPath = takeScreenShot();
        DSUnityAndroidUtils.instance.openShareIntent("Lorlavex Cricket (v)" + Application.version + "|" + strPath);
    }

    public void btnScreenshotGalleryClick()
    {
        takeScreenShot();
    }

    string takeScreenShot()
    {
        Texture2D tex = new Texture2D(Screen.width, Screen.height);
        tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        tex.Apply();
        string strPath = Path.Combine(Application.persistentDataPath, cstrFilePrefix + DateTime.Now.ToString("yyyyMMdd_HHmmss_fffffff") + ".png");
        File.WriteAllBytes(strPath, tex.EncodeToPNG());
        screenShotStep2(strPath);
        return strPath;
    }

    /// <summary>
    /// Reloads every saved screenshot into ssa, oldest first. strSelectPath, when it names one of
    /// them, becomes the selected one; otherwise none is selected.
    /// </summary>
    public void screenShotStep2(string strSelectPath)
    {
        string[] files = Directory.GetFiles(Application.persistentDataPath, cstrFilePrefix + "*.png");
        Array.Sort(files);
        ssa = new Texture2D[files.Length];
        ssLastClicked = -1;
        for (int i = 0; i < files.Length; i++)
        {
            ssa[i] = new Texture2D(2, 2);
            ssa[i].LoadImage(File.ReadAllBytes(files[i]));
            ssa[i].name = Path.GetFileName(files[i]);
            if (files[i] == strSelectPath)
            {
                ssLastClicked = i;
            }
        }
        ssCount = files.Length;
    }
}
