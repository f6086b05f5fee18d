/*
 * A trigger volume that moves the shared Tutorial on to its next step when an object whose root
 * carries the configured tag enters it. What it does depends on Tutorial.Instance.tutorialPhase.
 * In phases 2, 10 and 13 it turns itself off, changes the on-screen controls and swaps dialogs
 * through HideTutor then ShowTutor. In phases 5 and 7 it only sets the public triggered flag. The
 * visible flag follows Unity's renderer visibility callbacks.
 */
using UnityEngine;

public class StopTriggerTps : MonoBehaviour
{
    [HideInInspector]
    public bool visible;
    [HideInInspector]
    public bool triggered;

    /// <summary>
    /// Compared against the tag of the entering collider's root object, so a hit on any child
    /// collider of that object counts.
    /// </summary>
    public string playerTpsTag = "PlayerFPS";

    void Start()
    {
    }

    void OnTriggerEnter(Collider other)
    {
        // Without a Tutorial in the scene, entering does nothing.
        if (other.transform.root.CompareTag(playerTpsTag) && Tutorial.Instance)
        {
            if (Tutorial.Instance.tutorialPhase == 2)
            {
                // Turning the trigger off first stops it from firing again for the same phase.
                gameObject.SetActive(false);
                Tutorial.Instance.joystickMove.GetComponent<CnControls.SimpleJoystick>().HideAndOff(true);
                Tutorial.Instance.buttonUnhideWeapon.SetActive(true);
                // HideTutor must come before ShowTutor: HideTutor sets the phase to -2, so the
                // reverse order would leave the tutorial stuck at -2.
                Tutorial.Instance.HideTutor(2);
                Tutorial.Instance.ShowTutor(3);
            }
            else if (Tutorial.Instance.tutorialPhase == 5 || Tutorial.Instance.tutorialPhase == 7)
            {
                triggered = true;
            }
            else if (Tutorial.Instance.tutorialPhase == 10)
            {
                gameObject.SetActive(false);
                Tutorial.Instance.joystickMove.GetComponent<CnControls.SimpleJoystick>().HideAndOff(true);
                // Switches the visible ammo bar from entry 0 to entry 1.
                Tutorial.Instance.ammoBars[0].enabled = false;
                Tutorial.Instance.ammoBars[0].gameObject.SetActive(false);

                Tutorial.Instance.ammoBars[1].enabled = true;
                Tutorial.Instance.ammoBars[1].gameObject.SetActive(true);

                Tutorial.Instance.HideTutor(10);
                Tutorial.Instance.ShowTutor(11);
            }
            else if (Tutorial.Instance.tutorialPhase == 13)
            {
                gameObject.SetActive(false);
                Tutorial.Instance.buttonGrenade.SetActive(true);
                Tutorial.Instance.buttonZoom.SetActive(false);
                Tutorial.Instance.joystickFire.SetActive(false);
                Tutorial.Instance.HideTutor(13);
                Tutorial.Instance.ShowTutor(14);

                // Turns on the enemies at indices 4 to 6, so the enemy array needs at least seven
                // entries.
                Tutorial.Instance.enemy[4].SetActive(true);
                Tutorial.Instance.enemy[5].SetActive(true);
                Tutorial.Instance.enemy[6].SetActive(true);

                Tutorial.Instance._motor.InputWeapon(0);
            }
        }
    }

    void OnBecameVisible()
    {
        visible = true;
    }

    void OnBecameInvisible()
    {
        visible = false;
    }
}
