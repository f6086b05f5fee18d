/*
 * Loads the player's ammo and health from PlayerPrefs at start, using the start values when no key
 * is stored, and shows only the ammo bar whose Target is the current gun. ChangeWeapon cycles to
 * the next bar in array order. SaveAmmo and ResetAmmo write the current or the starting values
 * back under the same keys.
 */
using UnityEngine;
using CoverShooter;

public class PlayerAmmo : MonoBehaviour
{
	public AmmoBar[] weaponBars;
	[HideInInspector]
	public Gun rifle;
	[HideInInspector]
	public Gun sniper;
	CharacterMotor motor;
	CharacterHealth health;

	public int startAmmoRifle = 90, startAmmoSniper = 5, startAmmoGrenade = 5;
	public int startHealth = 150;
	void Start ()
	{
		
		motor = GetComponent<CharacterMotor>();
		health = GetComponent<CharacterHealth>();
		// Guns are matched by Name; rifle must be found because its Ammo is set without a check,
		// while sniper may be absent.
		foreach (WeaponDescription descr in motor.Weapons) {
			if (descr.Gun.Name == "Rifle") {
				rifle = descr.Gun;
			}
			else if(descr.Gun.Name == "Sniper")
			{
				sniper = descr.Gun;
			}
		}
		rifle.Ammo = PlayerPrefs.GetInt ("Rifle", startAmmoRifle);

		if(sniper)
			sniper.Ammo = PlayerPrefs.GetInt ("Sniper", startAmmoSniper);
		motor.Grenade.Ammo = PlayerPrefs.GetInt ("Grenade", startAmmoGrenade);

		// Inside the tutorial the saved health is ignored.
		if(Tutorial.Instance)
			health.Health = startHealth;
		else
			health.Health = PlayerPrefs.GetFloat("Health", startHealth);

		for (int i = 0; i < weaponBars.Length; i++) {
			if (weaponBars [i].Target == motor.Gun) {
				weaponBars [i].gameObject.SetActive (true);
			} else {
				weaponBars [i].gameObject.SetActive (false);
			}
		}
	}


	public void ChangeWeapon(AmmoBar nowBar)
	{
		AmmoBar bar = null;
		// Every bar except nowBar is hidden; with three bars, nowBar at index 2 wraps to index 0.
		for (int i = 0; i < weaponBars.Length; i++) {
			if (weaponBars [i] == nowBar) {
				if (i + 1 == weaponBars.Length)
					bar = weaponBars [0];
				else
					bar = weaponBars [i + 1];
			} else {
				weaponBars [i].gameObject.SetActive (false);
			}
		}
		// If nowBar is not in the array, bar stays null and the gun is left unchanged.
		if (bar != null)
		{
			motor.InputCancelGrenade ();
			motor.Gun = bar.Target;
			bar.gameObject.SetActive (true);
			nowBar.gameObject.SetActive (false);
		}
	}
	public void SaveAmmo()
	{
		// Reserve and loaded clip are saved as one total, which Start later puts entirely into
		// Ammo.
		PlayerPrefs.SetInt ("Rifle", rifle.Ammo + rifle.Clip);
		if (sniper)
			PlayerPrefs.SetInt ("Sniper", sniper.Ammo + sniper.Clip);
		PlayerPrefs.SetInt ("Grenade", motor.Grenade.Ammo);
		PlayerPrefs.SetFloat ("Health", health.Health);
	}
	public void ResetAmmo()
	{
		PlayerPrefs.SetInt ("Rifle", startAmmoRifle);
		PlayerPrefs.SetInt ("Sniper", startAmmoSniper);
		PlayerPrefs.SetInt ("Grenade", startAmmoGrenade);
		PlayerPrefs.SetFloat ("Health", startHealth);
	}

}
