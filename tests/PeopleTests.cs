/*
 * Checks the pedestrians and police of the example scene: walking routes along trigger points,
 * reactions to the player's distance, health and knockdown from jabs, bullets and cars, the wanted
 * stars and the urban police's stand points. Each test feeds text commands to Run and searches the
 * text it returns, or ExampleHost.Status(), for lines such as "Fighter health 100 up Walk route 0
 * point 2". Other state is read through Find, Person, the Animator's lastTrigger and the scripts'
 * static fields, so commands within a test build on what earlier ones left behind.
 */
using UnityEngine;
using Xunit;

public class PeopleTests : SceneTest
{
    private static string Trigger(string name)
    {
        // The name of the last trigger set on the object's Animator, used to see which reaction
        // the script chose.
        return Find(name).GetComponent<Animator>().lastTrigger;
    }

    // A jab of the player's whose strike sphere reaches the pedestrian.
    private static string Strike(string name)
    {
        // The wait comes first, so consecutive Strike calls fall 1.2 seconds apart; the target
        // receives OnTriggerEnter with the player as the other object, as if the jab's sphere
        // reached it.
        return Run("wait 1.2", "MainPlayer StartJabAnimation", name + " OnTriggerEnter MainPlayer");
    }

    [Fact]
    public void RouteWalking()
    {
        Run("wait 0.2");
        Assert.Equal(Find("RouteAPoint1").transform.position, Find("Fighter").GetComponent<NavMeshAgent>().destination);
        // Entering RouteAPoint1 twice still leaves point 2 next: the repeated trigger does not
        // advance the route a second time.
        Assert.Contains("Fighter health 100 up Walk route 0 point 2", Run("Fighter OnTriggerEnter RouteAPoint1", "Fighter OnTriggerEnter RouteAPoint1"));
        // After points 2 and 3 the Fighter moves on to route 1 at point 1, and within 0.2 s its
        // agent heads for RouteBPoint1.
        Assert.Contains("Fighter health 100 up Walk route 1 point 1", Run("Fighter OnTriggerEnter RouteAPoint2", "Fighter OnTriggerEnter RouteAPoint3", "wait 0.2"));
        Assert.Equal(Find("RouteBPoint1").transform.position, Find("Fighter").GetComponent<NavMeshAgent>().destination);
    }

    [Fact]
    public void RouteTurnsAtTheEndsOfASingleLineAndIgnoresOtherLines()
    {
        // The Walker's route 0 is the C line, so RouteAPoint1 leaves it at point 1; along C the
        // next point then goes 3, 2, 1, 2, 3 as it turns at each end.
        Assert.Contains("Walker health 100 up Walk route 0 point 1", Run("Walker OnTriggerEnter RouteAPoint1"));
        Assert.Contains("Walker health 100 up Walk route 0 point 3", Run("Walker OnTriggerEnter RouteCPoint1", "Walker OnTriggerEnter RouteCPoint2"));
        Assert.Contains("Walker health 100 up Walk route 0 point 2", Run("Walker OnTriggerEnter RouteCPoint3"));
        Assert.Contains("Walker health 100 up Walk route 0 point 1", Run("Walker OnTriggerEnter RouteCPoint2"));
        Assert.Contains("Walker health 100 up Walk route 0 point 2", Run("Walker OnTriggerEnter RouteCPoint1"));
        Assert.Contains("Walker health 100 up Walk route 0 point 3", Run("Walker OnTriggerEnter RouteCPoint2"));
    }

    [Fact]
    public void ReactionByDistance()
    {
        Run("at MainPlayer 10 12.5", "wait 0.3");
        // With the player placed at x 10, z 12.5 the Fighter readies; at 14.5 it stays idle and at
        // 11.5 it jabs after 0.8 s.
        Assert.Equal("ReadyFight", Trigger("Fighter"));
    }

    [Fact]
    public void DistanceBandsForFightersNonFightersAndPolice()
    {
        Run("at MainPlayer 10 14.5", "wait 0.3");
        Assert.Equal("Idle", Trigger("Fighter"));
        Run("at MainPlayer 10 11.5", "wait 0.8");
        Assert.Equal("Jab", Trigger("Fighter"));
        Run("at MainPlayer -10 14", "wait 0.3");
        Assert.Equal("Walk", Trigger("Walker"));
        Run("at MainPlayer -10 11", "wait 0.3");
        Assert.Equal("Idle", Trigger("Walker"));
        // The Policeman stays idle near (15, -9) and walks again once the player is far off at
        // (30, 30).
        Run("at MainPlayer 15 -9", "wait 0.3");
        Assert.Equal("Idle", Trigger("Policeman"));
        Run("at MainPlayer 30 30", "wait 0.3");
        Assert.Equal("Walk", Trigger("Policeman"));
    }

    [Fact]
    public void StruckByThePlayerKnockdownRecoveryRevive()
    {
        // Each jab takes 35: 100 goes to 65, then 30, and the third to -5, which knocks the
        // Fighter down and gives one star.
        Assert.Contains("Fighter health 65 up TakeJab", Strike("Fighter"));
        Assert.False(PlayerScript._IsJabStrikeShootNow);
        Strike("Fighter");
        Assert.Contains("Fighter health -5 down Dead", Strike("Fighter"));
        Assert.Contains("stars 1", ExampleHost.Status());
        Run("wait 3.1");
        Assert.Equal("Dead_Lay", Trigger("Fighter"));
        Assert.True(Find("MoneyPack").activeSelf);
        // Knocked down at time t, it lies from t + 3.1 with the money pack shown, stands up with
        // full health by t + 9.1 and walks by t + 11.7, when the pack is hidden again.
        Assert.Contains("Fighter health 100 down StandUp", Run("wait 6"));
        Assert.Contains("Fighter health 100 up Walk", Run("wait 2.6"));
        Assert.False(Find("MoneyPack").activeSelf);
        Strike("Fighter");
        Strike("Fighter");
        Assert.Contains("Fighter health -5 down", Strike("Fighter"));
        // Switching a knocked-down Fighter off and on brings it back at 100, standing and walking.
        Assert.Contains("Fighter health 100 up Walk", Run("Fighter SetActive false", "Fighter SetActive true"));
    }

    [Fact]
    public void ShotByThePlayer()
    {
        Run("MainPlayer SetWeaponState true", "MainPlayer SetWeaponState true", "MainPlayer ShootPistol");
        // A bullet takes the Fighter from 100 to -300 and raises the stars to 3; the bullet is
        // made kinematic.
        Assert.Contains("Fighter health -300 down Dead", Run("Fighter OnTriggerEnter Bullet"));
        Assert.Contains("stars 3", ExampleHost.Status());
        Assert.True(Find("Bullet").GetComponent<Rigidbody>().isKinematic);
    }

    [Fact]
    public void BulletKnockdownLastsThirtySecondsAndPoliceStayStanding()
    {
        Run("MainPlayer SetWeaponState true", "MainPlayer SetWeaponState true", "MainPlayer ShootPistol", "Fighter OnTriggerEnter Bullet");
        Run("wait 0.5", "MainPlayer ShootPistol", "Policeman OnTriggerEnter Bullet");
        // The Policeman drops to -300 yet stays up, and draws the pistol within 2.1 s.
        Assert.Contains("Policeman health -300 up", ExampleHost.Status());
        Assert.Contains("Policeman health -300 pistol", Run("wait 2.1"));
        Run("wait 10");
        Assert.Equal("Dead_Lay", Trigger("Fighter"));
        // The Fighter, shot about 33.6 s earlier, is still lying at 12.6 s and has been revived
        // with health 10 by 33.6 s.
        Assert.Contains("Fighter health 10", Run("wait 21"));
    }

    [Fact]
    public void HitByACar()
    {
        // A car hit of 150 takes 100 to -50: the person slips with the box collider off, falls
        // dead after 4.5 s, and the stars reach 2.
        Assert.Contains("Fighter health -50 up Slip", Run("Fighter AccidentByCar 150"));
        Assert.False(Find("Fighter").GetComponent<BoxCollider>().enabled);
        Assert.Contains("Fighter health -50 down Dead", Run("wait 4.5"));
        Assert.Contains("stars 2", ExampleHost.Status());
    }

    [Fact]
    public void CarHitKnocksDownOnlyBelowZero()
    {
        // A hit of exactly 100 leaves health at 0, which does not knock down: the Walker stays up,
        // the collider is back after 4.1 s and no star is given.
        Run("Walker AccidentByCar 100", "wait 4.1");
        Assert.Contains("Walker health 0 up Idle", ExampleHost.Status());
        Assert.True(Find("Walker").GetComponent<BoxCollider>().enabled);
        Assert.Contains("stars 0", ExampleHost.Status());
    }

    [Fact]
    public void PoliceSwitchToPistols()
    {
        // One jab on the Policeman (100 to 65) makes it draw the pistol and switches off the
        // Person scripts of the Policeman and the Fighter, but not the Walker's.
        Assert.Contains("Policeman health 65 pistol", Strike("Policeman"));
        Assert.False(Person("Policeman").enabled);
        Assert.False(Person("Fighter").enabled);
        Assert.True(Person("Walker").enabled);
    }

    [Fact]
    public void StarRulesBatStrikeAndEveryThirdKnockdown()
    {
        Run("MainPlayer SetWeaponState true", "wait 1", "MainPlayer ShootPistol", "Walker OnTriggerEnter MainPlayer");
        Assert.Contains("stars 2", ExampleHost.Status());
        Assert.Equal(Time.time, PlayerScript._Star2LastTimeSet);
        // The strike at the Walker took it from 100 to 30, set two stars and stamped
        // _Star2LastTimeSet with the current time.
        Assert.Equal(30, Person("Walker").currentHealth);
        Run("wait 0.5", "set PlayerScript._WeaponState 0", "set PlayerScript._CurrentStar 0", "set WalkinPersonScript._CountStrikedByHandMan 1");
        Strike("Walker");
        // With the hand-strike counter set to 1, a jab on the Walker raises it to 2 and gives one
        // star.
        Assert.Contains("stars 1", Run("wait 1.1"));
        Assert.Equal(2, WalkinPersonScript._CountStrikedByHandMan);
        Run("set Fighter.currentHealth 10");
        Strike("Fighter");
        Run("wait 1.1");
        // The Fighter at 10 goes down to the next jab, which resets the counter from 2 to 0 and
        // raises the stars from 1 to 2.
        Assert.Equal(2, PlayerScript._CurrentStar);
        Assert.Equal(0, WalkinPersonScript._CountStrikedByHandMan);
    }

    [Fact]
    public void UrbanPoliceItemsHiddenAndStandPoints()
    {
        Assert.Contains("UrbanPolice at (8, 0, -20) items hidden", ExampleHost.Status());
        Assert.False(Find("UrbanBat").activeSelf);
        Assert.False(Find("UrbanPistol").activeSelf);
        // SetInPoint1 moves the UrbanPolice from (8, 0, -20) to (12, 0, -22) and gives it
        // StandPoint1's rotation; SetInPoint0 moves it to (10, 0, -20).
        Assert.Contains("UrbanPolice at (12, 0, -22)", Run("UrbanPolice SetInPoint1"));
        Assert.Equal(Find("StandPoint1").transform.rotation, Find("UrbanPolice").transform.rotation);
        Assert.Contains("UrbanPolice at (10, 0, -20)", Run("UrbanPolice SetInPoint0"));
    }
}
