/*
 * Plays the DragFromCar trigger on this object's own Animator.
 */
using UnityEngine;

public class DriverScript : MonoBehaviour
{
    public void DragFronCar()
    {
        GetComponent<Animator>().SetTrigger("DragFromCar");
    }
}
