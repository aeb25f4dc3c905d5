using UnityEngine;

public class PoliceWalkScript : MonoBehaviour
{
    // Shared police state: shooting has started in the player's zone, the catch is under way,
    // and officers have left their cars.
    public static bool _IsStartShootingTrigger;
    public static bool _IsStartCatch;
    public static bool _IsPoliceLaunchedFromCar;
}
