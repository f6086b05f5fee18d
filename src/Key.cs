/*
 * On player contact, plays the pickup sound, marks the key as held on Manager, shows the key icon
 * and removes the key.
 */
using UnityEngine;

public class Key : MonoBehaviour
{
    public GameObject keyUI;
    public AudioClip take;

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Player")
        {
            AudioSource.PlayClipAtPoint(take, transform.position);
            Manager.instance.haveKey = true;
            keyUI.SetActive(true);
            Destroy(gameObject);
        }
    }
}
