/*
 * When the player reaches this trigger, logs game completion, mutes SFX on the mixer, switches to
 * menu music and slows time almost to a stop behind the final menu.
 */
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Audio;

public class FinalGame : MonoBehaviour
{
    public GameObject menuFinal;
    public AudioMixer mixer;
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Analytics.CustomEvent("game_completed");
            mixer.SetFloat("SFX", -80f);
            AudioManager.instance.PlayMenuMusic();
            Time.timeScale = 0.01f;
            menuFinal.SetActive(true);
        }
    }
}
