// A stand-in for the Unity engine, which can't be had here: objects with names, components whose
// Awake and OnDestroy run as the engine runs them, and asset bundles whose art is missing.
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static void Destroy(Object obj)
        {
            if (obj is MonoBehaviour behaviour)
            {
                MonoBehaviour.SendMessage(behaviour, "OnDestroy");
            }
        }
    }

    public class GameObject : Object
    {
        public T AddComponent<T>() where T : MonoBehaviour, new()
        {
            var component = new T { name = name };
            component.gameObject = this;
            MonoBehaviour.SendMessage(component, "Awake");
            return component;
        }
    }

    public abstract class MonoBehaviour : Object
    {
        public GameObject gameObject { get; internal set; }

        internal static void SendMessage(MonoBehaviour behaviour, string methodName) =>
            behaviour.GetType()
                .GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
    }

    /// <summary>
    /// The bundle's art is missing, so each asset loaded from it is a blank object of the asked name.
    /// </summary>
    public class AssetBundle : Object
    {
        public static AssetBundle LoadFromStream(Stream stream) => new AssetBundle();

        public T LoadAsset<T>(string name) where T : Object, new() => new T { name = name };
    }

    public class Texture2D : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Object
    {
    }

    public enum KeyCode
    {
        None = 0
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
