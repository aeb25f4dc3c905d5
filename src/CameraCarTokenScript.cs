using UnityEngine;

public class CameraCarTokenScript : MonoBehaviour
{
    // The car the camera follows while the player drives.
    public static Transform tokenTransform;
}
