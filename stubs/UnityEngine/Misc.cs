// Stand-in for the Unity engine (UnityEngine): Time, Debug, Application, Screen, Resources, assets, renderers, GUI, attributes and small types.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        /// <summary>
        /// This is the summed frame time, not wall-clock time as in Unity.
        /// </summary>
        public static float realtimeSinceStartup => time;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            deltaTime = dt;
            time += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            time = deltaTime = 0;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.WriteLog(Convert.ToString(message), false);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogError(object message) => Engine.WriteLog("error: " + message, true);
        public static void LogException(Exception exception) => Engine.WriteLog("error: " + exception, true);
    }

    public static class Application
    {
        static string Folder(string root, params string[] parts)
        {
            var path = Path.Combine(root, Path.Combine(parts));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>Casino_Data beside the executable, as a player's data folder.</summary>
        public static string dataPath => Folder(AppContext.BaseDirectory, "Casino_Data");
        public static string streamingAssetsPath => Folder(AppContext.BaseDirectory, "Casino_Data", "StreamingAssets");
        /// <summary>./persistent under the working directory.</summary>
        public static string persistentDataPath => Folder(Directory.GetCurrentDirectory(), "persistent");
        public static void Quit() => Engine.Quit();
    }

    public static class Screen
    {
        /// <summary>
        /// These start at 1600 by 900 and can be set, whereas Unity reports the real window size
        /// and gives no setter.
        /// </summary>
        public static int width { get; set; } = 1600;
        public static int height { get; set; } = 900;
    }

    public static class Resources
    {
        static readonly Dictionary<(Type, string), Object> loaded = new Dictionary<(Type, string), Object>();

        /// <summary>The art is not here: every path gives a blank placeholder asset named by its path.</summary>
        public static T Load<T>(string path) where T : Object
        {
            lock (loaded)
            {
                if (!loaded.TryGetValue((typeof(T), path), out var asset) || asset.destroyed)
                {
                    // Unity returns null for a path with no asset; here a missing or destroyed
                    // entry is replaced by a fresh placeholder.
                    asset = (Object)Activator.CreateInstance(typeof(T), true);
                    asset.name = path;
                    loaded[(typeof(T), path)] = asset;
                }
                return (T)asset;
            }
        }
    }

    public class Texture2D : Object { }

    public sealed class Sprite : Object { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            var so = (T)Activator.CreateInstance(typeof(T), true);
            so.name = "";
            return so;
        }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class MeshRenderer : Renderer { }

    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }
    public class BoxCollider : Collider { }

    public class UnityException : Exception { }

    // ---- immediate-mode GUI: enough to compile, draws nothing ----

    public class GUIStyle
    {
        public GUIStyle(string styleName) { }
        public int fontSize { get; set; }
    }

    public sealed class GUISkin : ScriptableObject { }

    public static class GUI
    {
        public static GUISkin skin { get; set; }
        /// <summary>The boxes drawn by the last OnGUI pass; show lists them.</summary>
        internal static readonly List<string> drawn = new List<string>();
        public static void Box(Rect position, string text, GUIStyle style) => drawn.Add(text);
    }

    // ---- types held only as fields ----

    public class WWW { }

    public class AndroidJavaClass { }

    // ---- attributes ----

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class PropertyAttribute : Attribute { }
    public sealed class SpaceAttribute : PropertyAttribute { }
    public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
}
