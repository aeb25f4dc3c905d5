using UnityEngine;
using System.Collections.Generic;

public class RadarScript : MonoBehaviour
{
    public static List<GameObject> trackedObjects = new List<GameObject>();
    [HideInInspector]
    public List<GameObject> markers = new List<GameObject>();

    public void createRadarObjects()
    {
        CreateMarkers(transform, trackedObjects, markers);
    }

    /// <summary>
    /// The old markers go first; then each tracked object that exists gets one marker, placed on
    /// it, as a child of the radar.
    /// </summary>
    public static void CreateMarkers(Transform radar, List<GameObject> tracked, List<GameObject> markers)
    {
        foreach (GameObject marker in markers)
        {
            Destroy(marker);
        }
        markers.Clear();
        foreach (GameObject trackedObject in tracked)
        {
            if (trackedObject)
            {
                GameObject marker = new GameObject(trackedObject.name + "Marker");
                marker.transform.position = trackedObject.transform.position;
                marker.transform.parent = radar;
                markers.Add(marker);
            }
        }
    }
}
