// Stand-in for the CnControls on-screen input: named buttons held by touch, and the joystick.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
    public static class CnInputManager
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly Dictionary<string, int> released = new Dictionary<string, int>();

        public static bool GetButton(string name) => held.Contains(name);

        public static bool GetButtonUp(string name) => released.TryGetValue(name, out var frame) && frame == Time.frameCount;

        public static void Hold(string name) => held.Add(name);

        public static void Release(string name)
        {
            if (held.Remove(name)) released[name] = Time.frameCount + 1;
        }
    }

    public class SimpleJoystick : MonoBehaviour
    {
        public void HideAndOff(bool off) => gameObject.SetActive(!off);
    }
}
