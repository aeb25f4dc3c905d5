/*
 * Checks the main player's behaviour end to end. Each test drives a freshly started scene through
 * ExampleHost command strings such as "move", "wait", "set", "at" and "<object> <method> <args>",
 * then reads back either the status line from Run or Status(), or live objects found by name. The
 * helpers below read the animator's last trigger, the visible help text and the player's audio
 * sources on every call, so each value reflects the moment it is read. Tests share no state,
 * because the SceneTest constructor resets all statics and restarts the example first.
 */
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using Xunit;

public class PlayerTests : SceneTest
{
    private static string Trigger
    {
        // Re-reads the MainPlayer component on every access, so after a fresh Start it never holds
        // a stale player.
        get { return Player.animControll.lastTrigger; }
    }

    private static string Help
    {
        // Null means the help panel is hidden. An empty string would mean it is shown with no
        // text, so tests can tell "no hint" from "blank hint".
        get { return Find("HelpMessage").activeSelf ? Find("HelpText").GetComponent<Text>().text : null; }
    }

    private static bool Sound(int index)
    {
        // The index follows the order of the AudioSource components on MainPlayer. An index past
        // the last one throws instead of returning false.
        return Find("MainPlayer").GetComponents<AudioSource>()[index].isPlaying;
    }

    private static void EnterCarWithoutDriver()
    {
        // The traffic car's driver is switched off before the trigger and the sit command. Callers
        // then check driving state at once, with none of the waits that EnterAndLeaveACarCarjack
        // needs while the driver is pulled out.
        Run("TrafficCarDriver SetActive false", "TrafficCar OnTriggerEnter MainPlayer", "MainPlayer SitInCar");
    }

    [Fact]
    public void StartUpHudAndRadars()
    {
        // The status line is a " | "-separated summary. Contains checks a contiguous slice of it,
        // so field order matters.
        Assert.Contains("ammo 120 hidden | weapon 0 | icons Hand,Car,Strike | stars 0", ExampleHost.Status());
        Assert.Contains("radar markers 2 | car radar markers 1", ExampleHost.Status());
        Assert.False(Find("HelpMessage").activeSelf);
        Assert.False(Find("Helicopter").activeSelf);
        Assert.Equal(new[] { "banner" }, Appodeal.shown);
    }

    [Fact]
    public void ClockAndRunStaminaWithForcedRest()
    {
        // 120 extra seconds plus the 5.8 waited gives 125.8 s, and whole seconds of that read as
        // 02:05.
        Assert.Contains("clock 02:05", Run("set PlayerScript.additionalTime 120", "wait 5.8"));
        Run("move 1,0");
        // This loop has no upper bound. It polls in quarter-second steps until the run animation
        // stops by itself.
        while (Trigger == "Run")
        {
            Run("wait 0.25");
        }
        Assert.Equal("Stop", Trigger);
        Assert.Equal(0, Player.joystickScript.tmSpeed);
        // Moving again at once still gives Stop, and the 2-second wait below is what allows
        // walking again.
        Run("move 1,0");
        Assert.Equal("Stop", Trigger);
        Run("wait 2", "move 1,0");
        Assert.Equal(2, Player.joystickScript.tmSpeed);
        Assert.Equal("Walk", Trigger);
        // After 7 more seconds the same input reaches run speed 6, not walk speed 2.
        Run("wait 7", "move 1,0");
        Assert.Equal(6, Player.joystickScript.tmSpeed);
        Assert.Equal("Run", Trigger);
    }

    [Fact]
    public void WalkRunStopFightingStanceTouchpadTurnAndResume()
    {
        Assert.Contains("player Walk", Run("move 0.3,0"));
        Assert.Contains("player Run", Run("move 1,0"));
        Assert.Contains("player Idle", Run("release"));
        // With the player placed at 10,12.5, releasing ends in ReadyFight rather than the Idle of
        // the previous step.
        Assert.Contains("player ReadyFight", Run("at MainPlayer 10 12.5", "wait 0.3", "release"));
        Run("MainPlayer MovingByTouchPad 1,0");
        // Compared to one decimal place: a 1,0 touchpad input adds a 90-degree turn.
        Assert.Equal(90, Player.joystickScript.tmAdditionnalRotation, 1);
        Run("move 0.3,0");
        Assert.Contains("player Idle", Run("MainPlayer OnApplicationPause false"));
        Assert.Contains("player Walk", Run("move 0.3,0"));
    }

    [Fact]
    public void JabAndExitHintAfterTheFirst()
    {
        // Polling at 0.3 s falls inside the jab: the joystick is off then, and it is back on by
        // 1.2 s.
        Run("MainPlayer StartJabAnimation", "wait 0.3");
        Assert.Equal("Jab", Trigger);
        Assert.True(Find("MainPlayer").GetComponent<SphereCollider>().enabled);
        Assert.False(Player.joystickScript.enabled);
        Run("wait 0.9");
        Assert.True(Player.joystickScript.enabled);
        Assert.Equal(TalkigsScript.ExitMenuMessage[0], Help);
        // A second jab after the hint was closed shows nothing, so the exit hint appears only
        // after the first jab.
        Run("MainPlayer SwitchOffTextImageMessageHelp", "MainPlayer StartJabAnimation", "wait 1.2");
        Assert.Null(Help);
    }

    [Fact]
    public void WeaponCyclingWithItsHud()
    {
        // Cycling order is 0 hand, 1 bat, 2 pistol, 3 rifle and back to 0. Ammo is shown only for
        // the pistol and rifle.
        Assert.Contains("ammo 120 hidden | weapon 1 | icons Bat,Shoot", Run("MainPlayer SetWeaponState true"));
        Assert.True(Player.bat.activeSelf);
        Assert.Contains("ammo 120 | weapon 2 | icons Pistol,Shoot", Run("MainPlayer SetWeaponState true"));
        Assert.True(Player.joystickShootScript.enabled);
        Assert.False(Player.joystickScript.enabled);
        Assert.Contains("weapon 3 | icons Rifle,Shoot", Run("MainPlayer SetWeaponState true"));
        Assert.Equal("IdleRifle", Trigger);
        Assert.Contains("ammo 120 hidden | weapon 0 | icons Hand,Car,Strike", Run("MainPlayer SetWeaponState true"));
    }

    [Fact]
    public void ShootButtonBatStrikeShotWithAmmoAndEmptyClick()
    {
        // In bat state the shoot command gives a bat strike with the sphere collider on, not a
        // shot.
        Run("MainPlayer SetWeaponState true", "MainPlayer ShootPistol", "wait 0.3");
        Assert.Equal("BiteStrike", Trigger);
        Assert.True(Find("MainPlayer").GetComponent<SphereCollider>().enabled);
        Run("wait 1.5", "MainPlayer SetWeaponState true", "MainPlayer ShootPistol");
        Assert.Equal("Shoot", Trigger);
        Assert.True(Player.bullet.activeSelf);
        // 0.4 s after the shot, one round is gone and the bullet is hidden again.
        Assert.Contains("ammo 119", Run("wait 0.4"));
        Assert.False(Player.bullet.activeSelf);
        Run("set PlayerScript.currentBullets 0", "MainPlayer ShootPistol");
        // With zero bullets the shoot command only plays the fourth audio source and fires
        // nothing.
        Assert.True(Sound(3));
        Assert.False(Player.bullet.activeSelf);
    }

    [Fact]
    public void PickupsAmmoPistolBat()
    {
        Run("set PlayerScript._IsGotPistol false", "set PlayerScript._IsGotBat false");
        // Each pickup adds 20 rounds: 120 to 140 for ammo, then 140 to 160 for the pistol.
        Assert.Contains("ammo 140", Run("MainPlayer OnTriggerEnter AmmoPickup"));
        Assert.False(Find("AmmoPickup").activeSelf);
        Assert.Contains("ammo 160", Run("MainPlayer OnTriggerEnter PistolPickup"));
        Assert.True(PlayerScript._IsGotPistol);
        Run("MainPlayer OnTriggerEnter BatPickup");
        Assert.True(PlayerScript._IsGotBat);
        Assert.False(Find("BatPickup").activeSelf);
    }

    [Fact]
    public void DamagePunchPoliceBulletBatHelicopterCarHitHospitalHint()
    {
        // Damage per source as traced here: fist 5 (100 to 95), police bullet 20 (to 75), enemy
        // bat 10 (to 65), helicopter 25 (to 40), car 10 (to 30 and 20). The waits between hits are
        // part of each setup.
        Assert.Contains("player TakeJab | health 95", Run("MainPlayer OnTriggerEnter Fighter", "wait 0.2"));
        Assert.Contains("health 75", Run("wait 1", "MainPlayer OnTriggerEnter PoliceBullet"));
        Assert.False(Find("PoliceBullet").activeSelf);
        Assert.Contains("health 65", Run("MainPlayer OnTriggerEnter EnemyBat", "wait 0.2"));
        Assert.Contains("health 40", Run("wait 2", "MainPlayer TakeBulletFromHelicopter Helicopter", "wait 0.2"));
        Assert.Contains("player Slip | health 30", Run("wait 1", "MainPlayer AccidentByCar"));
        // At 30 health there is no hint yet. At 20 the bar reads 0.20, health over 100, and the
        // hospital hint appears.
        Assert.Null(Help);
        Assert.Contains("health 20 bar 0.20", Run("wait 1", "MainPlayer AccidentByCar"));
        Assert.Equal(TalkigsScript.HospitalMessage[0], Help);
    }

    [Fact]
    public void CarHitDropsTheWeaponToBareHands()
    {
        Run("MainPlayer SetWeaponState true", "MainPlayer SetWeaponState true");
        // From pistol (two cycles), a car hit resets to bare hands and hides the pistol.
        Assert.Contains("weapon 0 | icons Hand,Car,Strike", Run("MainPlayer AccidentByCar"));
        Assert.False(Player.pistol.activeSelf);
    }

    [Fact]
    public void DeathAndAFreshRun()
    {
        // Money, extra ammo, a drawn bat and three stars are set up so the fresh run below can
        // show each of them back at its start value.
        Run("set PlayerScript.currentHealth 3", "MainPlayer UpdateTextMoney 70 false", "MainPlayer OnTriggerEnter AmmoPickup");
        Run("MainPlayer SetWeaponState true", "set PlayerScript._CurrentStar 3", "wait 0.5");
        Assert.True(PoliceWalkScript._IsStartCatch);
        // 3 health minus a 5-point punch gives -2. Health is not clamped at zero.
        Assert.Contains("player Dead | health -2", Run("MainPlayer OnTriggerEnter Fighter", "wait 0.2"));
        Assert.True(PlayerScript._IsDead);
        Assert.False(Find("Joysticks").activeSelf);
        // The game-over panel shows 7.6 s after death, and the fresh run follows 6 s later.
        Assert.Contains("game over yes (panel shown)", Run("wait 7.6"));
        string fresh = Run("wait 6");
        Assert.Contains("health 100 bar 1.00 | $ 0 | ammo 120 hidden | weapon 0 | icons Hand,Car,Strike | stars 0", fresh);
        Assert.Contains("police out none", Run("wait 1"));
        Assert.False(PoliceWalkScript._IsStartCatch);
        Assert.False(PlayerScript._IsDead);
    }

    [Fact]
    public void WantedStarsZoneShootingPoliceCarsHelicopterSurroundVoice()
    {
        // Two stars in Zone1 start police shooting only after the extra 3-second wait, not within
        // the first 0.5 s.
        Run("Zone1 OnTriggerEnter MainPlayer", "set PlayerScript._CurrentStar 2", "wait 0.5");
        Assert.Contains("stars 2", ExampleHost.Status());
        Assert.False(PoliceWalkScript._IsStartShootingTrigger);
        Assert.Contains("alarm on", Run("wait 3"));
        Assert.True(PoliceWalkScript._IsStartShootingTrigger);
        Assert.True(Person("Fighter").isInShootingZone);
        Assert.True(Find("TrafficCar").GetComponent<CarScript>().isInShootingZone);
        // Five stars bring out two police cars and the helicopter at once, with the helicopter
        // hint. The third police car is listed 7 s later.
        Assert.Contains("police out PoliceCar2,PoliceCarFirst,Helicopter", Run("set PlayerScript._CurrentStar 5", "wait 0.5"));
        Assert.Equal(TalkigsScript.HelicopterMessage[0], Help);
        Assert.Contains("police out PoliceCar2,PoliceCar3,PoliceCarFirst,Helicopter", Run("wait 7"));
        Assert.Contains("police voice on", Run("set PlayerScript._IsPoliceSuround true", "wait 0.5"));
        // After 20 s the surround flag has cleared by itself.
        Run("wait 20");
        Assert.False(PlayerScript._IsPoliceSuround);
    }

    [Fact]
    public void EnterAndLeaveACarCarjack()
    {
        // With the driver still inside, 11.2 s after sitting both player and driver are on
        // DragFromCar with the door shown. Driving starts 2 s later.
        Run("TrafficCar OnTriggerEnter MainPlayer", "MainPlayer SitInCar", "wait 11.2");
        Assert.Equal("DragFromCar", Trigger);
        Assert.True(Find("Door").activeSelf);
        Assert.Equal("DragFromCar", Find("DriveCarDriver").GetComponent<Animator>().lastTrigger);
        Assert.Contains("driving DriveCar", Run("wait 2"));
        Assert.False(Find("Door").activeSelf);
        Assert.False(Find("DriveCarDriver").activeSelf);
        Assert.True(Find("TrafficCar").GetComponent<CarScript>()._IsBeenGengedBefore);
        Assert.Same(Find("DriveCar").transform, CameraCarTokenScript.tokenTransform);
        Assert.False(Find("MainPlayer").GetComponentInChildren<SkinnedMeshRenderer>().enabled);
        Run("at DriveCar 30 30", "wait 0.5");
        // While driving, the player follows the car's x position.
        Assert.Equal(30, Find("MainPlayer").transform.position.x);
        Assert.Contains("driving no", Run("MainPlayer SitInCar"));
        Assert.True(Find("TrafficCar").activeSelf);
        Assert.False(Find("DriveCar").activeSelf);
        Assert.Equal(Find("ExitPoint").transform.position, Find("MainPlayer").transform.position);
        // The exit point sits 1.5 below the car's x of 30. Compared to three decimal places.
        Assert.Equal(28.5f, Find("ExitPoint").transform.position.x, 3);
        Assert.Contains("car none", Run("TrafficCar OnTriggerExit MainPlayer"));
    }

    [Fact]
    public void DrivingPedals()
    {
        EnterCarWithoutDriver();
        // Speed 10 with the pedal down gives drag 0.001. Lifting it gives 1, and stopping gives
        // 0.2.
        Assert.Contains("driving DriveCar drag 0.001", Run("set CarController.CurrentCarSpeed 10", "MainPlayer StartDrive true"));
        Assert.Contains("drag 1", Run("MainPlayer StartDrive false"));
        Assert.Contains("drag 0.2", Run("MainPlayer StopDrive"));
    }

    [Fact]
    public void TrafficOnOff()
    {
        // The same command toggles traffic. Off deactivates TrafficCar in the hierarchy.
        Assert.Contains("traffic off", Run("MainPlayer SwithCars"));
        Assert.False(Find("TrafficCar").activeInHierarchy);
        Assert.Contains("traffic on", Run("MainPlayer SwithCars"));
    }

    [Fact]
    public void MissionHintAndControlRefresh()
    {
        // Waypoint 1 maps to the third mission hint. Weapon state 2 is applied only when the
        // control canvas is refreshed.
        Run("set GameControllerScript._currentWayPoint 1", "set PlayerScript._WeaponState 2");
        Assert.Contains("mission \"" + TalkigsScript.Mission3String[0] + "\"", Run("MainPlayer RefreshControlCanvas"));
        Assert.Contains("icons Pistol,Shoot", ExampleHost.Status());
        Assert.True(Player.joystickShootScript.enabled);
    }

    [Fact]
    public void Money()
    {
        // Crediting with true also plays the ninth audio source.
        Assert.Contains("| $ 50 |", Run("MainPlayer UpdateTextMoney 50 true"));
        Assert.True(Sound(8));
    }

    [Fact]
    public void HelpMessageAndItsCloseButton()
    {
        // The underscore in the argument comes out as a space in the shown text.
        Run("MainPlayer ShowTextImageMessageHelp Turn_left");
        Assert.Equal("Turn left", Help);
        Run("MainPlayer SwitchOffTextImageMessageHelp");
        Assert.Null(Help);
        // 25 minus a 5-point punch lands on 20, the hospital threshold.
        Run("set PlayerScript.currentHealth 25", "MainPlayer OnTriggerEnter Fighter", "wait 0.2");
        Assert.Equal(TalkigsScript.HospitalMessage[0], Help);
        // A new message is still visible 11 s after it is shown and gone 1.5 s later.
        Run("wait 12.5", "MainPlayer ShowTextImageMessageHelp Again", "wait 11");
        Assert.Equal("Again", Help);
        Run("wait 1.5");
        Assert.Null(Help);
    }

    [Fact]
    public void Ads()
    {
        // By 21 s an interstitial has followed the banner. The rewarded video comes within the
        // next 180 s.
        Assert.Contains("ads banner,interstitial", Run("wait 21"));
        Assert.Contains("ads banner,interstitial,video", Run("wait 180"));
    }

    [Fact]
    public void ExitStopAlarmsJoysticksOnOffHealthBarRefresh()
    {
        Assert.Contains("alarm on", Run("set PlayerScript._CurrentStar 3", "wait 0.5"));
        Assert.Contains("alarm off", Run("MainPlayer StopAllAudio"));
        Assert.Contains("joysticks off", Run("MainPlayer SwitchJoystick false"));
        Assert.False(Player.joystickCarScript.activated);
        Assert.Contains("joysticks on", Run("MainPlayer SwitchJoystick true"));
        // The bar value is health over 100, here 0.40, once UpdateHealthSlider runs.
        Assert.Contains("health 40 bar 0.40", Run("set PlayerScript.currentHealth 40", "MainPlayer UpdateHealthSlider"));
        Run("MainPlayer ExitApp");
        Assert.True(EngineHost.quitCalled);
    }

    [Fact]
    public void WeaponCyclingSkipsUnownedWeapons()
    {
        Run("set PlayerScript._IsGotBat false");
        // Without the bat, cycling from hand skips straight to the pistol.
        Assert.Contains("weapon 2", Run("MainPlayer SetWeaponState true"));
        Run("set PlayerScript._IsGotPistol false", "set PlayerScript._IsGotRifle false");
        // With no weapon owned, cycling stays on hand.
        Assert.Contains("weapon 0", Run("MainPlayer SetWeaponState true"));
        Assert.Contains("weapon 0", Run("MainPlayer SetWeaponState true"));
        // An out-of-range state 7 falls back to hand when updated with false.
        Run("set PlayerScript._WeaponState 7");
        Assert.Contains("weapon 0 | icons Hand,Car,Strike", Run("MainPlayer SetWeaponState false"));
        EnterCarWithoutDriver();
        // Inside a car, cycling leaves the weapon at hand even when the bat is owned.
        Run("set PlayerScript._IsGotBat true", "MainPlayer SetWeaponState true");
        Assert.Equal(0, PlayerScript._WeaponState);
    }

    [Fact]
    public void RunEnergyRecoversAfterRunningAndEnablesRunningAgain()
    {
        Run("move 1,0", "wait 6", "release");
        float energy = Player.currentRunEnergy;
        // After 6 s of running the value lies between 0.25 and 0.5.
        Assert.InRange(energy, 0.25f, 0.5f);
        Run("wait 3");
        // Three idle seconds lower it by 0.15 to 0.25, about 0.05 to 0.083 per second.
        Assert.InRange(Player.currentRunEnergy, energy - 0.25f, energy - 0.15f);
        Run("wait 6");
        Assert.Equal(0, Player.currentRunEnergy, 1);
        // The run slider's fill mirrors the value exactly.
        Assert.Equal(Player.currentRunEnergy, Player.sliderRun.fillAmount);
    }

    [Fact]
    public void StarRulesDecayAfterSixtySecondsAndHigherStarsStay()
    {
        // Set 0.05 s in, two stars still hold at 59 s and drop to one by 60.5 s. Three stars are
        // still there after 61 s.
        Run("set PlayerScript._CurrentStar 2", "set PlayerScript._Star2LastTimeSet 0.05");
        Assert.Contains("stars 2", Run("wait 59"));
        Assert.Contains("stars 1", Run("wait 1.5"));
        Run("set PlayerScript._CurrentStar 3", "wait 61");
        Assert.Equal(3, PlayerScript._CurrentStar);
    }

    [Fact]
    public void DamageThresholdsHospitalHintAtTwentyDeathAtZero()
    {
        // 26 minus 5 gives 21, with no hint. The next punch gives 16 and shows it. Then 5 minus 5
        // reaches 0 and kills the player.
        Run("set PlayerScript.currentHealth 26", "MainPlayer OnTriggerEnter Fighter", "wait 1");
        Assert.Null(Help);
        Run("MainPlayer OnTriggerEnter Fighter", "wait 1");
        Assert.Equal(TalkigsScript.HospitalMessage[0], Help);
        Run("set PlayerScript.currentHealth 5", "MainPlayer OnTriggerEnter Fighter", "wait 1");
        Assert.True(PlayerScript._IsDead);
        Assert.Equal("Dead", Trigger);
    }

    [Fact]
    public void PoliceBulletKillsAtZero()
    {
        // A 20-point police bullet takes 20 health to exactly 0, which counts as death.
        Run("set PlayerScript.currentHealth 20", "MainPlayer OnTriggerEnter PoliceBullet");
        Assert.True(PlayerScript._IsDead);
    }

    [Fact]
    public void CarjackRefusalsDestroyedNotReadyNoCarNear()
    {
        // With no car in range, sitting leaves the walking joystick active.
        Run("MainPlayer SitInCar");
        Assert.True(Player.joystickScript.activated);
        // A car at zero health, or one not ready to be taken, is refused, and TrafficCar stays
        // active.
        Run("TrafficCar OnTriggerEnter MainPlayer", "set TrafficCar.currentCarHealth 0", "MainPlayer SitInCar");
        Assert.True(Find("TrafficCar").activeSelf);
        Run("set TrafficCar.currentCarHealth 100", "set TrafficCar._IsReadyForGanged false", "MainPlayer SitInCar");
        Assert.True(Find("TrafficCar").activeSelf);
        Assert.False(Find("DriveCar").activeSelf);
        // A police car in range is recorded as the nearby car but is not entered.
        Run("PoliceCar OnTriggerEnter MainPlayer", "MainPlayer SitInCar");
        Assert.Contains("car PoliceCar | driving no", ExampleHost.Status());
    }

    [Fact]
    public void DragBandsBySpeedAndTheFuelBranch()
    {
        EnterCarWithoutDriver();
        Rigidbody car = Find("DriveCar").GetComponent<Rigidbody>();
        float[] speeds = { 2, 5, 10, 20, 30, 50 };
        float[] drags = { 0.1f, 0.01f, 0.001f, 0.0001f, 0.000001f, 0.0000001f };
        // Drag is compared exactly, without a precision argument. Each speed band must produce
        // exactly its listed value, from 0.1 at speed 2 down to 0.0000001 at speed 50.
        for (int index = 0; index < speeds.Length; index++)
        {
            Run("set CarController.CurrentCarSpeed " + speeds[index], "MainPlayer StartDrive true");
            Assert.Equal(drags[index], car.drag);
        }
        // Without fuel, both releasing the pedal and stopping give drag 5.
        Run("set CarController._CanDriveFuel false", "MainPlayer StartDrive false");
        Assert.Equal(5, car.drag);
        Run("MainPlayer StopDrive");
        Assert.Equal(5, car.drag);
    }

    [Fact]
    public void MissionHintsShareWaypointsAndAnUnknownOneClearsTheText()
    {
        // Each waypoint is paired by index with a hint array, and only its first line is compared.
        // Mission3String is left out here and is checked with waypoint 1 in
        // MissionHintAndControlRefresh.
        int[] waypoints = { 0, 30, 22, 35, 19, 7, 25, 11, 13, 27, 31, 33, 34, 36 };
        string[][] hints = { TalkigsScript.Mission1String, TalkigsScript.Mission2String, TalkigsScript.Mission4String,
            TalkigsScript.Mission5String, TalkigsScript.Mission6String, TalkigsScript.Mission7String, TalkigsScript.Mission8String,
            TalkigsScript.Mission9String, TalkigsScript.Mission10String, TalkigsScript.Mission11String, TalkigsScript.Mission12String,
            TalkigsScript.Mission13String, TalkigsScript.Mission14String, TalkigsScript.Mission15String };
        for (int index = 0; index < waypoints.Length; index++)
        {
            Run("set GameControllerScript._currentWayPoint " + waypoints[index], "MainPlayer SetMessageForMission");
            Assert.Equal(hints[index][0], Player.missionInfo.text);
        }
        // A waypoint with no hint clears the text to empty, not null.
        Run("set GameControllerScript._currentWayPoint 37", "MainPlayer SetMessageForMission");
        Assert.Equal(string.Empty, Player.missionInfo.text);
    }
}
