/*
 * Exposes the scene's control panels and buttons through a static Instance set in Awake.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
    public GameObject carControls;
    public GameObject tpsControls;
    public GameObject buttonGetInOutCar;
    public GameObject buttonPause;
    public static GameController Instance;

    void Awake()
    {
        Instance = this;
    }

}
