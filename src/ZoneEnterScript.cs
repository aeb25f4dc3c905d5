/*
 * Sets up a numbered zone: at Start it stamps _ZoneNumber on the cars and pedestrians under the
 * listed objects. When a Player-tagged collider enters, it records that number in the shared
 * static.
 */
using UnityEngine;

public class ZoneEnterScript : MonoBehaviour
{
    public GameObject[] _list;
    public int _ZoneNumber;
    public static int _ZonePlayerCurrentNumber;

    // Every car and pedestrian under the listed objects belongs to this zone.
    void Start()
    {
        // A null _list or a null entry throws here.
        foreach (GameObject zoneObject in _list)
        {
            foreach (CarScript car in zoneObject.GetComponentsInChildren<CarScript>())
            {
                car._ZoneNumber = _ZoneNumber;
            }
            foreach (WalkinPersonScript person in zoneObject.GetComponentsInChildren<WalkinPersonScript>())
            {
                person._ZoneNumber = _ZoneNumber;
            }
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            _ZonePlayerCurrentNumber = _ZoneNumber;
        }
    }
}
