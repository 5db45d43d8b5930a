/*
 * Holds process-wide static settings with no logic of their own: flags, counts and ad-frequency
 * values that other classes can read or change at run time, plus compile-time identifiers. Static
 * fields keep their values across scene loads for the life of the process and return to the
 * initializers shown here on the next launch.
 */
using UnityEngine;

public class GameGlobalsDS {

    public const string nativesharename = "nativeshare.com.obverex.bscricket";

    /// <summary>
    /// bad6 has no initializer, so it starts false, while every other flag from bad0 to bad21
    /// starts true; badcount matches the 22 flags bad0 to bad21.
    /// </summary>
    public static bool bad6;
    public static bool bShowBtnWebMsgSerial;
    public static int badcount = 22;
    public static bool bad0 = true;
    public static bool bad1 = true;
    public static bool bad2 = true;
    public static bool bad3 = true;
    public static bool bad4 = true;
    public static bool bad5 = true;
    public static bool bad7 = true;
    public static bool bad8 = true;
    public static bool bad9 = true;
    public static bool bad10 = true;
    public static bool bad11 = true;
    public static bool bad12 = true;
    public static bool bad13 = true;
    public static bool bad14 = true;
    public static bool bad15 = true;
    public static bool bad16 = true;
    public static bool bad17 = true;
    public static bool bad18 = true;
    public static bool bad19 = true;
    public static bool bad20 = true;
    public static bool bad21 = true;

    public static int m_siDeviceRole = -1;
    public static string m_sstrNetwork24bits = string.Empty;

    public static int m_iIntervalBetweenMessages = 20;
    public static int m_numFlashesMessages = 2;

    public static int numOnceInHowManyTimesAdvertDefault = 2;
    public static int numOnceInHowManyTimesAdvertMainMenu = 2;
    public static int numFirstAdvertDefault = 0;
    public static int numFirstAdvertMainMenu = 0;
    public static int numFirstAdvertStoryMode = 3;
    public static int numOnceInHowManyTimesAdvertStoryMode = 5;
    public static int numOnceInHowManyTimesAdvert_HidePause = 1;
    public static int numFirstAdvert_HidePause = 0;
    
    /// <summary>
    /// Of the bool switches in this group, only m_sbShowAdverts and m_sbTizVol start true.
    /// </summary>
    public static bool m_sbShowAdverts = true;
    public static bool m_sbTestIAPFlow = false;
    public static bool m_sbTizVol = true;
    public static bool m_sbConfAlways = false;
    public static bool m_sbEnableCheats = false;
    public static bool m_sbUnlockAll = false;
    public static bool m_sbGodMode = false;
    public static bool m_sbNoDie = false;

    /// <summary>
    /// const values are copied into each place that uses them at compile time, so changing one
    /// needs a rebuild of every assembly that reads it.
    /// </summary>
    public const string cstrappid = "YOUR_ADMOB_APP_ID";
    public const string cstrbanner = "YOUR_ADMOB_BANNER_ID";
    public const string cstrinter = "YOUR_ADMOB_INTERSTITIAL_ID";
    public const string cstrreward = "YOUR_ADMOB_REWARDED_ID";
    public static float m_sfVolume = 0.3f;

    public static bool m_sbCPUFight = false;
}
