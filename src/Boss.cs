/*
 * On death, moves the key out of the boss, one unit lower, and turns on its collider and third
 * child.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{

	public GameObject key;

	public void OnDead()
	{
		key.transform.SetParent(transform.parent);
		key.transform.position -= new Vector3(0, 1, 0);
		key.GetComponent<SphereCollider>().enabled = true;
		key.transform.GetChild(2).gameObject.SetActive(true);
	}

    
}
