// Loads the example's scenes and drives them with its commands, as the program does.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    public static void Lobby()
    {
        Engine.Reset();
        GameUtils.started = false;
        Input.acceleration = new Vector3(0, 0, -1);
        Random.InitState(1);
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame(Commands.Step);
    }

    /// <summary>The single-player fight, past the info screen and the start banner unless not started.</summary>
    public static void Fight(bool started = true)
    {
        Lobby();
        Run("click Menu onPlay", "wait 0.1");
        if (started) Run("click InfoScreen done", "click BattleController tiltInfoScreenDone", "wait 2.5");
    }

    /// <summary>The fight with the computer's AI off and the fighters the given distance apart.</summary>
    public static void Apart(float distance)
    {
        Fight();
        Get<Enemy>("Bruno(Clone)").enabled = false;
        Place(Player, 0, 0);
        Place(Foe, distance, 0);
        Run("wait 0.1");
    }

    public static void Place(Component fighter, float x, float z)
    {
        fighter.transform.position = new Vector3(x, 0, z);
        fighter.GetComponent<Rigidbody>().velocity = Vector3.zero;
    }

    public static void Host()
    {
        Lobby();
        Run("click NetworkManager StartHost", "wait 0.1");
    }

    /// <summary>A remote client joins and, as its own client would, names its player and pairs everyone.</summary>
    public static Fighter Join(string fighterName)
    {
        string id = Commands.Run("join").Split(' ')[1];
        Run("remote " + id + " CmdSyncNameToAllClients " + id, "remote " + id + " CmdSyncFighterNameToAllClients " + fighterName,
            "wait 0.1", "remote " + id + " CmdBuildOnAllClients", "wait 0.1");
        return Get<Fighter>(id);
    }

    public static void Run(params string[] lines) { foreach (string line in lines) Commands.Run(line); }
    public static T Get<T>(string name) where T : class { return GameObject.Find(name).GetComponent<T>(); }
    public static bool Shown(string name) { return GameObject.Find(name) != null; }
    public static string Text(string name) { return Get<Text>(name).text; }
    public static float Bar(string name) { return Get<Slider>(name).value; }
    public static FighterSP Player { get { return Get<FighterSP>("Kira(Clone)"); } }
    public static FighterSP Foe { get { return Get<FighterSP>("Bruno(Clone)"); } }
    public static Fighter Host1 { get { return Get<Fighter>("1"); } }
}
