/*
 * Drives the shooting and title scenes through simulated taps, then checks the gun's on-screen
 * counters, the saved high score and the logged sounds. Each test loads a scene, takes the gun
 * script from it and taps at screen points. It then reads back text fields, PlayerPrefs and the
 * host's log lines.
 */
using UnityEngine;
using Xunit;

public class MiniGameTests : GameTest
{
    [Fact]
    public void ATapScoresAndKeepsTheHighScoreOfItsNum()
    {
        // The stored high score starts at 250. Two taps reach only 200, so the high score readout
        // stays at 250, and the third tap, reaching 300, must overwrite it.
        PlayerPrefs.SetInt("highScore0", 250);
        Load("Shooting");
        Move1 gun = Script<Move1>();
        Host.Tap(400, 100);
        Host.Tap(400, 100);
        Assert.Equal("200", gun.scoreText.text);
        Assert.Equal("250", gun.highScoreText.text);
        Host.Tap(400, 100);
        Assert.Equal(300, PlayerPrefs.GetInt("highScore0"));
        Assert.Equal("300", gun.highScoreText.text);
        // After three shots the bullet readout has dropped from 15 to 12 and the shot count has
        // risen to 3.
        Assert.Equal("12", gun.bulletText.text);
        Assert.Equal("3", gun.shotsText.text);
    }

    [Fact]
    public void AHitOnAnEnemyCountsInKillsAndAccuracy()
    {
        Load("Shooting");
        Move1 gun = Script<Move1>();
        Host.Tap(400, 100);
        Host.Tap(600, 300);
        Assert.Equal("1", gun.killsText.text);
        // Two shots with one kill give 50%.
        Assert.Equal("50%", gun.accuracyText.text);
        Assert.Equal(1, GameObject.Find("Enemy").GetComponent<Animator>().GetInteger("Hurt"));
    }

    [Fact]
    public void TheFifteenthShotReloads()
    {
        Load("Shooting");
        Move1 gun = Script<Move1>();
        for (int i = 0; i < 14; i++) Host.Tap(400, 100);
        Assert.False(Logged("Sound reloadSound"));
        Host.Tap(400, 100);
        Assert.True(Logged("Sound reloadSound"));
        // The fifteenth tap takes the count past zero to -1 while the readout shows 0. The tap
        // after it plays no shoot sound, and 30 frames later the magazine is back to 15.
        Assert.Equal(-1, gun.bullets);
        Assert.Equal("0", gun.bulletText.text);
        Host.Tap(400, 100);
        Assert.Equal(15, Host.Lines.FindAll(l => l == "Sound shootSound").Count);
        Host.Frames(30);
        Assert.Equal(15, gun.bullets);
        Assert.Equal("15", gun.bulletText.text);
    }

    [Fact]
    public void PlayClicksOnPressAndGoesToLevelSelectOnRelease()
    {
        Load("Title");
        Host.Tap(100, 100);
        // Pressing logs the click sound, and releasing loads build index 4.
        Assert.True(Logged("Sound click"));
        Assert.Equal(4, Application.loadedLevel);
    }
}
