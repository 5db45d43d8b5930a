/*
 * Walks the world cup flow through scene loads, with WorldCupLogic's static fields and PlayerPrefs
 * carrying state from one match to the next. A new cup starts from the main menu, and a won match
 * is simulated by loading YouWin and then Worldcup again. A saved cup is restored from the was_
 * keys. Further tests cover the champions screen and the kit textures chosen from playerNum.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldCupTests : GameTest
{
    /// <summary>
    /// Evaluated on each access, so each use looks the script up again after the latest load.
    /// </summary>
    static WorldCupLogic Cup => Script<WorldCupLogic>();

    [Fact]
    public void ANewCupHasNineOtherOpponentsAndEachWinLeadsToTheNextStage()
    {
        WorldCupLogic.playerNum = 3;
        Load("MainMenu");
        Host.Click("WorldCup");
        Host.Frames(10);
        // With playerNum 3, Opp must hold the nine other indices from 0 to 9, each once; sorting
        // makes the check independent of their order.
        Assert.Equal(Enumerable.Range(0, 10).Where(c => c != 3), WorldCupLogic.Opp.OrderBy(c => c));
        Assert.Equal("MATCH  1  OF  9", Cup.matchText.text);
        Assert.Equal("ENGLAND  VS  " + WorldCupLogic.countries[WorldCupLogic.Opp[0]].ToUpper(), Cup.titleText.text);
        Assert.Equal("flags" + WorldCupLogic.Opp[0], Cup.opponentFlag.texture.name);
        Assert.Equal("Target  :  " + PlayerPrefs.GetInt("Target") + "  RUNS", Cup.scoreText.text, ignoreCase: true);

        // Loading YouWin and then Worldcup stands for a won match: the counter moves to match 2
        // and is saved under wcup_match.
        Load("YouWin");
        Load("Worldcup");
        Assert.Equal("Match 2 of 9", Cup.matchText.text);
        Assert.True(Cup.subMenu.activeSelf);
        Assert.Equal(2, PlayerPrefs.GetInt("wcup_match"));
        Assert.Equal("flags" + WorldCupLogic.Opp[1], Cup.opponentFlag.texture.name);

        // Once country is set to 5, each further win must show the next knockout stage name
        // instead of a match count.
        WorldCupLogic.country = 5;
        foreach (string stage in new[] { "QUARTER FINAL", "SEMI FINAL", "WORLDCUP FINAL" })
        {
            Load("YouWin");
            Load("Worldcup");
            Assert.Equal(stage, Cup.matchText.text);
        }
    }

    [Fact]
    public void ASavedCupResumesWithItsTargetAndTestModeSetsEveryTarget()
    {
        PlayerPrefs.SetInt("bs_cont_wc", 1);
        PlayerPrefs.SetInt("was_country", 4);
        PlayerPrefs.SetInt("was_player_num", 2);
        // Only slot 4 holds 7, and 7 maps to Australia on the champions screen, so the restored
        // opponent is read from the slot that was_country names.
        for (int i = 0; i < 9; i++) PlayerPrefs.SetInt("was_opp" + i, i == 4 ? 7 : 0);
        PlayerPrefs.SetString("was_match_text", "SAVED MATCH");
        PlayerPrefs.SetInt("bs_target_was", 77);
        Load("Worldcup");
        Assert.Equal("NEW ZEALAND  VS  AUSTRALIA", Cup.titleText.text);
        Assert.Equal("SAVED MATCH", Cup.matchText.text);
        Assert.Equal("TARGET  :  77  RUNS", Cup.scoreText.text);
        // The saved bs_target_was value is copied back into Target as well as into the score text.
        Assert.Equal(77, PlayerPrefs.GetInt("Target"));

        // With no saved cup to continue and wc_test on, wc_test_target sets the target.
        PlayerPrefs.SetInt("bs_cont_wc", 0);
        PlayerPrefs.SetInt("wc_test", 1);
        PlayerPrefs.SetInt("wc_test_target", 5);
        Load("Worldcup");
        Assert.Equal("TARGET  :  5  RUNS", Cup.scoreText.text);
    }

    [Fact]
    public void TheChampionsScreenNamesThePlayersCountry()
    {
        WorldCupLogic.playerNum = 7;
        Load("WorldcupWin");
        Assert.Equal("Australia are now World Champions", Script<worldcupWin>().title.text);
    }

    [Fact]
    public void TheKitTakesThePlayersTexturesWithZeroAndOneSwapped()
    {
        // Players 0 and 1 get each other's kit textures, while player 5 keeps its own index.
        foreach (var (player, kit) in new[] { (0, 1), (1, 0), (5, 5) })
        {
            WorldCupLogic.playerNum = player;
            Load("Worldcup");
            UniformCotroller_ uniform = Script<UniformCotroller_>();
            Assert.Equal("headArr" + kit, uniform.head.GetComponent<Renderer>().material.mainTexture.name);
            Assert.Equal("bodyArr" + kit, uniform.body.GetComponent<Renderer>().material.mainTexture.name);
            Assert.Equal("LFootArr" + kit, uniform.LFoot.GetComponent<Renderer>().material.mainTexture.name);
        }
    }
}
