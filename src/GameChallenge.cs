/*
 * Runs the challenge mode. Results reach the scene's instance through the static AddScore, runs
 * are totalled, and after each result the rule for the level stored in PlayerPrefs under "level"
 * decides whether the win menu opens. A result below one while the win menu is closed ends the
 * game and shows the game-over panel with the stored target; once the win menu is open, no rule
 * runs and no dismissal ends the game. Update also handles a two-press back key for leaving, the
 * screenshot flow, and the timed messages these share through iFrameBackPress and
 * m_bBackPrevPress. Start uses MainMenuController's static counters to decide whether to show an
 * interstitial.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GoogleMobileAds.Api;
using UnityEngine.Purchasing;

public class GameChallenge : MonoBehaviour {
    /// <summary>
    /// Chooses what btnTakeScreenShot_Implem does: share when true, save to the gallery when false.
    /// </summary>
    public static bool m_sbScreenshotModeShare = true;

    public AudioClip howzat;
	public AudioClip[] soundForScore;
	public GameObject winMenu;
	public bool activeBalls;
	public static GameChallenge instance;
	public GameObject pauseMenu;
	public GameObject man;
	public TextMesh MessageText2;

    [System.Serializable]
    public class GamePanel
    {
        public TextMesh runs;
        public TextMesh balls;
        public TextMesh fours;
        public TextMesh sixes;
        public TextMesh messageText;
    }

    [System.Serializable]
	public class GameOverPanel
	{
		public GameObject controller;
		public Vector3 visiblePosition;
		public Vector3 invisiblePosition;
		public UILabel runs;
		public UILabel balls;
		public UILabel totalScore;
	}

    private class GameData
    {
        public int runs = 0;
        public int fours = 0;
        public int sixes = 0;
        public int balls = 0;
    }

	/// <summary>
	/// Holds the current run of qualifying results for the consecutive fours and sixes challenges;
	/// only its count is read.
	/// </summary>
	private ArrayList consective = new ArrayList();
	
	private List<Rigidbody2D> playballs = new List<Rigidbody2D>();
	public static bool Over {get; private set;}
	
	public ScoreVFX scoreVFX;
	public GameOverPanel gameOverPanel;
    public Text screenShotText;
    public Button screenShotButton;
	public GamePanel gamePanel;
	private GoogleMobileAdsBanner bannerWrapper;
    /// <summary>
    /// Static and public. It is true while a back press or a screenshot is pending, which opens the
    /// 60-frame window for a second press and starts the 100-frame message timeout.
    /// </summary>
    public static bool m_bBackPrevPress = false;
	private bool canClickToRestart;
    private bool m_bToDoScreenShot = false;
    /// <summary>
    /// Set by btnTakeScreenShot and consumed on the next Update, which runs the capture.
    /// </summary>
    private bool m_bTodoScreenshot;

    private GameData data;

	private int m_iCounter = -1;

	public string bannerID = "YOUR_ADMOB_BANNER_ID";
	public string stitchID = "YOUR_ADMOB_STITCH_ID";



	public void initAdSecond()
	{
		GameObject myBannerAdObject = GameObject.Find ("myBannerAdObject");
		// Needs a scene object named myBannerAdObject; without it, Find returns null and
		// GetComponent throws.
		bannerWrapper = myBannerAdObject.GetComponent<GoogleMobileAdsBanner> ();
	}
	
	void Start() {
        if (screenShotText != null)
        {
            screenShotText.gameObject.SetActive(false);
        }

        instance = this;
        initAdSecond();
        MessageText2.text = "abcd";
        MessageText2.gameObject.SetActive(false);

		activeBalls = false;
		foreach(Rigidbody2D ball in playballs) {
			if (ball)
				Destroy(ball.gameObject);
		}
		playballs.Clear();
		Over = false;
		gamePanel.fours.text = "0";
		gamePanel.sixes.text = "0";
		gamePanel.runs.text = "0";
		gamePanel.balls.text = "0";
		data = new GameData();
		gameOverPanel.controller.transform.position = gameOverPanel.invisiblePosition;
        
        m_bBackPrevPress = false;

        // A skip credit is used up first: each start with m_siNoAd above zero takes one off and
        // shows no ad. Challenges 1 and 2 add one credit per result, so five results there skip
        // the interstitial on the next five starts.
        if (MainMenuController.m_siNoAd > 0) {
			MainMenuController.m_siNoAd--;
		}
		else {
            // Otherwise the ad shows unless the last scene was the main menu and fewer than three
            // plays are counted. In that case the count rises and the main-menu flag is cleared,
            // so the next start without credits shows the ad.
            if (!MainMenuController.m_sbMainMenuPrev || MainMenuController.m_siPlayCount >= 3)
			{
                GoogleMobileAdsBanner.instance.ShowInterstitial();
			}
			else {
				MainMenuController.m_siPlayCount++;
				MainMenuController.m_sbMainMenuPrev = false;
			}
		}
    }

    void triggerScreenShotMessage(bool b1)
    {
        m_bMessageScreenShot = true;
        triggerBackButtonMessage(b1);
    }

    /// <summary>
    /// With b1 true, this shows either the screenshot message or the back-key hint, but leaves the
    /// text alone in the first two frames after iFrameBackPress. With b1 false, it clears both
    /// message texts and hides MessageText2.
    /// </summary>
    void triggerBackButtonMessage(bool b1)
    {
        string link = " | facebook.com/Lorlavex | www.lorlavex.example/cricket";
        link = " - Playing as SampleGamer";

        string mystr = string.Empty;
        if (m_bMessageScreenShot)
        {
            mystr = "Lorlavex Cricket (v)" + Application.version + " on Google Play" + link;
        }

        if (b1)
        {
            if (iFrameCount - iFrameBackPress < 2)
            {
            }
            else
            {
                gamePanel.messageText.text = m_bMessageScreenShot ? mystr : "press [back] fast 2 times for main menu";
            }
        }
        else
        {
            gamePanel.messageText.text = MessageText2.text = String.Empty;
            MessageText2.gameObject.SetActive(false);
        }
    }

    bool m_bMessageScreenShot = true;
	/// <summary>
	/// Starts at 200 so that, while iFrameBackPress is -1, the difference is above 100 and the
	/// under-100 check in Update stays false.
	/// </summary>
	int iFrameCount = 200;
    int iFrameBackPress = -1;

    public void btnTakeScreenShot()
    {
        m_bTodoScreenshot = true;
    }

    public void btnTakeScreenShot2()
    {
        screenShotText.gameObject.SetActive(true);
        screenShotButton.gameObject.SetActive(false);
        m_iCounter = iFrameCount;
    }

	/// <summary>
	/// Besides capturing, this marks a pending press at the current frame, so Update writes the
	/// screenshot message over the next few frames and clears it after 100.
	/// </summary>
	public void btnTakeScreenShot_Implem()
    {
        m_bMessageScreenShot = true;
        m_bBackPrevPress = true;
        MessageText2.text = "Lorlavex Cricket " + Application.version + " is available on Google Play.";
        MessageText2.gameObject.SetActive(true);

        iFrameBackPress = iFrameCount;

        if (m_sbScreenshotModeShare)
        {
            ScreenShot.instance.btnShareClick();
        }else
            ScreenShot.instance.btnScreenshotGalleryClick();
    }

    void HandleBackPress(bool bForce = false)
    {
        if (Input.GetKeyDown(KeyCode.Escape) || bForce)
        {
            // A screenshot also sets m_bBackPrevPress, to time its message; it is no first press.
            bool bAfterScreenShot = m_bMessageScreenShot;
            if (!bForce)
            {
                m_bMessageScreenShot = false;
            }
            // Leaves for the main menu only on a second press within 60 frames of the first. A
            // first press at frame 500 and a second at 540 exits; a second press at 570 counts as
            // a new first press.
            if (m_bBackPrevPress && !bAfterScreenShot && iFrameCount - iFrameBackPress < 60)
            {
                DSUtil.CustomEventAnalytics("backpress", "challenge");
                Application.LoadLevel("MainMenu");
                iFrameBackPress = -1;
                m_bBackPrevPress = false;
            }
            else
            {
                DSUtil.CustomEventAnalytics("backpress_first_time", "challenge");
                m_bBackPrevPress = true;
                iFrameBackPress = iFrameCount;
                // On the press frame the message is held back (a difference of 0 is under 2);
                // Update's under-4 check then writes it on the following frames.
                triggerBackButtonMessage(true);
            }
        }
    }

	void Update() {
        iFrameCount++;

        if (m_iCounter != -1)
        {
            // Same delayed share as on the best-score screen: it runs three frames after
            // btnTakeScreenShot2, and the button returns after the fifth frame.
            if (iFrameCount - m_iCounter == 3)
            {
                DSUtil.CustomEventAnalytics("screenshot", "challenge");
                ScreenShot.instance.btnShareClick();
            }
            if (iFrameCount - m_iCounter > 5)
            {
                screenShotText.gameObject.SetActive(false);
                screenShotButton.gameObject.SetActive(true);
                m_iCounter = -1;
            }
        }

        HandleBackPress(false);

        if (m_bTodoScreenshot)
        {
            m_bTodoScreenshot = false;
            btnTakeScreenShot_Implem();
        }

        if (m_bBackPrevPress)
        {
            // For a pending press or screenshot, the message is cleared and the state reset after
            // 100 frames; within the first four frames the message is written again.
            if (iFrameCount - iFrameBackPress > 100)
            {
                triggerBackButtonMessage(false);
                iFrameBackPress = -1;
                m_bBackPrevPress = false;
            }
            else if (iFrameCount - iFrameBackPress < 4)
            {
                triggerBackButtonMessage(true);
            }
        }
        else if (iFrameCount - iFrameBackPress < 100)
        {
            triggerScreenShotMessage(true);
        }
        // canClickToRestart is set only by ShowGameOverPanel, so any tap after a game over reloads
        // the scene.
        if (canClickToRestart && Input.GetMouseButtonDown(0)) {
			Restart();
        }

		// The balls label refreshes every frame only after Challenge4, 6 or 7 has turned
		// activeBalls on.
		if (activeBalls){
			gamePanel.balls.text = "" + instance.data.balls;
		}
	}

	public void Restart() {
		DSUtil.CustomEventAnalytics("restart", "challenge");
		Application.LoadLevel(Application.loadedLevel);
	}


    private void StitchClosed(object sender, System.EventArgs e) {
        ShowGameOverPanel();
    }

	
	/// <summary>
	/// Needs Start to have set instance.
	/// </summary>
	public static void AddScore(int value) {
        instance.AddScoreInternal(value);
	}
	
	public static void AddThrownBall(Rigidbody2D ball) {
		// Balls are counted when thrown, not when scored, so the challenges that limit balls see
		// every delivery.
		instance.data.balls++;
		instance.playballs.Add(ball);
	}

    private bool stitchFailedToLoad;
    private void ShowGameOverPanel() {
        // No game-over panel is shown once the win menu is open; the total label shows the
        // PlayerPrefs "Target" value, or 0 if none is stored.
        if (winMenu.active == false)
        {
            canClickToRestart = true;
            GameOverPanel panel = gameOverPanel;
            panel.controller.transform.position = panel.visiblePosition;
            panel.runs.text = gamePanel.runs.text;
            panel.balls.text = gamePanel.balls.text;
            panel.totalScore.text = "" + PlayerPrefs.GetInt("Target", 0);
        }
    }

    private void AddScoreInternal(int value) {
		if (Over) return;
		
		if (value > 0) {
			AudioSource.PlayClipAtPoint(soundForScore[value], Vector3.zero);
			instance.data.runs += value;
        }

		// A dismissal ends the game only if the challenge is not already won.
		if (value < 1 && winMenu.active == false) {
			AudioSource.PlayClipAtPoint(howzat, Vector3.zero);
			Over = true;
            ShowGameOverPanel();
        }
        // The rule also runs for dismissals, so a zero result breaks a fours or sixes streak. A
        // level outside 0 to 9 runs no rule, and a missing "level" key reads as 0, which selects
        // Challenge1.
        if (winMenu.active == false) {

            switch (PlayerPrefs.GetInt("level"))
            {
                case 0:
                    Challenge1(value);
                    break;
                case 1:
                    Challenge2(value);
                    break;
                case 2:
                    Challenge3(value);
                    break;
                case 3:
                    Challenge4(value);
                    break;
                case 4:
                    Challenge5(value);
                    break;
                case 5:
                    Challenge6(value);
                    break;
                case 6:
                    Challenge7(value);
                    break;
                case 7:
                    Challenge8(value);
                    break;
                case 8:
                    Challenge9(value);
                    break;
                case 9:
                    Challenge10(value);
                    break;
            }
		}
	}

    void Challenge1(int value) {
        MainMenuController.m_siNoAd++; 

        // Two fours in a row win: 4, 4 wins, while 4, 6, 4 clears the streak at the 6 and ends
        // with a count of one. The fours label shows the current streak, not a total.
        if (value == 4)
        {
            consective.Add(value);
            instance.data.fours++;
            gamePanel.fours.text = "" + instance.data.fours;
            if (consective.Count >= 2)
            {
                winMenu.SetActive(true);
            }
        }
        else
        {
            consective.Clear();
            instance.data.fours = 0;
            gamePanel.fours.text = "0";
        }
        print("challenge 1");
    }
    void Challenge2(int value) {
        MainMenuController.m_siNoAd++;

        // Same streak rule as Challenge1, applied to sixes.
        if (value == 6)
        {
            consective.Add(value);
            instance.data.sixes++;
            gamePanel.sixes.text = "" + instance.data.sixes;
            if (consective.Count >= 2)
            {
                winMenu.SetActive(true);
            }
        }
        else
        {
            consective.Clear();
            instance.data.sixes = 0;
            gamePanel.sixes.text = "0";
        }
        print("challenge 2");
    }
    void Challenge3(int value) {
        gamePanel.runs.text = "" + instance.data.runs;

        // Wins once total runs reach 50. The check runs on every result, so a total that jumps
        // past 50 still wins.
        if (instance.data.runs >= 50)
        {
            winMenu.SetActive(true);
        }
        print("challenge 3");
    }
    void Challenge4(int value) {
        activeBalls = true;
        // balls is counted at the throw, so the result of the fiftieth ball already meets this.
        if (instance.data.balls >= 50)
        {
            winMenu.SetActive(true);
        }
        print("challenge 4");
    }
    void Challenge5(int value) {
        gamePanel.runs.text = "" + instance.data.runs;
        if (instance.data.runs >= 10)
        {
            winMenu.SetActive(true);
        }
        print("challenge 5");
    }
    void Challenge6(int value) {
        gamePanel.runs.text = "" + instance.data.runs;
        activeBalls = true;
        if (instance.data.runs >= 50)
        {
            // Both limits are checked only when a result comes in. Reaching 50 runs on ball 20
            // wins, but the same total on ball 21 never can, because balls only grows.
            if (instance.data.balls <= 20) {
                winMenu.SetActive(true);
            }
        }
        print("challenge 6");
    }
    void Challenge7(int value) {
        gamePanel.runs.text = "" + instance.data.runs;
        activeBalls = true;
        // Same rule as Challenge6, with 100 runs within 40 balls.
        if (instance.data.runs >= 100)
        {
            if (instance.data.balls <= 40) {
                winMenu.SetActive(true);
            }
        }
        print("challenge 7");
    }

    void Challenge8(int value) {
        // Four sixes in a row win; any other result, a dismissal included, resets the streak and
        // the sixes label.
        if (value == 6)
        {
            consective.Add(value);
            instance.data.sixes++;
            gamePanel.sixes.text = "" + instance.data.sixes;
            if (consective.Count >= 4)
            {
                winMenu.SetActive(true);
            }
        }
        else
        {
            consective.Clear();
            instance.data.sixes = 0;
            gamePanel.sixes.text = "0";
        }
        print("challenge 8");
    }

    void Challenge9(int value) {
        gamePanel.runs.text = "" + instance.data.runs;

        // A total-runs target of 200 with no ball limit; Challenge10 uses 300.
        if (instance.data.runs >= 200)
        {
            winMenu.SetActive(true);
        }
        print("challenge 9");
    }

    void Challenge10(int value) {
        gamePanel.runs.text = "" + instance.data.runs;

        if (instance.data.runs >= 300)
        {
            winMenu.SetActive(true);
        }
        print("challenge 10");
    }
}
