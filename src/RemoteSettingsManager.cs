/*
 * Keeps one persistent settings object: the first instance to wake becomes Instance and survives
 * scene loads, and later copies destroy themselves immediately.
 */
using UnityEngine;

public class RemoteSettingsManager : MonoBehaviour {
    public bool tutorialModeRemote = false;
    public bool autoFireOnEnemyMode = false;
    public float showDialogRateUsDelay = 600f;

    public static RemoteSettingsManager Instance { get; private set; }

    private void Awake() {
        if (Instance) {
            DestroyImmediate(gameObject);
            return;
        }
        else {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
    }
}
