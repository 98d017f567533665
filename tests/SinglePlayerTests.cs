// One test a single-player job (shared/JOBS.md 1 to 11), seen as a player would.
using Prototype.NetworkLobby;
using UnityEngine;
using Xunit;
using static Game;

/// <summary>
/// Each test plays one job through player-facing actions, using Run commands for clicks, tilts and
/// waits. It then checks what the fighters and screens show.
/// </summary>
public class SinglePlayerTests
{
    [Fact]
    public void MatchStartSpawnsNamedOpponentsOnCameraAndHidesLobby()
    {
        // The match is built but not started, so the pre-fight wiring can be checked.
        Fight(started: false);
        Assert.Same(Foe, Player.opponent);
        Assert.Same(Player, Foe.opponent);
        Assert.Equal("Kira", Text("PlayerName"));
        Assert.Equal("Bruno", Text("EnemyName"));
        // The battle camera keeps the player as target1 and the foe as target2.
        SanjaysBattleCamera camera = Get<SanjaysBattleCamera>("Main Camera");
        Assert.Same(Player.transform, camera.target1);
        Assert.Same(Foe.transform, camera.target2);
        Assert.False(LobbyManager.s_Singleton.gameObject.activeSelf);
    }

    [Fact]
    public void FightStartsWhenStartBannerEnds()
    {
        Fight(started: false);
        // Dismissing both info screens leads to the start banner. After 1 second the fight has not
        // begun, and by 2.5 seconds it has.
        Run("click InfoScreen done", "click BattleController tiltInfoScreenDone", "wait 1");
        Assert.False(Shown("TiltInfo"));
        Assert.False(GameUtils.started);
        Run("wait 1.5");
        Assert.True(GameUtils.started);
    }

    [Fact]
    public void TiltMovesFacingTheOpponentAndResetOrientationRecalibrates()
    {
        Apart(4);
        // Half a second of x tilt 0.5 must carry the player to an x between 2 and 3 while still
        // facing the foe.
        Run("tilt 0.5 0 -0.87", "wait 0.5");
        Assert.InRange(Player.transform.position.x, 2f, 3f);
        Assert.True(Vector3.Dot(Player.transform.forward, Foe.transform.position - Player.transform.position) > 0);
        // Resetting makes the current tilt the new level.
        Run("click UI pressedResetOrientationButton", "wait 0.2");
        float x = Player.transform.position.x;
        // A delayed reset keeps the old calibration for 1 second. Going level during that time
        // reads as a backward tilt and moves the player back more than 1.
        Run("tilt 0 0 -1", "click UI resetOrientationDelayed 1", "wait 0.5");
        Assert.True(Player.transform.position.x < x - 1, "until the delay, level is a tilt backward");
        // Once the delay has passed, level is the calibration and the player must stay put to 2
        // decimals.
        Run("wait 0.6");
        x = Player.transform.position.x;
        Run("wait 0.5");
        Assert.Equal(x, Player.transform.position.x, 2);
    }

    [Fact]
    public void AttackButtonsHitWithTheirMoves()
    {
        Apart(1.2f);
        Run("click UI pressedBigKickButton", "wait 1");
        // The big kick takes 300 to 270. The health bar reads 2.7, health over 100, and the first
        // landed hit fills one smack bar step.
        Assert.Equal(270, Foe.health);
        Assert.Equal(2.7f, Bar("EnemyHealth"), 3);
        Assert.Equal(1, Bar("PlayerSmack"));
        Run("click UI pressedLegSweepButton", "wait 1", "click UI pressedPunchButton", "wait 1", "click UI pressedKickButton", "wait 1",
            "click UI pressedBigPunchButton", "wait 1");
        // Leg sweep 20, punch 10, kick 10 and big punch 30 bring 270 down to 200. Five landed hits
        // fill the bar to 5.
        Assert.Equal(270 - 20 - 10 - 10 - 30, Foe.health);
        Assert.Equal(5, Bar("PlayerSmack"));
    }

    [Fact]
    public void GuardedFighterTakesNoDamage()
    {
        Apart(1.2f);
        // Holding guard keeps the player in DEFEND, so the foe's big punch does nothing. Released,
        // the same punch takes 30.
        Run("click UI guardButtonDown", "wait 0.1");
        Assert.Equal(FighterStates.DEFEND, Player.currentState);
        Foe.userInputBigPunch();
        Run("wait 1");
        Assert.Equal(300, Player.health);
        Run("click UI guardButtonUp", "wait 0.1");
        Foe.userInputBigPunch();
        Run("wait 1");
        Assert.Equal(270, Player.health);
    }

    [Fact]
    public void SmackGrapplesForDamageEverySecondUntilItsStateEnds()
    {
        Apart(1.2f);
        Assert.False(Shown("Smack"));
        // Ten punches, 0.6 seconds apart at 10 each, take 300 to 200 and fill the streak to 10,
        // which shows Smack.
        for (int i = 0; i < 10; i++) Run("click UI pressedPunchButton", "wait 0.6");
        Assert.Equal(200, Foe.health);
        Assert.True(Shown("Smack"));
        // Forcing CLOSE lets the grapple start without walking in.
        Get<Enemy>("Bruno(Clone)").enemyZone = Enemy.enemyZone_distance.CLOSE;
        Run("click UI pressedSmackButton", "wait 0.1");
        Assert.Equal(FighterStates.TAKEGRAPPLE, Foe.currentState);
        Assert.False(Shown("Smack"));
        Assert.Equal("smackpunches", Get<AudioSource>("UI").clip.name);
        // The grapple's first 5 lands by 2.5 seconds and 10 more by 5 seconds. After that the foe
        // is IDLE and takes nothing further.
        Run("wait 2.5");
        Assert.Equal(195, Foe.health);
        Run("wait 2.5");
        Assert.Equal(185, Foe.health);
        Assert.Equal(FighterStates.IDLE, Foe.currentState);
        Run("wait 2");
        Assert.Equal(185, Foe.health);
    }

    [Fact]
    public void GrappleToZeroKnocksOut()
    {
        Apart(1.2f);
        // 15 health equals the grapple's 5 plus 10, so it ends exactly at 0. Setting the streak to
        // 10 enables the button directly.
        Foe.health = 15;
        Player.punchStreak = 10;
        Get<Enemy>("Bruno(Clone)").enemyZone = Enemy.enemyZone_distance.CLOSE;
        Run("click UI pressedSmackButton", "wait 5");
        Assert.Equal(0, Foe.health);
        Assert.Equal(FighterStates.DEAD, Foe.currentState);
        Assert.Equal(FighterStates.CELEBRATE, Player.currentState);
        // After a knockout the camera follows the winner through SmoothFollow.
        Assert.Same(Player.transform, Get<SmoothFollow>("Main Camera").target);
    }

    [Fact]
    public void ComputerWalksUpAttacksAndGrapples()
    {
        Fight();
        Enemy ai = Get<Enemy>("Bruno(Clone)");
        // Within half a second the AI reaches CLOSE, and within 2 more it has landed damage.
        Run("wait 0.5");
        Assert.Equal(Enemy.enemyZone_distance.CLOSE, ai.enemyZone);
        Run("wait 2");
        Assert.True(Player.health < 300);
        // A full streak must lead the AI to grapple within 2 seconds.
        Foe.punchStreak = 10;
        Run("wait 2");
        Assert.Equal(FighterStates.TAKEGRAPPLE, Player.currentState);
    }

    [Fact]
    public void ComputerStopsAtTheArenasEdgeUntilThePlayerComesBack()
    {
        Fight();
        // Tilting toward negative z drives the player off and loses. The AI must stop short of z
        // -8.7 instead of following.
        Run("tilt 0 -0.7 -0.71", "wait 2", "tilt 0 0 -1", "wait 3.5");
        Assert.Equal("You Lose", Text("FinalText"));
        Assert.True(Foe.transform.position.z > -8.7f, "it stands at the edge");
        // Tilting back brings the player into the arena, and the AI must close in again.
        Run("tilt 0 0.7 -0.71", "wait 2", "tilt 0 0 -1", "wait 1");
        Assert.True(Player.transform.position.z > -8);
        Assert.Equal(Enemy.enemyZone_distance.CLOSE, Get<Enemy>("Bruno(Clone)").enemyZone);
        // After the foe is moved outside and back, every boundary checker must clear its outside
        // flag.
        Place(Foe, 0, -9);
        Run("wait 0.1");
        Place(Foe, 0, 0);
        Run("wait 0.1");
        Assert.DoesNotContain(Foe.GetComponentsInChildren<BoundaryCheck>(), checker => checker.isOutside);
    }

    [Fact]
    public void SlowAndFastMoChangeTheComputersPaceForTenSeconds()
    {
        Fight();
        Enemy ai = Get<Enemy>("Bruno(Clone)");
        Foe.startSlowMo();
        // Slow-mo sets the AI's speed to 0.3. Placed 6 away, the foe covers only 0.5 to 0.7 in
        // half a second.
        Assert.Equal(0.3f, ai.speed);
        Place(Foe, 6, 0);
        Run("wait 0.5");
        Assert.InRange(Foe.transform.position.x, 5.3f, 5.5f);
        Foe.startFastMo();
        // Fast-mo sets 5, and 10 seconds later the speed is back to 1.
        Assert.Equal(5f, ai.speed);
        Run("wait 10");
        Assert.Equal(1f, ai.speed);
    }

    [Fact]
    public void RiflePickUpShootsOneGrenadeThenLeavesRifleMode()
    {
        Apart(3);
        // Waiting 5 seconds lets a pickup appear.
        Run("wait 5");
        GameObject pickUp = Object.FindObjectsOfType<PickUp>()[0].gameObject;
        Place(Player, pickUp.transform.position.x, pickUp.transform.position.z);
        // The foe is placed 3 along x so the shot has a target.
        Place(Foe, pickUp.transform.position.x + 3, pickUp.transform.position.z);
        Run("wait 0.1");
        Assert.Equal(FighterSP.playerMode.RIFLE, Player.currentPlayerMode);
        Assert.True(Shown("GunControls"));
        Assert.False(Shown("Punch"));
        Assert.False(pickUp.activeSelf);
        Run("click UI pressedCannonButton", "wait 0.3");
        Assert.NotNull(GameObject.Find("HitEffect"));
        // The check accepts either a foe whose speed is no longer 10 or a foe already celebrating.
        Assert.True(Foe.speed != 10 || Foe.currentState == FighterStates.CELEBRATE);
        Assert.False(Shown("GunControls"));
        Run("wait 0.5");
        Assert.Equal(FighterSP.playerMode.NORMAL, Player.currentPlayerMode);
        Assert.True(Shown("Punch"));
        Assert.False(Player.gun.activeSelf);
        Run("wait 5");
        // Another 5 seconds later exactly one pickup exists again.
        Assert.Single(Object.FindObjectsOfType<PickUp>());
    }

    [Fact]
    public void KnockOutShowsYouWinAfterThreeSeconds()
    {
        Apart(1.2f);
        // A 10-damage punch against 5 health knocks out.
        Foe.health = 5;
        Run("click UI pressedPunchButton", "wait 0.5");
        Assert.Equal(FighterStates.DEAD, Foe.currentState);
        Assert.Equal(FighterStates.CELEBRATE, Player.currentState);
        Assert.Same(Player.transform, Get<SmoothFollow>("Main Camera").target);
        // The HUD and death menu stay hidden until the 3-second wait has passed.
        Assert.False(Shown("HUD"));
        Assert.False(Shown("DeathMenu"));
        Run("wait 3");
        Assert.Equal("You Win", Text("FinalText"));
    }

    [Fact]
    public void FallingOnTheDeathPlaneLosesAndRetryReloads()
    {
        Apart(3);
        // z -12 lies on the death plane, and the loss shows after about 3 seconds.
        Place(Player, 0, -12);
        Run("wait 3.2");
        Assert.Equal("You Lose", Text("FinalText"));
        // Retry reloads, so the tilt info returns and health is back at 300.
        Run("click \"Main Camera\" onRetry", "wait 0.1");
        Assert.False(Shown("DeathMenu"));
        Assert.True(Shown("TiltInfo"));
        Assert.Equal(300, Player.health);
    }

    [Fact]
    public void PauseStopsTimeAndMenusLeave()
    {
        Fight();
        Run("click UI pressedPauseButton");
        // The foe's position is unchanged after a second of pause, showing time has stopped.
        Vector3 at = Foe.transform.position;
        Run("wait 1");
        Assert.Equal(at, Foe.transform.position);
        Assert.True(Shown("PauseMenu"));
        Run("click UI pressedResumeButton", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("PauseMenu"));
        // Leaving to the main menu loads the lobby scene and clears started.
        Run("click UI pressedBackToMainMenuButton", "wait 0.1");
        Assert.Equal("lobby", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Assert.True(Shown("LobbyManager"));
        Assert.False(GameUtils.started);
        // Exit is ignored in the lobby and quits only from a match.
        Run("click UI pressedExitButton");
        Assert.False(Application.quitting);
        Fight();
        Run("click UI pressedExitButton");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void BattleCamerasFrameBothFightersAndSmoothFollowTheWinner()
    {
        Apart(1.2f);
        Transform camera = GameObject.Find("Main Camera").transform;
        Vector3 mid = (Player.transform.position + Foe.transform.position) / 2;
        Assert.True(Vector3.Dot(camera.forward, (mid - camera.position).normalized) > 0.999f);
        Foe.health = 5;
        Run("click UI pressedPunchButton", "wait 1");
        Vector3 behind = camera.position - Player.transform.position;
        // After the knockout the camera sits 10 back horizontally and looks at the winner.
        Assert.Equal(10, new Vector3(behind.x, 0, behind.z).magnitude, 2);
        Assert.True(Vector3.Dot(camera.forward, (Player.transform.position - camera.position).normalized) > 0.999f);
        // Turning the player to face positive x puts behind at negative x. Within 3 seconds the
        // camera must move there.
        Player.transform.rotation = Quaternion.Euler(0, 90, 0);
        Run("wait 3");
        Assert.True(camera.position.x < Player.transform.position.x - 9.9f, "behind the winner");
        Host();
        Join("Rival");
        camera = GameObject.Find("Main Camera").transform;
        // In a networked match the camera frames the host and the fighter named 2.
        mid = (Host1.transform.position + Get<Fighter>("2").transform.position) / 2;
        Assert.True(Vector3.Dot(camera.forward, (mid - camera.position).normalized) > 0.999f);
    }
}
