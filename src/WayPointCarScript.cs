using UnityEngine;

/// <summary>
/// Marks a route waypoint: pedestrians advance their route only at triggers that carry it.
/// </summary>
public class WayPointCarScript : MonoBehaviour
{
}
