// One test a multiplayer job (shared/JOBS.md 12 to 18), seen from the host.
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.SceneManagement;
using Xunit;
using static Game;

/// <summary>
/// Plays the host's side of a networked match. Other clients are imitated by join and remote
/// commands that call their Cmd methods. The tests check discovery, pairing, opponent choice,
/// damage, pick-ups, the end of a match and the packed size of one network message.
/// </summary>
public class MultiplayerTests
{
    [Fact]
    public void HostingStartsDiscoveryAndHidesItsGuiWhileTheClientRuns()
    {
        Host();
        Assert.Equal("multiplayer", SceneManager.GetActiveScene().name);
        Assert.True(Host1.isLocalPlayer);
        NetworkDiscovery discovery = Get<NetworkDiscovery>("NetworkManager");
        Assert.True(discovery.running);
        Assert.False(discovery.showGUI);
        Run("click NetworkManager StopHost");
        Assert.False(discovery.running);
        Assert.True(discovery.showGUI);
    }

    [Fact]
    public void JoiningPlayersArePairedAndTheOpponentHighlighted()
    {
        Host();
        Fighter rival = Join("Rival");
        Assert.False(rival.isLocalPlayer);
        Assert.Equal("Player 1", Host1.GetComponent<PlayerID>().playerUniqueID);
        Assert.Same(rival, Host1.opponent);
        Assert.Same(Host1, rival.opponent);
        // In the host's view only the opponent's highlighter is on, and the host's own stays off.
        Assert.True(rival.highLighter.activeSelf);
        Assert.False(Host1.highLighter.activeSelf);
        Assert.Equal("Elvaro", Text("PlayerName"));
        Assert.Equal("Rival", Text("EnemyName"));
    }

    [Fact]
    public void TappingAnotherPlayerMakesItTheOpponentHereAndOnOtherClients()
    {
        Host();
        Fighter rival = Join("Rival");
        Fighter third = Join("Third");
        Place(third, 3, 3);
        Run("wait 0.1");
        // Aims one unit above where Place left the fighter at height 0, and the point is truncated
        // to whole pixels for the tap command.
        Vector3 at = Camera.main.WorldToScreenPoint(third.transform.position + new Vector3(0, 1, 0));
        Run("tap " + (int)at.x + " " + (int)at.y, "wait 0.1");
        Assert.Same(third, Host1.opponent);
        Assert.Equal("Third", Text("EnemyName"));
        Assert.True(third.highLighter.activeSelf);
        Assert.False(rival.highLighter.activeSelf);
        // Client 2 picks fighter 3 through its own command, and the choice shows on the host's
        // copy of the rival.
        Run("remote 2 CmdTellServerMyOpponent 3", "wait 0.1");
        Assert.Same(third, rival.opponent);
    }

    [Fact]
    public void FightsRunThroughCommandsAndEachVictimTakesItsOwnDamage()
    {
        Host();
        Fighter rival = Join("Rival");
        Run("click UI pressedPunchButton", "wait 0.5");
        // The host's punch leaves the rival at 100 because a victim's health changes only when its
        // own client reports it. The next line does that with a synced 90, which gives an enemy
        // bar of 90/100 = 0.9.
        Assert.Equal(100, rival.health);
        Run("remote 2 CmdSomeonePunchedMe 1", "remote 2 CmdSyncHealthToAllClients 90", "wait 0.1");
        Assert.Equal(1, Bar("PlayerSmack"));
        Assert.Equal(0.9f, Bar("EnemyHealth"), 3);
        Run("remote 2 CmdPlayerPunched 2 bigkick", "wait 1");
        // The big kick takes the host from 100 to 70, so the health bar reads 0.7, and the smack
        // bar is back at 0 after being full from the reported punch.
        Assert.Equal(70, Host1.health);
        Assert.Equal(0.7f, Bar("PlayerHealth"), 3);
        Assert.Equal(0, Bar("PlayerSmack"));
        Run("click UI guardButtonDown", "wait 0.1", "remote 2 CmdPlayerPunched 2 bigpunch", "wait 1");
        Assert.Equal(70, Host1.health);
        Run("click UI guardButtonUp", "remote 2 CmdGrappleHappened 2 1", "wait 0.1");
        Assert.Equal(FighterStates.TAKEGRAPPLE, Host1.currentState);
        Run("wait 3");
        Assert.Equal(60, Host1.health);
        Run("wait 3", "click UI pressedSmackButton", "wait 3.05");
        // The rival has been at 90 since its synced report and is at 80 once the smack has had its
        // 3.05 seconds.
        Assert.Equal(80, rival.health);
    }

    [Fact]
    public void PickUpsAndGrenadesReachTheOtherClients()
    {
        Host();
        Fighter rival = Join("Rival");
        // After five seconds exactly one pick-up is expected. Moving the host onto it switches the
        // host to rifle mode and shows the gun controls.
        Run("wait 5");
        PickUpMP pickUp = Assert.Single(Object.FindObjectsOfType<PickUpMP>());
        Place(Host1, pickUp.transform.position.x, pickUp.transform.position.z);
        Run("wait 0.1");
        Assert.Equal(Fighter.playerMode.RIFLE, Host1.currentPlayerMode);
        Assert.True(Shown("GunControls"));
        Run("remote 2 CmdCallMethod changeToRifleMode", "wait 0.1");
        Assert.True(rival.gun.activeSelf);
        Run("remote 2 CmdShoot SLOWMO", "wait 0.5");
        Assert.Equal(3, Host1.speed);
    }

    [Fact]
    public void LastFighterStandingWinsAndPlayersLeave()
    {
        Host();
        Fighter rival = Join("Rival");
        Join("Third");
        Run("remote 3 CmdPlayerDied 3", "wait 3.1");
        Assert.False(Shown("EndingScreen"));
        Host1.health = 10;
        Run("remote 2 CmdPlayerPunched 2 punch", "wait 2.9");
        Assert.True(Host1.dead);
        Assert.Same(rival.transform, Get<SmoothFollow>("Main Camera").target);
        // The ending screen is still absent 2.9 seconds after the host's death and appears 0.2
        // seconds later, while the camera already follows the survivor.
        Assert.False(Shown("EndingScreen"));
        Run("wait 0.2");
        Assert.Equal("Winner is Rival!", Text("WinnerName"));
        Run("click UI pressedBackToLobbyButton", "wait 0.1");
        Assert.Equal("lobby", SceneManager.GetActiveScene().name);
        Host();
        Host1.gameObject.SendMessage("OnDisconnectedFromServer", NetworkDisconnection.LostConnection);
        Run("wait 0.1");
        Assert.Equal("lobby", SceneManager.GetActiveScene().name);
        Assert.False(NetworkServer.active);
    }

    [Fact]
    public void PlayerPrefabMessageRoundTripsPacked()
    {
        NetworkWriter writer = new NetworkWriter();
        new MsgTypes.PlayerPrefabMsg { controllerID = 3, prefabIndex = 300 }.Serialize(writer);
        // Three bytes fits the packed integers of NetworkWriter, in which 3 takes one byte and
        // 300, being above 240, takes two.
        Assert.Equal(3, writer.ToArray().Length);
        MsgTypes.PlayerPrefabMsg read = new MsgTypes.PlayerPrefabMsg();
        read.Deserialize(new NetworkReader(writer.ToArray()));
        Assert.Equal(3, read.controllerID);
        Assert.Equal(300, read.prefabIndex);
        // The message type is the first id above MsgType.Highest, which is the range left for a
        // game's own messages.
        Assert.Equal(MsgType.Highest + 1, MsgTypes.PlayerPrefab);
    }
}
