using UnityEngine;

public class EnableObject : MonoBehaviour
{
	public GameObject[] obj;
	bool triggered;
    void OnTriggerEnter(Collider other)
	{
		// проверяем, что триггер еще не был активирован
		if (triggered)
			return;
		
		//Еще одна проверка: если триггер активировал игрок и у этого чекпойнта более высокий идентификатор (следовательно, он контрольная точка на пути!
		if (other.transform.root.CompareTag ("Player") && GetComponent<SavePoint> () && GetComponent<SavePoint> ().id >= PlayerPrefs.GetInt ("SavePoint", 0)) {
			//Если игрок миновал определенное место в игре, активируем определенный объект (в настоящее время его можно активировать только один раз)
			if (obj.Length > 0) {
				foreach (GameObject o in obj) {
					o.SetActive (true);
				}
			}
			// сообщаем, что триггер был активирован
			triggered = true;
		}
    }
}
