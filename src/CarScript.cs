using UnityEngine;

/// <summary>
/// A traffic or police car. The player takes it over through its drivable copy.
/// </summary>
public class CarScript : MonoBehaviour
{
    [HideInInspector]
    public Transform positionPlayer;
    public GameObject _PointExitCar;
    public int currentCarHealth = 100;
    public bool _IsReadyForGanged = true;
    // Points 0 to 2 lie round the car, 3 is the driver's seat and 4 the far side.
    public Transform[] wayPointToSeatCarList;
    [HideInInspector]
    public bool _IsOnRadarShown;
    [HideInInspector]
    public bool _IsBeenGengedBefore;
    [HideInInspector]
    public bool isInShootingZone;
    [HideInInspector]
    public int _ZoneNumber;
    // The drivable copy that stands in for this car while the player drives it.
    public GameObject _CarForDrive;
    // A police car's officer; traffic cars have none.
    public GameObject _PoliceMan;

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            PlayerScript player = other.gameObject.GetComponent<PlayerScript>();
            player._CarGangedNav = gameObject;
            player._CarGangedForDrive = _CarForDrive;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // While driving, the player keeps the car it sits in.
        if (other.gameObject.tag == "Player" && !PlayerScript._IsCarControll)
        {
            PlayerScript player = other.gameObject.GetComponent<PlayerScript>();
            if (player._CarGangedNav == gameObject)
            {
                player._CarGangedNav = null;
                player._CarGangedForDrive = null;
            }
        }
    }

    /// <summary>
    /// Out of its parent, the car no longer hides with the traffic or its zone.
    /// </summary>
    public void SetGangedCarAlwaysVisible()
    {
        transform.parent = null;
    }

    public void LaunchBackPoliceManInCar()
    {
        if (_PoliceMan)
        {
            _PoliceMan.SetActive(false);
        }
    }
}
