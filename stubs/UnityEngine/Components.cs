// Stand-in for Unity's built-in components: audio, physics, camera, canvas group and the UI widgets.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        bool playing;
        float start;

        public bool isPlaying => playing && (loop || Time.unscaledTime < start + clip.length);

        public void Play()
        {
            if (!clip) return;
            playing = true;
            start = Time.unscaledTime;
            Engine.Log($"play {name}: {clip.name}");
        }

        public void Stop() => playing = false;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Engine.Log("play " + clip.name);
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
    }

    public class Rigidbody : Component
    {
        public bool isKinematic, useGravity;
    }

    public class Camera : Behaviour
    {
        public float farClipPlane = 1000f;
    }

    public class CanvasGroup : Component
    {
        float value = 1f;

        public float alpha
        {
            get => value;
            set => this.value = Math.Clamp(value, 0f, 1f);
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float value;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public Color color;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        /// <summary>
        /// Only logs the name and value; Unity's SetFloat changes the exposed mixer parameter and
        /// returns whether it exists.
        /// </summary>
        public void SetFloat(string name, float value) => Engine.Log($"mixer {name} = {value}");
    }
}

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>
        /// Only logs the event name, where Unity Analytics sends the event and returns a result.
        /// </summary>
        public static void CustomEvent(string customEventName) => Engine.Log("analytics: " + customEventName);
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) => Engine.pendingScene = sceneName;

        public static Scene GetActiveScene() => new Scene { name = Engine.activeScene };
    }
}
