/*
 * While the player is in the parent car, each trigger contact with an Enemy deals 100 damage and
 * plays a random crash clip here.
 */
using UnityEngine;
using CoverShooter;

public class CarHit : MonoBehaviour
{
    RCC_EnterExitCar car;
    public AudioClip[] crash;
    // Use this for initialization
    void Start()
    {
        car = GetComponentInParent<RCC_EnterExitCar>();
    }

    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Enemy" && car.isPlayerIn)
        {
            other.GetComponent<CharacterHealth>().Deal(100);
            AudioSource.PlayClipAtPoint(crash[Random.Range(0, crash.Length)], transform.position);
        }
    }
}
