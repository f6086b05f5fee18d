/*
 * Marks checkpoints and places the player at level start. On the first player contact it raises
 * the stored SavePoint to this id when that is higher, saving the player's ammo with it, and logs
 * an analytics event for the id; triggered stops later contacts from repeating this. At startup,
 * the point whose id equals the stored value moves the player to its spawnPoint, or to itself when
 * none is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Analytics;

public class SavePoint : MonoBehaviour {
    public int id;
    public Transform spawnPoint;
    bool triggered;

    void OnTriggerEnter (Collider other) {
        // проверяем, что триггер еще не был активирован
        if (triggered)
            return;

        //Если триггер активирует игрок, то по желанию задаем точку возрождения
        if (other.transform.root.CompareTag ("Player")) {
            //Сравнение текущей точки сохранения с поступившей
            if (PlayerPrefs.GetInt ("SavePoint", 0) < id) {
                // Only a higher id is stored, so passing an earlier checkpoint again never lowers
                // progress; with 3 stored, entering id 2 leaves 3.
                PlayerPrefs.SetInt ("SavePoint", id);
                other.transform.root.GetComponent<PlayerAmmo>().SaveAmmo();
            }
            // The event is logged even when progress was not raised. Ids 5 to 8 map to the split
            // sectors 5 and 6, and ids above 12 log nothing.
            switch (id)
            {
                case 0:
                    Analytics.CustomEvent("start_game");
                    break;
                case 1:
                    Analytics.CustomEvent("sector_1_reached");
                    break;
                case 2:
                    Analytics.CustomEvent("sector_2_reached");
                    break;
                case 3:
                    Analytics.CustomEvent("sector_3_reached");
                    break;
                case 4:
                    Analytics.CustomEvent("sector_4_reached");
                    break;
                case 5:
                    Analytics.CustomEvent("sector_5_1_reached");
                    break;
                case 6:
                    Analytics.CustomEvent("sector_5_2_reached");
                    break;
                case 7:
                    Analytics.CustomEvent("sector_6_1_reached");
                    break;
                case 8:
                    Analytics.CustomEvent("sector_6_2_reached");
                    break;
                case 9:
                    Analytics.CustomEvent("sector_7_reached");
                    break;
                case 10:
                    Analytics.CustomEvent("sector_8_reached");
                    break;
                case 11:
                    Analytics.CustomEvent("sector_9_reached");
                    break;
                case 12:
                    Analytics.CustomEvent("sector_10_reached");
                    break;
                default:
                    break;
            }
            // сообщаем, что триггер был активирован
            triggered = true;
        }
    }

    //Метод перемещает игрока в точку сохранения при запуске уровня
    IEnumerator Start () {
        // Waits to the end of the first frame, after the other objects' Start calls in that frame
        // have run.
        yield return new WaitForEndOfFrame ();
        // With nothing stored the value is 0, so the checkpoint with id 0 places the player.
        if (PlayerPrefs.GetInt ("SavePoint", 0) == id) {
            GameObject player = GameObject.FindGameObjectWithTag ("Player");
            if (!spawnPoint) {
                player.transform.position = transform.position;
                player.transform.rotation = transform.rotation;
                // Only this branch sets the camera input's starting angle from this point's yaw
                // and roll; a spawnPoint leaves it unchanged.
                FindObjectOfType<CoverShooter.ThirdPersonInput>().initAngle = Quaternion.Euler(0f, transform.rotation.eulerAngles.y, transform.rotation.eulerAngles.z);
            } else {
                player.transform.position = spawnPoint.position;
                player.transform.rotation = spawnPoint.rotation;
            }
        }
    }
}
