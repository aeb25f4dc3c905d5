using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The drivable copy of a traffic car. The player hands it the fuel bar while driving.
/// </summary>
public class CarPlayerScript : MonoBehaviour
{
    [HideInInspector]
    public Slider _CarFuelSlider;
    public GameObject door;
}
