/*
 * Drives the game's main menu. It switches panels and groups of UI objects on and off, starts play
 * modes by loading scenes, and lets the player browse captured screenshots. It also shows short
 * status messages and opens outside pages or share and feedback intents. Play buttons play a click
 * sound and load a scene after a short real-time delay, or, while the static expiry flag is set,
 * pass the same load method to a rewarded ad as its callback. Update runs each frame to show
 * pending coin grants, hide the message on selection change, input or frame-count timeout, and
 * handle the Escape key.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using Firebase.Analytics;

public class MainMenuController : MonoBehaviour
{
    private const bool cbExpire = true;
    /// <summary>
    /// Static, so it outlives scene loads; while true, each play button goes through a rewarded ad
    /// instead of starting directly, and checkExpire resets it on every Awake.
    /// </summary>
    public static bool m_sbIsExpired = false;
    public GameObject PlayMenu;
    public GameObject StroyMode;
    public GameObject Store;
    public GameObject Shop;
    public GameObject ContactUs;
    public GameObject Options;
    public GameObject Credits;
    public GameObject[] TopBarButtons;
    public GameObject[] HandAndArrows;
    public GameObject[] BannerView;
    public GameObject SoundClick;
    public GameObject Loading;
    public Text txtMsg;
    public Text txtSSMsg;
    public Text txtAboutCoinMsg;
    /// <summary>
    /// Holds the last visibility given to gameObjToHide through showObj; being static, it can be
    /// read without a reference to this menu.
    /// </summary>
    public static bool m_sbShowObj = true;
    public GameObject[] gameObjToHide;
    public GameObject[] gameObjToHidePreviewScreenShot;
    public GameObject[] gameObjToHideMore_ForPreviewScreenShot;
    public GameObject[] gameObjToHide_ForCoinShop;
    public GameObject[] gameObjToHide_ForContactUs;
    public Button btnGooglePlayLatest;
    public Button btnConsole;
    /// <summary>
    /// Set to true in Start and in each panel-opening method; nothing in this class clears it.
    /// </summary>
    public static bool m_sbMainMenuPrev = true;
    private DateTime cExpiryDate = new DateTime(2099, 6, 30);
    public string strExpiredMessage = string.Empty;
    public string strMotd = string.Empty;
    /// <summary>
    /// Assigned in Awake, so the most recently woken menu owns it.
    /// </summary>
    public static MainMenuController instance;
    public Image ssPreviewImage;
    /// <summary>
    /// Coroutine used by the play buttons: plays the click clip, waits 0.1 s in real time so a zero
    /// timeScale doesn't hold it, then invokes the callback when one is given.
    /// </summary>
    private IEnumerator implem_Click(GoogleMobileAdsRewarded.RewardResulVoidtDelegate d1)
    {
        ClickSound();
        yield return new WaitForSecondsRealtime(0.1f);
        if (d1 != null) { d1(); }
    }
    public UnityEngine.UI.Button ChallengePanelBackButton;
    public AudioClip UiBeepFx;


    /// <summary>
    /// Plays the clip at the world origin through a temporary audio source; does nothing when no
    /// clip is assigned.
    /// </summary>
    void ClickSound() {
        if (UiBeepFx != null)
        {
            AudioSource.PlayClipAtPoint(UiBeepFx, Vector3.zero);
        }

    }

	/// <summary>
	/// Returns from the Store, Shop or Contact Us panel to the play menu. Only the first active
	/// panel in that order is closed, along with any extra object group shown for it. The main
	/// group is then restored and the back button hidden. Escape in Update calls this too.
	/// </summary>
	public void ChallengePanelBackButtonClick()
	{
        DSUtil.CustomEventAnalytics("mm_challenge_back_btn");

        PlayMenu.SetActive(true);
        if (Store.gameObject.activeSelf)
        {
            Store.gameObject.SetActive(false);
        }
        else if (Shop.gameObject.activeSelf)
        {
            showObj(false, ref gameObjToHide_ForCoinShop);
            Shop.gameObject.SetActive(false);
        }
        else if (ContactUs.gameObject.activeSelf)
        {
            // Checked for null because showObj loops over the array without a check.
            if (gameObjToHide_ForContactUs != null)
            {
                showObj(false, ref gameObjToHide_ForContactUs);
            }
            ContactUs.gameObject.SetActive(false);
        }
        showObj(true, ref gameObjToHide);
        this.ChallengePanelBackButton.gameObject.SetActive(false);
    }

    /// <summary>
    /// Starts quick play after clearing the continue flags. While expired, the message is shown
    /// without timed removal and the scene load is handed to a rewarded ad; if showAd returns
    /// false, the message gains a wait notice. Otherwise the load runs after the click delay.
    /// </summary>
    public void Quick_Play()
    {
        Game.m_sbLbContinue = false;
        DSUtil.CustomEventAnalytics("mm_btn_bestscore");
        PlayerPrefs.SetInt("bs_cont", 0);
        #region RewardVideoAd
        if (m_sbIsExpired)
        {
            setMessageText(strExpiredMessage, true, false);
            if (!GoogleMobileAdsRewarded.instance.showAd(Quick_Play_Implem))
            {
                setMessageText("Loading Video... Please Wait a few Seconds." + strExpiredMessage, true, false);
            }
        }
        else
        {
            StartCoroutine(implem_Click(Quick_Play_Implem));
        }
        #endregion
    }
    /// <summary>
    /// Shows or hides the update button, tolerating an unassigned reference.
    /// </summary>
    public void ShowUpdateBtn(bool b1)
    {
        if(btnGooglePlayLatest != null)
        {
            btnGooglePlayLatest.gameObject.SetActive(b1);
        }
    }
    /// <summary>
    /// Hides the banner, marks quick play in prefs (Start resets the same key to 0) and shows the
    /// loading overlay before the scene load.
    /// </summary>
    public void Quick_Play_Implem()
    {
        GoogleMobileAdsBanner.instance.showBanner(false);
        PlayerPrefs.SetInt("QucikBtn", 1);
        Loading.SetActive(true);
        Application.LoadLevel("InfinitPlay");
    }
    public static GameObject myGameObject;
    /// <summary>
    /// Creates the ad host object once per app run. The object is kept with DontDestroyOnLoad and
    /// the reference is static, so a later visit to the menu scene finds it set and adds nothing.
    /// Start calls this before it uses GoogleMobileAdsBanner.instance.
    /// </summary>
    public void initAdmobFirstScene()
    {
        if (myGameObject == null)
        {
            myGameObject = new GameObject("myBannerAdObject");
            myGameObject.AddComponent<GoogleMobileAdsBanner>();
            myGameObject.AddComponent<GoogleMobileAdsRewarded>();
            DontDestroyOnLoad(myGameObject);
        }

    }
    void initAdmobAlreadyCreated()
    {
    }
    /// <summary>
    /// Setting the marker to -1 stops updateMessage from timing out a message that is already gone.
    /// </summary>
    public void hideMessage()
    {
        iFrameCountMsg = -1;
        txtMsg.text = string.Empty;
        txtMsg.gameObject.SetActive(false);
    }
    /// <summary>
    /// Undoes shareScreenShot group by group, brings the banner back and clears the message through
    /// the static instance.
    /// </summary>
    public void btnScreenShotShareBack()
    {
        DSUtil.CustomEventAnalytics("mm_screenshotmgr_btn_back");
        GoogleMobileAdsBanner.instance.showBanner();
        showObj(false, ref gameObjToHidePreviewScreenShot);
        showObj(true, ref gameObjToHideMore_ForPreviewScreenShot);
        m_bScreenshotShare = false;
        showObj(true, ref gameObjToHide);
        instance.setMessageText(string.Empty);
    }

    /// <summary>
    /// Name of the UI object selected when the current message was set; Update hides the message
    /// once the selection names a different object.
    /// </summary>
    string strPrevCurrent;
    /// <summary>
    /// While true, Escape leaves the screenshot viewer instead of closing panels or quitting.
    /// </summary>
    public bool m_bScreenshotShare;

    #region backbutton
    /// <summary>
    /// Armed by the first Escape on the bare menu. A second Escape while it is set quits; a touch,
    /// a held left mouse button or a selection change disarms it.
    /// </summary>
    private bool m_bBackPressed;
    /// <summary>
    /// Runs in a fixed order each frame: pending coins, then message removal on selection change or
    /// input, then the frame-count timeout, and Escape last. An Escape that arms the quit prompt
    /// therefore isn't checked against input until the next frame.
    /// </summary>
    public void Update()
    {
        if (Purchaser.m_sbGiveShow)
        {
            handleCoinsGiven();
        }
        bool bInputMsgResetPossible = false;
        bool bMouse = false;
        bool bTouch = false;

        bInputMsgResetPossible = (EventSystem.current != null) && (EventSystem.current.currentSelectedGameObject != null) && strPrevCurrent != EventSystem.current.currentSelectedGameObject.name;
        if (bInputMsgResetPossible)
        {
            if (m_bBackPressed) m_bBackPressed = false;
            hideMessage();
        }
        bMouse = Input.GetMouseButton(0);
        bTouch = Input.touchCount >= 1;

        // A quick-remove message is dropped on the next pass here even without input; the back
        // prompt waits for a touch or the left mouse button.
        if (m_bBackPressed || m_bQuickRemoveMsg)
        {
            if (bMouse || bTouch || m_bQuickRemoveMsg)
            {
                m_bBackPressed = false;
                m_bQuickRemoveMsg = false;
                hideMessage();
            }
        }

        updateMessage();
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (m_bScreenshotShare)
            {
                btnScreenShotShareBack();
            }
            else if (Store.activeSelf || Shop.activeSelf || ContactUs.activeSelf)
            {
                ChallengePanelBackButtonClick();
            }
            else if (m_bBackPressed)
            {
                Application.Quit();
            }
            else
            {
                // The prompt is set without timed removal, so it stays until input or a selection
                // change clears it, leaving time for the second Escape.
                m_bBackPressed = true;
                setMessageText("Press [Back] again to Quit", false);
                bInputMsgResetPossible = (EventSystem.current != null) && (EventSystem.current.currentSelectedGameObject != null);
                if (bInputMsgResetPossible && strPrevCurrent != EventSystem.current.currentSelectedGameObject.name)
                {
                    strPrevCurrent = EventSystem.current.currentSelectedGameObject.name;
                }

            }
        }

    }
    #endregion backbutton

    #region worldcup
    /// <summary>
    /// Same flow as Quick_Play for the world cup scene, resetting its own continue key.
    /// </summary>
    public void WorldCup()
    {
        DSUtil.CustomEventAnalytics("mm_btn_worldcup");
        PlayerPrefs.SetInt("bs_cont_wc", 0);
        #region RewardVideoAd
        if (m_sbIsExpired)
        {
            setMessageText(strExpiredMessage, true, false);
            if (!GoogleMobileAdsRewarded.instance.showAd(WorldCup_Implem))
            {
                setMessageText("Loading Video... Please Wait a few Seconds." + strExpiredMessage, true, false);
            }
        }
        else
        {
            StartCoroutine(implem_Click(WorldCup_Implem));
        }
        #endregion
    }

    /// <summary>
    /// Mirrors Quick_Play_Implem without setting the quick-play pref.
    /// </summary>
    public void WorldCup_Implem()
    {
        GoogleMobileAdsBanner.instance.showBanner(false);
        Loading.SetActive(true);
        Application.LoadLevel("Worldcup");
        print("aaaaaaaaa");
    }
    #endregion worldcup

    public void MoreGames()
    {
        DSUtil.CustomEventAnalytics("mm_btn_more_games");
        MoreAppsBelvodor();

    }
    public void MoreAppsBelvodor()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
    }
    /// <summary>
    /// Being virtual, a subclass can replace it; this version sends one fixed text through the
    /// Android share helper.
    /// </summary>
    public virtual void ShareApp()
    {
        DSUtil.CustomEventAnalytics("mm_btn_share_app");
        DSUnityAndroidUtils.instance.openShareIntent("Check out - Lorlavex Cricket for Android - A Cricket Game with realistic batting and real world teams from different countries! @lorlavex|https://play.google.com/store/apps/details?id=com.belvodortech.bscricket");
    }

    /// <summary>
    /// Steps forward with wrap-around: with 3 screenshots, index 2 goes to (2 + 1) % 3 = 0. With
    /// none, nothing changes.
    /// </summary>
    public void btnNextSS()
    {
        DSUtil.CustomEventAnalytics("mm_screenshotmgr_btn_next_ss");
        if (ScreenShot.ssCount > 0)
        {
            ScreenShot.ssLastClicked = (ScreenShot.ssLastClicked + 1) % ScreenShot.ssCount;
            updateSSText();
        }
    }
    /// <summary>
    /// Shows the screenshot at ssLastClicked in the preview. An index of -1 leaves the preview
    /// empty, and a missing texture shows a grey translucent placeholder. The caption is uppercased
    /// and numbers the shot from 1, or gives only the total when the count is zero.
    /// </summary>
    void updateSSText()
    {
        // The sprite made here for the screenshot shown last is released before it is replaced.
        if (ssPreviewImage.sprite != null) Destroy(ssPreviewImage.sprite);
        if (ScreenShot.ssLastClicked == -1)
        {

            ssPreviewImage.sprite = null;
        }
        else
        {
            Texture2D tex = ScreenShot.ssa[ScreenShot.ssLastClicked];
            if(tex != null)
            {
                ssPreviewImage.color = Color.white;
                // The sprite covers the whole texture with a centred pivot.
                ssPreviewImage.sprite = Sprite.Create(tex, new Rect(0.0f, 0.0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            }
            else
            {
                ssPreviewImage.color = new Color32(128,128,128, 190);
                ssPreviewImage.sprite = null;

            }
        }
        txtSSMsg.text = (ScreenShot.ssCount > 0) ? (string.Format("Viewing Screenshot: {0}\nTotal Screenshots: {1}", (ScreenShot.ssLastClicked + 1), ScreenShot.ssCount).ToUpper()) : (string.Format("\nTotal Screenshots: {1}", ScreenShot.ssLastClicked, ScreenShot.ssCount).ToUpper());
    }
    /// <summary>
    /// Steps back with wrap-around. Adding ssCount keeps the left operand non-negative, since C# %
    /// keeps the dividend's sign: with 3 shots, index 0 becomes (3 + 0 - 1) % 3 = 2.
    /// </summary>
    public void btnPrevSS()
    {
        DSUtil.CustomEventAnalytics("mm_screenshotmgr_btn_prev_ss");
        if (ScreenShot.ssCount > 0)
        {
            ScreenShot.ssLastClicked = (ScreenShot.ssCount + ScreenShot.ssLastClicked - 1) % ScreenShot.ssCount;
            updateSSText();
        }
    }
    /// <summary>
    /// Resets the viewer to empty: no current index, zero count and the grey placeholder, then
    /// refreshes the caption to show a total of 0.
    /// </summary>
    public void btnDeleteAllSS()
    {
        DSUtil.CustomEventAnalytics("mm_screenshotmgr_btn_delete_all_ss");
        ScreenShot.ssLastClicked = -1;
        ScreenShot.ssCount = 0;
        ssPreviewImage.sprite = null;
        ssPreviewImage.color = new Color32(128, 128, 128, 190);
        updateSSText();
    }

    /// <summary>
    /// Sets every object in the group active or inactive; a null array or element throws. The array
    /// is compared by reference with gameObjToHide. For that group, m_sbShowObj follows the change
    /// and the update button shows only when the group is shown and the "showupdatebtn" pref is 1.
    /// Any other group hides the update button.
    /// </summary>
    void showObj(bool b1, ref GameObject[] gameObjToHideIn)
    {
        if (gameObjToHideIn == gameObjToHide)
        {
            m_sbShowObj = b1;
        }
        for (int i = 0; i < gameObjToHideIn.Length; i++)
        {
            gameObjToHideIn[i].SetActive(b1);
        }
        if (gameObjToHideIn == gameObjToHide)
        {
            ShowUpdateBtn(b1 && PlayerPrefs.GetInt("showupdatebtn", 0) == 1);

        }
        else
        {
            ShowUpdateBtn(false);
        }
    }

    /// <summary>
    /// Same gating as Quick_Play, but when not expired the panel opens at once, with no click sound
    /// or delay.
    /// </summary>
    public void Challenge()
    {
        DSUtil.CustomEventAnalytics("mm_btn_challenge");
        #region RewardVideoAd
        if (m_sbIsExpired)
        {
            setMessageText(strExpiredMessage, true, false);
            if (!GoogleMobileAdsRewarded.instance.showAd(Challenge_Implem))
            {
                setMessageText("Loading Video... Please Wait a few Seconds." + strExpiredMessage, true, false);
            }
        }
        else
        {
            Challenge_Implem();
        }
        #endregion
    }

    /// <summary>
    /// Opens the Store panel: hides the banner, the other panels and the main group, increments
    /// m_siPlayCount, and shows the back button that ChallengePanelBackButtonClick uses to return.
    /// </summary>
    public void Challenge_Implem()
    {
        GoogleMobileAdsBanner.instance.showBanner(false);
        m_sbMainMenuPrev = true;

        m_siPlayCount++;
        PlayMenu.SetActive(false);
        StroyMode.SetActive(false);
        Store.SetActive(true);
        Options.SetActive(false);
        showObj(false, ref gameObjToHide);
        Credits.SetActive(false);
        this.ChallengePanelBackButton.gameObject.SetActive(true);
    }

    public void btnShop()
    {
        Shop_Implem();
    }
    public void btnContactUs()
    {
        ContactUs_Implem();
    }

    /// <summary>
    /// Like Challenge_Implem for the Shop. The coin-shop group is shown after the main group is
    /// hidden, and that second showObj call leaves the update button hidden.
    /// </summary>
    public void Shop_Implem()
    {
        GoogleMobileAdsBanner.instance.showBanner(false);
        m_sbMainMenuPrev = true;

        m_siPlayCount++;
        PlayMenu.SetActive(false);
        StroyMode.SetActive(false);
        Shop.SetActive(true);
        Options.SetActive(false);

        showObj(false, ref gameObjToHide);
        Credits.SetActive(false);
        showObj(true, ref gameObjToHide_ForCoinShop);
        this.ChallengePanelBackButton.gameObject.SetActive(true);
    }
    /// <summary>
    /// Like Shop_Implem, for the Contact Us panel and its own object group.
    /// </summary>
    public void ContactUs_Implem()
    {
        GoogleMobileAdsBanner.instance.showBanner(false);
        m_sbMainMenuPrev = true;

        m_siPlayCount++;
        PlayMenu.SetActive(false);
        StroyMode.SetActive(false);
        ContactUs.SetActive(true);
        Options.SetActive(false);

        showObj(false, ref gameObjToHide);
        Credits.SetActive(false);
        showObj(true, ref gameObjToHide_ForContactUs);
        this.ChallengePanelBackButton.gameObject.SetActive(true);
    }

    /// <summary>
    /// Enters the screenshot viewer. It calls ScreenShot's second step with no argument and sets
    /// the flag that routes Escape to btnScreenShotShareBack. It then swaps the main group for the
    /// preview group, hides the extra group and draws the current screenshot.
    /// </summary>
    public void shareScreenShot()
    {
        DSUtil.CustomEventAnalytics("mm_btn_screenshotmgr");
        ScreenShot.instance.screenShotStep2(null);
        m_bScreenshotShare = true;
        GoogleMobileAdsBanner.instance.showBanner(false);

        showObj(false, ref gameObjToHide);
        showObj(true, ref gameObjToHidePreviewScreenShot);
        showObj(false, ref gameObjToHideMore_ForPreviewScreenShot);
        updateSSText();
    }

    /// <summary>
    /// Clears the static expiry flag and shows the latest-version button only while that flag is
    /// set; the expired branch also stores the message the play buttons reuse.
    /// </summary>
    private void checkExpire()
    {
        m_sbIsExpired = false;
        if (m_sbIsExpired)
        {
            setMessageText(strExpiredMessage = "App version " + Application.version + " Expired - Please Get Latest Version from Google Play OR watch forced Ads to Play!");
            btnGooglePlayLatest.gameObject.SetActive(true);
        }
        else
        {
            btnGooglePlayLatest.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Runs before Start: publishes instance, clears leftover message state, then applies the
    /// expiry check.
    /// </summary>
    void Awake()
    {
        instance = this;
        hideMessage();
        checkExpire();
    }
    #region statCollect Message

    /// <summary>
    /// iFrameCount counts updateMessage calls; iFrameCountMsg holds the count when a timed message
    /// was set, or -1 when none is timing out.
    /// </summary>
    int iFrameCount;
    int iFrameCountMsg;
    /// <summary>
    /// Lifetime in frames, not seconds: 600 frames is about 10 s at 60 fps and 20 s at 30 fps.
    /// </summary>
    const int ciMessageFrames = 600;
    /// <summary>
    /// Called once per Update. A timed message set at frame 1000 is removed at frame 1601, the
    /// first frame where 1601 - 1000 &gt; 600, and the coin text is cleared with it.
    /// </summary>
    public void updateMessage()
    {
        iFrameCount++;
        if (iFrameCountMsg != -1 && iFrameCount - iFrameCountMsg > ciMessageFrames)
        {
            iFrameCountMsg = -1;
            txtAboutCoinMsg.text = string.Empty;
            txtAboutCoinMsg.gameObject.SetActive(false);
            hideMessage();
        }
    }
    public string getMessageText()
    {
        return txtMsg.text;
    }
    /// <summary>
    /// Set per message; Update removes such a message on its next pass without waiting for input.
    /// </summary>
    bool m_bQuickRemoveMsg = false;
    /// <summary>
    /// Shows a message and records the selected object's name for Update's selection check. With
    /// bTimedRemoveMsg, the current frame count starts the 600-frame timeout. Without it, the
    /// message stays until input, a selection change or hideMessage.
    /// </summary>
    public void setMessageText(string strMsg, bool bTimedRemoveMsg = true, bool bQuickRemoveMsg = false)
    {
        m_bQuickRemoveMsg = bQuickRemoveMsg;
        txtMsg.text = strMsg;
        
        txtMsg.gameObject.SetActive(true);
        
        if (EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null)
        {
            strPrevCurrent = EventSystem.current.currentSelectedGameObject.name;
        }
        else
        {
            strPrevCurrent = null;
        }

        if (bTimedRemoveMsg)
        {
            iFrameCountMsg = iFrameCount;
        }
        else
        {
            iFrameCountMsg = -1;
        }
    }
    #endregion statCollect Message

    /// <summary>
    /// Static counters kept across scene loads; this class only increments m_siPlayCount, when a
    /// panel opens.
    /// </summary>
    public static int m_siPlayCount = 0;
    public static int m_siNoAd = 0;

    public GameObject[] BtnStop;
    /// <summary>
    /// Resets the menu on scene entry: shows any pending coin grant and clears continue counters
    /// and flags for both game modes. It also makes sure the ad object exists before showing the
    /// banner, then sets the starting panels and group visibility.
    /// </summary>
    void Start()
    {

        if (Purchaser.m_sbGiveShow)
        {
            handleCoinsGiven();
        }
        m_sbMainMenuPrev = true;
        GameWorldCup.m_siContinueCount = 0;
        Game.m_siContinueCount = 0;
        GameWorldCup.m_sbLbContinue = false;
        Game.m_sbLbContinue = false;
        
        initAdmobFirstScene();

        GoogleMobileAdsBanner.instance.showBanner(true);
        PlayerPrefs.SetInt("QucikBtn", 0);
        // Hides four hand-and-arrow hints once the pref is 1; HandAndArrows needs at least four
        // elements here.
        if (PlayerPrefs.GetInt("Off_Hand") == 1)
        {
            HandAndArrows[0].SetActive(false);
            HandAndArrows[1].SetActive(false);
            HandAndArrows[2].SetActive(false);
            HandAndArrows[3].SetActive(false);
        }
        PlayMenu.SetActive(true);
        StroyMode.SetActive(false);
        Store.SetActive(false);
        Options.SetActive(false);
        Credits.SetActive(false);

        showObj(false, ref gameObjToHidePreviewScreenShot);
        showObj(true, ref gameObjToHide);
        TopBarButtons[0].SetActive(true);
        Invoke("Second", 0.15f);
        if (btnGooglePlayLatest != null)
        {
            // Reads the "showupdatebtn" key that GPGDemo stores, as showObj does.
            btnGooglePlayLatest.gameObject.SetActive(PlayerPrefs.GetInt("showupdatebtn", 0) == 1);
        }
        ChallengePanelBackButton.gameObject.SetActive(false);
        ssPreviewImage.color = new Color32(128, 128, 128, 190);
        // The console button appears only when the "godmode" pref is 1. With a colour-tint
        // transition, a multiplier of 0 turns its tint colours to transparent black, so its
        // graphic isn't seen while it still takes clicks.
        btnConsole.gameObject.SetActive(PlayerPrefs.GetInt("godmode", 0) == 1);
        ColorBlock cb = btnConsole.colors;
        cb.colorMultiplier = 0;
        btnConsole.colors = cb;
        // Being a group other than gameObjToHide, this call also hides the update button set
        // above.
        showObj(false, ref gameObjToHide_ForCoinShop);
    }

    /// <summary>
    /// Invoked 0.5 s after PlayBtn; switches to the play menu and spawns the click prefab again.
    /// </summary>
    void PlayAnim()
    {
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        PlayMenu.SetActive(true);
        StroyMode.SetActive(false);
        Store.SetActive(false);
        Options.SetActive(false);
        Credits.SetActive(false);
    }
    /// <summary>
    /// Spawns the click prefab and sets the story panel's animator to its reverse state. The panel
    /// switch is then delayed by 0.5 s of scaled time so the animation runs first.
    /// </summary>
    public void PlayBtn()
    {
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        StroyMode.GetComponent<Animator>().SetBool("Fwd", false);
        StroyMode.GetComponent<Animator>().SetBool("Inv", true);
        Invoke("PlayAnim", 0.5f);
    }
    /// <summary>
    /// Invoked by StoryBtn; the inverse of PlayAnim.
    /// </summary>
    void StroyAnim()
    {
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        PlayMenu.SetActive(false);
        StroyMode.SetActive(true);
        Store.SetActive(false);
        Options.SetActive(false);
        Credits.SetActive(false);
    }

    /// <summary>
    /// Mirror of PlayBtn that reverses the play menu's animator before switching to story mode.
    /// </summary>
    public void StoryBtn()
    {
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        PlayMenu.GetComponent<Animator>().SetBool("Fwd", false);
        PlayMenu.GetComponent<Animator>().SetBool("Inv", true);
        Invoke("StroyAnim", 0.5f);
    }
    void StoreFunc()
    {
        PlayMenu.SetActive(false);
        StroyMode.SetActive(false);
        Store.SetActive(true);
        Options.SetActive(false);
        Credits.SetActive(false);
    }
    /// <summary>
    /// Reverses the Store's own animator, then shows the Store alone after 0.5 s.
    /// </summary>
    public void StoreBtn()
    {
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        Store.GetComponent<Animator>().SetBool("Fwd", false);
        Store.GetComponent<Animator>().SetBool("Inv", true);
        Invoke("StoreFunc", 0.5f);
    }

    /// <summary>
    /// Opens an outside page and hides the other panels; the Options panel itself is left as it is.
    /// </summary>
    public void OptionBtn()
    {
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        Application.OpenURL("https://www.facebook.com/examplepage/");
        PlayMenu.SetActive(false);
        StroyMode.SetActive(false);
        Store.SetActive(false);
        Credits.SetActive(false);
    }

    /// <summary>
    /// Toggles the in-game console through ConsoleToggler's static instance.
    /// </summary>
    public void btnConsoleClicked()
    {
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        Debug.Log("btnConsoleClicked()");
        ConsoleToggler.instance.ToggleConsole();
    }

    /// <summary>
    /// The link buttons from here on share one pattern: log an analytics event, spawn the click
    /// prefab (this first one skips it) and open a page or intent outside the game.
    /// </summary>
    public void AboutPlayServices()
    {
        DSUtil.CustomEventAnalytics("mm_btn_about_gplay_services");
        Application.OpenURL("http://www.cricketgame.example/bscricket-about-play-services.php");
    }
    /// <summary>
    /// Hands a support address to the Android helper's feedback method.
    /// </summary>
    public void EmailBtn()
    {
        DSUtil.CustomEventAnalytics("mm_btn_email_us");
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        DSUnityAndroidUtils.instance.SendFeedback("support@cricketgame.example");
    }
    public void FacebookBtn()
    {
        DSUtil.CustomEventAnalytics("mm_btn_facebook");
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        Application.OpenURL("http://www.cricketgame.example/bscricket-facebook.php");
    }
    public void WebsiteBtn()
    {
        DSUtil.CustomEventAnalytics("mm_btn_website");
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        Application.OpenURL("http://www.cricketgame.example/bscricket-website.php");
    }
    public void MediakitBtn()
    {
        DSUtil.CustomEventAnalytics("mm_btn_presskit");
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        Application.OpenURL("http://cricketgame.example/bs-crick-presskit.php");
    }
    public void HelpBtn()
    {
        DSUtil.CustomEventAnalytics("mm_btn_help");
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        Application.OpenURL("http://cricketgame.example/bs-crick-help.php");
    }
    public void WhatsappBtn()
    {
        DSUtil.CustomEventAnalytics("mm_btn_whatsapp");
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        Application.OpenURL("https://chat.whatsapp.com/EXAMPLEINVITECODE");
    }
    public void TelegramBtn()
    {
        DSUtil.CustomEventAnalytics("mm_btn_telegram");
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        Application.OpenURL("https://t.me/examplechannel");
    }
    public void MailChimpBtn()
    {
        DSUtil.CustomEventAnalytics("mm_btn_mailchimp");
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        Application.OpenURL("http://eepurl.com/example");
    }
    public void YouTubeChannelBtn()
    {
        DSUtil.CustomEventAnalytics("mm_btn_youtube_channel");
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        Application.OpenURL("https://www.youtube.com/examplechannel");
    }
    public void YouTubeVideoBtn()
    {
        DSUtil.CustomEventAnalytics("mm_btn_youtube_video");
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        Application.OpenURL("https://www.youtube.com/examplechannel");
    }
    public void RateAppBtn()
    {
        DSUtil.CustomEventAnalytics("mm_btn_rate_app");
        Instantiate(SoundClick, transform.position, Quaternion.identity);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.belvodortech.bscricket");
    }
    #region buycoin

    public Button btnCongratsFreeCoins;
    public Text textCongratsFreeCoins;
    string strFormatCoinCongrats = "congrats! you got {0} coins!\n(TOUCH COIN BUTTON TO SEE COIN SHOP!)"; 
    /// <summary>
    /// Shows a coin-grant notice. The flag is cleared first so neither Start nor the next Update
    /// shows it again, and null texts become empty. With m_siGivenCount 50, the text starts
    /// "congrats! you got 50 coins!", followed by the hint line, the purchaser's message, a space
    /// and strMsg. Each call starts its own hide timer.
    /// </summary>
    void handleCoinsGiven(string strMsg = "")
    {
        Purchaser.m_sbGiveShow = false;
        string strCongratsMsg = string.Empty;
        if (Purchaser.m_sstrGiveCoinMsg == null) { Purchaser.m_sstrGiveCoinMsg = string.Empty; }
        if (strMsg == null) { strMsg = string.Empty; }
        strCongratsMsg = string.Format(strFormatCoinCongrats, Purchaser.m_siGivenCount) + Purchaser.m_sstrGiveCoinMsg + " " + strMsg;

        if (textCongratsFreeCoins != null)
        {
            textCongratsFreeCoins.text = strCongratsMsg;
        }
        if (btnCongratsFreeCoins != null)
        {
            btnCongratsFreeCoins.gameObject.SetActive(true);
        }
        StartCoroutine(hideCoinCongrats());
    }
    /// <summary>
    /// Hides the notice after 40 s of scaled time, so a zero timeScale holds it open; a timer from
    /// an earlier call can hide a newer notice sooner.
    /// </summary>
    IEnumerator hideCoinCongrats()
    {
        yield return new WaitForSeconds(40);
        if (btnCongratsFreeCoins != null)
        {
            btnCongratsFreeCoins.gameObject.SetActive(false);
        }
    }
    #endregion buycoin
}
