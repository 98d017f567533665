// The rules that the jobs rest on, related cases grouped.
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game;

/// <summary>
/// Each test builds its own match through the static Game helpers. It then drives fighters directly
/// or through Run commands, and checks health, state and UI.
/// </summary>
public class RuleTests
{
    [Fact]
    public void DamageFollowsTheMoveAndAHitTakingAllHealthLeftIsFatal()
    {
        Apart(3);
        // Each entry is indexed by the FighterMoves value cast from the loop counter, so the order
        // must follow that enum. Each entry is the damage that move takes from 100 health, and the
        // last move is expected to deal none.
        float[] expected = { 10, 30, 10, 30, 20, 0 };
        for (int move = 0; move < expected.Length; move++)
        {
            // Health and state are reset on every pass. The next test shows that a TAKEHIT state
            // ignores damage, so leaving the foe in it would skew the following move.
            Foe.health = 100;
            Foe.currentState = FighterStates.IDLE;
            Foe.receiveDamage((FighterMoves)move, 10);
            Assert.Equal(100 - expected[move], Foe.health);
        }
        Foe.currentState = FighterStates.IDLE;
        // A big punch deals 30, so 30 health lands on exactly 0. That boundary must still count as
        // fatal and disable the fighter.
        Foe.health = 30;
        Foe.receiveDamage(FighterMoves.BIGPUNCH, 10);
        Assert.Equal(0, Foe.health);
        Assert.False(Foe.enabled);
    }

    [Fact]
    public void HitStunGuardAndDeathAreInvulnerableAndGuardStartsOnlyFromIdleOrDefend()
    {
        Apart(3);
        // Each of the three states is tried against a damaging big kick and a grapple, and the
        // grapple must report refusal.
        foreach (FighterStates state in new[] { FighterStates.TAKEHIT, FighterStates.DEFEND, FighterStates.DEAD })
        {
            Foe.currentState = state;
            Foe.receiveDamage(FighterMoves.BIGKICK, 10);
            Assert.False(Foe.receiveGrapple());
        }
        // Health still at the starting 300 shows that none of the three big kicks landed.
        Assert.Equal(300, Foe.health);
        // The guard button must be ignored from ATTACK and accepted from DEFEND.
        Player.currentState = FighterStates.ATTACK;
        Run("click UI guardButtonDown");
        Assert.False(Player.guarding);
        Player.currentState = FighterStates.DEFEND;
        Run("click UI guardButtonDown");
        Assert.True(Player.guarding);
    }

    [Fact]
    public void PunchStreakStopsAtTheLimitWhereOnlyTheHumanGetsTheSmackButton()
    {
        Apart(3);
        // Twelve hits overshoot the limit, so a streak of 10 proves it stops there instead of
        // counting on.
        for (int i = 0; i < 12; i++)
        {
            Player.thisPlayerHitTheOpponent();
            Foe.thisPlayerHitTheOpponent();
        }
        Assert.Equal(10, Player.punchStreak);
        // The foe's streak fills the EnemySmack bar, yet the Smack button follows only the human's
        // streak.
        Assert.Equal(10, Bar("EnemySmack"));
        Assert.True(Shown("Smack"));
        // Being hit drops the human's streak to 0, which hides the button.
        Player.thisPlayerGotHit();
        Assert.Equal(0, Bar("PlayerSmack"));
        Assert.False(Shown("Smack"));
        // A further foe hit must not bring the button back.
        Foe.thisPlayerHitTheOpponent();
        Assert.False(Shown("Smack"));
    }

    [Fact]
    public void GrappleKnocksOutOnlyWhenItsTicksEndAtExactlyZero()
    {
        // The grapple takes 5 and then 10 more (see the single-player grapple test). With 12
        // health the foe must end at 0 and DEAD.
        Apart(1.2f);
        Foe.health = 12;
        Assert.True(Foe.receiveGrapple());
        Run("wait 5");
        Assert.Equal(0, Foe.health);
        Assert.Equal(FighterStates.DEAD, Foe.currentState);
        Apart(1.2f);
        // From 20 health the same ticks leave 5 and return the foe to IDLE rather than knocking
        // out.
        Foe.health = 20;
        Foe.receiveGrapple();
        Run("wait 5");
        Assert.Equal(5, Foe.health);
        Assert.Equal(FighterStates.IDLE, Foe.currentState);
    }

    [Fact]
    public void HumanGrappleIsRefusedOutsideTheCloseZoneOrAgainstARifle()
    {
        Apart(1.2f);
        // The AI's zone is forced rather than walked, so each refusal is checked on its own.
        Get<Enemy>("Bruno(Clone)").enemyZone = Enemy.enemyZone_distance.FAR;
        Run("click UI pressedSmackButton", "wait 0.1");
        Assert.Equal(FighterStates.IDLE, Foe.currentState);
        Get<Enemy>("Bruno(Clone)").enemyZone = Enemy.enemyZone_distance.CLOSE;
        // Back in CLOSE, a rifle-holding foe must still refuse the grapple.
        Foe.changeToRifleMode();
        Run("click UI pressedSmackButton", "wait 0.1");
        // The player staying IDLE and the foe keeping 300 health show that no grapple began.
        Assert.Equal(FighterStates.IDLE, Player.currentState);
        Assert.Equal(300, Foe.health);
    }

    [Fact]
    public void PlayerCounterNamesTheLastStandingOrADraw()
    {
        Host();
        // With three fighters, one death leaves two standing and must not end the match.
        Fighter rival = Join("Rival");
        Fighter third = Join("Third");
        PlayerCounter counter = Get<PlayerCounter>("GameManager");
        rival.dead = true;
        counter.playerDied();
        // The win text shows 3 seconds after a single-player knockout, so 3.5 seconds is enough
        // for an end screen. Its absence means the match goes on.
        Run("wait 3.5");
        Assert.False(Shown("EndingScreen"));
        Host1.dead = true;
        counter.playerDied();
        Run("wait 3.5");
        // Third is the only fighter not marked dead, so it is named.
        Assert.Equal("Winner is Third!", Text("WinnerName"));
        // A fresh two-fighter match where both die checks the draw text.
        Host();
        Join("Rival").dead = true;
        Host1.dead = true;
        Get<PlayerCounter>("GameManager").playerDied();
        Run("wait 3.5");
        Assert.Equal("---MATCH--DRAW---", Text("WinnerName"));
    }

    [Fact]
    public void ThreePlayersPairFirstTwoAndTheThirdWithTheSecond()
    {
        Host();
        Fighter rival = Join("Rival");
        Fighter third = Join("Third");
        // The host and Rival face each other, and Third is paired with Rival rather than with the
        // host.
        Assert.Same(rival, Host1.opponent);
        Assert.Same(Host1, rival.opponent);
        Assert.Same(rival, third.opponent);
    }

    [Fact]
    public void ObjectPoolReusesWhatItGetsBackAndServesOnlyItsPrefabs()
    {
        Fight(started: false);
        // Passing true returns only pooled objects, so an empty pool gives null. An unknown type
        // gives null even when false allows creating one.
        Assert.Null(ObjectPool.instance.GetObjectForType("SLOWMO", true));
        Assert.Null(ObjectPool.instance.GetObjectForType("ROCKET", false));
        GameObject grenade = ObjectPool.instance.GetObjectForType("SLOWMO", false);
        Assert.Equal("SLOWMO", grenade.name);
        ObjectPool.instance.PoolObject(grenade);
        Assert.False(grenade.activeSelf);
        // A pooled SLOWMO is not handed out for another type.
        Assert.Null(ObjectPool.instance.GetObjectForType("FASTMO", true));
        Assert.Same(grenade, ObjectPool.instance.GetObjectForType("SLOWMO", true));
        Assert.True(grenade.activeSelf);
        // Once the one pooled grenade is taken, asking with false builds a new instance.
        Assert.NotSame(grenade, ObjectPool.instance.GetObjectForType("SLOWMO", false));
    }

    [Fact]
    public void AReadingEqualToTheCalibrationMovesNowhere()
    {
        Apart(4);
        // Recalibrating at the reading already applied leaves no offset, so the player must stay
        // at x and z 0.
        Run("tilt 0.5 0.3 -0.81", "click UI pressedResetOrientationButton", "wait 0.5");
        Assert.Equal(0, Player.transform.position.x, 2);
        Assert.Equal(0, Player.transform.position.z, 2);
    }

    [Fact]
    public void BattleCamerasStayAtLeastTheirMinimumDistanceBack()
    {
        foreach (float apart in new[] { 3f, 12f })
        {
            Apart(apart);
            Run("wait 0.1");
            // Distance is measured flat from the midpoint at apart/2. At 3 apart the camera holds
            // its minimum of 5; at 12 it sits 12 back.
            Assert.Equal(System.Math.Max(apart, 5), Flat(GameObject.Find("Main Camera").transform.position - new Vector3(apart / 2, 0, 0)), 2);
        }
        Host();
        Join("Rival");
        // In a networked match the camera is measured from the origin and must also be 5 back.
        Assert.Equal(5, Flat(GameObject.Find("Main Camera").transform.position), 2);
    }

    /// <summary>
    /// Distance in the x-z plane only, ignoring height.
    /// </summary>
    static float Flat(Vector3 v) { return (float)System.Math.Sqrt(v.x * v.x + v.z * v.z); }

    [Fact]
    public void AccelerometerSliderModeOutsideOneToThreeShowsRaw()
    {
        Lobby();
        // Calibrating at one tilt and then going level would read as an offset. Slider mode 7 lies
        // outside 1 to 3, so the bars must show the raw 0 and -1.
        Run("tilt 0.6 0 -0.8", "click AccelerometerTest Recalibrate", "tilt 0 0 -1", "click AccelerometerTest setSliderMode 7", "wait 0.1");
        Assert.Equal(0f, Bar("X"), 3);
        Assert.Equal(-1f, Bar("Z"), 3);
    }

    [Fact]
    public void TitlesWrapAroundToTheFirst()
    {
        Lobby();
        TitleChanger titles = Get<TitleChanger>("Title");
        // Two advances reach SMACK DOWN, and a third wraps back to FIGHT CLUB in the Bangers font.
        titles.showNextTitle();
        titles.showNextTitle();
        Assert.Equal("SMACK DOWN", Text("Title"));
        titles.showNextTitle();
        Assert.Equal("FIGHT CLUB", Text("Title"));
        Assert.Equal("Bangers", Get<Text>("Title").font.name);
    }
}
