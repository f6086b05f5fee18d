// Stand-in for the CoverShooter asset: health, motor, weapons, ammo bars, camera, input, covers and reset on death.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace CoverShooter
{
    public class CharacterHealth : MonoBehaviour
    {
        public float Health = 100f, MaxHealth = 100f;

        public void Deal(float amount)
        {
            Health = Math.Max(0f, Health - amount);
            gameObject.SendMessage("OnHit");
            if (Health == 0f) gameObject.SendMessage("OnDead");
        }
    }

    public class Gun : MonoBehaviour
    {
        public string Name;
        public int Ammo, Clip;
    }

    public class WeaponDescription
    {
        public GameObject Item, Holster;
        public Gun Gun => Item.GetComponent<Gun>();
    }

    public class GrenadeSettings
    {
        public int Ammo;
    }

    public class CharacterMotor : MonoBehaviour
    {
        public WeaponDescription[] Weapons;
        public Gun Gun;
        public GrenadeSettings Grenade = new GrenadeSettings();

        public void InputWeapon(int index) => Gun = index == 0 ? null : Weapons[index - 1].Gun;

        public void InputCancelGrenade()
        {
        }
    }

    public class AmmoBar : MonoBehaviour
    {
        public Gun Target;
    }

    public class ThirdPersonCamera : MonoBehaviour
    {
        public bool IsCrosshairEnabled = true;
    }

    public class ThirdPersonInput : MonoBehaviour
    {
        public Quaternion initAngle;
        public int controls;
    }

    public class Cover : MonoBehaviour
    {
    }

    public class ResetOnDeath : MonoBehaviour
    {
        void OnDead() => SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
