/*
 * Checks the main menu scene through Host clicks, keys and frames, reading the menu's fields
 * through MainMenuController.instance. One group of tests checks which panels and objects are
 * shown at start and after opening and closing panels. The others check the scenes and log lines
 * that buttons lead to, the two-press quit on escape, and the frame counts after which messages
 * and the free-coins button go away. The screenshot viewer, console toggle and language list are
 * also covered. Frame counts in the assertions are exact limits: one frame fewer must still show
 * the earlier state.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class MainMenuTests : GameTest
{
    static MainMenuController Menu => MainMenuController.instance;

    [Fact]
    public void StartSetsPanelsShowsBannerAndMakesTheAdObjectOnce()
    {
        Load("MainMenu");
        Assert.True(Menu.PlayMenu.activeSelf);
        Assert.False(Menu.StroyMode.activeSelf || Menu.Store.activeSelf || Menu.Options.activeSelf || Menu.Credits.activeSelf);
        Assert.True(Menu.gameObjToHide.All(o => o.activeSelf));
        Assert.DoesNotContain(Menu.gameObjToHidePreviewScreenShot, o => o.activeSelf);
        Assert.False(Menu.ChallengePanelBackButton.gameObject.activeSelf);
        Assert.True(Menu.TopBarButtons[0].activeSelf);
        Assert.True(Logged("AdMob: banner shown"));
        // Loading the menu a second time must not add another banner ad object, so exactly one
        // object has that name.
        Load("MainMenu");
        Assert.Single(Host.Objects, o => o.name == "myBannerAdObject");
    }

    [Fact]
    public void QuickPlayLoadsInfinitPlayAfterTheClickSoundAndWorldCupLoadsWorldcup()
    {
        Load("MainMenu");
        Host.Click("Quick_Play");
        Assert.True(Logged("Sound UiBeepFx"));
        // The load waits after the click sound: after 3 frames the level is still 0, and by 8
        // frames it is 1.
        Host.Frames(3);
        Assert.Equal(0, Application.loadedLevel);
        Host.Frames(5);
        Assert.Equal(1, Application.loadedLevel);
        Load("MainMenu");
        Host.Click("WorldCup");
        Host.Frames(10);
        Assert.Equal(3, Application.loadedLevel);
    }

    [Fact]
    public void PanelsOpenAndCloseByBackButtonOrEscape()
    {
        Load("MainMenu");
        // Each tuple is the button that opens a panel, the panel, and whether escape closes it
        // instead of the back button. While a panel is open, the first object to hide is off and
        // the back button is shown.
        foreach (var (open, panel, byEscape) in new[] { ("Challenge", Menu.Store, false), ("btnShop", Menu.Shop, true), ("btnContactUs", Menu.ContactUs, false) })
        {
            Host.Click(open);
            Assert.True(panel.activeSelf);
            Assert.False(Menu.gameObjToHide[0].activeSelf);
            Assert.True(Menu.ChallengePanelBackButton.gameObject.activeSelf);
            if (byEscape) Host.Key(KeyCode.Escape);
            else Host.Click("ChallengePanelBackButtonClick");
            Assert.False(panel.activeSelf);
            Assert.True(Menu.gameObjToHide[0].activeSelf && Menu.PlayMenu.activeSelf);
        }
        // Closing a panel with escape must not count toward quitting.
        Assert.False(Host.Quitting);
    }

    [Fact]
    public void UpdateButtonStaysShownAfterAPanelClosesWhenTheServerAskedForIt()
    {
        ConfigAnswer("|showupdatebtn=1|");
        Load("MainMenu");
        // An extra frame runs after the load before the panel opens. Opening a panel hides the
        // update button, and closing it shows the button again.
        Host.Frame();
        Host.Click("Challenge");
        Assert.False(Menu.btnGooglePlayLatest.gameObject.activeSelf);
        Host.Click("ChallengePanelBackButtonClick");
        Assert.True(Menu.btnGooglePlayLatest.gameObject.activeSelf);
    }

    [Fact]
    public void EscapeWithNothingOpenAsksThenQuits()
    {
        Load("MainMenu");
        Host.Key(KeyCode.Escape);
        Assert.Equal("Press [Back] again to Quit", Menu.txtMsg.text);
        Assert.False(Host.Quitting);
        Host.Key(KeyCode.Escape);
        Assert.True(Host.Quitting);
    }

    [Fact]
    public void MessagesGoAfterTheirTimeOrWhenAnotherControlIsSelected()
    {
        Load("MainMenu");
        Menu.setMessageText("timed");
        // A timed message is still shown after 600 frames and gone one frame later. The call with
        // both flags true clears its message after a single frame.
        Host.Frames(600);
        Assert.True(Menu.txtMsg.gameObject.activeSelf);
        Host.Frame();
        Assert.False(Menu.txtMsg.gameObject.activeSelf);

        Menu.setMessageText("quick", true, true);
        Host.Frame();
        Assert.False(Menu.txtMsg.gameObject.activeSelf);

        // With false the message stays after 700 frames, until another control becomes the current
        // selection.
        Menu.setMessageText("untimed", false);
        Host.Frames(700);
        Assert.Equal("untimed", Menu.txtMsg.text);
        EventSystem.current.currentSelectedGameObject = new GameObject("another control");
        Host.Frame();
        Assert.False(Menu.txtMsg.gameObject.activeSelf);
    }

    [Fact]
    public void ScreenshotViewerLoadsSavedShotsWrapsAndDeletes()
    {
        Load("MainMenu");
        ScreenShot.instance.btnScreenshotGalleryClick();
        ScreenShot.instance.btnScreenshotGalleryClick();
        Host.Click("shareScreenShot");
        // After two calls to the gallery click, the viewer finds 2 saved shots and opens at index
        // 0.
        Assert.Equal(2, ScreenShot.ssCount);
        Assert.Equal("VIEWING SCREENSHOT: 0\nTOTAL SCREENSHOTS: 2", Menu.txtSSMsg.text);
        Assert.True(Menu.gameObjToHidePreviewScreenShot[0].activeSelf);
        // The asserted trace goes 0, then Prev to 1, two Nexts ending on 1 again, then Prev to 2,
        // so moving past either end wraps round.
        Host.Click("btnPrevSS");
        Assert.Equal("VIEWING SCREENSHOT: 1\nTOTAL SCREENSHOTS: 2", Menu.txtSSMsg.text);
        Host.Click("btnNextSS");
        Host.Click("btnNextSS");
        Assert.Equal("VIEWING SCREENSHOT: 1\nTOTAL SCREENSHOTS: 2", Menu.txtSSMsg.text);
        Host.Click("btnPrevSS");
        Assert.Equal("VIEWING SCREENSHOT: 2\nTOTAL SCREENSHOTS: 2", Menu.txtSSMsg.text);
        // The preview texture has the screen width, which is 800 in the stub.
        Assert.Equal(Screen.width, Menu.ssPreviewImage.sprite.texture.width);
        // Deleting all leaves no index in the message and no preview sprite. Escape then closes
        // the viewer and brings back the hidden menu objects.
        Host.Click("btnDeleteAllSS");
        Assert.Equal("\nTOTAL SCREENSHOTS: 0", Menu.txtSSMsg.text);
        Assert.Null(Menu.ssPreviewImage.sprite);
        Host.Key(KeyCode.Escape);
        Assert.False(Menu.gameObjToHidePreviewScreenShot[0].activeSelf);
        Assert.True(Menu.gameObjToHide[0].activeSelf);
    }

    [Fact]
    public void LinkButtonsOpenTheirAddressesAndIntents()
    {
        Load("MainMenu");
        Host.Click("RateAppBtn");
        Assert.True(Logged("OpenURL https://play.google.com/store/apps/details?id=com.belvodortech.bscricket"));
        Host.Click("EmailBtn");
        Assert.True(Logged("Android e-mail to support@cricketgame.example"));
        Host.Click("ShareApp");
        Assert.Contains(Host.Lines, l => l.StartsWith("Android share: Check out - Lorlavex Cricket"));
    }

    [Fact]
    public void GivenCoinsShowTheCongratulationWithTheCount()
    {
        Load("MainMenu");
        // Setting the count and the show flag asks the menu for the congratulation, and one frame
        // later the menu has cleared the flag and shows the count.
        Purchaser.m_siGivenCount = 100;
        Purchaser.m_sbGiveShow = true;
        Host.Frame();
        Assert.False(Purchaser.m_sbGiveShow);
        Assert.StartsWith("congrats! you got 100 coins!", Menu.textCongratsFreeCoins.text);
        Assert.True(Menu.btnCongratsFreeCoins.gameObject.activeSelf);
        // After 2401 frames, one more than 40 * 60, the congratulation button must be hidden.
        Host.Frames(40 * 60 + 1);
        Assert.False(Menu.btnCongratsFreeCoins.gameObject.activeSelf);
    }

    [Fact]
    public void ConsoleButtonTogglesTheConsole()
    {
        Load("MainMenu");
        Assert.False(ConsoleToggler.instance.console.activeSelf);
        Host.Click("btnConsoleClicked");
        Assert.True(ConsoleToggler.instance.console.activeSelf);
        Host.Click("btnConsoleClicked");
        Assert.False(ConsoleToggler.instance.console.activeSelf);
    }

    [Fact]
    public void LanguageListTakesTheKnownLanguagesAndChoosingOneSetsTheLanguage()
    {
        // The known languages are set before the load, so the popup list is filled from them, and
        // setting the list's value sets Localization.language.
        Localization.knownLanguages = new[] { "English", "Deutsch" };
        Load("MainMenu");
        UIPopupList list = Script<UIPopupList>();
        Assert.Equal(Localization.knownLanguages, list.items);
        Assert.Equal("English", list.value);
        list.value = "Deutsch";
        Assert.Equal("Deutsch", Localization.language);
    }
}
