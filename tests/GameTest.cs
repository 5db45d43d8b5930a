/*
 * The constructor runs before every test and resets the host, the environment variables the stubs
 * read, the sign-in, and the scripts' static fields. Because that state is static and shared, the
 * assembly attribute makes tests run one at a time. The helpers load a scene and run one frame,
 * find the first script of a type, search the host's log, and write a config server answer where
 * the WWW stub looks for it.
 */
using System;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts a fresh player: no objects, an empty data folder, nobody signed in, and the
/// scripts' static state as at launch.
/// </summary>
public abstract class GameTest
{
    /// <summary>
    /// The flag is static, so Scenes.Register runs once per process even though the constructor
    /// runs for every test.
    /// </summary>
    static bool registered;

    protected GameTest()
    {
        if (!registered)
        {
            Scenes.Register();
            registered = true;
        }
        // A new empty temporary folder per test keeps one test's saved preferences and files from
        // reaching the next.
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Directory.CreateTempSubdirectory().FullName);
        Environment.SetEnvironmentVariable("PLAY_GAMES_PLAYER", null);
        Environment.SetEnvironmentVariable("WWW_ROOT", null);
        PlayGamesPlatform.Instance.SignOut();
        Social.Active = null;
        Host.Reset();
        GPGDemo.m_sbFirstTimeLoginTry = false;
        Purchaser.m_sbGiveShow = false;
        MainMenuController.m_siNoAd = 0;
        MainMenuController.m_siPlayCount = 0;
        Move1.score = 0;
        YouWin.win = false;
        WorldCupLogic.playerNum = 0;
        Localization.knownLanguages = null;
        GoogleMobileAdsRewarded.loaded = true;
        Advertisement.result = ShowResult.Finished;
    }

    protected static void Load(string scene)
    {
        Application.LoadLevel(scene);
        Host.Frame();
    }

    /// <summary>
    /// First throws when no object has a component of type T.
    /// </summary>
    protected static T Script<T>() => Host.Objects.Select(o => o.GetComponent<T>()).First(c => c != null);

    protected static bool Logged(string line) => Host.Lines.Contains(line);

    /// <summary>The config server's answer, as the file that WWW reads.</summary>
    protected static void ConfigAnswer(string answer)
    {
        string root = Path.Combine(Application.persistentDataPath, "www");
        // This follows the WWW_ROOT/host/path layout that the WWW stub reads, so a request to this
        // host and path answers with the given text.
        Directory.CreateDirectory(Path.Combine(root, "www.game-config.example", "apk"));
        File.WriteAllText(Path.Combine(root, "www.game-config.example", "apk", "checkunlock2.php"), answer);
        Environment.SetEnvironmentVariable("WWW_ROOT", root);
    }
}
