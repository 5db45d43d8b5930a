/*
 * Plays the InfinitPlay scene after MainMenu and checks the score panel, the game-over panel, the
 * saved high score and the ways to continue after an out. Balls are bowled with Scenes.Ball, and
 * in these tests a ball of 0 runs ends the game. The tests read Game.instance again after each
 * frame that follows a continue, because a continue is expected to replace the Game object.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class BestScoreTests : GameTest
{
    static Game Play()
    {
        Load("MainMenu");
        Load("InfinitPlay");
        return Game.instance;
    }

    [Fact]
    public void RunsAndStrikeRateThenOutShowsTheGameOverPanelAndSavesANewHighScore()
    {
        Game game = Play();
        // The position is set before the out so that the later assertion can see the panel's
        // controller moved to y = 5.
        game.gameOverPanel.visiblePosition = new Vector3(0, 5, 0);
        Scenes.Ball(4);
        Scenes.Ball(6);
        Assert.Equal("10", game.gamePanel.runs.text);
        // 10 runs from 2 balls shows as 5.00, which is runs per ball with two decimals.
        Assert.Equal("5.00", game.gamePanel.strikeRate.text);
        Assert.False(game.textHighScoreCongrats.gameObject.activeSelf);
        Scenes.Ball(0);
        Assert.True(Game.Over);
        Assert.Equal(5, game.gameOverPanel.controller.transform.position.y);
        Assert.Equal("10", game.gameOverPanel.totalScore.text);
        Assert.True(game.textHighScoreCongrats.gameObject.activeSelf);
        Assert.True(game.btnContinueAdEndGame.gameObject.activeSelf);
        Assert.Equal(10, PlayerPrefs.GetInt("High Score"));
        Assert.True(Logged("Analytics bestscore_highscore value=not_continued"));
        Assert.True(Logged("Sound highScoreSound3"));

        // PlayerPrefs survive the reload, so the new game shows 10 as its high score. The next 4
        // runs and an out don't beat 10, so the saved score stays 10 and no congratulation shows.
        Load("InfinitPlay");
        Assert.Equal("10", Game.instance.gamePanel.highScore.text);
        Scenes.Ball(4);
        Scenes.Ball(0);
        Assert.Equal(10, PlayerPrefs.GetInt("High Score"));
        Assert.False(Game.instance.textHighScoreCongrats.gameObject.activeSelf);
    }

    [Fact]
    public void RewardedAdContinuesWithTheSavedRunsAndCoinsOnlyWhenTheBalanceAllows()
    {
        Game game = Play();
        Scenes.Ball(4);
        Scenes.Ball(0);
        // A watched ad continues the game in a new Game instance one frame later. It keeps the 4
        // runs, counts one continue and sets the continue flag.
        Host.Click("AdvertContinueEndGame");
        Assert.True(Logged("AdMob: rewarded ad watched"));
        Host.Frame();
        Assert.NotSame(game, Game.instance);
        Assert.Equal(1, Game.m_siContinueCount);
        Assert.True(Game.m_sbLbContinue);
        Assert.Equal("4", Game.instance.gamePanel.runs.text);
        Assert.False(Game.Over);

        game = Game.instance;
        Scenes.Ball(0);
        // Without enough coins the click changes nothing, so the same instance remains. With
        // m_ciMaxContinue + 5 coins the continue costs m_ciMaxContinue, which leaves 5 and raises
        // the count to 2.
        Host.Click("SpendCoinsContinueEndGame");
        Host.Frame();
        Assert.Same(game, Game.instance);
        PlayerPrefs.SetInt("coins", Game.m_ciMaxContinue + 5);
        Host.Click("SpendCoinsContinueEndGame");
        Host.Frame();
        Assert.NotSame(game, Game.instance);
        Assert.Equal(5, PlayerPrefs.GetInt("coins"));
        Assert.Equal(2, Game.m_siContinueCount);
    }

    [Fact]
    public void AnAdThatIsNotWatchedLeavesTheRestartANewGame()
    {
        Play();
        Scenes.Ball(4);
        Scenes.Ball(0);
        // No loaded AdMob ad and a skipped Unity ad give no continue, so only the restart acts,
        // and the new game starts at 0 runs without the continue flag.
        GoogleMobileAdsRewarded.loaded = false;
        Host.Click("AdvertContinueEndGame");
        Advertisement.result = ShowResult.Skipped;
        Host.Click("AdvertContinueEndGameUnity");
        Host.Click("btnRestart");
        Host.Frame();
        Assert.False(Game.m_sbLbContinue);
        Assert.Equal("0", Game.instance.gamePanel.runs.text);
    }
}
