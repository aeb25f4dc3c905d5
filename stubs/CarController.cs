// Stand-in for the vehicle asset's CarController: only the two statics the player script reads.
// The vehicle sets them as it drives; here the console example sets them. Not the asset; see README.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car
{
    public class CarController : MonoBehaviour
    {
        public static float CurrentCarSpeed;
        public static bool _CanDriveFuel = true;
    }
}
