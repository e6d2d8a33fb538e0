// Stand-in for the Unity engine: animation, sound, sprites, UI text and images, saved preferences,
// JSON and scene loading, kept as plain values that the host can read back.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Animator : Behaviour
    {
        public Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public HashSet<string> triggers = new HashSet<string>();
        public string state;
        /// <summary>Host: the clips' events, as the scene holds them: when a trigger is set or a bool turns
        /// true, that method is sent to this object with the argument (or none) that many seconds later.</summary>
        public List<(string name, string method, object arg, float seconds)> events = new List<(string, string, object, float)>();
        public void SetBool(string name, bool value)
        {
            if (value && !GetBool(name)) Fire(name);
            bools[name] = value;
        }
        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;
        /// <summary>
        /// The trigger stays in the set until ResetTrigger is called, whereas Unity clears a
        /// trigger once a transition uses it.
        /// </summary>
        public void SetTrigger(string name) { triggers.Add(name); Fire(name); }

        void Fire(string name)
        {
            foreach (var e in events)
                if (e.name == name) Engine.Start(this, Event(e.method, e.arg, e.seconds));
        }

        IEnumerator Event(string method, object arg, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            foreach (MonoBehaviour m in gameObject.components.OfType<MonoBehaviour>().ToList())
                Engine.Send(m, method, arg == null ? new object[0] : new[] { arg });
        }
        public void ResetTrigger(string name) { triggers.Remove(name); }
        public void Play(string stateName) { state = stateName; }
    }

    public class AudioSource : Behaviour
    {
        /// <summary>Host: told the name of each clip played.</summary>
        public static Action<string> onPlay;
        public AudioClip clip;
        public List<string> played = new List<string>();
        public void Play() { PlayOneShot(clip); }
        public void PlayOneShot(AudioClip c)
        {
            if (!enabled || !c) return;
            played.Add(c.name);
            onPlay?.Invoke(c.name);
        }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public int sortingOrder;
        public bool flipX;
    }

    public static class PlayerPrefs
    {
        class Store { public Dictionary<string, string> strings = new(); public Dictionary<string, float> floats = new(); public Dictionary<string, int> ints = new(); }

        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        static string loaded;
        static Store store;
        /// <summary>The file the preferences are kept in; the host may point it elsewhere.</summary>
        public static string path = "PlayerPrefs.json";

        static Store Data
        {
            get
            {
                if (loaded != path)
                {
                    loaded = path;
                    store = File.Exists(path) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(path), options) : new Store();
                }
                return store;
            }
        }

        static void Save() { File.WriteAllText(path, JsonSerializer.Serialize(Data, options)); }

        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static float GetFloat(string key, float defaultValue = 0) => Data.floats.TryGetValue(key, out float v) ? v : defaultValue;
        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        /// <summary>
        /// Each setter writes the whole file at once, unlike Unity, which keeps changes in memory
        /// until PlayerPrefs.Save or quitting.
        /// </summary>
        public static void SetString(string key, string value) { Data.strings[key] = value; Save(); }
        public static void SetFloat(string key, float value) { Data.floats[key] = value; Save(); }
        public static void SetInt(string key, int value) { Data.ints[key] = value; Save(); }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// System.Text.Json also writes public properties, whereas Unity's JsonUtility writes only
        /// serializable fields and skips properties.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The scene is built by the host at the end of the frame.</summary>
        public static void LoadScene(string sceneName) { Engine.sceneToLoad = sceneName; }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// Stores any name and always returns true, unlike Unity, which returns false for a
        /// parameter the mixer does not expose.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.Behaviour
    {
        public string text = "";
    }
}
