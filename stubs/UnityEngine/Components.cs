// Stand-in for Unity's built-in components and services that the game's scripts call: sound, camera, 2D colliders, saved settings, resources, web requests and scenes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public bool playOnAwake;

        // The speaker: a played sound is printed.
        public void Play()
        {
            if (enabled && gameObject.activeInHierarchy)
                Console.WriteLine("sound: " + (transform.parent == null ? "" : transform.parent.name + "/") + name);
        }
    }

    public class Camera : Behaviour
    {
        // Orthographic over a 1280x720 screen: a world unit is 360 pixels.
        const float pixels = 360;

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return transform.position + new Vector3(position.x - 640, position.y - 360) * (1 / pixels);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return (position - transform.position) * pixels + new Vector3(640, 360);
        }
    }

    public class Rigidbody2D : Component
    {
    }

    public class Collider2D : Behaviour
    {
        internal virtual float Radius { get { return 0; } }

        internal Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    if (t.GetComponent<Rigidbody2D>() != null)
                        return t.GetComponent<Rigidbody2D>();
                }
                return null;
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius;
        internal override float Radius { get { return radius; } }
    }

    public class PolygonCollider2D : Collider2D
    {
        public float radius;
        internal override float Radius { get { return radius; } }
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size;
        internal override float Radius { get { return Math.Max(size.x, size.y) / 2; } }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Settings are kept only in memory for the run, unlike Unity, which writes PlayerPrefs to
        /// storage.
        /// </summary>
        static Dictionary<string, string> prefs = new Dictionary<string, string>();

        public static string GetString(string key)
        {
            return prefs.TryGetValue(key, out string value) ? value : "";
        }

        public static int GetInt(string key)
        {
            return int.TryParse(GetString(key), out int value) ? value : 0;
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
        }
    }

    public class TextAsset : Object
    {
        string text;

        public TextAsset(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }

    public static class Resources
    {
        // The prefabs, registered by the start under their names.
        public static Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path, Type systemTypeInstance)
        {
            // An unregistered path is read as a text file under Resources beside the program; a
            // missing file throws here, where Unity returns null, and the type is ignored.
            return assets.TryGetValue(path, out Object asset) ? asset : new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt")));
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// Fixed at LinuxPlayer here, unlike Unity, which reports the platform actually running.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string persistentDataPath { get { return AppContext.BaseDirectory; } }
    }

    // A post that runs in the background, through the http_proxy setting as it stands when the post is made; error
    // stays null unless the post fails or the answer is not a success.
    public class WWW
    {
        Task<(byte[] body, string failure)> post;

        public WWW(string url, byte[] postData)
        {
            HttpClient client = new HttpClient(new HttpClientHandler { Proxy = new WebProxy(Environment.GetEnvironmentVariable("http_proxy")) });
            post = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage response = await client.PostAsync(url, new ByteArrayContent(postData));
                    return (await response.Content.ReadAsByteArrayAsync(), response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase);
                }
                catch (Exception e)
                {
                    return (new byte[0], e.Message);
                }
            });
        }

        public bool isDone { get { return post.IsCompleted; } }
        public byte[] bytes { get { return post.Result.body; } }
        public string error { get { return post.Result.failure; } }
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
        // The scenes that the start can build, by name.
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static Scene active;

        public static void LoadScene(string sceneName)
        {
            // Clears and rebuilds at once, unlike Unity, where LoadScene completes in the next
            // frame.
            Engine.Clear();
            active.name = sceneName;
            if (scenes.TryGetValue(sceneName, out Action build))
                build();
        }

        /// <summary>
        /// Returns nothing, unlike Unity's AsyncOperation; the load runs at the end of the current
        /// Engine.Frame.
        /// </summary>
        public static void LoadSceneAsync(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return active;
        }
    }
}
