/*
 * Controls the player character in a Unity scene: on-foot movement and fatigue, fist, bat and gun
 * attacks, taking hits, entering and leaving cars, the wanted-star police escalation, the HUD, and
 * death with a scene reload. Update does its work at most once every quarter second. It runs the
 * clock and run-energy indicator, starts police reinforcements as the static _CurrentStar rises,
 * and keeps the hidden player body on the driven car. Joystick and touch-pad callbacks call the
 * movement, strike and shoot methods. These send animator triggers and switch controls according
 * to the static _WeaponState, and flags such as isJabbing and isByDamage hold off new actions
 * while a timed coroutine runs. Many statics are read or written by other scripts, and TakeDead
 * restores them to their starting values before it reloads scene 0.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.IO;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Start fetches its parts from the player object: a SphereCollider, a BoxCollider, a
/// CapsuleCollider, a Rigidbody, a NavMeshAgent, a RadarCarScript, at least eleven AudioSources in
/// a fixed order, and a ParticleSystem, RadarScript and RadarCarScript among its children.
/// </summary>
public class PlayerScript : MonoBehaviour
{
    public Animator animControll;
    public GameObject cars;
    /// <summary>
    /// isWalk and isRun record which movement trigger was sent last. The Start*Animation methods
    /// fire a trigger only when the state changes, so the animator is not restarted on every
    /// joystick event.
    /// </summary>
    private bool isWalk;
    private bool isRun;
    /// <summary>
    /// True while a jab, a bat strike or the recovery from a car hit is running. MovingByJoyStick
    /// then zeroes the joystick speed, and enemy jab hits are ignored.
    /// </summary>
    private bool isJabbing;
    /// <summary>
    /// Set when run energy reaches 1 and cleared by RestFromRun after its first 1.7 seconds. While
    /// it is set, joystick movement is frozen.
    /// </summary>
    private bool isResting;
    /// <summary>
    /// Fatigue from 0 to 1. It rises while running and falls otherwise, and RunIndicator copies it
    /// into sliderRun.fillAmount. At 1 it forces a rest.
    /// </summary>
    public float currentRunEnergy;
    public Image sliderRun;
    /// <summary>
    /// Moves the character on foot. In the weapon layouts it is disabled whenever
    /// joystickShootScript is enabled; states 2 and 3 enable the shoot joystick.
    /// </summary>
    public ETCJoystick joystickScript;
    /// <summary>
    /// The only joystick enabled while driving (SwitchCanvasControlCar(true)).
    /// </summary>
    public ETCJoystick joystickCarScript;
    public ETCJoystick joystickShootScript;
    public GameObject touchPadStrikeScript;
    public GameObject touchPadShootScript;
    /// <summary>
    /// The hit volume of the player's own strikes. StartJab and StartBatStrike enable it only
    /// inside their strike windows.
    /// </summary>
    private SphereCollider jabSphereCollider;
    /// <summary>
    /// The first ParticleSystem among the children. Every damage handler plays it.
    /// </summary>
    private ParticleSystem bloodParticleSystem;
    /// <summary>
    /// Static fields keep their values across SceneManager.LoadScene, and Start does not set
    /// health, money, bullets, weapon state or stars. TakeDead puts them back to these starting
    /// values before it reloads the scene for a fresh run.
    /// </summary>
    public static int currentHealth = 100;
    public static int currentMoney;
    public Slider healthSlider;
    public GameObject canvasControl;
    [HideInInspector]
    public GameObject _CarGangedForDrive;
    [HideInInspector]
    public GameObject _CarGangedNav;
    public Text currentMoneyText;
    public Text currentTimeText;
    /// <summary>
    /// Seconds added to Time.time before RunIndicator formats the on-screen clock.
    /// </summary>
    public static float additionalTime;
    public static int currentBullets = 120;
    /// <summary>
    /// Weapon selector. 1 shows the bat, 2 the pistol and 3 the rifle, and any other value draws
    /// the hand layout. Values of 3 and above choose the rifle variants of the Idle, Run and Walk
    /// triggers.
    /// </summary>
    public static int _WeaponState;
    public GameObject iconHand;
    public GameObject iconPistol;
    public GameObject iconBat;
    public GameObject iconRifle;
    public GameObject iconCar;
    public GameObject iconStrike;
    public GameObject iconShoot;
    public GameObject bat;
    public GameObject pistol;
    public GameObject rifle;
    public GameObject bullet;
    public GameObject bulletPosition;
    public GameObject pistolAim;
    public GameObject briefcase;
    public Text bulletText;
    public GameObject[] policeCarAdditional;
    public GameObject policeCarFirstAdditional;
    /// <summary>
    /// These two flags make each reinforcement coroutine start only once. They are instance fields,
    /// so the scene reload in TakeDead clears them, unlike the static stars.
    /// </summary>
    private bool policeCarAdditionalLaunched;
    private bool policeCarFirstAdditionalLaunched;
    public GameObject zones;
    public GameObject radarCarCamera;
    private AudioSource shootAudio;
    private AudioSource alarmAudio;
    private AudioSource alarm1Audio;
    private AudioSource shootEmptyAudio;
    private AudioSource doorOpen;
    private AudioSource doorClose;
    private AudioSource carOut;
    private AudioSource pistolReload;
    private AudioSource moneyTake;
    private AudioSource strikeAudio;
    private AudioSource policeSuroundAudio;
    /// <summary>
    /// The three _IsGot* flags decide which states SetWeaponState may cycle into. The pickups in
    /// OnTriggerEnter set them to true.
    /// </summary>
    public static bool _IsGotBat = true;
    public static bool _IsGotPistol = true;
    public static bool _IsGotRifle = true;
    public GameObject stars;
    /// <summary>
    /// Wanted level. Update compares it with 2, 3 and 5 to start police events, and SetStars colors
    /// that many star images.
    /// </summary>
    public static int _CurrentStar;
    public Transform cameraPoint;
    public Text carSppedText;
    public Text missionInfo;
    public GameObject canvasGameOver;
    /// <summary>
    /// Set outside this class. PoliceSuroundVoice clears it once its 20 second voice line has
    /// finished.
    /// </summary>
    public static bool _IsPoliceSuround;
    private bool canRun = true;
    private bool canWalk = true;
    public static bool _IsDead;
    /// <summary>
    /// Static, so other scripts can read it. It is true during the active part of a jab, a bat
    /// strike or a shot.
    /// </summary>
    public static bool _IsJabStrikeShootNow;
    public static bool _IsBriefCaseInHand;
    public GameObject textImageMessageHelp;
    private bool isTextImageMessageHelpShown;
    /// <summary>
    /// When health drops to 20 or below, the hospital help message is shown, unless a help message
    /// is already showing.
    /// </summary>
    private int levelHealthForMessageHelp = 20;
    /// <summary>
    /// The time at which star level 2 was set. Update drops level 2 back to 1 once 60 seconds have
    /// passed since then.
    /// </summary>
    public static float _Star2LastTimeSet;
    public GameObject helicopter;
    public Camera mainCamera;
    private bool isHelicopterInAir;
    public static bool _IsTightToRun;
    /// <summary>
    /// The Time.time of the last quarter-second tick in Update.
    /// </summary>
    private float time;
    private bool isShownHelpMenuExit;
    private int sec;
    /// <summary>
    /// The second at which an ad was last shown. The tick runs about four times per second, so
    /// without this one second could show the same ad several times.
    /// </summary>
    private int lastAppodealShow;
    /// <summary>
    /// The base joystick speed, copied in Start. Slowdowns set joystickScript.tmSpeed to 0 or to a
    /// third of this value, and later restore it from here.
    /// </summary>
    private float tmSpeed = 6.0f;
    /// <summary>
    /// Scales the run-energy gain. At 1 a tick adds 0.015, and at 2 it adds 0.03.
    /// </summary>
    public float currentRunEnergyCoefMulty = 1.0f;
    string secT = string.Empty;
    string minT = string.Empty;
    /// <summary>
    /// True during a hit reaction. It blocks new jabs and any further jab, bullet or bite-strike
    /// hit until the reaction ends; pickups still register.
    /// </summary>
    private bool isByDamage;
    public static bool _IsCarControll;
    public GameObject _CarFuelSlider;
    /// <summary>
    /// Whether the ReadyFight stance trigger has been sent. Any run or walk clears it.
    /// </summary>
    private bool isReadyFight;
    private bool isPoliceSuroundVoicePlaing;

    // Use this for initialization
    void Start()
    {
        // The base speed is saved here, before any slowdown in this class writes
        // joystickScript.tmSpeed.
        tmSpeed = joystickScript.tmSpeed;
        isTextImageMessageHelpShown = false;
        textImageMessageHelp.SetActive(false);
        _IsBriefCaseInHand = false;
        bullet.SetActive(false);
        pistolAim.SetActive(false);
        briefcase.SetActive(false);
        bulletText.text = currentBullets.ToString();
        bulletText.enabled = false;
        helicopter.SetActive(false);
        // _WeaponState is static and outlives the previous scene, so the idle pose follows it.
        // State 3 needs the rifle idle.
        if (_WeaponState < 3)
        {
            animControll.SetTrigger("Idle");
        }
        else
        {
            animControll.SetTrigger("IdleRifle");
        }
        jabSphereCollider = GetComponent<SphereCollider>();
        jabSphereCollider.enabled = false;
        // Index 0 is taken as the blood effect, so the order of particle systems in the hierarchy
        // matters.
        bloodParticleSystem = GetComponentsInChildren<ParticleSystem>()[0];
        bloodParticleSystem.Stop();
        SetRadarPoint();
        SetRadarCarPoint();
        // Puts the on-foot control layout in place: person images on, car images, fuel slider and
        // speed text off, colliders, gravity and renderer on.
        SwitchCanvasControlCar(false);

        iconPistol.SetActive(false);
        iconRifle.SetActive(false);
        iconBat.SetActive(false);
        iconHand.SetActive(true);
        pistol.SetActive(false);
        rifle.SetActive(false);
        bat.SetActive(false);
        iconShoot.SetActive(false);
        iconCar.SetActive(true);
        iconStrike.SetActive(true);
        // Each sound is chosen by its position among the AudioSource components. Reordering or
        // inserting components on the object changes which sound each field plays, and fewer than
        // eleven sources throws here.
        shootAudio = GetComponents<AudioSource>()[0];
        alarmAudio = GetComponents<AudioSource>()[1];
        alarm1Audio = GetComponents<AudioSource>()[2];
        shootEmptyAudio = GetComponents<AudioSource>()[3];
        doorOpen = GetComponents<AudioSource>()[4];
        doorClose = GetComponents<AudioSource>()[5];
        carOut = GetComponents<AudioSource>()[6];
        pistolReload = GetComponents<AudioSource>()[7];
        moneyTake = GetComponents<AudioSource>()[8];
        strikeAudio = GetComponents<AudioSource>()[9];
        policeSuroundAudio = GetComponents<AudioSource>()[10];
        // Adds 0 only to redraw the money text from the static currentMoney, with no sound.
        UpdateTextMoney(0, false);
        // A static shared with the police script, cleared so that zone shooting starts switched
        // off in a fresh scene.
        PoliceWalkScript._IsStartShootingTrigger = false;
        SetStars();
        string appKey = "YOUR_APPODEAL_APP_KEY";
        Appodeal.disableLocationPermissionCheck();
        // Registers interstitial, non-skippable video and bottom banner ads. The banner is shown
        // at once, and RunIndicator shows the others.
        Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.NON_SKIPPABLE_VIDEO | Appodeal.BANNER_BOTTOM);
        Appodeal.show(Appodeal.BANNER_BOTTOM);
    }

    // Update is called once per frame
    void Update()
    {
        // The body runs at most once per 0.25 seconds. For example, with time at 10.0 the next
        // pass comes once Time.time passes 10.25. Everything below then runs at quarter-second
        // steps, not every frame.
        if (time + 0.25f < Time.time)
        {
            RunIndicator();
            time = Time.time;
            // _IsStartCatch is static and is cleared only by TakeDead in this class. Zone shooting
            // therefore starts once per run, even if the level later drops and climbs back to 2.
            if (_CurrentStar >= 2 && !PoliceWalkScript._IsStartCatch)
            {
                //Если игрок получил вторую звезду
                StartCoroutine(StartZoneShooting());
                PoliceWalkScript._IsStartCatch = true;
                SetStars();
            }

            // This demotion applies only at exactly level 2. At 3 or more no timeout applies here.
            if (_CurrentStar == 2 && Time.time - _Star2LastTimeSet > 60)
            {
                _CurrentStar = 1;
                SetStars();
            }

            // Level 3 or more brings one extra police car, once per scene.
            if (_CurrentStar >= 3 && !policeCarFirstAdditionalLaunched)
            {
                //Если игрок получил третью звезду
                StartCoroutine(LaunchPoliceCarsFirstAdditional());
                policeCarFirstAdditionalLaunched = true;
                SetStars();
            }
            // Level 5 or more brings the array of extra police cars, once per scene.
            if (_CurrentStar >= 5 && !policeCarAdditionalLaunched)
            {
                //Если игрок получил пятую звезду
                StartCoroutine(LaunchPoliceCarsAdditional());
                policeCarAdditionalLaunched = true;
                SetStars();
            }

            // While driving, the hidden and collider-less body is moved onto the car, so radar,
            // damage and the exit point still work from its position.
            if (_IsCarControll)
            {
                transform.position = _CarGangedForDrive.transform.position;
                transform.rotation = _CarGangedForDrive.transform.rotation;
            }

            // The third check stops a second voice coroutine while one is still inside its 20
            // second wait.
            if (_IsPoliceSuround && !_IsDead && !isPoliceSuroundVoicePlaing)
            {
                StartCoroutine(PoliceSuroundVoice());
            }

            // Only level 5 or more (> 4) sends the helicopter. isHelicopterInAir keeps it to once,
            // and only TakeDead clears that flag.
            if (_CurrentStar > 4 && !isHelicopterInAir && !_IsDead)
            {
                helicopter.SetActive(true);
                isHelicopterInAir = true;
                StartCoroutine(ShowTextImageMessageHelp(TalkigsScript.HelicopterMessage[GameControllerScript._currentLang]));
            }
        }
    }

    /// <summary>
    /// Only on resume (pauseStatus false), and not after death, the joystick is reset so a touch
    /// held when the app was paused does not keep moving the player.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus == false && !_IsDead)
        {
            ReactivateJoystick();
        }
    }

    void ReactivateJoystick()
    {
        // Switching activated off and back on drops any touch the joystick is tracking. The same
        // pair of lines appears before strikes, shots and weapon changes.
        joystickScript.activated = false;
        joystickScript.activated = true;
        isRun = false;
        isWalk = false;
        if (_WeaponState < 3)
        {
            animControll.SetTrigger("Idle");
        }
        else
        {
            animControll.SetTrigger("IdleRifle");
        }
    }

    /// <summary>
    /// Ignored after death, so a car hitting a corpse has no effect.
    /// </summary>
    public void AccidentByCar()
    {
        if (_IsDead)
        {
            return;
        }
        if (_WeaponState > 0)
        {
            _WeaponState = 0;
            SetWeaponState(false);
        }
        // A car hit costs 10 health and first drops the weapon to state 0, which SetWeaponState
        // then draws without cycling: bare hands, with their icons and pads.
        currentHealth -= 10;
        healthSlider.value = currentHealth / 100.0f;
        animControll.SetTrigger("Slip");
        if (currentHealth <= levelHealthForMessageHelp && !isTextImageMessageHelpShown)
        {
            StartCoroutine(ShowTextImageMessageHelp(TalkigsScript.HospitalMessage[GameControllerScript._currentLang]));
        }
        joystickScript.enabled = false;
        StartCoroutine(RestartAfterAccidentByCar());
    }

    /// <summary>
    /// isJabbing blocks joystick movement during the recovery. On the death path it is cleared in
    /// the same frame, because TakeDead runs as its own coroutine.
    /// </summary>
    public IEnumerator RestartAfterAccidentByCar()
    {
        isJabbing = true;
        if (currentHealth <= 0)
        {
            StartCoroutine(TakeDead(null));
        }
        else
        {
            // After 0.5 seconds the joystick comes back and the character returns to idle, or to
            // the fight stance if someone is near.
            yield return new WaitForSeconds(0.5f);
            joystickScript.enabled = true;
            StartStopAnimation();
        }
        isJabbing = false;
    }

    /// <summary>
    /// Fires Run only when not already running. It also clears walk and stance, so a later walk or
    /// stop call sends its own trigger.
    /// </summary>
    public void StartRunAnimation()
    {
        if (!isRun)
        {
            if (_WeaponState < 3)
            {
                animControll.SetTrigger("Run");
            }
            else
            {
                animControll.SetTrigger("RunRifle");
            }
            isRun = true;
        }
        isWalk = false;
        isReadyFight = false;
    }

    /// <summary>
    /// Called for each joystick move. During a strike or a forced rest the speed is zeroed and no
    /// animation changes.
    /// </summary>
    public void MovingByJoyStick(Vector2 vectorMove)
    {
        if (isJabbing || isResting)
        {
            joystickScript.tmSpeed = 0;
            return;
        }

        if (_IsTightToRun)
        {
            StartCoroutine(StartTightToRun());
        }

        // The stick's deflection picks the gait. At magnitude 0.6 the player runs if canRun is
        // true; at 0.4, or while running is locked out, the player walks. When neither is allowed,
        // as right after the energy reaches 1, the player stops.
        if (canRun && vectorMove.magnitude > 0.55f)
        {
            StartRunAnimation();
        }
        else if (canWalk)
        {
            StartWalkAnimation();
        }
        else
        {
            StartStopAnimation();
        }
    }

    /// <summary>
    /// Keeps the joystick's rotation offset at the camera yaw, so pushing a joystick up moves the
    /// player along the camera's facing.
    /// </summary>
    public void MovingByTouchPad(Vector2 vectorMove)
    {
        if (joystickScript.isActiveAndEnabled)
        {
            joystickScript.tmAdditionnalRotation = cameraPoint.transform.rotation.eulerAngles.y;
        }
        if (joystickShootScript.isActiveAndEnabled)
        {
            joystickShootScript.tmAdditionnalRotation = cameraPoint.transform.rotation.eulerAngles.y;
        }
    }

    /// <summary>
    /// On the first walk call after another state, sends the Walk trigger and realigns both
    /// joysticks to the camera yaw.
    /// </summary>
    public void StartWalkAnimation()
    {
        if (!isWalk)
        {
            if (_WeaponState < 3)
            {
                animControll.SetTrigger("Walk");
            }
            else
            {
                animControll.SetTrigger("WalkRifle");
            }
            if (joystickScript.isActiveAndEnabled)
            {
                joystickScript.tmAdditionnalRotation = cameraPoint.transform.rotation.eulerAngles.y;
            }
            if (joystickShootScript.isActiveAndEnabled)
            {
                joystickShootScript.tmAdditionnalRotation = cameraPoint.transform.rotation.eulerAngles.y;
            }
            isWalk = true;
        }
        isRun = false;
        isReadyFight = false;
        // Only when PoliceWalkScript._IsPoliceLaunchedFromCar is true does walking silence both
        // alarm sources.
        if (PoliceWalkScript._IsPoliceLaunchedFromCar)
        {
            alarmAudio.Stop();
            alarm1Audio.Stop();
        }
    }

    /// <summary>
    /// Does nothing after death. Otherwise it idles and, if CheckNearByWalkingPersons finds someone
    /// within 3 units, turns toward them and takes the fight stance.
    /// </summary>
    public void StartStopAnimation()
    {
        if (!_IsDead)
        {
            if (_WeaponState < 3)
            {
                animControll.SetTrigger("Idle");
            }
            else
            {
                animControll.SetTrigger("IdleRifle");
            }

            if (CheckNearByWalkingPersons())
            {
                SetReadyFight();
            }
            else
            {
                isReadyFight = false;
            }
            isRun = false;
            isWalk = false;
        }
    }

    /// <summary>
    /// After 0.05 seconds it idles, then shows the gun, aim and ammo and hands input to the shoot
    /// joystick and touch pad. States 0 and 1 only get the idle trigger.
    /// </summary>
    public IEnumerator StopForShooting()
    {
        yield return new WaitForSeconds(0.05f);
        if (_WeaponState < 3)
        {
            animControll.SetTrigger("Idle");
        }
        else
        {
            animControll.SetTrigger("IdleRifle");
        }
        if (_WeaponState == 2)
        {
            pistol.SetActive(true);
            pistolAim.SetActive(true);
            bulletText.enabled = true;
            joystickScript.enabled = false;
            joystickShootScript.enabled = true;
            touchPadShootScript.SetActive(true);
            touchPadStrikeScript.SetActive(false);
        }
        else if (_WeaponState == 3)
        {
            rifle.SetActive(true);
            pistolAim.SetActive(true);
            bulletText.enabled = true;
            joystickScript.enabled = false;
            joystickShootScript.enabled = true;
            touchPadShootScript.SetActive(true);
            touchPadStrikeScript.SetActive(false);
        }
    }

    /// <summary>
    /// Toggles the whole cars group between active and inactive.
    /// </summary>
    public void SwithCars()
    {
        cars.SetActive(!cars.activeSelf);
    }

    /// <summary>
    /// A new jab starts only when no strike and no hit reaction is running. Resetting both
    /// joysticks first drops any held touch.
    /// </summary>
    public void StartJabAnimation()
    {
        if (!isJabbing && !isByDamage)
        {
            joystickScript.activated = false;
            joystickScript.activated = true;

            joystickShootScript.activated = false;
            joystickShootScript.activated = true;
            StartCoroutine(StartJab());
        }
    }

    /// <summary>
    /// Timeline at doubled animator speed: from 0 to 0.25 seconds the wind-up, from 0.25 to 0.85
    /// the hit collider is live, and from 0.85 to 1.05 the recovery, after which joystick and speed
    /// come back.
    /// </summary>
    public IEnumerator StartJab()
    {
        isJabbing = true;
        _IsJabStrikeShootNow = true;
        joystickScript.enabled = false;
        animControll.speed = 2;
        animControll.SetTrigger("Jab");
        yield return new WaitForSeconds(0.25f);
        jabSphereCollider.enabled = true;
        yield return new WaitForSeconds(0.6f);
        jabSphereCollider.enabled = false;
        yield return new WaitForSeconds(0.2f);
        joystickScript.enabled = true;
        animControll.speed = 1;
        isJabbing = false;
        _IsJabStrikeShootNow = false;

        // Shown once per scene, after the first jab completed while the waypoint is still 0.
        if (!isShownHelpMenuExit && GameControllerScript._currentWayPoint == 0)
        {
            isShownHelpMenuExit = true;
            StartCoroutine(ShowTextImageMessageHelp(TalkigsScript.ExitMenuMessage[GameControllerScript._currentLang]));
        }
    }

    /// <summary>
    /// The bat strike slows the joystick to 0 instead of disabling it. The hit collider is live
    /// from 0.25 to 0.45 seconds, and speed returns at 1.45 seconds.
    /// </summary>
    public IEnumerator StartBatStrike()
    {
        isJabbing = true;
        _IsJabStrikeShootNow = true;
        joystickScript.tmSpeed = 0;
        animControll.SetTrigger("BiteStrike");
        yield return new WaitForSeconds(0.25f);
        jabSphereCollider.enabled = true;
        yield return new WaitForSeconds(0.2f);
        jabSphereCollider.enabled = false;
        yield return new WaitForSeconds(1.0f);
        joystickScript.tmSpeed = tmSpeed;
        isJabbing = false;
        _IsJabStrikeShootNow = false;
    }

    /// <summary>
    /// Formats the clock from whole seconds. For example, 125.7 seconds truncates to 125, giving
    /// minutes 2 and seconds 5, shown as 02:05. At 100 minutes or more the minutes take three
    /// digits.
    /// </summary>
    public void RunIndicator()
    {
        sec = (int)(Time.time + additionalTime);
        secT = (sec % 60).ToString();
        if (sec % 60 < 10)
        {
            secT = "0" + secT;
        }

        minT = (sec / 60).ToString();
        if (sec / 60 < 10)
        {
            minT = "0" + minT;
        }
        currentTimeText.text = minT + ":" + secT;

        // The slider is updated before this tick's energy change, so the bar shows the value from
        // the previous tick.
        if (currentRunEnergy != sliderRun.fillAmount)
        {
            sliderRun.fillAmount = currentRunEnergy;
        }
        if (isRun)
        {
            // With a multiplier of 1, running from 0 needs 67 ticks (1 / 0.015 rounds up) to reach
            // 1, about 16.75 seconds.
            currentRunEnergy += 0.015f * currentRunEnergyCoefMulty;
            if (currentRunEnergy >= 1)
            {
                // Full energy forces a stop. Running and walking are locked out, and RestFromRun
                // runs its 8.7 second recovery.
                isResting = true;
                StartStopAnimation();
                StartCoroutine(RestFromRun());
                canRun = false;
                canWalk = false;
            }
        }
        else if (currentRunEnergy > 0)
        {
            // Energy falls by 0.02 per tick while not running. From 1.0 it needs 38 ticks, about
            // 9.5 seconds, to drop below 0.25 and free running here.
            currentRunEnergy -= 0.02f;
            if (currentRunEnergy < 0.25)
            {
                canRun = true;
                joystickScript.tmSpeed = tmSpeed;
            }
        }

        // Together these conditions match only second 20, so this interstitial shows once per run
        // of the clock.
        if (sec % 20 == 0 && sec > 10 && sec < 30 && sec > lastAppodealShow)
        {
            Appodeal.show(Appodeal.INTERSTITIAL);
            lastAppodealShow = sec;               
        }

        // At seconds 200, 400, 600 and so on, it shows the non-skippable video if one is loaded,
        // otherwise an interstitial.
        if (sec % 200 == 0 && sec > 10 && sec > lastAppodealShow)
        {
            if (Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO))
            {
                Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
            }
            else
            {
                Appodeal.show(Appodeal.INTERSTITIAL);
            } 
            lastAppodealShow = sec;
        }
    }

    /// <summary>
    /// Recovery timeline: standstill for 0.7 seconds, idle for 1.0 second, then walking at a third
    /// of base speed for 7 seconds, then full speed and running. The total is 8.7 seconds, a little
    /// under the 9.5 seconds the energy needs to fall from 1.0 to 0.25.
    /// </summary>
    public IEnumerator RestFromRun()
    {
        joystickScript.tmSpeed = 0;
        animControll.SetTrigger("Stop");
        yield return new WaitForSeconds(0.7f);
        if (_WeaponState < 3)
        {
            animControll.SetTrigger("Idle");
        }
        else
        {
            animControll.SetTrigger("IdleRifle");
        }
        yield return new WaitForSeconds(1.0f);
        isResting = false;
        canWalk = true;
        isWalk = false;
        isRun = false;
        joystickScript.tmSpeed = tmSpeed / 3;
        yield return new WaitForSeconds(7.0f);
        canRun = true;
        joystickScript.tmSpeed = tmSpeed;
        isWalk = false;
        isRun = false;
    }

    /// <summary>
    /// Replaces the static radar list with the objects named CarRadarPoint and TargetRadarPoint,
    /// then rebuilds the radar markers.
    /// </summary>
    public void SetRadarPoint()
    {
        RadarScript.trackedObjects.Clear();
        RadarScript.trackedObjects.Add(GameObject.Find("CarRadarPoint"));
		
        RadarScript.trackedObjects.Add(GameObject.Find("TargetRadarPoint"));
        GetComponentInChildren<RadarScript>().createRadarObjects();
    }
	
    /// <summary>
    /// Tracks only cars tagged CarRadarPoint that are within 30 units at the moment of the call.
    /// Cars that come near later appear only after another call.
    /// </summary>
    public void SetRadarCarPoint()
    {
        RadarCarScript.trackedObjects.Clear();
        GameObject[] carList = GameObject.FindGameObjectsWithTag("CarRadarPoint");
        foreach (GameObject car in carList)
        {
            if (Vector3.Distance(transform.position, car.transform.position) < 30)
            {
                RadarCarScript.trackedObjects.Add(car);
            }
        }
        GetComponentInChildren<RadarCarScript>().createRadarObjects();
    }
	
    /// <summary>
    /// The first branch whose tag matches wins, so the order sets which rule applies. An enemy
    /// counts only through a collider whose ToString contains SphereCollider, the kind used for
    /// strike volumes.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (!isJabbing && !isByDamage && other.gameObject.tag == "Enemy" && other.ToString().Contains("SphereCollider"))
        {
            transform.LookAt(other.transform);
            StartCoroutine(TakeDamageFromJab());
        }
        else if (!isByDamage && other.gameObject.tag == "BulletPolice")
        {
            // The bullet's grandparent is passed as the shooter, and TakeDead points the death
            // camera at it. The bullet is deactivated so it cannot hit again.
            StartCoroutine(TakeDamageFromBullet(other.transform.parent.parent));
            other.gameObject.SetActive(false);
        }
        else if (!isByDamage && other.gameObject.tag == "BiteStrike")
        {
            StartCoroutine(TakeDamageFromBiteStrike());
            transform.LookAt(other.transform.parent.parent);
        }
        else if (other.gameObject.tag == "BulletMag")
        {
            if (_IsGotPistol || _IsGotRifle)
            {
                currentBullets += 20;
                bulletText.text = currentBullets.ToString();
                pistolReload.Play();
            }
            other.gameObject.SetActive(false);
        }
        else if (other.gameObject.tag == "Pistol")
        {
            if (!_IsGotPistol)
            {
                _IsGotPistol = true;
            }
            currentBullets += 20;
            bulletText.text = currentBullets.ToString();
            other.gameObject.SetActive(false);
            pistolReload.Play();
            SetWeaponState(false);
        }
        else if (other.gameObject.tag == "Bat")
        {
            if (!_IsGotBat)
            {
                _IsGotBat = true;
            }
            other.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Maps health from 0 to 100 onto 0 to 1 on the slider. For example, 35 gives 0.35.
    /// </summary>
    public void UpdateHealthSlider()
    {
        healthSlider.value = currentHealth / 100.0f;      
    }

    /// <summary>
    /// Each bullet costs 20, so from 100 health five hits kill. This handler never sets isByDamage,
    /// so each bullet counts even during another hit reaction.
    /// </summary>
    public IEnumerator TakeDamageFromBullet(Transform transformDamage)
    {
        if (_IsDead)
        {
            yield break;
        }
        bloodParticleSystem.Play();
        currentHealth -= 20;
        healthSlider.value = currentHealth / 100.0f;
        if (currentHealth <= 0)
        {
            StartCoroutine(TakeDead(transformDamage));
        }
        else
        {
            if(currentHealth <= levelHealthForMessageHelp && !isTextImageMessageHelpShown)
            {
                StartCoroutine(ShowTextImageMessageHelp(TalkigsScript.HospitalMessage[GameControllerScript._currentLang]));
            }
        }
        yield return null;
    }

    /// <summary>
    /// A bite strike costs 10. After 0.1 seconds a backward impulse of 400 pushes the body away
    /// from the striker it was turned to face.
    /// </summary>
    public IEnumerator TakeDamageFromBiteStrike()
    {
        joystickScript.activated = false;
        isByDamage = true;
        bloodParticleSystem.Play();
        animControll.SetTrigger("TakeJab");
        yield return new WaitForSeconds(0.1f);
        GetComponent<Rigidbody>().AddForce(-transform.forward * 400, ForceMode.Impulse);
        strikeAudio.Play();
        currentHealth -= 10;
        healthSlider.value = currentHealth / 100.0f;
        if (currentHealth <= 0)
        {
            StartCoroutine(TakeDead(null));
        }
        else
        {
            if(currentHealth <= levelHealthForMessageHelp && !isTextImageMessageHelpShown)
            {
                StartCoroutine(ShowTextImageMessageHelp(TalkigsScript.HospitalMessage[GameControllerScript._currentLang]));
            }

            // On survival the reaction lasts 0.4 seconds, then the stance or idle pose, then 0.75
            // seconds more before new hits or jabs are allowed. On death isByDamage stays set
            // until the reload.
            yield return new WaitForSeconds(0.4f);

            if (isReadyFight)
            {
                animControll.SetTrigger("ReadyFight");
            }
            else if (_WeaponState < 3)
            {
                animControll.SetTrigger("Idle");
            }
            else
            {
                animControll.SetTrigger("IdleRifle");
            }

            yield return new WaitForSeconds(0.75f);
            isByDamage = false;
        }
        // Only the turn about the vertical axis is kept. This undoes tilt from LookAt and
        // knockback so the body stands upright again.
        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
        joystickScript.activated = true;
    }
	
    /// <summary>
    /// A jab costs 5, so twenty jabs take full health to 0. The hit animation waits 0.1 seconds
    /// behind the blood effect.
    /// </summary>
    public IEnumerator TakeDamageFromJab()
    {
        isByDamage = true;
        bloodParticleSystem.Play();
        yield return new WaitForSeconds(0.1f);
        animControll.SetTrigger("TakeJab");
        strikeAudio.Play();
        currentHealth -= 5;
        healthSlider.value = currentHealth / 100.0f;
        if (currentHealth <= 0)
        {
            StartCoroutine(TakeDead(null));
        }
        else
        {
            if(currentHealth <= levelHealthForMessageHelp && !isTextImageMessageHelpShown)
            {
                StartCoroutine(ShowTextImageMessageHelp(TalkigsScript.HospitalMessage[GameControllerScript._currentLang]));
            }

            yield return new WaitForSeconds(0.4f);
            // If the joystick has started a walk or run during the 0.4 seconds, the flags are
            // cleared with no pose trigger and hits are allowed again at once.
            if (isWalk || isRun)
            {
                isWalk = false;
                isRun = false;
                isByDamage = false;
            }
            else
            {
                if (isReadyFight)
                {
                    animControll.SetTrigger("ReadyFight");                  
                }
                else if (isWalk)
                {
                    isWalk = false;
                    isRun = false;
                }
                else if (_WeaponState < 3)
                {
                    animControll.SetTrigger("Idle");
                }
                else
                {
                    animControll.SetTrigger("IdleRifle");
                }
                yield return new WaitForSeconds(0.25f);
                isByDamage = false;
            }
        }
        // Only the yaw is kept, as in TakeDamageFromBiteStrike, since LookAt in OnTriggerEnter may
        // have tilted the body.
        transform.rotation = Quaternion.Euler(0, transform.rotation.eulerAngles.y, 0);
    }
	
    /// <summary>
    /// With isToCar true, images tagged CarControl turn on and PersonControl turn off, and the
    /// reverse with false. Untagged images are left as they are.
    /// </summary>
    public void SwitchCanvasControlCar(bool isToCar)
    {
        if (isToCar)
        {
            Image[] list = canvasControl.GetComponentsInChildren<Image>();
            foreach (Image image in list)
            {
                if (image.gameObject.tag == "CarControl")
                {
                    image.enabled = true;
                }
                else if (image.gameObject.tag == "PersonControl")
                {
                    image.enabled = false;
                }
            }

            // The fuel slider is handed to the drivable car's CarPlayerScript so the car can drive
            // the UI.
            if (_CarFuelSlider != null)
            {
                _CarFuelSlider.SetActive(true);
                _CarGangedForDrive.GetComponent<CarPlayerScript>()._CarFuelSlider = _CarFuelSlider.GetComponentInChildren<Slider>();
            }
			
            joystickScript.enabled = false;
            joystickCarScript.enabled = true;
            joystickShootScript.enabled = false;
            touchPadShootScript.SetActive(false);
            touchPadStrikeScript.SetActive(false);
            if (carSppedText != null)
            {
                carSppedText.gameObject.SetActive(true);
            }
            _IsCarControll = true;
            // The body becomes a passenger: colliders, gravity and renderer go off, and Update
            // moves it with the car.
            GetComponent<BoxCollider>().enabled = false;
            GetComponent<CapsuleCollider>().enabled = false;
			
            GetComponent<Rigidbody>().useGravity = false;
            GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
            GetComponent<RadarCarScript>()._IsShown = false;
            if (GameObject.Find("RadarCarCamera") && GameObject.Find("RadarCarCamera").GetComponent<Camera>())
            {
                GameObject.Find("RadarCarCamera").GetComponent<Camera>().enabled = false;
            }
            // The driver figures on both copies of the car are hidden once the player takes the
            // wheel.
            if (_CarGangedNav.GetComponentInChildren<DriverScript>(true) && _CarGangedNav.GetComponentInChildren<DriverScript>(true).gameObject)
            {
                _CarGangedForDrive.GetComponentInChildren<DriverScript>(true).gameObject.SetActive(false);
                _CarGangedNav.GetComponentInChildren<DriverScript>(true).gameObject.SetActive(false);
            }
            animControll.SetTrigger("Idle");
        }
        else
        {
            Image[] list = canvasControl.GetComponentsInChildren<Image>();
            foreach (Image image in list)
            {
                if (image.gameObject.tag == "CarControl")
                {
                    image.enabled = false;
                }
                else if (image.gameObject.tag == "PersonControl")
                {
                    image.enabled = true;
                }
            }
			
            joystickScript.enabled = true;
            joystickCarScript.enabled = false;
            joystickShootScript.enabled = false;
            _CarFuelSlider.SetActive(false);
            _IsCarControll = false;
            if (carSppedText != null)
            {
                carSppedText.gameObject.SetActive(false);
            }
            GetComponent<BoxCollider>().enabled = true;
            GetComponent<CapsuleCollider>().enabled = true;
			
            GetComponent<Rigidbody>().useGravity = true;
            GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
            GetComponent<RadarCarScript>()._IsShown = true;
            if (GameObject.Find("RadarCarCamera") && GameObject.Find("RadarCarCamera").GetComponent<Camera>())
            {
                GameObject.Find("RadarCarCamera").GetComponent<Camera>().enabled = true;
            }
            // On leaving the car, the touch pad follows the weapon: the strike pad for states 0
            // and 1, the shoot pad for 2 and 3.
            if (_WeaponState < 2)
            {
                touchPadStrikeScript.SetActive(true);
                touchPadShootScript.SetActive(false);
            }
            else
            {
                touchPadStrikeScript.SetActive(false);
                touchPadShootScript.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Re-applies the control layout for the current mode without touching colliders, physics or
    /// animations. On foot it restores the weapon icons, pads, aim and radar camera, but not the
    /// weapon models. It always ends by refreshing the mission text.
    /// </summary>
    public void RefreshControlCanvas()
    {
        if (_IsCarControll)
        {
            Image[] list = canvasControl.GetComponentsInChildren<Image>();
            foreach (Image image in list)
            {
                if (image.gameObject.tag == "CarControl")
                {
                    image.enabled = true;
                }
                else if (image.gameObject.tag == "PersonControl")
                {
                    image.enabled = false;
                }
            }
			
            joystickScript.enabled = false;
            joystickCarScript.enabled = true;
            joystickShootScript.enabled = false;
            touchPadShootScript.SetActive(false);
            touchPadStrikeScript.SetActive(false);
            if (carSppedText != null)
            {
                carSppedText.gameObject.SetActive(true);
            }
        }
        else
        {
            Image[] list = canvasControl.GetComponentsInChildren<Image>();
            foreach (Image image in list)
            {
                if (image.gameObject.tag == "CarControl")
                {
                    image.enabled = false;
                }
                else if (image.gameObject.tag == "PersonControl")
                {
                    image.enabled = true;
                }
            }
			
            joystickScript.enabled = true;
            joystickCarScript.enabled = false;
            joystickShootScript.enabled = false;
            if (carSppedText != null)
            {
                carSppedText.gameObject.SetActive(false);
            }
			
            if (_WeaponState == 0)
            {
                iconPistol.SetActive(false);
                iconRifle.SetActive(false);
                iconBat.SetActive(false);
                iconHand.SetActive(true);
                iconShoot.SetActive(false);
                iconCar.SetActive(true);
                iconStrike.SetActive(true);
                joystickShootScript.enabled = false;
                touchPadShootScript.SetActive(false);
                touchPadStrikeScript.SetActive(true);
                joystickScript.enabled = true;
                pistolAim.SetActive(false);
                bulletText.enabled = false;
                radarCarCamera.SetActive(true);
            }
            else if (_WeaponState == 1)
            {
                iconBat.SetActive(true);
                iconPistol.SetActive(false);
                iconRifle.SetActive(false);
                iconHand.SetActive(false);
                iconShoot.SetActive(true);
                iconCar.SetActive(true);
                iconStrike.SetActive(true);
                joystickShootScript.enabled = false;
                touchPadShootScript.SetActive(false);
                touchPadStrikeScript.SetActive(true);
                joystickScript.enabled = true;
                pistolAim.SetActive(false);
                bulletText.enabled = false;
                radarCarCamera.SetActive(false);
            }
            else if (_WeaponState == 2)
            {
                iconPistol.SetActive(true);
                iconRifle.SetActive(false);
                iconHand.SetActive(false);
                iconBat.SetActive(false);
                iconShoot.SetActive(true);
                iconCar.SetActive(false);
                iconStrike.SetActive(false);
                joystickScript.enabled = false;
                joystickShootScript.enabled = true;
                touchPadShootScript.SetActive(true);
                touchPadStrikeScript.SetActive(false);
                pistolAim.SetActive(true);
                bulletText.enabled = true;
                radarCarCamera.SetActive(false);
            }
            else if (_WeaponState == 3)
            {
                iconRifle.SetActive(true);
                iconPistol.SetActive(false);
                iconHand.SetActive(false);
                iconBat.SetActive(false);
                iconShoot.SetActive(true);
                iconCar.SetActive(false);
                iconStrike.SetActive(false);
                joystickScript.enabled = false;
                joystickShootScript.enabled = true;
                touchPadShootScript.SetActive(true);
                touchPadStrikeScript.SetActive(false);
                pistolAim.SetActive(true);
                bulletText.enabled = true;
                radarCarCamera.SetActive(false);
            }
        }
        SetMessageForMission();
    }

    /// <summary>
    /// Picks the mission text for GameControllerScript._currentWayPoint, in the language
    /// _currentLang. For example, waypoints 2, 16, 22 and 28 all show Mission4String, and any
    /// waypoint not listed clears the text.
    /// </summary>
    public void SetMessageForMission()
    {
        if (GameControllerScript._currentWayPoint == 0)
        {
            missionInfo.text = TalkigsScript.Mission1String[GameControllerScript._currentLang];
        }
        else if (GameControllerScript._currentWayPoint == 4 || GameControllerScript._currentWayPoint == 6 || 
            GameControllerScript._currentWayPoint == 8 || GameControllerScript._currentWayPoint == 10 ||
           GameControllerScript._currentWayPoint == 12 || GameControllerScript._currentWayPoint == 14 || GameControllerScript._currentWayPoint == 18 ||
           GameControllerScript._currentWayPoint == 20 || GameControllerScript._currentWayPoint == 24 || GameControllerScript._currentWayPoint == 26 ||
           GameControllerScript._currentWayPoint == 30 || GameControllerScript._currentWayPoint == 32 )
        {
            missionInfo.text = TalkigsScript.Mission2String[GameControllerScript._currentLang];
        }
        else if (GameControllerScript._currentWayPoint == 1)
        {
            missionInfo.text = TalkigsScript.Mission3String[GameControllerScript._currentLang];
        }
        else if (GameControllerScript._currentWayPoint == 2 || GameControllerScript._currentWayPoint == 16 ||
            GameControllerScript._currentWayPoint == 22 || GameControllerScript._currentWayPoint == 28)
        {
            missionInfo.text = TalkigsScript.Mission4String[GameControllerScript._currentLang];
        }
        else if (GameControllerScript._currentWayPoint == 3 || GameControllerScript._currentWayPoint == 17 ||
            GameControllerScript._currentWayPoint == 23 || GameControllerScript._currentWayPoint == 29
            || GameControllerScript._currentWayPoint == 35)
        {
            missionInfo.text = TalkigsScript.Mission5String[GameControllerScript._currentLang];
        }
        else if (GameControllerScript._currentWayPoint == 5 || GameControllerScript._currentWayPoint == 19)
        {
            missionInfo.text = TalkigsScript.Mission6String[GameControllerScript._currentLang];
        }
        else if (GameControllerScript._currentWayPoint == 7)
        {
            missionInfo.text = TalkigsScript.Mission7String[GameControllerScript._currentLang];
        }
        else if (GameControllerScript._currentWayPoint == 9 || GameControllerScript._currentWayPoint == 25)
        {
            missionInfo.text = TalkigsScript.Mission8String[GameControllerScript._currentLang];
        }
        else if (GameControllerScript._currentWayPoint == 11)
        {
            missionInfo.text = TalkigsScript.Mission9String[GameControllerScript._currentLang];
        }
        else if (GameControllerScript._currentWayPoint == 13)
        {
            missionInfo.text = TalkigsScript.Mission10String[GameControllerScript._currentLang];
        }
        else if (GameControllerScript._currentWayPoint == 15 || GameControllerScript._currentWayPoint == 21
            || GameControllerScript._currentWayPoint == 27)
        {
            missionInfo.text = TalkigsScript.Mission11String[GameControllerScript._currentLang];
        }
        else if (GameControllerScript._currentWayPoint == 31)
        {
            missionInfo.text = TalkigsScript.Mission12String[GameControllerScript._currentLang];
        }
        else if (GameControllerScript._currentWayPoint == 33)
        {
            missionInfo.text = TalkigsScript.Mission13String[GameControllerScript._currentLang];
        }
        else if (GameControllerScript._currentWayPoint == 34)
        {
            missionInfo.text = TalkigsScript.Mission14String[GameControllerScript._currentLang];
        }
        else if (GameControllerScript._currentWayPoint == 36)
        {
            missionInfo.text = TalkigsScript.Mission15String[GameControllerScript._currentLang];
        }
        else
        {
            missionInfo.text = string.Empty;
        }
    }

    /// <summary>
    /// Points every CarScript under cars at the destination. When driving, it waits 1.5 seconds and
    /// then launches each car's police back into it 1.2 seconds apart, so three cars take 1.5 + 3 ×
    /// 1.2 = 5.1 seconds. On foot, all are assigned in one frame.
    /// </summary>
    public IEnumerator SetNavDestnationForPoliceCar(Transform destinationT)
    {
        if (_IsCarControll)
        {
            yield return new WaitForSeconds(1.5f);
        }
        foreach (CarScript car in cars.GetComponentsInChildren<CarScript>())
        {
            car.positionPlayer = destinationT;
            if (_IsCarControll)
            {
                car.LaunchBackPoliceManInCar();
                yield return new WaitForSeconds(1.2f);
            }
        }
        yield return null;
    }

    /// <summary>
    /// One call toggles between driving and walking. The joysticks are deactivated for the swap and
    /// reactivated at the end.
    /// </summary>
    public void SitInCar()
    {
        joystickScript.activated = false;
        joystickShootScript.activated = false;

        if (!_CarGangedForDrive)
        {
            joystickScript.activated = true;
            joystickShootScript.activated = true;
            return; //нету машин которыми можно управлять
        }
        // Leaving: the AI copy takes the driven car's pose and becomes active, the player appears
        // at its exit point, and the police are sent after the player.
        if (_IsCarControll)
        {
            _CarGangedNav.transform.position = _CarGangedForDrive.transform.position;
            _CarGangedNav.transform.rotation = _CarGangedForDrive.transform.rotation;
            _CarGangedForDrive.SetActive(false);
            _CarGangedNav.SetActive(true);
            SwitchCanvasControlCar(false);
            _CarGangedNav.GetComponentInChildren<CarScript>()._IsOnRadarShown = true;
            transform.position = _CarGangedNav.GetComponentInChildren<CarScript>()._PointExitCar.transform.position;

            StartCoroutine(SetNavDestnationForPoliceCar(transform));
            doorClose.Play();
        }
        else
        {
            CarScript carScript = _CarGangedNav.GetComponentInChildren<CarScript>();
            // Entering works only with a car that has health left and is marked ready. The
            // drivable copy takes the AI copy's pose, and the car camera follows it.
            if (carScript.currentCarHealth > 0 && carScript._IsReadyForGanged)
            {
                carScript.SetGangedCarAlwaysVisible();
                _CarGangedForDrive.transform.position = _CarGangedNav.transform.position;
                _CarGangedForDrive.transform.rotation = _CarGangedNav.transform.rotation;
                _CarGangedForDrive.SetActive(true);
                CameraCarTokenScript.tokenTransform = _CarGangedForDrive.transform;
                _CarGangedNav.SetActive(false);
                // If a driver is visible in the car, SeatInCarAnimation2 drags them out and
                // switches the controls at its end. An empty car is entered at once.
                if (_CarGangedNav.GetComponentInChildren<DriverScript>(true) != null && _CarGangedNav.GetComponentInChildren<DriverScript>(true).gameObject.activeSelf)
                {
                    StartCoroutine(SeatInCarAnimation2());
                }
                else
                {
                    SwitchCanvasControlCar(true);
                    doorClose.Play();
                    StartCoroutine(SetNavDestnationForPoliceCar(_CarGangedForDrive.transform));
                }
            }
        }
        joystickScript.activated = true;
        joystickShootScript.activated = true;
    }

    /// <summary>
    /// Adds the value, which may be negative, to the static total and redraws it as "$ " followed
    /// by the amount.
    /// </summary>
    public void UpdateTextMoney(int additionValue, bool needAudio)
    {
        currentMoney += additionValue;
        currentMoneyText.text = "$ " + currentMoney.ToString();
        if (needAudio)
        {
            moneyTake.Play();
        }
    }

    public void ExitApp()
    {
        Application.Quit();
    }

    /// <summary>
    /// The walk starts from the seat waypoint nearest to the player. Index 3 is the default and the
    /// end of the walk, and index 2 is the point faced during the drag.
    /// </summary>
    public IEnumerator SeatInCarAnimation()
    {
        animControll.SetTrigger("Run");
        Transform[] listWayP = _CarGangedNav.GetComponentInChildren<CarScript>().wayPointToSeatCarList;
        float distance = 0;
        float distanceMin = 999999;
        int nearestTranIndex = 3;
        for (int i = 0; i < listWayP.GetLength(0); i++)
        {
            distance = Vector3.Distance(transform.position, listWayP[i].position);
            if (distance < distanceMin)
            {
                distanceMin = distance;
                nearestTranIndex = i;
            }
        }
        // Facing the car first makes the local x of the nearest point tell which side it is on.
        // For example, nearest 1 with x below 0 moves the start to 2, and nearest 0 with x above 0
        // moves it to 4.
        if (nearestTranIndex != 3)
        {
            transform.LookAt(_CarGangedNav.transform);
            //Determine position
            Vector3 relativePoint = transform.InverseTransformPoint(listWayP[nearestTranIndex].position);
            if (nearestTranIndex < 3 && relativePoint.x < 0)
            {
                nearestTranIndex = nearestTranIndex + 1;
            }
            else if (nearestTranIndex == 4 && relativePoint.x > 0)
            {
                nearestTranIndex = 3;
            }
            else if (nearestTranIndex == 0 && relativePoint.x > 0)
            {
                nearestTranIndex = 4;
            }
        }
        transform.LookAt(listWayP[nearestTranIndex]);
        NavMeshAgent nav = GetComponent<NavMeshAgent>();
        nav.enabled = true;
        nav.destination = listWayP[nearestTranIndex].position;
        bool isBreaked = false;
        float countSec = 0;
        // Steps along the chain of waypoints at 0.1 second intervals: indices below 3 advance by
        // one, 4 goes to 3, and reaching 3 ends the walk. For example, a start of 1 walks 1, 2, 3.
        // After about 10 seconds the walk ends wherever the player is.
        while (!isBreaked)
        {
            countSec += 0.1f;
            if (countSec > 10)
            {
                isBreaked = true;
                break;
            }
            if (!nav.pathPending && (nav.remainingDistance <= nav.stoppingDistance + 0.2f))
            {
                if (nearestTranIndex == 3)
                {
                    isBreaked = true;
                    break;
                }
                else if (nearestTranIndex == 4)
                {
                    nearestTranIndex = 3;
                }
                else
                {
                    nearestTranIndex = nearestTranIndex + 1;
                }
                nav.destination = listWayP[nearestTranIndex].position;
            }
            yield return new WaitForSeconds(0.1f);
        }
        nav.enabled = false;
        animControll.SetTrigger("Idle");
        transform.LookAt(_CarGangedNav.transform);
        animControll.SetTrigger("OpenCar");
        // From the door, 1.3 seconds pass to the drag, 0.6 seconds to the seat animation and 1.5
        // seconds more before the car controls take over.
        yield return new WaitForSeconds(0.9f);
        yield return new WaitForSeconds(0.4f);
        animControll.SetTrigger("DragFromCar");
        transform.LookAt(listWayP[2]);
        _CarGangedForDrive.GetComponentInChildren<DriverScript>().DragFronCar();
        yield return new WaitForSeconds(0.6f);
        transform.LookAt(_CarGangedNav.transform);
        animControll.SetTrigger("SeatCar");
        yield return new WaitForSeconds(0.2f);
        yield return new WaitForSeconds(0.5f);
        yield return new WaitForSeconds(0.1f);
        yield return new WaitForSeconds(0.7f);
        SwitchCanvasControlCar(true);
        StartCoroutine(SetNavDestnationForPoliceCar(_CarGangedForDrive.transform));
    }

    public IEnumerator SeatInCarAnimation2()
    {
        animControll.SetTrigger("Run");
        // The AI car was deactivated in SitInCar just before this starts, so the component
        // searches that include inactive objects (true) are what find its parts.
        Transform[] listWayP = _CarGangedNav.GetComponentInChildren<CarScript>(true).wayPointToSeatCarList;
        float distance = 0;
        float distanceMin = 999999;
        int nearestTranIndex = 3;
        for (int i = 0; i < listWayP.GetLength(0); i++)
        {
            distance = Vector3.Distance(transform.position, listWayP[i].position);
            if (distance < distanceMin)
            {
                distanceMin = distance;
                nearestTranIndex = i;
            }
        }
        if (nearestTranIndex != 3)
        {
            transform.LookAt(_CarGangedNav.transform);
            //Determine position
            Vector3 relativePoint = transform.InverseTransformPoint(listWayP[nearestTranIndex].position);
            if (nearestTranIndex < 3 && relativePoint.x < 0)
            {
                nearestTranIndex = nearestTranIndex + 1;
            }
            else if (nearestTranIndex == 4 && relativePoint.x > 0)
            {
                nearestTranIndex = 3;
            }
            else if (nearestTranIndex == 0 && relativePoint.x > 0)
            {
                nearestTranIndex = 4;
            }
        }
        transform.LookAt(listWayP[nearestTranIndex]);
        NavMeshAgent nav = GetComponent<NavMeshAgent>();
        nav.enabled = true;
        nav.destination = listWayP[nearestTranIndex].position;
        bool isBreaked = false;
        float countSec = 0;
        while (!isBreaked)
        {
            countSec += 0.1f;
            if (countSec > 10)
            {
                isBreaked = true;
                break;
            }
            if (!nav.pathPending && (nav.remainingDistance <= nav.stoppingDistance + 0.2f))
            {
                if (nearestTranIndex == 3)
                {
                    isBreaked = true;
                    break;
                }
                else if (nearestTranIndex == 4)
                {
                    nearestTranIndex = 3;
                }
                else
                {
                    nearestTranIndex = nearestTranIndex + 1;
                }
                nav.destination = listWayP[nearestTranIndex].position;
            }
            yield return new WaitForSeconds(0.1f);
        }
        nav.enabled = false;
        transform.LookAt(_CarGangedNav.transform);
        animControll.SetTrigger("OpenCar");
        joystickScript.enabled = false;
        // The camera moves to the object named WaypointTargetObject and watches the player during
        // the drag-out.
        mainCamera.transform.position = GameObject.Find("WaypointTargetObject").transform.position;
        mainCamera.transform.LookAt(transform);
        // From the open trigger: the door shows at 0.9 seconds, the drag starts at 1.1, the
        // car-out sound plays at 1.7, the body hides at 1.9, the door closes at 2.6, and control
        // switches at 2.9 seconds.
        yield return new WaitForSeconds(0.9f);
        doorOpen.Play();
        _CarGangedForDrive.GetComponent<CarPlayerScript>().door.SetActive(true);
        yield return new WaitForSeconds(0.2f);
        transform.position = _CarGangedNav.GetComponentInChildren<CarScript>(true)._PointExitCar.transform.position;
        animControll.SetTrigger("DragFromCar");
        transform.LookAt(listWayP[2]);
        _CarGangedForDrive.GetComponentInChildren<DriverScript>().DragFronCar();
        yield return new WaitForSeconds(0.6f);
        carOut.Play();
        transform.LookAt(_CarGangedNav.transform);
        yield return new WaitForSeconds(0.2f);
        GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
        yield return new WaitForSeconds(0.7f);
        _CarGangedForDrive.GetComponent<CarPlayerScript>().door.SetActive(false);
        doorClose.Play();
        yield return new WaitForSeconds(0.3f);
        // Marks the AI car as having been taken before SwitchCanvasControlCar hides its driver.
        _CarGangedNav.GetComponent<CarScript>()._IsBeenGengedBefore = true;
        SwitchCanvasControlCar(true);
        StartCoroutine(SetNavDestnationForPoliceCar(_CarGangedForDrive.transform));
        yield return new WaitForSeconds(2.5f);
    }

    /// <summary>
    /// With needIterate the weapon moves forward through 0, 1, 2, 3, then back to 0, skipping
    /// states the player does not own. For example, from 1 with no pistol but a rifle it lands on
    /// 3, and with neither it lands on 0. Without needIterate it only redraws the current state.
    /// </summary>
    public void SetWeaponState(bool needIterate)
    {
        joystickScript.activated = false;
        joystickScript.activated = true;

        joystickShootScript.activated = false;
        joystickShootScript.activated = true;

        // if we are in car
        if (_IsCarControll)
        {
            return;
        }
        if (needIterate)
        {
            _WeaponState++;
            if (_WeaponState > 3)
            {
                _WeaponState = 0;
            }
            if (_WeaponState == 1 && !_IsGotBat)
            {
                _WeaponState = 2;
            }
            if (_WeaponState == 2 && !_IsGotPistol)
            {
                _WeaponState = 3;
            }
            if (_WeaponState == 3 && !_IsGotRifle)
            {
                _WeaponState = 0;
            }
        }
        if (_WeaponState == 1)
        {
            animControll.SetTrigger("Idle");
            iconPistol.SetActive(false);
            iconRifle.SetActive(false);
            iconHand.SetActive(false);
            iconBat.SetActive(true);
            pistol.SetActive(false);
            rifle.SetActive(false);
            bat.SetActive(true);
            iconShoot.SetActive(true);
            iconCar.SetActive(false);
            iconStrike.SetActive(false);
            joystickShootScript.enabled = false;
            touchPadShootScript.SetActive(false);
            touchPadStrikeScript.SetActive(true);
            joystickScript.enabled = true;
            pistolAim.SetActive(false);
            bulletText.enabled = false;
            // The car radar camera shows only in state 0.
            radarCarCamera.SetActive(false);
        }
        else if (_WeaponState == 2)
        {
            animControll.SetTrigger("Idle");
            iconPistol.SetActive(true);
            iconRifle.SetActive(false);
            iconHand.SetActive(false);
            iconBat.SetActive(false);
            iconShoot.SetActive(true);
            iconCar.SetActive(false);
            iconStrike.SetActive(false);
            pistol.SetActive(true);
            rifle.SetActive(false);
            bat.SetActive(false);
            joystickScript.enabled = false;
            joystickShootScript.enabled = true;
            touchPadShootScript.SetActive(true);
            touchPadStrikeScript.SetActive(false);
            pistolAim.SetActive(true);
            bulletText.enabled = true;
            radarCarCamera.SetActive(false);
        }
        else if (_WeaponState == 3)
        {
            animControll.SetTrigger("IdleRifle");
            iconRifle.SetActive(true);
            iconPistol.SetActive(false);
            iconHand.SetActive(false);
            iconBat.SetActive(false);
            iconShoot.SetActive(true);
            iconCar.SetActive(false);
            iconStrike.SetActive(false);
            rifle.SetActive(true);
            pistol.SetActive(false);
            bat.SetActive(false);
            joystickScript.enabled = false;
            joystickShootScript.enabled = true;
            touchPadShootScript.SetActive(true);
            touchPadStrikeScript.SetActive(false);
            pistolAim.SetActive(true);
            bulletText.enabled = true;
            radarCarCamera.SetActive(false);
        }
        else
        {
            animControll.SetTrigger("Idle");
            iconPistol.SetActive(false);
            iconRifle.SetActive(false);
            iconBat.SetActive(false);
            iconHand.SetActive(true);
            pistol.SetActive(false);
            rifle.SetActive(false);
            bat.SetActive(false);
            iconShoot.SetActive(false);
            iconCar.SetActive(true);
            iconStrike.SetActive(true);
            joystickShootScript.enabled = false;
            touchPadShootScript.SetActive(false);
            touchPadStrikeScript.SetActive(true);
            joystickScript.enabled = true;
            pistolAim.SetActive(false);
            bulletText.enabled = false;
            radarCarCamera.SetActive(true);
            // Any out-of-range value ends up in this branch and is normalised to 0.
            _WeaponState = 0;
        }
    }

    /// <summary>
    /// State 1 swings the bat, states 2 and 3 fire if any ammo is left (otherwise the empty click
    /// plays), and state 0 does nothing.
    /// </summary>
    public void ShootPistol()
    {
        joystickScript.activated = false;
        joystickScript.activated = true;

        joystickShootScript.activated = false;
        joystickShootScript.activated = true;
        if (_WeaponState == 1)
        {
            StartCoroutine(StartBatStrike());
        }
        else if (_WeaponState >= 2)
        {
            if (currentBullets > 0)
            {
                StartCoroutine(Shoot());
            }
            else
            {
                shootEmptyAudio.Play();
            }
        }
    }

    /// <summary>
    /// One bullet object is reused. It is pushed along its forward axis with a force of 100, and
    /// after 0.3 seconds it is frozen, put back at bulletPosition and hidden. The ammo counter
    /// drops only then, floored at 0.
    /// </summary>
    public IEnumerator Shoot()
    {
        joystickShootScript.activated = false;
        joystickShootScript.activated = true;
        if (_WeaponState == 2)
        {
            animControll.SetTrigger("Shoot");
        }
        else if (_WeaponState == 3)
        {
            animControll.SetTrigger("ShootRifle");
        }
        _IsJabStrikeShootNow = true;
        Rigidbody rBody = bullet.GetComponent<Rigidbody>();
        bullet.SetActive(true);
        rBody.isKinematic = false;
        rBody.AddForce(bullet.transform.forward * 100);
        shootAudio.Play();
        yield return new WaitForSeconds(0.3f);
        rBody.isKinematic = true;
        rBody.velocity = Vector3.zero;
        bullet.transform.position = bulletPosition.transform.position;
        bullet.transform.rotation = bulletPosition.transform.rotation;
        bullet.SetActive(false);
        _IsJabStrikeShootNow = false;
        currentBullets--;
        if (currentBullets < 0)
        {
            currentBullets = 0;
        }
        bulletText.text = currentBullets.ToString();
    }

    /// <summary>
    /// Swaps the alarm for the second siren and sends one extra car straight into shooting mode.
    /// </summary>
    public IEnumerator LaunchPoliceCarsFirstAdditional()
    {
        alarmAudio.Stop();
        alarm1Audio.Play();
        policeCarFirstAdditional.SetActive(true);
        policeCarFirstAdditional.GetComponent<CarScript>().isInShootingZone = true;
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Activates only the inactive cars, 7 seconds apart. For example, three inactive cars arrive
    /// at 0, 7 and 14 seconds, and active ones are skipped without a wait.
    /// </summary>
    public IEnumerator LaunchPoliceCarsAdditional()
    {
        alarmAudio.Stop();
        alarm1Audio.Play();
        PoliceWalkScript._IsPoliceLaunchedFromCar = false;
        foreach (GameObject policeCar in policeCarAdditional)
        {
            if (!policeCar.activeSelf)
            {
                policeCar.SetActive(true);
                policeCar.GetComponent<CarScript>().isInShootingZone = true;
                yield return new WaitForSeconds(7f);
            }
        }
    }

    /// <summary>
    /// After 3 seconds it starts police shooting and the alarm. It then marks every CarScript and
    /// WalkinPersonScript under each zone's _list whose _ZoneNumber equals the player's zone at
    /// that moment.
    /// </summary>
    public IEnumerator StartZoneShooting()
    {
        yield return new WaitForSeconds(3.0f);
        PoliceWalkScript._IsStartShootingTrigger = true;
        alarmAudio.Play();
        PoliceWalkScript._IsPoliceLaunchedFromCar = false;
        ZoneEnterScript[] zoneList = zones.GetComponentsInChildren<ZoneEnterScript>();
        for (int i = 0; i < zoneList.GetLength(0); i++)
        {
            for (int k = 0; k < zoneList[i]._list.GetLength(0); k++)
            {
                CarScript[] carList = zoneList[i]._list[k].GetComponentsInChildren<CarScript>();
                if (carList != null)
                {
                    foreach (CarScript car in carList)
                    {
                        if (car._ZoneNumber == ZoneEnterScript._ZonePlayerCurrentNumber)
                        {
                            car.isInShootingZone = true;
                        }
                    }
                }
				
                WalkinPersonScript[] personList = zoneList[i]._list[k].GetComponentsInChildren<WalkinPersonScript>();
                if (personList != null)
                {
                    foreach (WalkinPersonScript person in personList)
                    {
                        if (person._ZoneNumber == ZoneEnterScript._ZonePlayerCurrentNumber)
                        {
                            person.isInShootingZone = true;
                        }
                    }
                }
            }
        }
        yield return null;
    }

    /// <summary>
    /// Forward drive lowers the drag as speed grows, so the car accelerates more freely when fast.
    /// For example, a speed of 10 gives 0.001 and 50 gives 0.0000001. Without forward input the
    /// drag is 1, or 5 when out of fuel.
    /// </summary>
    public void StartDrive(bool isFront)
    {
        if (isFront)
        {
            if(CarController.CurrentCarSpeed < 3)
            {
                 _CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.1f;
            }
            else if(CarController.CurrentCarSpeed < 8)
            {
                 _CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.01f;
            }
            else if(CarController.CurrentCarSpeed < 15)
            {
                 _CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.001f;
            }
            else if(CarController.CurrentCarSpeed < 25)
            {
                 _CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.0001f;
            }
            else if(CarController.CurrentCarSpeed < 40)
            {
                 _CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.000001f;
            }
            else
            {
                 _CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.0000001f;
            }
        }
        else
        {
            if (CarController._CanDriveFuel)
            {
                _CarGangedForDrive.GetComponent<Rigidbody>().drag = 1;
            }
            else
            {
                _CarGangedForDrive.GetComponent<Rigidbody>().drag = 5;
            }
        }       
    }

    /// <summary>
    /// Releasing the pedal lets the car coast with a drag of 0.2, or brakes it with 5 when the fuel
    /// is gone.
    /// </summary>
    public void StopDrive()
    {
        if (CarController._CanDriveFuel)
        {
            _CarGangedForDrive.GetComponent<Rigidbody>().drag = 0.2f;
        }
        else
        {
            _CarGangedForDrive.GetComponent<Rigidbody>().drag = 5;
        }
    }

    /// <summary>
    /// Stops only the two alarm sources. Other sounds keep playing.
    /// </summary>
    public void StopAllAudio()
    {
        alarmAudio.Stop();
        alarm1Audio.Stop();
    }

    /// <summary>
    /// Level 0 hides the panel. Otherwise the first _CurrentStar images, in hierarchy order, turn
    /// yellow and the rest black; for example, level 3 with five images gives three yellow and two
    /// black.
    /// </summary>
    public void SetStars()
    {
        if (_CurrentStar == 0)
        {
            stars.SetActive(false);
            return;
        }

        stars.SetActive(true);
        Image[] starImageList = stars.GetComponentsInChildren<Image>();
        for (int count = 0; count < starImageList.GetLength(0); count++)
        {
            if (count < _CurrentStar)
            {
                starImageList[count].color = Color.yellow;
            }
            else
            {
                starImageList[count].color = Color.black;
            }
        }
    }

    /// <summary>
    /// Once in the stance it reports true without a search. Otherwise it looks for the first living
    /// person under People whose distance is above 0 and below 3, turns toward them and stops
    /// searching. A distance of 0 does not count.
    /// </summary>
    private bool CheckNearByWalkingPersons()
    {
        if(isReadyFight)
        {
            return true;
        }

        bool isNear = false;
        GameObject walkingPeople = GameObject.Find("People");
        if (walkingPeople)
        {
            WalkinPersonScript[] personList = walkingPeople.GetComponentsInChildren<WalkinPersonScript>();
            if (personList != null)
            {
                foreach (WalkinPersonScript person in personList)
                {
                    if (!person.isDead && (person.distance < 3.0f) && person.distance > 0)
                    {
                        isNear = true;
                        transform.LookAt(person.gameObject.transform);
                        break;
                    }
                }
            }
        }
        return isNear;
    }

    /// <summary>
    /// The stance needs no hit reaction running and health not below 0. It is sent only once until
    /// a run or walk clears it.
    /// </summary>
    public void SetReadyFight()
    {
        if (!isReadyFight && !isByDamage && currentHealth >= 0)
        {
            animControll.SetTrigger("ReadyFight");
            isReadyFight = true;
        }      
    }

    /// <summary>
    /// Plays the voice once and holds it for 20 seconds, then clears _IsPoliceSuround so Update
    /// does not replay it until it is set again.
    /// </summary>
    public IEnumerator PoliceSuroundVoice()
    {
        isPoliceSuroundVoicePlaing = true;
        policeSuroundAudio.Play();
        yield return new WaitForSeconds(20.0f);
        isPoliceSuroundVoicePlaing = false;
        _IsPoliceSuround = false;
    }

    /// <summary>
    /// _IsDead is set first, so car hits, resumes and bullets that come after are ignored. The
    /// whole joystick panel is hidden through the joystick's parent.
    /// </summary>
    private IEnumerator TakeDead(Transform transformDamage)
    {
        _IsDead = true;
        radarCarCamera.SetActive(false);
        joystickScript.gameObject.transform.parent.gameObject.SetActive(false);
        pistol.SetActive(false);
        rifle.SetActive(false);
        bat.SetActive(false);
        // A death while driving restores the AI car and puts the body at its exit point, so the
        // dead pose lies outside the car.
        if (_IsCarControll)
        {
            _CarGangedNav.transform.position = _CarGangedForDrive.transform.position;
            _CarGangedNav.transform.rotation = _CarGangedForDrive.transform.rotation;
            _CarGangedForDrive.SetActive(false);
            _CarGangedNav.SetActive(true);
            transform.position = _CarGangedNav.GetComponentInChildren<CarScript>()._PointExitCar.transform.position;
        }
        animControll.SetTrigger("Dead");
        GetComponent<Rigidbody>().isKinematic = true;
        transform.position += new Vector3(0.0f, 0.1f, 0.0f);
        isHelicopterInAir = false;
        // Deleting the save file in persistentDataPath means a death leaves no saved progress to
        // load.
        File.Delete(Application.persistentDataPath + "/savedGamesgta1.gd");
        GameControllerScript.SetGameOver(true);
        // With no killer the sequence lasts 6.5 + 1 + 5.5 = 13 seconds before the reload. With a
        // killer it adds 4.5 seconds of camera moves, stepping by (-1,0,0), (-1,1,0) and (-1,0,1),
        // for a total shift of (-3,1,1).
        yield return new WaitForSeconds(6.5f);
        if (transformDamage != null)
        {
            mainCamera.transform.LookAt(transformDamage);
            yield return new WaitForSeconds(1.5f);
            mainCamera.transform.position += new Vector3(-1, 0, 0);
            mainCamera.transform.LookAt(transformDamage);
            yield return new WaitForSeconds(1.0f);
            mainCamera.transform.position += new Vector3(-1, 1, 0);
            mainCamera.transform.LookAt(transformDamage);
            yield return new WaitForSeconds(1.0f);
            mainCamera.transform.position += new Vector3(-1, 0, 1);
            mainCamera.transform.LookAt(transformDamage);
        }
        yield return new WaitForSeconds(1.0f);
        canvasGameOver.SetActive(true);
        yield return new WaitForSeconds(5.5f);
        // Statics survive LoadScene, so the run's values go back to their starting values before
        // the reload: _IsDead would block the next run, and the old health, stars and catch would
        // carry into it.
        _IsDead = false;
        currentHealth = 100;
        currentMoney = 0;
        currentBullets = 120;
        _WeaponState = 0;
        _CurrentStar = 0;
        PoliceWalkScript._IsStartCatch = false;
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// A helicopter hit costs 25, so four hits kill from full health. On foot it plays a hit
    /// reaction with no knockback. In a car only the sound plays and health drops.
    /// </summary>
    public IEnumerator TakeBulletFromHelicopter(Transform transformHelicopter)
    {
        if (!_IsCarControll)
        {
            joystickScript.activated = false;
            isByDamage = true;
            bloodParticleSystem.Play();
            yield return new WaitForSeconds(0.1f);
            if (!_IsDead)
            {
                animControll.SetTrigger("TakeJab");
            }
            strikeAudio.Play();
            currentHealth -= 25;
            healthSlider.value = currentHealth / 100.0f;
            if (currentHealth <= 0)
            {
                StartCoroutine(TakeDead(transformHelicopter));
            }
            else
            {
                yield return new WaitForSeconds(0.4f);
                if (isReadyFight && !_IsDead)
                {
                    animControll.SetTrigger("ReadyFight");
                }
                else if (!_IsDead)
                {
                    if (_WeaponState < 3)
                    {
                        animControll.SetTrigger("Idle");
                    }
                    else
                    {
                        animControll.SetTrigger("IdleRifle");
                    }         
                }
                yield return new WaitForSeconds(0.2f);
                isByDamage = false;
            }
            joystickScript.activated = true;
        }
        else
        {
            strikeAudio.Play();
            currentHealth -= 25;
            healthSlider.value = currentHealth / 100.0f;
            if (currentHealth <= 0)
            {
                StartCoroutine(TakeDead(transformHelicopter));
            }
        }
    }

    /// <summary>
    /// Sets activated on all three joysticks to the same value.
    /// </summary>
    public void SwitchJoystick(bool switchValue)
    {
        joystickCarScript.activated = switchValue;
        joystickScript.activated = switchValue;
        joystickShootScript.activated = switchValue;
    }

    /// <summary>
    /// Shows the message for 12 seconds. While it is shown, the flag stops the damage handlers from
    /// starting another hospital message. The timer hides it only if the flag is still set, so a
    /// manual dismissal is not undone.
    /// </summary>
    public IEnumerator ShowTextImageMessageHelp(string message)
    {
        isTextImageMessageHelpShown = true;
        textImageMessageHelp.SetActive(true);
        textImageMessageHelp.GetComponentInChildren<Text>().text = message;
        yield return new WaitForSeconds(12.0f);
        if(isTextImageMessageHelpShown)
        {
            textImageMessageHelp.SetActive(false);
            textImageMessageHelp.GetComponentInChildren<Text>(true).text = string.Empty;
            isTextImageMessageHelpShown = false;
        }
        yield return null;
    }

    /// <summary>
    /// Hides the help message at once and clears the flag, so a new help message can be shown.
    /// </summary>
    public void SwitchOffTextImageMessageHelp()
    {
        if(isTextImageMessageHelpShown)
        {
            textImageMessageHelp.SetActive(false);
            textImageMessageHelp.GetComponentInChildren<Text>(true).text = string.Empty;
            isTextImageMessageHelpShown = false;
        }      
    }

    /// <summary>
    /// StartCoroutine runs this body up to its first yield before returning, so the flag is cleared
    /// within the same MovingByJoyStick call.
    /// </summary>
    public IEnumerator StartTightToRun()
    {
        if(_IsTightToRun)
        {
            // A short forced slowdown: one third of base speed for 0.5 s, then full speed. The
            // flag is cleared at once, so later joystick moves start no second slowdown.
            _IsTightToRun = false;
            joystickScript.tmSpeed = tmSpeed / 3;
            yield return new WaitForSeconds(0.5f);
            joystickScript.tmSpeed = tmSpeed;
            yield return new WaitForSeconds(0.5f);
        }
        else
        {
            yield return null;
        }    
    }
}
