/*
 * Shows the deactivate button while the player, on foot, stands in this trigger, and on leaving
 * hides it and cancels Manager's filling. Deactivated removes the mine and this trigger.
 */
using UnityEngine;

public class DeactivateMine : MonoBehaviour
{
    public RCC_EnterExitCar car;
    public GameObject buttonDeact;
    public GameObject mine;

    void OnTriggerStay(Collider other)
    {
        if(other.tag == "Player" && !car.isPlayerIn)
        {
            buttonDeact.SetActive(true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            FindObjectOfType<Manager>().CancelFilling();
            buttonDeact.SetActive(false);
        }
    }

    public void Deactivated()
    {
        buttonDeact.SetActive(false);
        Destroy(mine);
        Destroy(gameObject);
    }

}
