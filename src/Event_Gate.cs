/*
 * When a Car enters, hands the gate over to physics so it falls, then removes this trigger.
 */
using UnityEngine;

public class Event_Gate : MonoBehaviour
{
    public Rigidbody gate;
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Car")
        {
            gate.isKinematic = false;
            gate.useGravity = true;
            Destroy(gameObject);
        }
    }
}
