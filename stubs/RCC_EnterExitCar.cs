// Stand-in for the car asset's enter/exit component: whether the player drives it, and the forced exit.
using UnityEngine;

public class RCC_EnterExitCar : MonoBehaviour
{
    public bool isPlayerIn;

    public void DeadExit() => isPlayerIn = false;
}
