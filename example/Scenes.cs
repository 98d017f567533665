// The engine's part that the project lacks: the game's scenes, prefabs and animator controllers,
// built on the stand-in as their files would hold them. Scene 0 is the lobby, 1 single player and
// 2 multiplayer.
using System.Linq;
using Prototype.NetworkLobby;
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;
using State = UnityEngine.RuntimeAnimatorController.State;

/// <summary>
/// Builds every prefab and animator controller once in Register, keeps them in static fields, and
/// registers three scene builders; each builder assembles a scene from those shared templates, so
/// Register must run before any scene loads.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Templates that the scene builders reference by object or by name; they are made once and
    /// shared by every load of a scene.
    /// </summary>
    static GameObject playerSP, enemySP, fighterMP, pickUp, pickUpMP, hitEffect;
    static GameObject[] grenades;
    /// <summary>
    /// One controller can serve many Animators, because assigning it clones each state's behaviours
    /// for that Animator.
    /// </summary>
    static RuntimeAnimatorController fighterController, rifleController, bannerController, titleController;

    /// <summary>Makes the prefabs and controllers and registers the scenes in build order.</summary>
    public static void Register()
    {
        // Controllers come first, because FighterPrefab reads fighterController and SetUpSP reads
        // rifleController.
        fighterController = FighterController();
        rifleController = RifleController();
        // Hidden is listed first, so it is the default; FightStart shows for 2 seconds, sends
        // startBannerEnd to the banner's object as it ends, and falls back to Hidden, while Smack
        // shows for 2 seconds with no message.
        bannerController = Controller(new State { name = "Hidden" },
            new State { name = "FightStart", length = 2, next = "Hidden", message = "startBannerEnd" },
            new State { name = "Smack", length = 2, next = "Hidden" });
        bannerController.triggers["FightStart"] = "FightStart";
        // Triggers work from any state, so "showbanner" can cut into FightStart and jump straight
        // to Smack.
        bannerController.triggers["showbanner"] = "Smack";
        // A loop of Shown for 3 s, FadeOut for 0.5 s ending in a showNextTitle message, and FadeIn
        // for 0.5 s, so without triggers the message recurs about every 3 + 0.5 + 0.5 = 4 seconds.
        titleController = Controller(new State { name = "Shown", length = 3, next = "FadeOut" },
            new State { name = "FadeOut", length = 0.5f, next = "FadeIn", message = "showNextTitle" },
            new State { name = "FadeIn", length = 0.5f, next = "Shown" });
        titleController.triggers["fadeout"] = "FadeOut";
        titleController.triggers["fadein"] = "FadeIn";

        // One grenade prefab per type, named after its enum value, such as SLOWMO; ObjectPool
        // matches prefabs by name, so these names are its keys.
        grenades = new[] { Grenade.GrenadeType.SLOWMO, Grenade.GrenadeType.FASTMO, Grenade.GrenadeType.DANCER }.Select(type =>
        {
            GameObject grenade = Engine.Prefab(type.ToString());
            grenade.AddComponent<Rigidbody>();
            grenade.AddComponent<SphereCollider>().radius = 0.15f;
            grenade.AddComponent<Grenade>().grenadeType = type;
            return grenade;
        }).ToArray();
        // HitEffect is used here only as an entry in the scenes' object pools.
        hitEffect = Engine.Prefab("HitEffect");
        hitEffect.AddComponent<ParticleSystem>();
        // The two pick-ups differ only in their script; each spawner later gets its prefab's name.
        pickUp = PickUpPrefab("RiflePickUp").AddComponent<PickUp>().gameObject;
        pickUpMP = PickUpPrefab("RiflePickUpMP").AddComponent<PickUpMP>().gameObject;

        // The prefab name doubles as fighterName through SetUpSP; the tag separates the player
        // from the enemy.
        playerSP = FighterPrefab("Kira", "player");
        SetUpSP(playerSP, FighterSP.playerType.HUMAN);
        enemySP = FighterPrefab("Bruno", "enemy");
        SetUpSP(enemySP, FighterSP.playerType.AI);
        // Enemy's Start looks up FighterSP, which SetUpSP has already added.
        enemySP.AddComponent<Enemy>();
        // Three checkers ride on the enemy: the master at its centre and two named
        // boundary_checker at 0.6 behind and ahead along local z; Enemy's Update only considers
        // checkers named boundary_checker, so the master never blocks movement.
        Checker("boundary_checker_master", enemySP, Vector3.zero);
        Checker("boundary_checker", enemySP, new Vector3(0, 0, -0.6f));
        Checker("boundary_checker", enemySP, new Vector3(0, 0, 0.6f));
        fighterMP = FighterMPPrefab();

        // Registration order sets build indexes 0, 1 and 2; Program loads 0, and the network
        // manager's onlineScene names the third.
        Engine.AddScene("lobby", Lobby);
        Engine.AddScene("singleplayer", SinglePlayer);
        Engine.AddScene("multiplayer", Multiplayer);
    }

    /// <summary>
    /// The first state given becomes the default that an Animator enters.
    /// </summary>
    static RuntimeAnimatorController Controller(params State[] states)
    {
        RuntimeAnimatorController controller = new RuntimeAnimatorController();
        controller.states.AddRange(states);
        return controller;
    }

    /// <summary>
    /// A clip that carries only a name.
    /// </summary>
    static AudioClip Clip(string name) { return new AudioClip { name = name }; }

    /// <summary>A state whose FighterStateBehavior carries its fighter state, move and sounds.</summary>
    static State Fighting(string name, float length, FighterStates state, FighterMoves move = FighterMoves.SMALLPUNCH, string sound = null)
    {
        // A fresh behaviour for each state; the Animator clones it again for every fighter, so no
        // two fighters share one.
        FighterStateBehavior behaviour = ScriptableObject.CreateInstance<FighterStateBehavior>();
        behaviour.fighterState = state;
        behaviour.fighterMove = move;
        if (sound != null) behaviour.soundEffect = new[] { Clip(sound) };
        // A positive length ends in Idle, as Punch does after 0.4 s; a length of 0, used by Idle,
        // Guard, Dead and Win, stays until a trigger or bool moves it on.
        return new State { name = name, length = length, next = length > 0 ? "Idle" : null, behaviours = new StateMachineBehaviour[] { behaviour } };
    }

    static State Attack(string name, float length, FighterMoves move)
    {
        State attack = Fighting(name, length, FighterStates.ATTACK, move, "whoosh");
        // The Fist child moves from its rest at (0, 1, 0.2) to (0, 1, 1.1) while the attack plays,
        // and Animator puts it back on leaving, so a hit reaches 0.9 further forward.
        attack.reach = "Fist";
        attack.reachPosition = new Vector3(0, 1, 1.1f);
        return attack;
    }

    static RuntimeAnimatorController FighterController()
    {
        // Idle is listed first, so every fighter starts there.
        RuntimeAnimatorController c = Controller(Fighting("Idle", 0, FighterStates.IDLE),
            Attack("Punch", 0.4f, FighterMoves.SMALLPUNCH), Attack("Kick", 0.5f, FighterMoves.SMALLKICK),
            Attack("BigPunch", 0.6f, FighterMoves.BIGPUNCH), Attack("BigKick", 0.7f, FighterMoves.BIGKICK),
            Attack("LegSweep", 0.6f, FighterMoves.LEGSWEEP), Fighting("Guard", 0, FighterStates.DEFEND),
            Fighting("TakePunch", 0.4f, FighterStates.TAKEHIT, sound: "hit"), Fighting("TakeBigPunch", 0.6f, FighterStates.TAKEHIT, sound: "hit"),
            Fighting("TakeBigKick", 0.7f, FighterStates.TAKEHIT, sound: "hit"), Fighting("Grapple", 4.5f, FighterStates.ATTACK, FighterMoves.BIGPUNCH),
            Fighting("ReceiveGrapple", 4.5f, FighterStates.TAKEGRAPPLE, sound: "groan"), Fighting("Dead", 0, FighterStates.DEAD, sound: "fall"),
            Fighting("Win", 0, FighterStates.CELEBRATE, sound: "cheer"), Fighting("Dance", 3, FighterStates.CELEBRATE));
        // Each even entry is a trigger name and the next one its state, as punch leads to Punch;
        // both dead and lay down lead to Dead.
        string[] triggers = { "punch", "Punch", "kick", "Kick", "bigpunch", "BigPunch", "bigkick", "BigKick", "legsweep", "LegSweep",
            "take_punch", "TakePunch", "takebigpunch", "TakeBigPunch", "takebigkick", "TakeBigKick", "grapple", "Grapple",
            "receivegrapple", "ReceiveGrapple", "dead", "Dead", "lay down", "Dead", "win", "Win", "dance", "Dance" };
        // Steps through the pairs two at a time; a later duplicate trigger would overwrite an
        // earlier one.
        for (int i = 0; i < triggers.Length; i += 2) c.triggers[triggers[i]] = triggers[i + 1];
        // guarding true moves Idle to Guard, and false moves Guard back; the bool is checked only
        // in its from-state, so guarding set mid-attack takes effect once the attack returns to
        // Idle.
        c.bools.Add(System.Tuple.Create("Idle", "guarding", true, "Guard"));
        c.bools.Add(System.Tuple.Create("Guard", "guarding", false, "Idle"));
        return c;
    }

    static RuntimeAnimatorController RifleController()
    {
        // ExitRifle carries ExitRifleMode in addition to the FighterStateBehavior that Fighting
        // made; Append keeps both.
        State exit = Fighting("ExitRifle", 0, FighterStates.IDLE);
        ExitRifleMode leave = ScriptableObject.CreateInstance<ExitRifleMode>();
        exit.behaviours = exit.behaviours.Append(leave).ToArray();
        State shoot = Fighting("Shoot", 0.5f, FighterStates.ATTACK, FighterMoves.GUNSHOT, "gunshot");
        // Shoot ends in ExitRifle rather than the Idle that Fighting chose, so one shot moves on
        // to ExitRifle after 0.5 s.
        shoot.next = "ExitRifle";
        // RifleIdle comes first, as the default; shoot is the only trigger, and ExitRifle, with
        // length 0 and no next state, stays until shoot or a controller change.
        RuntimeAnimatorController c = Controller(Fighting("RifleIdle", 0, FighterStates.IDLE), shoot, exit);
        c.triggers["shoot"] = "Shoot";
        return c;
    }

    static GameObject PickUpPrefab(string name)
    {
        GameObject prefab = Engine.Prefab(name);
        SphereCollider area = prefab.AddComponent<SphereCollider>();
        // A trigger volume centred one unit up, the same height at which fighter bodies are
        // centred.
        area.isTrigger = true;
        area.center = new Vector3(0, 1, 0);
        return prefab;
    }

    /// <summary>
    /// The position is local to the parent, or a world position when the parent is null.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static void Checker(string name, GameObject fighter, Vector3 at)
    {
        // Checkers sit at height 1 with the given x and z, as trigger spheres of radius 0.1.
        GameObject checker = Make(name, fighter.transform, at.x, 1, at.z);
        checker.tag = "boundary_checker";
        checker.AddComponent<SphereCollider>().isTrigger = true;
        checker.GetComponent<SphereCollider>().radius = 0.1f;
        checker.AddComponent<BoundaryCheck>();
    }

    /// <summary>The body every fighter shares: collider, animator, sound, fist, gun and muzzle flash.</summary>
    static GameObject FighterPrefab(string name, string tag)
    {
        GameObject fighter = Engine.Prefab(name);
        fighter.tag = tag;
        fighter.AddComponent<Rigidbody>().drag = 5;
        fighter.AddComponent<SphereCollider>().center = new Vector3(0, 1, 0);
        fighter.AddComponent<Animator>().runtimeAnimatorController = fighterController;
        fighter.AddComponent<AudioSource>();
        // The fist is a trigger sphere of radius 0.2 that deals 10 damage through HitCollider;
        // attack states move it away from this rest position and back.
        GameObject fist = Make("Fist", fighter.transform, 0, 1, 0.2f);
        fist.AddComponent<SphereCollider>().isTrigger = true;
        fist.GetComponent<SphereCollider>().radius = 0.2f;
        fist.AddComponent<HitCollider>().damage = 10;
        // The gun starts inactive; SetUpSP and FighterMPPrefab find Gun, GrenadeLocation and
        // MuzzleFlash by these names, so renaming them breaks those lookups.
        GameObject gun = Make("Gun", fighter.transform, 0, 1, 0.6f);
        gun.SetActive(false);
        Make("GrenadeLocation", gun.transform, 0, 0, 0.6f);
        Make("MuzzleFlash", gun.transform, 0, 0, 0.5f).AddComponent<ParticleSystem>();
        return fighter;
    }

    static void SetUpSP(GameObject fighter, FighterSP.playerType type)
    {
        FighterSP sp = fighter.AddComponent<FighterSP>();
        sp.type = type;
        sp.fighterName = fighter.name;
        sp.gun = fighter.transform.Find("Gun").gameObject;
        sp.muzzleFlash = sp.gun.transform.Find("MuzzleFlash").GetComponent<ParticleSystem>();
        // Both kinds of fighter get the same grenade prefabs and rifle controller, shared by
        // reference.
        sp.grenades = grenades;
        sp.rifleAnimator = rifleController;
    }

    static GameObject FighterMPPrefab()
    {
        // The multiplayer fighter reuses the shared body and is tagged player, like the
        // single-player human.
        GameObject fighter = FighterPrefab("Fighter", "player");
        fighter.AddComponent<NetworkIdentity>();
        fighter.AddComponent<PlayerID>();
        Fighter f = fighter.AddComponent<Fighter>();
        f.fighterName = "Elvaro";
        f.gun = fighter.transform.Find("Gun").gameObject;
        f.muzzleFlash = f.gun.transform.Find("MuzzleFlash").GetComponent<ParticleSystem>();
        f.grenadeLocation = f.gun.transform.Find("GrenadeLocation");
        f.grenades = grenades;
        f.rifleAnimator = rifleController;
        // Highlighter is an empty child that starts hidden.
        f.highLighter = Make("Highlighter", fighter.transform);
        f.highLighter.SetActive(false);
        fighter.AddComponent<ElvaroGameManager>();
        fighter.AddComponent<TouchSetOpponent>();
        fighter.AddComponent<PunchSyncr>();
        return fighter;
    }

    static Text Label(string name, Transform parent, string text)
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Slider Bar(string name, Transform parent, float max)
    {
        Slider bar = Make(name, parent).AddComponent<Slider>();
        bar.maxValue = max;
        // Bars start full, with the value equal to the maximum.
        bar.value = max;
        return bar;
    }

    static Button Press(string name, Transform parent) { return Make(name, parent).AddComponent<Button>(); }

    static BannerController Banner(string name, Transform parent)
    {
        GameObject banner = Make(name, parent);
        banner.AddComponent<Animator>().runtimeAnimatorController = bannerController;
        banner.AddComponent<AudioSource>();
        // Animator, AudioSource and BannerController sit on one object, so the startBannerEnd
        // message sent as FightStart ends reaches the BannerController.
        return banner.AddComponent<BannerController>();
    }

    static void Lobby()
    {
        // The lobby and network managers are created only while LobbyManager.s_Singleton is unset,
        // so later loads of the lobby skip them while it stays set.
        if (!LobbyManager.s_Singleton)
        {
            GameObject lobby = Make("LobbyManager");
            SinglePlayerStarter starter = lobby.AddComponent<SinglePlayerStarter>();
            starter.lobbyManager = lobby.AddComponent<LobbyManager>();
            starter.player1Prefab = playerSP;
            starter.player2Prefab = enemySP;
            GameObject network = Make("NetworkManager");
            MyNetManager manager = network.AddComponent<MyNetManager>();
            manager.discovery = network.AddComponent<NetworkDiscovery>();
            manager.playerPrefab = fighterMP;
            // Names the multiplayer scene as it was registered in Register.
            manager.onlineScene = "multiplayer";
        }
        GameObject menu = Make("Menu");
        menu.AddComponent<gamemenucontrol>().mainMenu = menu.AddComponent<Canvas>();
        GameObject title = Make("Title");
        TitleChanger changer = title.AddComponent<TitleChanger>();
        changer.titles = new[] { "FIGHT CLUB", "KNOCK OUT", "SMACK DOWN" };
        // Fonts pair with titles by index, so FIGHT CLUB goes with Bangers.
        changer.respectiveFonts = new[] { new Font { name = "Bangers" }, new Font { name = "Oswald" }, new Font { name = "Anton" } };
        changer.textElement = title.AddComponent<Text>();
        title.AddComponent<Animator>().runtimeAnimatorController = titleController;
        Make("PlayStore").AddComponent<OpenPlayStore>();
        GameObject test = Make("AccelerometerTest");
        AccelerometerTest accelerometer = test.AddComponent<AccelerometerTest>();
        accelerometer.x = Bar("X", test.transform, 1);
        accelerometer.y = Bar("Y", test.transform, 1);
        accelerometer.z = Bar("Z", test.transform, 1);
        // Each axis bar spans -1 to 1 and starts at 1.
        foreach (Slider axis in new[] { accelerometer.x, accelerometer.y, accelerometer.z }) axis.minValue = -1;
        accelerometer.t1 = Label("T1", test.transform, "");
        accelerometer.t2 = Label("T2", test.transform, "");
        accelerometer.t3 = Label("T3", test.transform, "");
        GameObject lobbyPanels = Make("SanjaysLobbyManager");
        lobbyPanels.tag = "sanlobbymanager";
        SanjaysLobbyManager panels = lobbyPanels.AddComponent<SanjaysLobbyManager>();
        panels.hostedGamesListPanel = Make("HostedGames", lobbyPanels.transform).AddComponent<RectTransform>();
        panels.lobbyPanel = Make("LobbyPanel", lobbyPanels.transform).AddComponent<RectTransform>();
    }

    /// <summary>The on-screen UI of a fight; health sliders run to 3 in single player, 1 in multiplayer.</summary>
    static ElvaroUIController UI(float maxHealth)
    {
        GameObject ui = Make("UI");
        ui.AddComponent<Canvas>();
        ui.AddComponent<AudioSource>();
        ElvaroUIController c = ui.AddComponent<ElvaroUIController>();
        c.startBanner = Banner("StartBanner", ui.transform);
        c.smackBanner = Banner("SmackBanner", ui.transform);
        c.smackAudio = Clip("smack");
        c.smackPunchesAudio = Clip("smackpunches");
        c.player1Name = Label("PlayerName", ui.transform, "");
        c.player2Name = Label("EnemyName", ui.transform, "");
        c.playerHealthSlider = Bar("PlayerHealth", ui.transform, maxHealth);
        c.enemyHealthSlider = Bar("EnemyHealth", ui.transform, maxHealth);
        c.playerSmackSlider = Bar("PlayerSmack", ui.transform, 10);
        c.enemySmackSlider = Bar("EnemySmack", ui.transform, 10);
        // Smack bars go up to 10 but start empty; one chained assignment sets both.
        c.playerSmackSlider.value = c.enemySmackSlider.value = 0;
        GameObject hud = Make("HUD", ui.transform);
        c.punchButton = Press("Punch", hud.transform);
        c.kickButton = Press("Kick", hud.transform);
        // UisToDisable holds the five attack buttons; Smack, Guard and Pause stay out of it.
        c.UisToDisable = new[] { c.punchButton.gameObject, c.kickButton.gameObject, Press("BigPunch", hud.transform).gameObject,
            Press("BigKick", hud.transform).gameObject, Press("LegSweep", hud.transform).gameObject };
        c.smackButton = Press("Smack", hud.transform);
        Press("Guard", hud.transform);
        Press("Pause", hud.transform);
        c.gunControls = Make("GunControls", hud.transform);
        Press("Cannon", c.gunControls.transform);
        // Gun controls, the pause menu and the ending screen start hidden, while DeathUI is left
        // active.
        c.gunControls.SetActive(false);
        c.pauseMenu = Make("PauseMenu", ui.transform);
        Press("Resume", c.pauseMenu.transform);
        Press("MainMenu", c.pauseMenu.transform);
        c.pauseMenu.SetActive(false);
        c.multiplayerEndingScreen = Make("EndingScreen", ui.transform);
        c.winnerName = Label("WinnerName", c.multiplayerEndingScreen.transform, "");
        c.multiplayerEndingScreen.SetActive(false);
        c.deathUI = Make("DeathUI", ui.transform);
        return c;
    }

    static GameObject MainCamera()
    {
        // Placed 5 up and 10 back from the origin; the MainCamera tag is what Camera.main finds,
        // and Commands.Screen uses Camera.main.
        GameObject camera = Make("Main Camera", null, 0, 5, -10);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<SmoothFollow>().enabled = false;
        return camera;
    }

    static void Pool(params GameObject[] prefabs) { Make("ObjectPool").AddComponent<ObjectPool>().objectPrefabs = prefabs; }

    /// <summary>
    /// Takes x, z pairs and puts each point at height 0: (-2, 0, 2, 0) gives Point0 at (-2, 0, 0)
    /// and Point1 at (2, 0, 0); integer division drops an odd last value.
    /// </summary>
    static Transform[] Points(Transform parent, params float[] xz)
    {
        return Enumerable.Range(0, xz.Length / 2).Select(i => Make("Point" + i, parent, xz[2 * i], 0, xz[2 * i + 1]).transform).ToArray();
    }

    static void SinglePlayer()
    {
        Make("GameType").AddComponent<GameType>().gameType = GameType.types.SINGLEPLAYER;
        ElvaroUIController ui = UI(3);
        GameObject camera = MainCamera();
        ui.battleCameraSP = camera.AddComponent<SanjaysBattleCamera>();
        singleplayerUI ending = camera.AddComponent<singleplayerUI>();
        // Finds the HUD by the name UI gave it.
        ending.HUD = ui.transform.Find("HUD").gameObject;
        ending.deathMenu = Make("DeathMenu", ui.transform);
        ending.finalText = Label("FinalText", ending.deathMenu.transform, "You Lose");
        Press("Retry", ending.deathMenu.transform);
        GameObject battle = Make("BattleController");
        BattleControllerSP controller = battle.AddComponent<BattleControllerSP>();
        battle.AddComponent<AudioSource>();
        controller.uiController = ui;
        // The two fighters spawn 4 apart on the x axis.
        controller.spawnPoints = Points(battle.transform, -2, 0, 2, 0);
        GameObject info = Make("InfoScreen");
        info.AddComponent<InfoScreen>().infoScreen = Label("TiltInfo", info.transform, "Hold the phone as you play, then tap done").gameObject;
        ui.startBanner.startBannerEnded.AddListener(ui.enableFighters);
        GameObject spawner = Make("PickUpSpawner");
        PickUpSpawner pickUps = spawner.AddComponent<PickUpSpawner>();
        // Pick-up spawn points sit at (0, 0, 3) and (0, 0, -3).
        pickUps.spawnPoints = Points(spawner.transform, 0, 3, 0, -3);
        pickUps.pickUpPrefabName = pickUp.name;
        pickUps.spawnAfterSeconds = 5;
        // Pools the pick-up, the hit effect and all three grenades, so ObjectPool can find each by
        // its prefab name.
        Pool(new[] { pickUp, hitEffect }.Concat(grenades).ToArray());
        BoxCollider arena = Make("Arena", null, 0, 1, 0).AddComponent<BoxCollider>();
        arena.isTrigger = true;
        // The arena is 16 by 16 around the origin, so x and z run from -8 to 8, and it is 2 high,
        // from y 0 to 2.
        arena.size = new Vector3(16, 2, 16);
        arena.gameObject.AddComponent<MovementArea>();
        BoxCollider deathPlane = Make("DeathPlane", null, 0, 1, -13).AddComponent<BoxCollider>();
        deathPlane.isTrigger = true;
        // The death plane spans x from -15 to 15 and z from -15 to -11, beyond the arena's edge at
        // -8.
        deathPlane.size = new Vector3(30, 2, 4);
        deathPlane.gameObject.AddComponent<DeathPlaneControl>();
    }

    static void Multiplayer()
    {
        Make("GameType").AddComponent<GameType>().gameType = GameType.types.MULTIPLAYER;
        ElvaroUIController ui = UI(1);
        ui.battleCamera = MainCamera().AddComponent<SanjaysBattleCameraMultiplayer>();
        GameObject manager = Make("GameManager");
        manager.tag = "gm";
        manager.AddComponent<PlayerCounter>().uiController = ui;
        GameObject spawner = Make("PickUpSpawnerMP");
        spawner.AddComponent<NetworkIdentity>();
        PickUpSpawnerMP pickUps = spawner.AddComponent<PickUpSpawnerMP>();
        pickUps.spawnPoints = Points(spawner.transform, 0, 3, 0, -3);
        pickUps.pickUpPrefabName = pickUpMP.name;
        pickUps.spawnAfterSeconds = 5;
        // The same pool as in single player, but with the networked pick-up.
        Pool(new[] { pickUpMP, hitEffect }.Concat(grenades).ToArray());
        // Three start positions: (-0.6, 0, 0), (0.6, 0, 0) and (0, 0, 1).
        foreach (Transform start in Points(null, -0.6f, 0, 0.6f, 0, 0, 1)) start.gameObject.AddComponent<NetworkStartPosition>();
    }
}
