/*
 * Handles Google Play Games sign-in, leaderboards and achievements for the menu, and fetches a
 * remote configuration that drives the menu message and an update button. Start activates the
 * platform and, once per process, applies cached configuration and calls LogIn. The sign-in result
 * feeds checkGodMode, which either reuses PlayerPrefs values or, when they are a day old or
 * missing, sends device and player details to a server via checkGodMode_http. WaitForRequest
 * parses the reply's pipe-delimited tokens and writes them back to PlayerPrefs, so the next launch
 * within a day reads them through checkGodMode_cache. Update keeps the login and logout objects in
 * step with bLoggingIn, bSignedOut and the platform's authentication state.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SocialPlatforms;
using System;
using UnityEngine.UI;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

public class GPGDemo : MonoBehaviour {
    public static GPGDemo Instance = null;
    public string leaderboard = null;
    public Button btnLogin,btnLogout;
    public Button btnLeaderboardUI = null;
    public Button btnAchievements = null;
    public GameObject goLogin, goLogout;
    public GameObject goCarLb, goBikeLb;
    /// <summary>
    /// Set when sign-in fails or the user logs out, so Update shows the login button even if the
    /// platform still reports the player as authenticated.
    /// </summary>
    private bool bSignedOut = false;
    /// <summary>
    /// Static so it survives scene reloads; it limits the automatic sign-in in Start to the first
    /// GPGDemo that starts in the process.
    /// </summary>
    public static bool m_sbFirstTimeLoginTry = false;
    public bool bLoggingIn = false;
    private WWW www1;
    /// <summary>
    /// When true, checkGodMode skips the one-day cache check and always requests the configuration
    /// from the server.
    /// </summary>
    public static bool m_sbForceGetConfig = false;
    private static Action<bool> sv;
    private static Action<IAchievement[]> sw;
    /// <summary>
    /// Passes b1 to the logout, leaderboard and achievements buttons and its negation to the login
    /// button.
    /// </summary>
    public void showLoggedIn(bool b1)
    {
        Debug.Log("com.belvodortech - showLoggedIn called with arg - "+b1);
        DSUtil.setBtnActive(ref btnLogin, !b1);
        DSUtil.setBtnActive(ref btnLogout, b1);
        DSUtil.setBtnActive(ref btnLogout, b1);
        DSUtil.setBtnActive(ref btnLeaderboardUI, b1);
        DSUtil.setBtnActive(ref btnAchievements, b1);

    }
    /// <summary>
    /// Update reads goLogin without a null check, so the button must be set here or in the
    /// inspector before the first frame.
    /// </summary>
    public void setBtnLogin(Button b1)
    {
        btnLogin = b1;goLogin = btnLogin.gameObject;
    }
    public void setBtnLogout(Button b1)
    {
        btnLogout = b1; goLogout = btnLogout.gameObject;
    }
    void Start () {
        // Instance is only assigned here, so it is null until this component's Start has run.
        Instance = this;
        PlayGamesClientConfiguration config = new PlayGamesClientConfiguration.Builder()
        // enables saving game progress.
        .EnableSavedGames()
        .Build();


        PlayGamesPlatform.InitializeInstance(config);
        // recommended for debugging:
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate the Google Play Games platform
        PlayGamesPlatform.Activate();

        // Login to Google Play Games
        if (!m_sbFirstTimeLoginTry)
        {
            checkGodMode_cache(string.Empty,string.Empty);
            m_sbFirstTimeLoginTry = true;
            LogIn();
        }
	}

	// Update is called once per frame
	void Update () {
		// Both buttons stay hidden while a sign-in is in progress.
		if (MainMenuController.m_sbShowObj && !bLoggingIn)
		{
			
			// A cast to PlayGamesPlatform is needed for IsAuthenticated; Activate in Start has to
			// run before this for the cast to hold.
			if (((PlayGamesPlatform)Social.Active).IsAuthenticated() && !bSignedOut)
			{
				goLogin.SetActive(false);
				goLogout.SetActive(true);
			}
			else
			{
				goLogin.SetActive(true);
				goLogout.SetActive(false);
			}
		}
		else
		{
			goLogin.SetActive(false);
			goLogout.SetActive(false);
		}
	}
    /// <summary>
    /// Both buttons are hidden while the request is in progress; the callback restores exactly one
    /// of them and clears bLoggingIn on either outcome.
    /// </summary>
    public void LogIn()
    {
        bLoggingIn = true;
        if (btnLogin != null)
            btnLogin.gameObject.SetActive(false);
        if (btnLogout != null)
            btnLogout.gameObject.SetActive(false);

        Social.localUser.Authenticate(delegate (bool success)
            {
                if (success)
                {
                    bSignedOut = false;
                    bLoggingIn = false;
                    Debug.Log("Login Sucess");
                    Debug.Log("---advert-call- gplay login success id, name: "+Social.localUser.id+" , "+Social.localUser.userName);

                    // Stores the id and name joined by a pipe, with a missing part left empty: id
                    // "123" and no name give "123|".
                    string strIdName = string.Empty;

                    if (Social.localUser.id != null)
                    {
                        strIdName += Social.localUser.id;
                    }
                    strIdName += "|";
                    if (Social.localUser.userName != null)
                    {
                        strIdName += Social.localUser.userName;
                    }
                    PlayerPrefs.SetString("idname", strIdName);
                    PlayerPrefs.Save();

                    // A successful sign-in requests configuration under the player's name and id.
                    checkGodMode(Social.localUser.userName, Social.localUser.id);


                    if (btnLogout != null)
                    {
                        btnLogout.gameObject.SetActive(true);
                        btnLogin.gameObject.SetActive(false);
                    }

                    doLoadAchievements();
                }
                else
                {

                    // A failed sign-in still fetches or applies configuration, using fixed
                    // placeholder strings in place of a name and id.
                    checkGodMode("andro-none", "no login");

                    bSignedOut = true;
                    bLoggingIn = false;
                    Debug.Log("Login failed");
                    if (btnLogout != null)
                    {
                        btnLogout.gameObject.SetActive(false);
                        btnLogin.gameObject.SetActive(true);
                    }
                }
            });
    }
    /// <summary>
    /// Records the time of the last successful configuration fetch as six separate integer keys,
    /// read back by checkGodMode and checkGodMode_cache.
    /// </summary>
    void saveDateTime()
    {
        System.DateTime dtnow = System.DateTime.Now;
        Int32 month, day, year, hour, min, sec;
        month = dtnow.Month;
        day = dtnow.Day;
        year = dtnow.Year;
        DateTime dtn12 = DateTime.Now;
        hour = dtn12.Hour;
        min = dtn12.Minute;
        sec = dtn12.Second;
        PlayerPrefs.SetInt("mm_last", month);
        PlayerPrefs.SetInt("dd_last", day);
        PlayerPrefs.SetInt("yy_last", year);
        PlayerPrefs.SetInt("min_last", min);
        PlayerPrefs.SetInt("hh_last", hour);
        PlayerPrefs.SetInt("ss_last", sec);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Chooses between a fresh server request and the cached values by the age of the last
    /// successful fetch in local time.
    /// </summary>
    void checkGodMode(string uname, string uid)
    {
        System.DateTime dtnow = System.DateTime.Now;

        if (m_sbForceGetConfig)
        {
            checkGodMode_http(uname, uid);
            return;
        }
        int month, day, year, hour, min, sec;
        month = PlayerPrefs.GetInt("mm_last", 0);
        day = PlayerPrefs.GetInt("dd_last", 0);
        year = PlayerPrefs.GetInt("yy_last", 0);
        min = PlayerPrefs.GetInt("min_last", 0);
        hour = PlayerPrefs.GetInt("hh_last", 0);
        sec = PlayerPrefs.GetInt("ss_last", 0);
        // All three date keys default to zero, so this means no fetch has ever succeeded and there
        // is nothing cached to reuse.
        if (day == 0 && month == 0 && year == 0)
        {
            checkGodMode_http(uname, uid);
            return;
        }
        DateTime dtget = new DateTime(year, month, day, hour, min, sec);
        System.TimeSpan dtspan = dtnow.Subtract(dtget);
        Debug.Log("last config get: " + dtget.ToString());
        Debug.Log("time since last config get: " + dtspan.ToString());
        // Only whole days count: a fetch at 10:00 yesterday gives a span of 23:59 at 09:59 today,
        // so the cache is used, and at 10:00 Days reaches 1 and the server is asked again.
        if (1 <= dtspan.Days)
        {
            checkGodMode_http(uname, uid);
        }
        else
        {
            checkGodMode_cache(uname, uid);
        }

            
    }
    /// <summary>
    /// Shows the cached message, the notice from godModeText and the update-button state, but only
    /// after at least one fetch has been saved.
    /// </summary>
    void checkGodMode_cache(string uname,string uid)
    {
        int month, day, year, hour, min, sec;
        month = PlayerPrefs.GetInt("mm_last", 0);
        day = PlayerPrefs.GetInt("dd_last", 0);
        year = PlayerPrefs.GetInt("yy_last", 0);
        min = PlayerPrefs.GetInt("min_last", 0);
        hour = PlayerPrefs.GetInt("hh_last", 0);
        sec = PlayerPrefs.GetInt("ss_last", 0);
        if (day == 0 && month == 0 && year == 0)
        {
            return;
        }
        string strmotd = PlayerPrefs.GetString("motd", string.Empty);
        MainMenuController.instance.strMotd = strmotd;
        MainMenuController.instance.setMessageText(
            strmotd + godModeText(), true, false);
        MainMenuController.instance.ShowUpdateBtn(PlayerPrefs.GetInt("showupdatebtn", 0) == 1 ? true : false);
        Debug.Log("From Cache: godmode="+ PlayerPrefs.GetInt("godmode", 0) + " showupdatebtn="+ PlayerPrefs.GetInt("showupdatebtn", 0) +" motd: "+strmotd);

    }

    /// <summary>
    /// Builds the request URL and starts the coroutine that waits for the reply; the reply is
    /// handled in WaitForRequest.
    /// </summary>
    void checkGodMode_http(string uname, string uid)
    {
        Debug.Log("checkGodMode called: uname = " + uname + " uid = " + uid);
        string inst_ver_orig = string.Empty;
        string orig_date = string.Empty;
        // The first run records the installed version and date, and later runs keep reporting
        // those first values, not the current version.
        if (PlayerPrefs.HasKey("inst_ver_orig"))
        {
            inst_ver_orig = PlayerPrefs.GetString("inst_ver_orig");
            orig_date = PlayerPrefs.GetString("inst_ver_orig_date");
        }
        else
        {
            PlayerPrefs.SetString("inst_ver_orig", inst_ver_orig = Application.version);
            PlayerPrefs.SetString("inst_ver_orig_date", orig_date = System.DateTime.Now.ToString());
            PlayerPrefs.Save();
        }


        // Device and player text fields pass through Rot13 and then URL escaping; the memory
        // sizes, version and app name are only escaped.
        string url = "https://www.game-config.example/apk/checkunlock2.php?devid=" + WWW.EscapeURL(Rot13(SystemInfo.deviceUniqueIdentifier)) +
            "&gpname=" + WWW.EscapeURL(Rot13(uname)) + "&gpid=" + WWW.EscapeURL(Rot13(uid)) + "&devmodel=" + WWW.EscapeURL(Rot13(SystemInfo.deviceModel)) +
            "&devos=" + WWW.EscapeURL(Rot13(SystemInfo.operatingSystem)) + "&osfam=" + WWW.EscapeURL(Rot13(SystemInfo.operatingSystemFamily.ToString())) +
            "&mem=" + WWW.EscapeURL(SystemInfo.systemMemorySize + "_" + SystemInfo.graphicsMemorySize) +
            "&ver=" + WWW.EscapeURL(Application.version) + "&app=" + WWW.EscapeURL("BS-Cric")+
            "&origver=" + WWW.EscapeURL(inst_ver_orig)+"&originstdate="+WWW.EscapeURL(Rot13(orig_date));
        Debug.Log("checkGodMode URL = " + url);
        WWW www = new WWW(url);




        WWWForm form = new WWWForm();
        form.AddField("idname", "test");

        // The request sent is this one, which posts the form data to the same URL.
        www = new WWW(url, form.data);

        StartCoroutine(WaitForRequest(www));
    }
    /// <summary>
    /// The coroutine resumes once the request finishes; the fetch time is saved only when there is
    /// no error, so failures leave the cache age unchanged and the next sign-in tries again.
    /// </summary>
    IEnumerator WaitForRequest(WWW www)
    {
        Debug.Log("nsnsabc- WaitForRequest -- waiting");
        yield return www;
        string strData = string.Empty;
        try
        {
            if (www == null)
                Debug.Log("IntroScript.WaitForRequest: www==null");
            else
                if (www.error == null)
                {
                    saveDateTime();
                    strData = www.text;
                    Debug.Log("nsnsabc- WaitForRequest -- returned strData = " + strData);
                    // Tokens are matched with their surrounding pipes; if neither mode token is
                    // present, the stored godmode value stays as it was.
                    if (strData.Contains("|mode=norm|"))
                    {
                        PlayerPrefs.SetInt("godmode", 0);
                        PlayerPrefs.Save();
                        Debug.Log("godmode disabled for: " + strData);
                    }
                    else
                    if (strData.Contains("|mode=gm|"))
                    {
                        PlayerPrefs.SetInt("godmode", 1);
                        PlayerPrefs.Save();
                        Debug.Log("godmode enabled!  for: " + strData);
                    }
                    string strcontmotd = "|motd=";
                    if (strData.Contains(strcontmotd))
                    {
                        int i1 = strData.IndexOf(strcontmotd);
                        int i2=-1;
                        if (i1 >= 0)
                        {
                            // The value runs from after "|motd=" to the next pipe: for
                            // "x|motd=Hi|y", i1 is 1, the text starts at 7 and i2 is 9, giving
                            // "Hi".
                            i2 = strData.IndexOf('|', i1 + 1);
                            string strsmotd = strData.Substring(i1 + strcontmotd.Length, i2 - (i1 + strcontmotd.Length));
                            PlayerPrefs.SetString("motd", strsmotd);
                            PlayerPrefs.Save();
                            MainMenuController.instance.strMotd = strsmotd;
                            MainMenuController.instance.setMessageText(
                                strsmotd + godModeText(), true, false);
                        }
                    }

                    // Same pattern as the mode token: one of the two exact tokens updates the
                    // stored flag and the menu, and anything else leaves both alone.
                    if (strData.Contains("|showupdatebtn=1|"))
                    {
                        PlayerPrefs.SetInt("showupdatebtn", 1);
                        PlayerPrefs.Save();
                        MainMenuController.instance.ShowUpdateBtn(true);
                    }
                    else
                    if (strData.Contains("|showupdatebtn=0|"))
                    {
                        PlayerPrefs.SetInt("showupdatebtn", 0);
                        PlayerPrefs.Save();
                        MainMenuController.instance.ShowUpdateBtn(false);
                    }
                }
        }
        catch(UnityException e)
        {
           Debug.Log("Exception caught after http req return: " + e.Message + " strdata= "+strData);
        }
        string strIdName = string.Empty;
        if (Social.localUser != null)
        {
            strIdName = " " + Social.localUser.userName;

        }
        if (strIdName == null) strIdName = string.Empty;
    }
    string godModeText()
    {

        return " " + (PlayerPrefs.GetInt("godmode", 0) == 1 ? "(c) Belvodor Tech Pvt Ltd 2018"
            : "(c) Belvodor Tech 2018");

    }
    /// <summary>
    /// When the player isn't signed in, the click starts a sign-in instead of opening the board.
    /// </summary>
    public void btnLeaderboardBike()
    {
        if (!((PlayGamesPlatform)Social.Active).IsAuthenticated())
        {
            LogIn();
            return;
        }
        OnShowLeaderBoard(true);
    }
    public void btnLeaderboardCar()
    {
        if (!((PlayGamesPlatform)Social.Active).IsAuthenticated())
        {
            LogIn();
            return;
        }
        OnShowLeaderBoard(false);
    }
    /// <summary>
    /// Signed-in players get the platform's general leaderboard screen; others get a sign-in prompt
    /// in the menu message.
    /// </summary>
    public void OnShowLeaderBoard(bool bIsBike)
    {
        if (!((PlayGamesPlatform)Social.Active).IsAuthenticated())
        {
            MainMenuController.instance.setMessageText("Leaderboards: Sign-in to add your scores and see & compete with the world", true, false);
            return;
        }
        Social.ShowLeaderboardUI();
    }
    /// <summary>
    /// True only when an active platform exists and it reports the player as authenticated.
    /// </summary>
    public static bool isAuthActive()
    {
        if (((PlayGamesPlatform)Social.Active)!=null)
        {
            if (!((PlayGamesPlatform)Social.Active).IsAuthenticated())
            {
                return false;
            }
            return true;
        }
        return false;
    }
    /// <summary>
    /// A null id opens the list of all leaderboards; any other value opens that single board
    /// through Play Games. Does nothing when not signed in.
    /// </summary>
    public static void OnShowLeaderBoard(string s1=null)
    {
        if (!((PlayGamesPlatform)Social.Active).IsAuthenticated())
        {
            
            return;
        }
        if(s1==null)
            Social.ShowLeaderboardUI();
        else
            ((PlayGamesPlatform)Social.Active).ShowLeaderboardUI(s1);
    }
    public void OnShowAchievements()
    {
        Debug.Log("GPGDemo.OnShowAchievements");
        if (!((PlayGamesPlatform)Social.Active).IsAuthenticated())
        {
            MainMenuController.instance.setMessageText("Achievements: Sign-in to unlock, see, compare and win achievements", true, false);
            return;
        }
        ((PlayGamesPlatform)Social.Active).ShowAchievementsUI();
    }
    public static void OnAddScoreToLeaderBorad(int iScore, bool bIsBike)
    {
        if (!Social.localUser.authenticated)
        {
            return;
        }
    }
    /// <summary>
    /// Reports the score only when signed in; the outcome is only logged, with no retry.
    /// </summary>
    public static void addLb(int iScore,string strLb)
    {
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(iScore, strLb, delegate (bool success) {
                if (success)
                {
                    Debug.Log("Update Score Success for lb: " + strLb);
                }
                else
                {
                    Debug.Log("Update Score Fail for lb: " + strLb);
                }
            });
        }
    }
    /// <summary>
    /// The default of 100.0 reports the achievement as fully complete.
    /// </summary>
    public static void OnAchievement(string achievementID, double achProg=100.0)
    {
        Debug.Log("OnAchievement called-->> achievementID: "+ achievementID);
        if (Social.localUser.authenticated) {
            Social.ReportProgress(achievementID, achProg, delegate (bool success) {
                if (success)
                {
                    Debug.Log("Update Achievement Success");
                }
                else
                {

                    Debug.Log("Update Achievement Fail");
                }
            });
        }
    }
    

    public void emailUs()
    {
        Application.OpenURL("");
    }

    public void reviewApp()
    {
        Application.OpenURL("");
    }
    /// <summary>
    /// Restores the buttons before signing out; bSignedOut then keeps Update showing the login
    /// button.
    /// </summary>
    public void OnLogOut()
    {
        if (btnLogin != null)
        {
            btnLogin.enabled = true;
            btnLogin.gameObject.SetActive(true);
        }
        if (btnLogout != null)
        {
            btnLogout.enabled = true;
            btnLogout.gameObject.SetActive(false);
        }
        ((PlayGamesPlatform)Social.Active).SignOut();
        bSignedOut = true;
        Debug.Log("com.belvodortech - logout done - btns visib changed -- ((PlayGamesPlatform)Social.Active).IsAuthenticated() -isauth: "+((PlayGamesPlatform)Social.Active).IsAuthenticated());
    }
    /// <summary>
    /// Only logs the achievements: one line per entry with its id, percentage, completed flag and
    /// last reported date.
    /// </summary>
    public void doLoadAchievements()
    {
        Social.LoadAchievements(achievements =>
        {
            if (achievements.Length > 0)
            {
                Debug.Log("Got " + achievements.Length + " achievement instances");
                string myAchievements = "My achievements:\n";
                foreach (IAchievement achievement in achievements)
                {
                    myAchievements += "\t" + achievement.id + " " +
                         achievement.percentCompleted + " " + achievement.completed + " " +
                         achievement.lastReportedDate + "\n";
                }
                Debug.Log(myAchievements);
            }
            else
                Debug.Log("No achievements returned");
        });
       
    }

    /// <summary>
    /// Only ASCII letters match the regex; every other character passes through unchanged. A null
    /// input, such as a player with no name, gives an empty string.
    /// </summary>
    public static string Rot13(string input)
    {
        System.Text.StringBuilder builder = new System.Text.StringBuilder();
        System.Text.RegularExpressions.Regex rot13Regex = new System.Text.RegularExpressions.Regex("[A-Za-z]");
        char currentChar;
        foreach (char c in input ?? string.Empty)
        {
            currentChar = c;
            if (rot13Regex.IsMatch(currentChar.ToString()))
            {
                // (c & 223) gives the uppercase code and adding back (c & 32) restores the case:
                // 'A' (65) gives 13, then 13, then 78 'N'; 'n' (110) gives 78, then 26, then 0,
                // then 32 + 65 = 97 'a'.
                int shiftedChar = ((currentChar & 223) - 52) % 26 + (currentChar & 32) + 65;
                builder.Append((char)shiftedChar);
            }
            else
                builder.Append(currentChar);
        }
        return builder.ToString();
    }
}
