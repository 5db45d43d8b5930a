// The scene table, in build order: each scene's scripts, what those scripts look up on the objects
// filled for them, and what the scene file starts hidden because the scripts show it later.
using UnityEngine;

public static class Scenes
{
    /// <summary>What the scene started hidden; show names each one that is shown now.</summary>
    public static readonly System.Collections.Generic.List<GameObject> Hidden = new System.Collections.Generic.List<GameObject>();

    public static void Register()
    {
        Host.Scene("MainMenu", () =>
        {
            MainMenuController menu = Host.Spawn<MainMenuController>();
            foreach (GameObject panel in new[] { menu.PlayMenu, menu.StroyMode, menu.Store })
                panel.AddComponent<Animator>();
            Hide(menu.Shop, menu.ContactUs, menu.Loading, menu.btnCongratsFreeCoins.gameObject);
            Hide(menu.gameObjToHide_ForContactUs);
            GPGDemo playGames = Host.Spawn<GPGDemo>();
            playGames.setBtnLogin(playGames.btnLogin);
            playGames.setBtnLogout(playGames.btnLogout);
            Locks(Host.Spawn<LevelUnlock>());
            Host.Spawn<LanguageSelection>();
            Host.Spawn<ScreenShot>();
            Hide(Host.Spawn<ConsoleToggler>().console);
        });
        Host.Scene("InfinitPlay", () =>
        {
            Host.Spawn<Game>().gameObject.AddComponent<AudioSource>();
            Host.Spawn<ScreenShot>();
        });
        Host.Scene("ChallengeMode", () =>
        {
            GameChallenge game = Host.Spawn<GameChallenge>();
            Hide(game.winMenu, game.pauseMenu);
            Host.Spawn<ScreenShot>();
        });
        Host.Scene("Worldcup", () =>
        {
            Hide(Host.Spawn<WorldCupLogic>().subMenu);
            UniformCotroller_ kit = Host.Spawn<UniformCotroller_>();
            foreach (GameObject part in new[] { kit.head, kit.RFoot, kit.LFoot, kit.RThigh, kit.LThigh, kit.RUpperArm, kit.LUpperArm, kit.body })
                part.AddComponent<Renderer>();
        });
        Host.Scene("SceneSelection", () => Locks(Host.Spawn<LevelUnlock>()));
        Host.Scene("Title", () =>
        {
            Play play = Host.Spawn<Play>();
            play.gameObject.AddComponent<AudioSource>();
            // The play button covers the screen.
            play.transform.position = new Vector3(Screen.width / 2, Screen.height / 2, 0);
            play.gameObject.AddComponent<Collider2D>().size = new Vector2(Screen.width, Screen.height);
        });
        Host.Scene("Shooting", () =>
        {
            Host.Spawn<Move1>().gameObject.AddComponent<AudioSource>();
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.AddComponent<Camera>();
            GameObject enemy = new GameObject("Enemy");
            enemy.tag = "Enemy";
            enemy.transform.position = new Vector3(600, 300, 0);
            enemy.AddComponent<Collider2D>().size = new Vector2(80, 80);
            enemy.AddComponent<Animator>();
        });
        Host.Scene("YouWin", () => Host.Spawn<YouWin>());
        Host.Scene("WorldcupWin", () => Host.Spawn<worldcupWin>());
    }

    /// <summary>
    /// The bowler and the bat that the game lacks: a ball is thrown, then it scores runs (0 is out).
    /// False when the scene has no batting.
    /// </summary>
    public static bool Ball(int runs)
    {
        if (Game.instance)
        {
            Game.AddThrownBall(new GameObject("ball").AddComponent<Rigidbody2D>());
            Game.AddScore(runs);
        }
        else if (GameChallenge.instance)
        {
            GameChallenge.AddThrownBall(new GameObject("ball").AddComponent<Rigidbody2D>());
            GameChallenge.AddScore(runs);
        }
        return Game.instance || GameChallenge.instance;
    }

    /// <summary>Each lock image shows LevelUnlock's locked picture.</summary>
    static void Locks(LevelUnlock unlock)
    {
        foreach (UnityEngine.UI.Image image in unlock.imageArrayLock)
            image.sprite = Sprite.Create(unlock.locked, new Rect(0, 0, unlock.locked.width, unlock.locked.height), new Vector2(0.5f, 0.5f));
    }

    static void Hide(params GameObject[] objects)
    {
        foreach (GameObject o in objects) o.SetActive(false);
        Hidden.AddRange(objects);
    }
}
