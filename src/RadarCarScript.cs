/*
 * Keeps car-radar markers: createRadarObjects rebuilds this object's markers from its own static
 * tracked list through RadarScript.CreateMarkers.
 */
using UnityEngine;
using System.Collections.Generic;

public class RadarCarScript : MonoBehaviour
{
    public static List<GameObject> trackedObjects = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> markers = new List<GameObject>();
    // Cleared while the player drives.
    public bool _IsShown = true;

    public void createRadarObjects()
    {
        RadarScript.CreateMarkers(transform, trackedObjects, markers);
    }
}
