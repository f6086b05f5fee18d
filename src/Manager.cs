/*
 * Runs level-wide scene state. At start, when the "Tutorial" pref is true (the default), it cuts
 * the motor's weapon list and the ammo bars down to their first two entries and hides the third
 * weapon's item, holster and bar. It then picks the briefing panel or a music loop from the
 * "SavePoint" pref. Each frame, holding Deactivate fills a slider, and a full slider calls
 * DeactivateMine.Deactivated. MissionFailed shows the fail panel after a delay.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CoverShooter;
using CnControls;

public class Manager : MonoBehaviour
{
	public static Manager instance;
	public GameObject brifPanel;
	public Slider sliderDeac;
	public Text textDeac;
	public GameObject buttonDeact;
	public float speed;
	public GameObject panelFail;
	/// <summary>
	/// filling makes the setup block run once per hold; deact turns true after one finished
	/// deactivation and nothing shown resets it, so later Deactivate input is ignored.
	/// </summary>
	bool filling, deact;
	public bool haveKey;
	public CharacterMotor _motor;
	public PlayerAmmo _ammo;
	void Awake()
	{
		instance = this;
	}
	void Start ()
	{
		// This block reads index 2, so at least three weapons and three bars must be assigned.
		if (PlayerPrefsX.GetBool ("Tutorial", true)) 
		{
			WeaponDescription[] weapons = _motor.Weapons;
			_motor.Weapons = new WeaponDescription[2];
			for (int i = 0; i < 2; i++) 
			{
				_motor.Weapons [i] = weapons [i];
			}
			weapons [2].Item.gameObject.SetActive (false);
			weapons [2].Holster.gameObject.SetActive (false);

			AmmoBar[] bars = _ammo.weaponBars;
			_ammo.weaponBars = new AmmoBar[2];
			for (int i = 0; i < 2; i++) 
			{
				_ammo.weaponBars [i] = bars [i];
			}
			bars [2].gameObject.SetActive (false);

		}
		if (PlayerPrefs.GetInt ("SavePoint", 0) == 0) {
			AudioManager.instance.PlayMenuMusic();
			brifPanel.SetActive (true);
			// The crosshair is hidden while the briefing panel is open.
			FindObjectOfType<ThirdPersonCamera> ().IsCrosshairEnabled = false;
		}
		else if(PlayerPrefs.GetInt("SavePoint", 0) == 5)
		{
			AudioManager.instance.PlayLoopMusic (1);
		}
		else if(PlayerPrefs.GetInt("SavePoint", 0) == 12)
		{
			AudioManager.instance.PlayLoopMusic (2);
		}
	}


	void Update ()
	{
		if (CnInputManager.GetButton ("Deactivate") && deact == false) {
			if (filling == false) {
				filling = true;
				AudioManager.instance.eventSour.clip = AudioManager.instance.demining;
				AudioManager.instance.eventSour.Play ();
				sliderDeac.gameObject.SetActive (true);
				textDeac.text = "demining";
				textDeac.gameObject.SetActive (true);
				// The slider restarts from zero on each new hold, since a release goes through
				// CancelFilling.
				sliderDeac.value = 0;
			}
			if (sliderDeac.value < 1) {
				// Speed is slider units per second: with speed 0.5 the bar fills in about two
				// seconds.
				sliderDeac.value += Time.deltaTime * speed;
			} else {
				textDeac.text = "Path   is   clear";
				sliderDeac.gameObject.SetActive (false);
				FindObjectOfType<DeactivateMine> ().Deactivated ();
				StartCoroutine (SliderEvent ());
				deact = true;
			}
		}
		// A release before the slider is full stops the sound and hides the UI.
		if (CnInputManager.GetButtonUp ("Deactivate") && deact == false) {
			CancelFilling ();
		}
	}
	IEnumerator SliderEvent()
	{
		// Keeps the "Path is clear" text visible for three seconds.
		yield return new WaitForSeconds (3f);
		textDeac.gameObject.SetActive (false);
	}

	public void TextMessageOn(string text)
	{
		textDeac.text = text;
		textDeac.gameObject.SetActive (true);
	}
	public void TextMessageOff()
	{
		textDeac.gameObject.SetActive (false);
	}
	public void CancelFilling()
	{
		filling = false;
		AudioManager.instance.eventSour.Stop ();
		sliderDeac.gameObject.SetActive (false);
		textDeac.gameObject.SetActive (false);
	}
	public void MissionFailed()
	{
		StartCoroutine (MissionFailedIE ());
		// The ResetOnDeath component is removed at once, while the fail panel only appears five
		// seconds later.
		Destroy (FindObjectOfType<ResetOnDeath> ());
	}
	IEnumerator MissionFailedIE()
	{
		yield return new WaitForSeconds (5f);
		FindObjectOfType<ThirdPersonCamera> ().IsCrosshairEnabled = false;
		panelFail.SetActive (true);
	}
}
