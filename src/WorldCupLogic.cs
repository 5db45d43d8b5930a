/*
 * Runs a nine-match tournament. It picks one of six fixed opponent orders and the matching row of
 * run targets, shows flags, title and target for the current match, and stores the target in
 * PlayerPrefs under "Target". Start takes one of three paths: restore a saved tournament when
 * bs_cont_wc is 1, begin a new one when YouWin.win is false, or otherwise advance with nextMatch.
 * The progress state is static, so it spans scene loads, and saveMatch writes it to PlayerPrefs at
 * the end of every Start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

[Serializable]
public class WorldCupLogic : MonoBehaviour
{
    public RawImage yourFlag;

    public RawImage opponentFlag;

    public Text titleText;

    public Text scoreText;

    public Text matchText;

    public Texture2D[] flags;

    public GameObject subMenu;

    private int[] randomOpp1;

    private int[] randomOpp2;

    private int[] randomOpp3;

    private int[] randomOpp4;

    private int[] randomOpp5;

    private int[] randomOpp6;

    /// <summary>
    /// Six rows of ten country indices. Once the player's own index is skipped, a row gives the
    /// order of nine opponents.
    /// </summary>
    private int[][] OPPONENT;

    private int[] target1;

    private int[] target2;

    private int[] target3;

    private int[] target4;

    private int[] target5;

    private int[] target6;

    /// <summary>
    /// TARGET[rand][country] is the run target for match number country in schedule rand.
    /// </summary>
    private int[][] TARGET;

    [NonSerialized]
    public static int playerNum;

    [NonSerialized]
    private static int rand;

    /// <summary>
    /// Zero-based match number, 0..8, used to index Opp and the target row.
    /// </summary>
    [NonSerialized]
    public static int country;

    public WorldCupLogic()
    {
        randomOpp1 = new int[] { 9, 8, 5, 1, 0, 2, 4, 3, 6, 7 };
        randomOpp2 = new int[] { 8, 9, 7, 5, 1, 6, 2, 4, 3, 0 };
        randomOpp3 = new int[] { 3, 9, 8, 2, 1, 0, 7, 5, 6, 4 };
        randomOpp4 = new int[] { 1, 8, 9, 7, 6, 5, 4, 3, 0, 2 };
        randomOpp5 = new int[] { 2, 3, 4, 9, 0, 8, 7, 6, 5, 1 };
        randomOpp6 = new int[] { 4, 6, 8, 3, 2, 1, 9, 0, 7, 5 };
        OPPONENT = new int[][]
        { randomOpp1, randomOpp2, randomOpp3, randomOpp4, randomOpp5, randomOpp6 };
        target1 = new int[] { 40, 50, 60, 70, 80, 90, 100, 110, 120, 130 };
        target2 = new int[] { 42, 52, 63, 74, 82, 93, 102, 111, 124, 135 };
        target3 = new int[] { 38, 47, 57, 68, 77, 88, 99, 108, 118, 120 };
        target4 = new int[] { 45, 55, 65, 75, 85, 95, 105, 115, 125, 140 };
        target5 = new int[] { 48, 58, 68, 79, 90, 99, 108, 120, 135, 150 };
        target6 = new int[] { 50, 60, 70, 80, 90, 100, 110, 130, 150, 170 };
        TARGET = new int[][]
        { target1, target2, target3, target4, target5, target6 };
    }

    [NonSerialized]
    public static string[] countries =
    {
        "India",
        "Pakistan",
        "New Zealand",
        "England",
        "South Africa",
        "West Indies",
        "Sri Lanka",
        "Australia",
        "Bangladesh",
        "Zimbabwe"
    };

    [NonSerialized]
    public static int[] Opp = new int[9];

    public virtual void Start()
    {
        int i = 0;
        // The wc_test flag overwrites all 60 targets with wc_test_target before any path reads
        // them.
        if (PlayerPrefs.GetInt("wc_test", 0) == 1)
            target_set();
        if (PlayerPrefs.GetInt("bs_cont_wc", 0) == 1)
        {
            YouWin.win = false;
            rand = PlayerPrefs.GetInt("was_rand", 0);
            country = PlayerPrefs.GetInt("was_country", 0);
            for (int j = 0; j < 9; j++)
                Opp[j] = PlayerPrefs.GetInt("was_opp" + j, 0);
            playerNum = PlayerPrefs.GetInt("was_player_num", 0);
            matchText.text = ("Match  " + (country + 1) + "  of  9").ToUpper();
            // A saved label, if present, replaces the freshly built one.
            matchText.text = PlayerPrefs.GetString(
                "was_match_text",
                matchText.text);
            yourFlag.texture = flags[playerNum];
            opponentFlag.texture = flags[Opp[country]];
            titleText.text = (countries[playerNum] + "  VS  " + countries[Opp[country]]).ToUpper();
            scoreText.text = ("Target  :  " + PlayerPrefs.GetInt("bs_target_was", 1) + "  RUNS").ToUpper();
            PlayerPrefs.SetInt(
                "Target",
                PlayerPrefs.GetInt("bs_target_was", 1));
            // The restored target is written back so the table matches what is shown for this
            // match.
            TARGET[rand][country] =
                PlayerPrefs.GetInt("bs_target_was", 1);
        }
        else if (!YouWin.win)
        {
            YouWin.win = false;
            // The integer Range excludes its upper bound, giving schedule 0..5.
            rand = UnityEngine.Random.Range(0, 6);
            country = 0;
            // The player's own country is skipped. When it is found, j steps to the next entry, or
            // the loop stops if it was the last one. For example, in row {9,8,5,1,...} with
            // playerNum 5, j=2 matches, j becomes 3 and Opp[2] = 1, so the nine remaining entries
            // fill Opp[0..8].
            for (int j = 0; j < OPPONENT[rand].Length; j++)
            {
                if (OPPONENT[rand][j] == playerNum)
                {
                    if (j == OPPONENT[rand].Length - 1)
                    {
                        break;
                    }
                    j++;
                }
                Opp[i++] = OPPONENT[rand][j];
                print("aaaa" + Opp[i - 1] + "=" + OPPONENT[rand][j]);
            }
            matchText.text = ("Match  " + (country + 1) + "  of  9").ToUpper();
            yourFlag.texture = flags[playerNum];
            opponentFlag.texture = flags[Opp[country]];
            titleText.text = (countries[playerNum] + "  VS  " + countries[Opp[country]]).ToUpper();
            scoreText.text = ("Target  :  " + TARGET[rand][country] + "  RUNS").ToUpper();
            PlayerPrefs.SetInt(
                "Target",
                TARGET[rand][country]);
        }
        else nextMatch();
        saveMatch();
    }

    public virtual void target_set()
    {
        int defaultvalue = PlayerPrefs.GetInt("wc_test_target", 1);
        for (int i = 0; i < 6; i++)
        {
            for (int j = 0; j < 10; j++)
                TARGET[i][j] = defaultvalue;
        }
    }

    public virtual void nextMatch()
    {
        YouWin.win = false;
        country++;
        yourFlag.texture = flags[playerNum];
        opponentFlag.texture = flags[Opp[country]];
        PlayerPrefs.SetInt("wcup_match", country + 1);
        // Matches 0..5 are group games, and 6, 7 and 8 are the quarter, semi and final.
        if (country <= 5)
            matchText.text = "Match " + (country + 1) + " of 9";
        else if (country == 6)
            matchText.text = "Quarter Final".ToUpper();
        else if (country == 7)
            matchText.text = "Semi Final".ToUpper();
        else if (country == 8)
            matchText.text = "Worldcup Final".ToUpper();
        titleText.text = (countries[playerNum] + "  VS  " + countries[Opp[country]]).ToUpper();
        scoreText.text = ("Target  :  " + TARGET[rand][country]).ToUpper();
        PlayerPrefs.SetInt(
            "Target",
            TARGET[rand][country]);
        // Shows the sub-menu once the next fixture is set up.
        subMenu.active = true;
    }

    /// <summary>
    /// Stores schedule, match number, opponents, player and label so the restore path in Start can
    /// rebuild this state.
    /// </summary>
    public virtual void saveMatch()
    {
        YouWin.win = false;
        PlayerPrefs.SetInt("was_rand", rand);
        PlayerPrefs.SetInt("was_country", country);
        for (int i = 0; i < 9; i++)
            PlayerPrefs.SetInt("was_opp" + i, Opp[i]);
        PlayerPrefs.SetInt("was_player_num", playerNum);
        PlayerPrefs.SetString("was_match_text", matchText.text);
    }

    public virtual void Update()
    {
    }
}
