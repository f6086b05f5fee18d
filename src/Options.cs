/*
 * Restores saved settings on Start and saves each later change: control scheme, mixer volume and
 * camera draw distance, all kept in PlayerPrefs. Start replays the stored scheme through Joystick
 * or Keypad, which writes it back and shows the matching panel, then copies Volume (default 0) and
 * Render (default 200) into the sliders, the mixer and the far clip plane.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class Options : MonoBehaviour {
    public GameObject joystick;
    public GameObject keypad;
    public CoverShooter.ThirdPersonInput TPI;
    public AudioMixer mixer;
    public Camera camera;
    public Slider audioSlider;
    public Slider renderSlider;
    void Start()
    {
        if (PlayerPrefs.GetInt("Controls", 0) == 0)
        {
            Joystick();
        }
        else
        {
            Keypad();
        }
        audioSlider.value = PlayerPrefs.GetFloat("Volume", 0);
        mixer.SetFloat("Volume", PlayerPrefs.GetFloat("Volume", 0));
        renderSlider.value = PlayerPrefs.GetFloat("Render", 200);
        camera.farClipPlane = PlayerPrefs.GetFloat("Render", 200);
    }

    public void Joystick() {
        PlayerPrefs.SetInt("Controls", 0);
        keypad.SetActive(false);
        joystick.SetActive(true);
        // controls uses 0 for joystick and 1 for keypad, the same values stored under Controls.
        TPI.controls = 0;
    }

    public void Keypad() {
        PlayerPrefs.SetInt("Controls", 1);
        keypad.SetActive(true);
        joystick.SetActive(false);
        TPI.controls = 1;
    }

    public void SetVolume(float volume)
    {
        // The slider value goes to the mixer unchanged, so the slider's range is in the mixer
        // parameter's units.
        mixer.SetFloat("Volume", volume);
        PlayerPrefs.SetFloat("Volume", volume);
    }

    public void SetDistance(float dis)
    {
        // Example: a value of 200 draws objects up to 200 units from the camera.
        camera.farClipPlane = dis;
        PlayerPrefs.SetFloat("Render", dis);
    }
}
