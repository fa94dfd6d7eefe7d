// Stand-in for the Unity engine: Debug (to the console), Application, Input, Camera, and the
// inspector attributes (Header, SerializeField).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        /// <summary>No browser here: the address is logged.</summary>
        public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
    }

    public static class Input
    {
        /// <summary>Pointer position in screen pixels (the host may set it).</summary>
        public static Vector3 mousePosition { get; internal set; }
    }

    public class Camera : Behaviour
    {
        static Camera fallback;

        /// <summary>The first active camera tagged MainCamera; without one, a stand-in camera outside the scene.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.SceneObjects())
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                if (fallback == null)
                {
                    Host.assetDepth++;
                    try { fallback = new GameObject("Main Camera").AddComponent<Camera>(); }
                    finally { Host.assetDepth--; }
                }
                return fallback;
            }
        }

        internal static void ResetFallback() { fallback = null; }

        /// <summary>Screen and world coincide here: the point is returned unchanged.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public sealed class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
