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
        public static float unscaledTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup => unscaledTime;
        public static float timeSinceLevelLoad { get; internal set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            unscaledTime += dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            time = deltaTime = unscaledTime = unscaledDeltaTime = timeSinceLevelLoad = 0;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.WriteLog(Convert.ToString(message), false);
        public static void Log(object message, Object context) => Log(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Engine.WriteLog("warning: " + message, false);
        public static void LogError(object message) => Engine.WriteLog("error: " + message, true);
        public static void LogError(object message, Object context) => LogError(message);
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
        public static int width { get; set; } = 1600;
        public static int height { get; set; } = 900;
    }

    public static class Resources
    {
        static readonly Dictionary<(Type, string), Object> loaded = new Dictionary<(Type, string), Object>();

        /// <summary>The art is not here: every path gives a blank placeholder asset named by its path.</summary>
        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            if (type == typeof(Object)) type = typeof(Texture2D);
            lock (loaded)
            {
                if (!loaded.TryGetValue((type, path), out var asset) || asset.destroyed)
                {
                    asset = (Object)Activator.CreateInstance(type, true);
                    asset.name = path;
                    loaded[(type, path)] = asset;
                }
                return asset;
            }
        }
    }

    public class Texture : Object { }
    public class Texture2D : Texture { }

    public sealed class Sprite : Object { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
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

    public class UnityException : Exception
    {
        public UnityException() { }
        public UnityException(string message) : base(message) { }
        public UnityException(string message, Exception inner) : base(message, inner) { }
    }

    // ---- immediate-mode GUI: enough to compile, draws nothing ----

    public class GUIStyle
    {
        public GUIStyle() { }
        public GUIStyle(string styleName) { name = styleName; }
        public string name { get; set; }
        public int fontSize { get; set; }
    }

    public sealed class GUISkin : ScriptableObject { }

    public static class GUI
    {
        public static GUISkin skin { get; set; }
        /// <summary>The boxes drawn by the last OnGUI pass; show lists them.</summary>
        internal static readonly List<string> drawn = new List<string>();
        public static void Box(Rect position, string text) => drawn.Add(text);
        public static void Box(Rect position, string text, GUIStyle style) => drawn.Add(text);
    }

    // ---- types held only as fields ----

    public class WWW
    {
        public WWW(string url) { }
    }

    public class AndroidJavaClass
    {
        public AndroidJavaClass(string className) { }
    }

    // ---- attributes ----

    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class PropertyAttribute : Attribute { }
    public sealed class SpaceAttribute : PropertyAttribute { public SpaceAttribute() { } public SpaceAttribute(float height) { } }
    public sealed class HeaderAttribute : PropertyAttribute { public HeaderAttribute(string header) { } }
    public sealed class RangeAttribute : PropertyAttribute { public RangeAttribute(float min, float max) { } }
    public sealed class TextAreaAttribute : PropertyAttribute { public TextAreaAttribute() { } public TextAreaAttribute(int minLines, int maxLines) { } }
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute { public string fileName { get; set; } public string menuName { get; set; } public int order { get; set; } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } public RequireComponent(Type a, Type b) { } }
}
