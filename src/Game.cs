/*
 * Runs the main best-score innings. Each thrown ball and each hit result reach the scene's single
 * instance through the static AddThrownBall and AddScore, which update runs, hits, balls and the
 * strike-rate text until a result below one ends the innings. ShowGameOverPanel then records a new
 * high score under a separate key for plain and continued innings, and offers continue buttons. A
 * continue, paid by rewarded ad or coins, writes the innings to PlayerPrefs with a flag and
 * reloads the scene; Start reads that flag back and resumes. A screenshot is taken three frames
 * after its button, once the screenshot text is shown and the button hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class Game : MonoBehaviour {
    /// <summary>
    /// Static, so it outlives the scene reload done by Restart. It is true while the innings is a
    /// continued one, which switches the high-score key, the leaderboard and the "(c)" label.
    /// </summary>
    public static bool m_sbLbContinue = false;
    /// <summary>
    /// Counts continues across reloads. Start increments it on a resumed innings and zeroes it on a
    /// fresh one, and ShowGameOverPanel offers more continues only while it is below
    /// m_ciMaxContinue.
    /// </summary>
    public static int m_siContinueCount = 0;
	public AudioClip howzat;
	public AudioClip[] soundForScore;
	public AudioClip highScoreSound;
	public AudioClip highScoreSound2;
	public AudioClip highScoreSound3;

    /// <summary>
    /// Upper limit on continues, and also the value passed to Purchaser.useCoins when a continue is
    /// paid with coins.
    /// </summary>
    public const int m_ciMaxContinue = 50;

	[System.Serializable]
	public class GamePanel
	{
		public TextMesh runs;
        public TextMesh strikeRate;
        public TextMesh highScore;
    }
	
	[System.Serializable]
	public class GameOverPanel
	{
		public GameObject controller;
		public Vector3 visiblePosition;
		public Vector3 invisiblePosition;
		public UILabel runs;
		public UILabel strikeRate;
		public UILabel totalScore;
	}
	
	/// <summary>
	/// Per-innings tally of runs scored, scoring hits and balls thrown (counted by AddThrownBall);
	/// saveData and loadData carry it across a continue.
	/// </summary>
	private class GameData
	{
		public int runs = 0;
		public int hits = 0;
		public int balls = 0;
	}
	
	/// <summary>
	/// Set in Start; the static AddScore and AddThrownBall go through it, so they need Start to
	/// have run first.
	/// </summary>
	public static Game instance;
	public ScoreVFX scoreVFX;
	public GameOverPanel gameOverPanel;
	public Text screenShotText;
	public Button screenShotButton;
    public Button btnBackEndGame;
    public Button btnContinueAdEndGame;
    public Button btnContinueAdEndGameUnity;
    public Button btnContinueSpendCoinsEndGame;
    public Button btnSeeHighScoreLeaderboard;
    public Button btnReStart;
    public Text textHighScoreCongrats;
    public Text textContinuesAllowed;
	
	public GamePanel gamePanel;
	private bool canClickToRestart;
	public TextMesh textMeshTouchToRestart;
	private GameData data;
	public static bool Over {get;private set;}
    public string bannerID = "YOUR_ADMOB_BANNER_ID";
    public string stitchID = "YOUR_ADMOB_STITCH_ID";
    private bool m_bButtonMainMenu = false;
    private bool m_bRespondingToButtonClick = false;
    private bool bSpendingCoins = false;
    private int iContinue = 0;
    /// <summary>
    /// Format slots are {0} continues used, {1} the limit and {2} the plural suffix; with one
    /// continue used it reads "Continued 1 time of 50 continues allowed.", otherwise "times".
    /// </summary>
    const string cstrFormatContinueTimes = "Continued {0} time{2} of {1} continues allowed.";

    /// <summary>
    /// Read once in Start, so checks during the innings compare against the record as it stood
    /// before it; oldHighc is the record for continued innings.
    /// </summary>
    private int oldHigh;
    private int oldHighc;

	private List<Rigidbody2D> playballs = new List<Rigidbody2D>();
    private int iFrameCount = 100;
    private int iGameOverFreeze = 0;
    private const int ciFramesFreezeAfterEnd = 300;
    private bool stitchFailedToLoad;
    private int m_iCounter = -1;
    private bool m_bToDoScreenShot = false;

	void Start()
	{
        oldHigh = PlayerPrefs.GetInt("High Score", 0);
        oldHighc = PlayerPrefs.GetInt("High Score_cont", 0);
        instance = this;

		foreach(Rigidbody2D ball in playballs) {
			if (ball)
				Destroy(ball.gameObject);
		}
		playballs.Clear();
		Over = false;
		gamePanel.runs.text = "0";
		gamePanel.strikeRate.text = "0.00";
        // Overwritten at the end of Start once the continue state is known.
        gamePanel.highScore.text = m_sbLbContinue?oldHighc.ToString()+" c":oldHigh.ToString();
		
		data = new GameData();
        gameOverPanel.controller.transform.position = gameOverPanel.invisiblePosition;

        screenShotText.gameObject.SetActive(false);
        btnBackEndGame.gameObject.SetActive(false);
        btnContinueAdEndGame.gameObject.SetActive(false);
        btnContinueAdEndGameUnity.gameObject.SetActive(false);
        btnContinueSpendCoinsEndGame.gameObject.SetActive(false);
        textMeshTouchToRestart.gameObject.SetActive(false);
        btnSeeHighScoreLeaderboard.gameObject.SetActive(false);
        textHighScoreCongrats.gameObject.SetActive(false);
        btnReStart.gameObject.SetActive(false);
        textContinuesAllowed.gameObject.SetActive(false);

        // loadData sets iContinue from the saved flag and, when it is 1, restores the saved
        // tallies before the check below.
        loadData();
        if (iContinue == 1)
        {
            m_siContinueCount++;
            m_sbLbContinue = true;
            // Taking one run off and re-adding it through AddScore refreshes the runs and
            // strike-rate text and plays the score sound; saved runs 37 become 36, then 37 again,
            // while hits goes up by one.
            data.runs--;
            AddScore(1); // We only do 'continue' for results of Howzat
        }
        else
        {
            m_sbLbContinue = false;
            m_siContinueCount = 0;
        }
        gamePanel.highScore.text = m_sbLbContinue ? oldHighc.ToString() + "(c)" : oldHigh.ToString();
    }

    void Update()
    {
        // Frame counter used to time the screenshot steps relative to btnScreenShot.
        iFrameCount++;
        if (m_iCounter != -1)
        {
            // The share runs three frames after btnScreenShot, which has already shown the
            // screenshot text and hidden the button.
            if (iFrameCount - m_iCounter == 3)
            {
                ScreenShot.instance.btnShareClick();
            }
            // From the sixth frame on, the button comes back and the timer is disarmed by
            // resetting the counter to -1.
            if (iFrameCount - m_iCounter > 5)
            {
                screenShotText.gameObject.SetActive(false);
                screenShotButton.gameObject.SetActive(true);
                m_iCounter = -1;
            }
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            DSUtil.CustomEventAnalytics("backpress", "bestscore");
            Application.LoadLevel("MainMenu");
        }
    }

    public void backEndGame() {
        m_bButtonMainMenu = true;
        Application.LoadLevel("MainMenu");
    }

    void advertDoneAdmob()
    {
        DSUtil.CustomEventAnalytics("best_score_btn_rewarded_ad_success", "admob");
        advertDone();
    }

    /// <summary>
    /// Success path shared by both rewarded-ad providers: saveData sets the continue flag before
    /// the reload, so the next Start resumes this innings instead of starting fresh.
    /// </summary>
    void advertDone()
    {
        saveData();
        Restart();
    }

    public void highScoreShowLeaderBoard() {
        m_bRespondingToButtonClick = true;
        if (GPGDemo.isAuthActive())
        {
            // The leaderboard follows the mode of the innings just played.
            GPGDemo.OnShowLeaderBoard(m_sbLbContinue ? "YOUR_LEADERBOARD_ID_BEST_SCORE_CONT" : "YOUR_LEADERBOARD_ID_BEST_SCORE");
        }
        else
        {
            textHighScoreCongrats.text = "Please Sign-In to Google Play Gaming Services to see Leaderboards";
        }
    }

    public void SpendCoinsContinueEndGame() {
        m_bRespondingToButtonClick = true;
        if (!bSpendingCoins)
        {
            bSpendingCoins = true;
            // A false result from useCoins clears the guard and returns, so nothing is saved and
            // the scene is not reloaded.
            if (!Purchaser.useCoins(m_ciMaxContinue))
            {
                bSpendingCoins = false;
                return;
            }
        }
        saveData();
        Restart();
    }

    public void AdvertContinueEndGame() {
        m_bRespondingToButtonClick = true;

        DSUtil.CustomEventAnalytics("best_score_btn_rewarded_ad_try", "admob");
        // advertDoneAdmob is passed as the completion callback; the save and reload happen only
        // when it is invoked.
        if (GoogleMobileAdsRewarded.instance.showAd(advertDoneAdmob))
        {
        }
    }

    public void AdvertContinueEndGameUnity()
    {
        m_bRespondingToButtonClick = true;

        ShowRewardedAdUnity();
    }

    public void btnRestart()
    {
        // With no continue flag saved, the reload that follows is treated by Start as a fresh
        // innings, and the continue count is zeroed.
        GoogleMobileAdsBanner.instance.ShowInterstitial();
        Restart();
    }

    public void Restart() {
        DSUtil.CustomEventAnalytics("bestscore_btn_restart");
        // Reloading the active scene runs Start again, which decides from the saved flag whether
        // this is a continue.
        Application.LoadLevel(Application.loadedLevel);
    }

    private void StitchClosed(object sender, System.EventArgs e) {
        ShowGameOverPanel();
    }

	/// <summary>
	/// Static entry point for results: a value above zero adds runs, and zero or below ends the
	/// innings.
	/// </summary>
	public static void AddScore(int value) {
		instance.AddScoreInternal(value);
	}
	
	public static void AddThrownBall(Rigidbody2D ball) {
		instance.data.balls++;
		instance.playballs.Add(ball);
	}

    private void saveData()
    {
        PlayerPrefs.SetInt("bs_runs", data.runs);
        PlayerPrefs.SetInt("bs_balls", data.balls);
        PlayerPrefs.SetInt("bs_hits", data.hits);
        // Setting bs_cont to 1 is what marks the next scene load as a continue; Save writes it out
        // before Restart reloads.
        PlayerPrefs.SetInt("bs_cont", 1);
        PlayerPrefs.Save();
    }
    private void loadData()
    {
        iContinue = PlayerPrefs.GetInt("bs_cont", 0);
        if (iContinue == 1)
        {
            data.runs = PlayerPrefs.GetInt("bs_runs", data.runs);
            data.balls = PlayerPrefs.GetInt("bs_balls", data.balls);
            data.hits = PlayerPrefs.GetInt("bs_hits", data.hits);
            // The flag is cleared at once, so a later reload without a new save starts a fresh
            // innings.
            PlayerPrefs.SetInt("bs_cont", 0);
            PlayerPrefs.Save();
        }
    }
    private void ShowGameOverPanel() {
        canClickToRestart = true;
        GameOverPanel panel = gameOverPanel;
		panel.controller.transform.position = panel.visiblePosition;
		panel.runs.text = gamePanel.runs.text;
		panel.strikeRate.text = gamePanel.strikeRate.text;
        // data.runs is already an int, so the rounding leaves it unchanged.
        int totalscoreexpected = Mathf.RoundToInt(data.runs);
        panel.totalScore.text = totalscoreexpected.ToString();

        // Each mode is compared with its own record. A plain innings of 42 against oldHigh 40
        // writes "High Score"; the same 42 in a continued innings is checked against oldHighc and
        // writes "High Score_cont".
        if ((!m_sbLbContinue && totalscoreexpected > oldHigh) ||
            (m_sbLbContinue && totalscoreexpected > oldHighc)) {
            if (!m_sbLbContinue && totalscoreexpected > oldHigh)
            {
                PlayerPrefs.SetInt("High Score", totalscoreexpected);
                textHighScoreCongrats.gameObject.SetActive(true);
                btnSeeHighScoreLeaderboard.gameObject.SetActive(true);
                PlayerPrefs.Save();
            }
            if (m_sbLbContinue && totalscoreexpected > oldHighc)
            {
                PlayerPrefs.SetInt("High Score_cont", totalscoreexpected);
                textHighScoreCongrats.gameObject.SetActive(true);
                btnSeeHighScoreLeaderboard.gameObject.SetActive(true);
                PlayerPrefs.Save();
            }
            DSUtil.CustomEventAnalytics("bestscore_highscore", m_sbLbContinue?"continued_game":"not_continued");
            GPGDemo.addLb(totalscoreexpected, m_sbLbContinue ? "YOUR_LEADERBOARD_ID_BEST_SCORE_CONT" : "YOUR_LEADERBOARD_ID_BEST_SCORE");

            // Add sound for High Score
            AudioSource clip = gameObject.GetComponent<AudioSource>();
            // Set to loop, so the high-score sound keeps playing until the scene reloads.
            clip.loop = true;
            clip.volume = 1.0f;
            clip.clip = highScoreSound3;
			clip.Play();
        }

        iGameOverFreeze = iFrameCount + ciFramesFreezeAfterEnd;
        btnBackEndGame.gameObject.SetActive(true);
        btnReStart.gameObject.SetActive(true);
        // Continue buttons appear only while continues remain; after 50 continues only the back
        // and restart buttons are shown.
        if (m_siContinueCount < m_ciMaxContinue)
        {
            textMeshTouchToRestart.text = string.Format(cstrFormatContinueTimes, m_siContinueCount, m_ciMaxContinue, m_siContinueCount == 1 ? string.Empty : "s");
            textMeshTouchToRestart.gameObject.SetActive(true);
            textContinuesAllowed.text = string.Format(cstrFormatContinueTimes, m_siContinueCount, m_ciMaxContinue, m_siContinueCount == 1 ? string.Empty : "s"); ;
            btnContinueAdEndGame.gameObject.SetActive(true);
            btnContinueAdEndGameUnity.gameObject.SetActive(true);
            btnContinueSpendCoinsEndGame.gameObject.SetActive(true);
        }
    }

	private void AddScoreInternal (int value) {
		// Once the innings is over, later results, including those from balls still in play, are
		// ignored.
		if (Over) return;

        if (value > 0) {
			// value indexes soundForScore directly, so the array needs an entry for every run
			// value that can be scored.
			AudioSource.PlayClipAtPoint(soundForScore[value], Vector3.zero);

		    // Add sound for High Score
            if (!m_sbLbContinue) {
                // The sound plays only on the hit that crosses the old record. With oldHigh 40,
                // runs 38 and a 4 it plays (38 < 40 and 42 > 40); a hit that lands exactly on 40
                // does not.
                if (data.runs < oldHigh && data.runs + value > oldHigh) {
                    AudioSource clip = gameObject.GetComponent<AudioSource>();
                    clip.volume = 1.0f;
                    clip.clip = m_sbLbContinue?highScoreSound2:highScoreSound;
                    clip.Play();
                }
            }
            else
            {
                // Same crossing test, against the record for continued innings.
                if (data.runs < oldHighc && data.runs + value > oldHighc)
                {
                    AudioSource clip = gameObject.GetComponent<AudioSource>();
                    clip.volume = 1.0f;
                    clip.clip = m_sbLbContinue ? highScoreSound2 : highScoreSound;
                    clip.Play();
                }
            }

            data.runs += value;
            data.hits ++;
            // Strike rate is runs per ball thrown; 45 runs from 30 balls shows 1.50.
            float sr = (float)data.runs/(float)data.balls;
			gamePanel.runs.text = data.runs.ToString();
			gamePanel.strikeRate.text = sr.ToString("#0.00");
		}
		
		// Any value below one is a dismissal: the innings ends and the game-over panel is built in
		// the same call.
		if (value < 1) {
            AudioSource.PlayClipAtPoint(howzat, Vector3.zero);
            Over = true;
            iGameOverFreeze = iFrameCount + ciFramesFreezeAfterEnd;
            ShowGameOverPanel();
		}
	}

    public void btnScreenShot()
    {
        DSUtil.CustomEventAnalytics("best_score_btn_screenshot");
        m_bToDoScreenShot = true;
        screenShotText.gameObject.SetActive(true);
        screenShotButton.gameObject.SetActive(false);
        // Arms the timer that Update checks; the share runs three frames later.
        m_iCounter = iFrameCount;
    }

    public void ShowRewardedAdUnity()
    {
        DSUtil.CustomEventAnalytics("best_score_btn_rewarded_ad_try", "unity");
        // If no rewarded video is ready, nothing is shown and the game-over screen stays.
        if (Advertisement.IsReady("rewardedVideo"))
        {
            DSUtil.CustomEventAnalytics("best_score_btn_rewarded_ad_started", "unity");
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        // Only a finished video grants the continue; a skipped or failed one is logged and the
        // game stays over.
        switch (result)
        {
            case ShowResult.Finished:
                DSUtil.CustomEventAnalytics("best_score_btn_rewarded_ad_success", "unity");
                advertDone();
                break;
            case ShowResult.Skipped:
                DSUtil.CustomEventAnalytics("best_score_btn_rewarded_ad_skipped", "unity");
                Debug.Log("com.obverex.bscricket unity-ads : The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                DSUtil.CustomEventAnalytics("best_score_btn_rewarded_ad_failed", "unity");
                Debug.LogError("com.obverex.bscricket unity-ads : The ad failed to be shown.");
                break;
        }
    }
}
