using UnityEngine;
using CoverShooter;

public class CoverManager : MonoBehaviour
{
	//Свойства
	public static CoverManager Instance;

	//Вспомогательные переменные(данные)
	public Cover[] cover;
    // Use this for initialization
    void Awake()
	{
		Instance = this;
		// Cached once at load, so covers spawned later are not in the list.
		cover = FindObjectsOfType(typeof(Cover)) as Cover[];
	}
    // Update is called once per frame
    void Update()
	{
	}
}
