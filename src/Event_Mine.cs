/*
 * When a Car drives in, spawns an explosion removed after two seconds, plays the blast sound,
 * deals the car 1000 damage and removes the mine.
 */
using UnityEngine;
using CoverShooter;

public class Event_Mine : MonoBehaviour
{
    public GameObject explPref;
    public AudioClip explSound;

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Car")
        {
            GameObject exp = Instantiate(explPref, transform.position, Quaternion.identity, transform.parent);
            Destroy(exp, 2);
            AudioSource.PlayClipAtPoint(explSound, transform.position);
            other.GetComponent<CharacterHealth>().Deal(1000);
            Destroy(gameObject);
        }
    }
}
