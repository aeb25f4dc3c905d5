// Stand-in for the touch joystick asset's ETCJoystick: the fields the player script reads and
// sets. No touch input; the console example plays the drags. Not the asset; see README.
using UnityEngine;

public class ETCJoystick : MonoBehaviour
{
    public float tmSpeed;
    public bool activated = true;
    public float tmAdditionnalRotation;
}
