/*
 * Drives the ChallengeMode scene, whose challenge is picked by the level preference, and checks
 * when the win menu appears. It also checks what an out shows, how escape leads back to the menu,
 * and which levels the level select lets the player start.
 */
using UnityEngine;
using Xunit;

public class ChallengeTests : GameTest
{
    static GameChallenge Play(int level)
    {
        PlayerPrefs.SetInt("level", level);
        Load("ChallengeMode");
        return GameChallenge.instance;
    }

    /// <summary>
    /// Builds a sequence of times balls of runs followed by one ball of last. For example,
    /// Repeat(6, 8, 2) is eight sixes then a two: 50 runs in 9 balls.
    /// </summary>
    static int[] Repeat(int runs, int times, int last)
    {
        int[] balls = new int[times + 1];
        for (int i = 0; i < times; i++) balls[i] = runs;
        balls[times] = last;
        return balls;
    }

    [Fact]
    public void EachChallengeShowsTheWinMenuWhenMetAndNotBefore()
    {
        // Each row meets its challenge only on its final ball, and the loop asserts before every
        // ball that the menu is still hidden. In the first row, the single between the first two
        // fours breaks the pair, so only the last two fours count.
        int[][] challenges =
        {
            new[] { 4, 1, 4, 4 },   // two fours in a row
            new[] { 6, 2, 6, 6 },   // two sixes in a row
            Repeat(6, 8, 2),        // 50 runs
            Repeat(1, 49, 1),       // 50 balls
            new[] { 6, 4 },         // 10 runs
            Repeat(6, 8, 2),        // 50 runs in 20 balls
            Repeat(6, 16, 4),       // 100 runs in 40 balls
            new[] { 6, 6, 6, 4, 6, 6, 6, 6 }, // four sixes in a row
            Repeat(6, 33, 2),       // 200 runs
            Repeat(6, 49, 6),       // 300 runs
        };
        Load("MainMenu");
        for (int level = 0; level < challenges.Length; level++)
        {
            GameChallenge game = Play(level);
            for (int i = 0; i < challenges[level].Length; i++)
            {
                Assert.False(game.winMenu.activeSelf, "challenge " + (level + 1) + " won early");
                Scenes.Ball(challenges[level][i]);
            }
            Assert.True(game.winMenu.activeSelf, "challenge " + (level + 1) + " not won");
        }
    }

    [Fact]
    public void TooManyBallsLoseTheTimedChallenge()
    {
        Load("MainMenu");
        GameChallenge game = Play(5);
        // Repeat(2, 22, 6) makes 50 runs in 23 balls, which is past the 20 balls of level 5's
        // challenge, so the win menu stays hidden.
        foreach (int runs in Repeat(2, 22, 6)) Scenes.Ball(runs);
        Assert.False(game.winMenu.activeSelf);
    }

    [Fact]
    public void OutShowsTheTargetAndTwoQuickEscapesGoToTheMenu()
    {
        Load("MainMenu");
        // The Target preference is what the game-over panel is expected to show as the total after
        // the out.
        PlayerPrefs.SetInt("Target", 40);
        GameChallenge game = Play(2);
        Scenes.Ball(0);
        Assert.True(GameChallenge.Over);
        Assert.Equal("40", game.gameOverPanel.totalScore.text);
        // After one escape and two frames the hint is shown. A second escape soon after loads
        // level 0, the main menu.
        Host.Key(KeyCode.Escape);
        Host.Frames(2);
        Assert.Equal("press [back] fast 2 times for main menu", game.gamePanel.messageText.text);
        Host.Key(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void LevelSelectLoadsOnlyTheLevelsItShowsUnlocked()
    {
        Load("MainMenu");
        PlayerPrefs.SetInt("unlock", 2);
        Load("SceneSelection");
        LevelUnlock select = Script<LevelUnlock>();
        Assert.False(select.imageArrayLock[2].gameObject.activeSelf);
        Assert.True(select.imageArrayLock[3].gameObject.activeSelf);
        // Locked button 3 loads nothing, so loadedLevel stays at 4, while unlocked button 2 loads
        // scene 2 and saves 2 as the level.
        Host.Click("ButtonClicked", "3");
        Assert.Equal(4, Application.loadedLevel);
        Host.Click("ButtonClicked", "2");
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(2, PlayerPrefs.GetInt("level"));
    }
}
