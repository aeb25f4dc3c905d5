/*
 * Creates the city scene entirely from code and wires the game scripts' public fields to the
 * objects they use. Build works in stages: cameras and marker points, the HUD canvas, the cars,
 * the pedestrians with their routes and the pickups, the zone and the hidden extra police, the
 * urban police figure, and last the player, whose script takes references to most of what came
 * before. Every object comes from Make, and MakePlayer, MakeCar, MakePerson, MakeRoute and
 * AddDriver add the components each kind needs. The order in which components are added matters
 * where other code reads them by index, as ExampleHost.Sound does with the player's AudioSources.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Vehicles.Car;

/// <summary>
/// Builds scene 0 in code, as the editor would have laid it out: the player with its HUD, a
/// traffic car and its drivable copy, a police car, pedestrians on their routes, pickups, a zone,
/// the extra police and the urban police figure.
/// </summary>
public static class CityScene
{
    /// <summary>
    /// Each call makes a fresh set of objects. The player is built last because its script's fields
    /// take the camera, canvas parts, cars, zones and police created above.
    /// </summary>
    public static void Build()
    {
        GameObject mainCamera = Make("MainCamera", null, 0, -6);
        mainCamera.AddComponent<Camera>();
        // No reference to this camera is kept here. The player's radarCarCamera is filled further
        // down by finding this exact name, so both must change together.
        Make("RadarCarCamera").AddComponent<Camera>();
        Make("WaypointTargetObject", null, 2, -4);
        Make("TargetRadarPoint", null, 50, 50);
        GameObject cameraPoint = Make("CameraPoint");
        cameraPoint.transform.rotation = new Quaternion(0, 0.7071068f, 0, 0.7071068f);

        GameObject canvas = Make("Canvas");
        GameObject controls = Make("Controls", canvas.transform);
        Make("PersonButtons", controls.transform, 0, 0, "PersonControl").AddComponent<Image>();
        Make("CarPedals", controls.transform, 0, 0, "CarControl").AddComponent<Image>();
        GameObject joysticks = Make("Joysticks", controls.transform);
        ETCJoystick joystick = Make("Joystick", joysticks.transform).AddComponent<ETCJoystick>();
        ETCJoystick carJoystick = Make("CarJoystick", joysticks.transform).AddComponent<ETCJoystick>();
        ETCJoystick shootJoystick = Make("ShootJoystick", joysticks.transform).AddComponent<ETCJoystick>();
        // Only the foot joystick gets a speed; the car and shoot joysticks keep tmSpeed at 0.
        joystick.tmSpeed = 6;
        GameObject stars = Make("Stars", canvas.transform);
        // Makes Star1 to Star5 as Image children of Stars. ExampleHost.Status counts how many are
        // yellow and reports 0 whenever Stars itself is inactive.
        for (int count = 1; count <= 5; count++)
        {
            Make("Star" + count, stars.transform).AddComponent<Image>();
        }
        GameObject gameOver = Make("GameOver", canvas.transform);
        gameOver.SetActive(false);
        GameObject help = Make("HelpMessage", canvas.transform);
        Make("HelpText", help.transform).AddComponent<Text>();
        GameObject fuel = Make("FuelBar", canvas.transform);
        Make("FuelSlider", fuel.transform).AddComponent<Slider>();

        GameObject cars = Make("Cars");
        // The drivable copy stands on the traffic car's own spot, 6,0. It has no parent, so it
        // sits outside Cars and the zone never stamps it.
        GameObject driveCar = Make("DriveCar", null, 6, 0);
        CarPlayerScript carPlayer = driveCar.AddComponent<CarPlayerScript>();
        driveCar.AddComponent<Rigidbody>();
        driveCar.AddComponent<CarController>();
        carPlayer.door = Make("Door", driveCar.transform, 5, 0.5f);
        carPlayer.door.SetActive(false);
        AddDriver(driveCar);
        // The driver and door are made before DriveCar is deactivated. From here the copy is
        // reached only through the traffic car's _CarForDrive.
        driveCar.SetActive(false);
        CarScript trafficCar = MakeCar("TrafficCar", cars.transform, 6, 0);
        // When the player enters this car's trigger, CarScript copies this reference into the
        // player's _CarGangedForDrive.
        trafficCar._CarForDrive = driveCar;
        trafficCar._PointExitCar = Make("ExitPoint", trafficCar.transform, 4.5f, 0);
        // These are five x,z pairs, one per seat point. Index 3, the driver's seat, reads
        // seatPoints[6] and seatPoints[7], so SeatPoint3 stands at x 4.8, z 0.5.
        float[] seatPoints = { 6, -3, 8, -1.5f, 8, 1.5f, 4.8f, 0.5f, 4.8f, -1.5f };
        trafficCar.wayPointToSeatCarList = new Transform[5];
        for (int index = 0; index < 5; index++)
        {
            trafficCar.wayPointToSeatCarList[index] = Make("SeatPoint" + index, trafficCar.transform, seatPoints[index * 2], seatPoints[index * 2 + 1]).transform;
        }
        Make("CarRadarPoint", trafficCar.transform, 6, 0, "CarRadarPoint");
        AddDriver(trafficCar.gameObject);
        // This car gets no _CarForDrive, so entering its trigger sets the player's
        // _CarGangedForDrive to null while _CarGangedNav still names the car.
        CarScript policeCar = MakeCar("PoliceCar", cars.transform, 20, 10);

        GameObject people = Make("People");
        // Routes stand at x 10, 20 and -10, and MakeRoute gives each one three waypoints at z 10,
        // 20 and 30.
        GameObject[] routes = { MakeRoute("RouteA", 10), MakeRoute("RouteB", 20), MakeRoute("RouteC", -10) };
        // The Enemy tag makes MakePerson give the fighter its strike sphere. The fighter receives
        // both RouteA and RouteB as its lineList.
        WalkinPersonScript fighter = MakePerson("Fighter", people.transform, 10, 10, "Enemy", routes[0], routes[1]);
        fighter.moneyPack = Make("MoneyPack", null, 10, 10);
        // Being untagged, the walker gets no sphere, so its BoxCollider is its first collider.
        WalkinPersonScript walker = MakePerson("Walker", people.transform, -10, 10, "Untagged", routes[2]);
        walker.canFight = false;
        walker.isMale = false;
        WalkinPersonScript policeman = MakePerson("Policeman", people.transform, 15, -10, "Enemy", routes[2]);
        policeman.isPoliceMan = true;
        // The script is added switched off, and Status reports the policeman as "pistol" only
        // while it is enabled.
        policeman.gameObject.AddComponent<PoliceWalkScript>().enabled = false;
        // The inner call runs first, so PolicePistol exists under the policeman before
        // PoliceBullet is made under it. Both repeat the policeman's 15,-10 as their position.
        Make("PoliceBullet", Make("PolicePistol", policeman.transform, 15, -10).transform, 15, -10, "BulletPolice").AddComponent<SphereCollider>();
        policeCar._PoliceMan = policeman.gameObject;
        // Same pattern: BatHolder, then Hand under it, then the BiteStrike-tagged EnemyBat under
        // Hand, all at 3,-3 and with no reference kept.
        Make("EnemyBat", Make("Hand", Make("BatHolder", null, 3, -3).transform, 3, -3).transform, 3, -3, "BiteStrike").AddComponent<BoxCollider>();
        Make("AmmoPickup", null, -3, 0, "BulletMag").AddComponent<BoxCollider>();
        Make("PistolPickup", null, -3, 3, "Pistol").AddComponent<BoxCollider>();
        Make("BatPickup", null, -3, 6, "Bat").AddComponent<BoxCollider>();

        GameObject zones = Make("Zones");
        GameObject zone = Make("Zone1", zones.transform);
        zone.AddComponent<BoxCollider>();
        ZoneEnterScript zoneScript = zone.AddComponent<ZoneEnterScript>();
        zoneScript._ZoneNumber = 1;
        // At its Start, ZoneEnterScript stamps zone 1 on each CarScript and WalkinPersonScript
        // under Cars and People: TrafficCar, PoliceCar, Fighter, Walker and Policeman.
        zoneScript._list = new[] { cars, people };
        // These extra police cars have no parent, so they belong to no zone. They are deactivated
        // right after creation, and Status lists whichever of them is active under police out.
        CarScript policeCarFirst = MakeCar("PoliceCarFirst", null, 30, 30);
        CarScript[] policeCarsMore = { MakeCar("PoliceCar2", null, 40, 30), MakeCar("PoliceCar3", null, 50, 30) };
        policeCarFirst.gameObject.SetActive(false);
        policeCarsMore[0].gameObject.SetActive(false);
        policeCarsMore[1].gameObject.SetActive(false);

        GameObject urban = Make("UrbanPolice", null, 8, -20);
        urban.AddComponent<Animator>();
        UrbanPoliceScript urbanPolice = urban.AddComponent<UrbanPoliceScript>();
        // The briefcase, bat and pistol are children of the figure. Status judges its items shown
        // or hidden from the briefcase alone.
        urbanPolice.briefCase = Make("UrbanBriefcase", urban.transform, 8, -20);
        urbanPolice.baseballBat = Make("UrbanBat", urban.transform, 8, -20);
        urbanPolice.pistol = Make("UrbanPistol", urban.transform, 8, -20);
        urbanPolice.standPoint0 = Make("StandPoint0", null, 10, -20).transform;
        urbanPolice.standPoint1 = Make("StandPoint1", null, 12, -22).transform;
        urbanPolice.standPoint1.rotation = new Quaternion(0, 1, 0, 0);

        // The Player tag is what CarScript and ZoneEnterScript check in their triggers, and the
        // name MainPlayer is how ExampleHost finds the player.
        GameObject player = Make("MainPlayer", null, 0, 0, "Player");
        PlayerScript playerScript = MakePlayer(player);
        playerScript.cars = cars;
        playerScript.zones = zones;
        playerScript.stars = stars;
        playerScript.canvasControl = controls;
        playerScript.canvasGameOver = gameOver;
        playerScript.textImageMessageHelp = help;
        playerScript._CarFuelSlider = fuel;
        playerScript.joystickScript = joystick;
        playerScript.joystickCarScript = carJoystick;
        playerScript.joystickShootScript = shootJoystick;
        playerScript.mainCamera = mainCamera.GetComponent<Camera>();
        playerScript.radarCarCamera = GameObject.Find("RadarCarCamera");
        playerScript.cameraPoint = cameraPoint.transform;
        playerScript.helicopter = Make("Helicopter", null, 0, 40);
        playerScript.policeCarFirstAdditional = policeCarFirst.gameObject;
        playerScript.policeCarAdditional = new[] { policeCarsMore[0].gameObject, policeCarsMore[1].gameObject };
        playerScript.sliderRun = Make("RunBar", canvas.transform).AddComponent<Image>();
        playerScript.healthSlider = Make("HealthBar", canvas.transform).AddComponent<Slider>();
        // The bar starts full, so the first status shows bar 1.00.
        playerScript.healthSlider.value = 1;
        playerScript.currentMoneyText = Make("MoneyText", canvas.transform).AddComponent<Text>();
        playerScript.currentTimeText = Make("TimeText", canvas.transform).AddComponent<Text>();
        playerScript.bulletText = Make("BulletText", canvas.transform).AddComponent<Text>();
        playerScript.carSppedText = Make("CarSpeedText", canvas.transform).AddComponent<Text>();
        playerScript.missionInfo = Make("MissionInfo", canvas.transform).AddComponent<Text>();
        playerScript.iconHand = Make("IconHand", canvas.transform);
        playerScript.iconPistol = Make("IconPistol", canvas.transform);
        playerScript.iconBat = Make("IconBat", canvas.transform);
        playerScript.iconRifle = Make("IconRifle", canvas.transform);
        playerScript.iconCar = Make("IconCar", canvas.transform);
        playerScript.iconStrike = Make("IconStrike", canvas.transform);
        playerScript.iconShoot = Make("IconShoot", canvas.transform);
        playerScript.pistolAim = Make("PistolAim", canvas.transform);
        playerScript.touchPadStrikeScript = Make("TouchPadStrike", controls.transform);
        playerScript.touchPadShootScript = Make("TouchPadShoot", controls.transform);
    }

    // The player: strike sphere first among its colliders, the 11 sounds in their order, the
    // blood effect as its first particle system, the radars, weapons and the one bullet.
    private static PlayerScript MakePlayer(GameObject player)
    {
        // Colliders go sphere, box, capsule in that order. The NavMeshAgent is present but
        // disabled.
        player.AddComponent<Animator>();
        player.AddComponent<SphereCollider>();
        player.AddComponent<BoxCollider>();
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<NavMeshAgent>().enabled = false;
        // Eleven AudioSources, indexes 0 to 10. ExampleHost.Sound reads 1 and 2 for the alarm and
        // 10 for the police voice.
        for (int count = 0; count < 11; count++)
        {
            player.AddComponent<AudioSource>();
        }
        Make("Blood", player.transform).AddComponent<ParticleSystem>();
        Make("Body", player.transform).AddComponent<SkinnedMeshRenderer>();
        // The marker radar sits on a child named Radar, which Status finds by name, while
        // RadarCarScript goes on the player itself.
        Make("Radar", player.transform).AddComponent<RadarScript>();
        player.AddComponent<RadarCarScript>();
        PlayerScript playerScript = player.AddComponent<PlayerScript>();
        playerScript.animControll = player.GetComponent<Animator>();
        playerScript.bat = Make("PlayerBat", player.transform);
        playerScript.pistol = Make("PlayerPistol", player.transform);
        playerScript.rifle = Make("PlayerRifle", player.transform);
        playerScript.briefcase = Make("PlayerBriefcase", player.transform);
        playerScript.bulletPosition = Make("BulletPosition", player.transform, 0, 0.5f);
        playerScript.bullet = Make("Bullet", player.transform, 0, 0.5f, "BulletPlayer");
        playerScript.bullet.AddComponent<SphereCollider>();
        // Because the bullet is kinematic, Rigidbody.AddForce leaves its velocity unchanged.
        playerScript.bullet.AddComponent<Rigidbody>().isKinematic = true;
        return playerScript;
    }

    private static CarScript MakeCar(string name, Transform parent, float x, float z)
    {
        GameObject car = Make(name, parent, x, z);
        car.AddComponent<BoxCollider>();
        return car.AddComponent<CarScript>();
    }

    private static void AddDriver(GameObject car)
    {
        // The driver takes the car's name plus Driver, such as TrafficCarDriver, and the car's
        // current x,z.
        GameObject driver = Make(car.name + "Driver", car.transform, car.transform.position.x, car.transform.position.z);
        driver.AddComponent<Animator>();
        driver.AddComponent<DriverScript>();
    }

    // A route: the line object and three waypoints along z.
    private static GameObject MakeRoute(string name, float x)
    {
        GameObject route = Make(name, null, x, 0);
        for (int count = 1; count <= 3; count++)
        {
            // For RouteA at x 10, count 2 gives RouteAPoint2 at 10,20, carrying the PeopleWayPoint
            // tag and a WayPointCarScript.
            GameObject point = Make(name + "Point" + count, route.transform, x, count * 10, "PeopleWayPoint");
            point.AddComponent<SphereCollider>();
            point.AddComponent<WayPointCarScript>();
        }
        return route;
    }

    // A pedestrian: strike sphere first, body box, the four sounds, blood as its first child.
    private static WalkinPersonScript MakePerson(string name, Transform parent, float x, float z, string tag, params GameObject[] routes)
    {
        GameObject person = Make(name, parent, x, z, tag);
        person.AddComponent<Animator>();
        // Only Enemy-tagged people get the strike sphere, which then comes before the BoxCollider.
        if (tag == "Enemy")
        {
            person.AddComponent<SphereCollider>();
        }
        person.AddComponent<BoxCollider>();
        person.AddComponent<Rigidbody>();
        person.AddComponent<NavMeshAgent>();
        for (int count = 0; count < 4; count++)
        {
            person.AddComponent<AudioSource>();
        }
        Make(name + "Blood", person.transform, x, z).AddComponent<ParticleSystem>();
        WalkinPersonScript script = person.AddComponent<WalkinPersonScript>();
        // The params array becomes lineList as passed, so a person given no routes gets an empty
        // array.
        script.lineList = routes;
        return script;
    }

    private static GameObject Make(string name, Transform parent = null, float x = 0, float z = 0, string tag = "Untagged")
    {
        GameObject made = new GameObject(name);
        // Tag defaults to Untagged. Height is always 0, with only x and z taken from the
        // arguments.
        made.tag = tag;
        made.transform.position = new Vector3(x, 0, z);
        made.transform.parent = parent;
        return made;
    }
}
