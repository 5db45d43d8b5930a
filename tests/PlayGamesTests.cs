/*
 * Exercises the sign-in and server-config handling reached from the main menu. The signed-in
 * player comes from the PLAY_GAMES_PLAYER environment variable as "id|name", and the server's
 * answer is set with ConfigAnswer. The tests read GPGDemo's static Instance, its buttons,
 * PlayerPrefs and the host's log lines. Static fields on GPGDemo outlive scene loads, and the
 * config test sets m_sbFirstTimeLoginTry back to false before each reload.
 */
using System;
using UnityEngine;
using Xunit;

public class PlayGamesTests : GameTest
{
    /// <summary>
    /// Evaluated afresh on each access rather than cached by the test.
    /// </summary>
    static GPGDemo Gpg => GPGDemo.Instance;

    [Fact]
    public void SignInSwitchesTheButtonsOnEveryMenuLoadAndStoresIdAndName()
    {
        Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER", "g1|Sam");
        Load("MainMenu");
        // The whole "id|name" string is stored under idname, and the request logged during the
        // load must carry the expected gpname and gpid pair.
        Assert.Equal("g1|Sam", PlayerPrefs.GetString("idname"));
        Assert.True(Gpg.btnLogout.gameObject.activeSelf);
        Assert.False(Gpg.btnLogin.gameObject.activeSelf);
        Assert.True(Gpg.goLogout.activeSelf && !Gpg.goLogin.activeSelf);
        Assert.Contains(Host.Lines, l => l.Contains("&gpname=Fnz&gpid=t1&"));
        // Leaving for another scene and coming back checks that the signed-in buttons are set on
        // each menu load, not only the first.
        Load("InfinitPlay");
        Load("MainMenu");
        Assert.True(Gpg.btnLogout.gameObject.activeSelf);
        Assert.False(Gpg.btnLogin.gameObject.activeSelf);
    }

    [Fact]
    public void FailedSignInShowsTheLoginButtonAndStillAsksTheServer()
    {
        Load("MainMenu");
        // When sign-in fails, nothing is stored under idname and only the login button shows, yet
        // a request to the server is still logged.
        Assert.True(Logged("Login failed"));
        Assert.False(PlayerPrefs.HasKey("idname"));
        Assert.True(Gpg.btnLogin.gameObject.activeSelf);
        Assert.False(Gpg.btnLogout.gameObject.activeSelf);
        Assert.Contains(Host.Lines, l => l.Contains("&gpname=naqeb-abar&gpid=ab+ybtva&"));
        Host.Frame();
        // After one frame, dd_last is still absent.
        Assert.False(PlayerPrefs.HasKey("dd_last"));
    }

    [Fact]
    public void BoardButtonsSignInFirstThenOpenTheBoards()
    {
        Load("MainMenu");
        // Before sign-in, the achievements button only puts a prompt into the menu message text.
        Host.Click("OnShowAchievements");
        Assert.Equal("Achievements: Sign-in to unlock, see, compare and win achievements", MainMenuController.instance.txtMsg.text);
        Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER", "g1|Sam");
        // While signed out, this press only signs in; no leaderboard line is logged until a later
        // press.
        Host.Click("btnLeaderboardCar");
        Assert.True(Logged("Play Games: signed in as Sam"));
        Assert.DoesNotContain(Host.Lines, l => l.StartsWith("Play Games leaderboards"));
        GPGDemo.addLb(42, "board");
        Host.Click("btnLeaderboardCar");
        Assert.True(Logged("Play Games leaderboards: board 42"));
        Host.Click("OnShowAchievements");
        Assert.True(Logged("Play Games achievements: "));
    }

    [Fact]
    public void ConfigAnswerSetsModeMessageAndUpdateButtonThenTheCacheServesForADay()
    {
        // The answer is pipe-separated key=value pairs after a leading token. Here mode=gm sets
        // godmode to 1, motd becomes the menu message and showupdatebtn=1 shows the update button.
        ConfigAnswer("x|mode=gm|motd=Hello|showupdatebtn=1|");
        Load("MainMenu");
        Host.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("godmode"));
        Assert.Equal("Hello", PlayerPrefs.GetString("motd"));
        Assert.Equal("Hello (c) Belvodor Tech Pvt Ltd 2018", MainMenuController.instance.txtMsg.text);
        Assert.True(MainMenuController.instance.btnGooglePlayLatest.gameObject.activeSelf);

        // A different answer is set, but the menu keeps the first answer's message, because the
        // stored result is reused.
        ConfigAnswer("x|mode=norm|motd=Bye|showupdatebtn=0|");
        GPGDemo.m_sbFirstTimeLoginTry = false;
        Load("MainMenu");
        Host.Frame();
        Assert.Equal("Hello", PlayerPrefs.GetString("motd"));
        Assert.Equal("Hello (c) Belvodor Tech Pvt Ltd 2018", MainMenuController.instance.txtMsg.text);
        Assert.True(MainMenuController.instance.btnConsole.gameObject.activeSelf);

        // Backdating the stored year makes the cached result stale. This load therefore applies
        // the second answer: mode=norm sets godmode to 0 and showupdatebtn=0 hides the update
        // button.
        PlayerPrefs.SetInt("yy_last", DateTime.Now.Year - 1);
        GPGDemo.m_sbFirstTimeLoginTry = false;
        Load("MainMenu");
        Host.Frame();
        Assert.Equal("Bye", PlayerPrefs.GetString("motd"));
        Assert.Equal(0, PlayerPrefs.GetInt("godmode"));
        Assert.Equal("Bye (c) Belvodor Tech 2018", MainMenuController.instance.txtMsg.text);
        Assert.False(MainMenuController.instance.btnGooglePlayLatest.gameObject.activeSelf);
    }

    [Fact]
    public void Rot13TurnsLettersOnlyAndUndoesItself()
    {
        // Only letters shift by 13 places and keep their case, while punctuation, spaces and
        // digits pass through. Because the alphabet has 26 letters, applying it twice gives back
        // the input.
        Assert.Equal("Uryyb, Jbeyq 42!", GPGDemo.Rot13("Hello, World 42!"));
        Assert.Equal("Hello, World 42!", GPGDemo.Rot13(GPGDemo.Rot13("Hello, World 42!")));
    }
}
