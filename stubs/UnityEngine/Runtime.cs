// Stand-ins for UnityEngine's runtime services (Time, Debug, Application, Input, PlayerPrefs, Resources,
// scenes) and its plain components (AudioSource, Animator, Camera, CanvasGroup): no Unity here, just
// the behaviour that the game's scripts rely on, printed where a player would see or hear it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }

        public static void DrawRay(Vector3 start, Vector3 direction, Color color)
        {
        }
    }

    public static class Application
    {
        /// <summary>
        /// Set by Quit; the host ends after the frame.
        /// </summary>
        public static bool quitRequested;

        public static void OpenURL(string url)
        {
            Console.WriteLine("Open URL: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Quit");
            quitRequested = true;
        }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>
        /// Feeds a key press to the next frame.
        /// </summary>
        public static void PressKey(KeyCode key)
        {
            keys.Add(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }
    }

    /// <summary>
    /// Key and value pairs kept in one file, so that they survive a restart.
    /// </summary>
    public static class PlayerPrefs
    {
        static string path = System.IO.Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.txt");
        static Dictionary<string, string> values;

        /// <summary>
        /// Where the prefs are kept; setting it reads them from there again.
        /// </summary>
        public static string Path
        {
            get { return path; }
            set
            {
                path = value;
                values = null;
            }
        }

        static Dictionary<string, string> Values
        {
            get
            {
                if (values == null)
                {
                    values = File.Exists(path)
                        ? File.ReadAllLines(path).Select(l => l.Split('=', 2)).Where(p => p.Length == 2).ToDictionary(p => p[0], p => p[1])
                        : new Dictionary<string, string>();
                }
                return values;
            }
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            return Values.TryGetValue(key, out string value) && int.TryParse(value, out int number) ? number : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values[key] = value.ToString();
        }

        public static void Save()
        {
            File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Resources
    {
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        /// <summary>
        /// Ships a prefab under a path, as the Resources folder of a build would.
        /// </summary>
        public static void Register(string path, GameObject prefab)
        {
            prefabs[path] = prefab;
        }

        public static Object Load(string path)
        {
            return prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool allowSceneActivation = true;
        public bool isDone;
        public float progress;
        internal string sceneName;
        internal int frame;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    public abstract class PropertyAttribute : Attribute
    {
    }

    public sealed class HeaderAttribute : PropertyAttribute
    {
        public readonly string header;

        public HeaderAttribute(string header)
        {
            this.header = header;
        }
    }

    public sealed class TextAreaAttribute : PropertyAttribute
    {
    }

    /// <summary>
    /// A named placeholder for a sound asset.
    /// </summary>
    public class AudioClip : Object
    {
        public AudioClip(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// A named placeholder for an image asset.
    /// </summary>
    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    /// <summary>
    /// Prints the name of each clip it plays, unless muted or switched off.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;

        void Print(AudioClip played)
        {
            if (enabled && !mute && played != null && gameObject.activeInHierarchy)
            {
                Console.WriteLine("Sound: " + played.name);
            }
        }

        public void Play()
        {
            Print(clip);
        }

        public void Stop()
        {
        }

        public void PlayOneShot(AudioClip played)
        {
            Print(played);
        }
    }

    /// <summary>
    /// Keeps the animation parameters that scripts set.
    /// </summary>
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return bools.TryGetValue(name, out bool value) && value;
        }
    }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0f, 0f, 1f, 1f);
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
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
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.LoadSceneAsync(sceneName);
        }

        public static void LoadScene(string sceneName)
        {
            Engine.ActivateScene(sceneName);
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Named in a using of LevelSelectionFocus; nothing is called on it.
    /// </summary>
    public class EventSystem : MonoBehaviour
    {
    }
}
