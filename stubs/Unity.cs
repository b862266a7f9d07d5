// A stand-in for the Unity engine parts that the mod calls, written for this mod; not Unity itself.
// It logs to the console, reads files for its web requests and renders or plays nothing.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum LogType { Error, Assert, Warning, Log, Exception }

    public enum StackTraceLogType { None, ScriptOnly, Full }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, LinuxPlayer, OSXServer }

    public enum AudioType { UNKNOWN, ACC, AIFF, IT, MOD, MPEG, OGGVORBIS, S3M, WAV, XM, XMA, VAG, AUDIOQUEUE }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine("INF " + message);
        public static void LogWarning(object message) => Console.WriteLine("WRN " + message);
        public static void LogError(object message) => Console.WriteLine("ERR " + message);
    }

    public static class Application
    {
        // The stand-in plays a Linux player whose data folder sits in the game folder (the current directory).
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static string dataPath => Path.Combine(Environment.CurrentDirectory, "7DaysToDie_Data");

        // The stand-in prints no stack traces.
        public static void SetStackTraceLogType(LogType logType, StackTraceLogType stackTraceType) { }

        // Nothing is opened: the URL is printed and kept.
        public static readonly List<string> openedURLs = new List<string>();

        public static void OpenURL(string url)
        {
            openedURLs.Add(url);
            Console.WriteLine("URL " + url);
        }
    }

    public static class Random
    {
        public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white => new Color(1f, 1f, 1f);
        public static Color yellow => new Color(1f, 0.92f, 0.016f);
        public static Color blue => new Color(0f, 0f, 1f);

        public static implicit operator Color(Color32 c) => new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        static byte Byte(float f) => (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f);

        public static implicit operator Color32(Color c) => new Color32(Byte(c.r), Byte(c.g), Byte(c.b), Byte(c.a));
    }

    public static class Mathf
    {
        public static float Floor(float f) => MathF.Floor(f);
        public static int Clamp(int value, int min, int max) => value < min ? min : value > max ? max : value;
        public static int Min(int a, int b) => a < b ? a : b;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0f, 0f, 0f);
        public static Vector3 one => new Vector3(1f, 1f, 1f);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public class Object
    {
        public string name;

        // An object is true while it exists.
        public static implicit operator bool(Object exists) => exists != null;

        // A copy, named as Unity names copies.
        public static T Instantiate<T>(T original) where T : Object => (T)original.Copy(original.name + "(Clone)");

        // Nothing is held outside the process: the object is left to the garbage collector.
        public static void Destroy(Object obj) { }

        internal virtual Object Copy(string _name)
        {
            Object copy = (Object)MemberwiseClone();
            copy.name = _name;
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    // Nothing is drawn: a transform holds its position and its children, in order.
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Transform Find(string n) => children.Find(c => c.gameObject.name == n);
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public readonly Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public bool activeSelf { get; private set; } = true;

        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        internal T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        // The object with copies of its components and of its children.
        internal override Object Copy(string _name)
        {
            GameObject copy = new GameObject(_name) { activeSelf = activeSelf };
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localScale = transform.localScale;
            foreach (Component component in components.Where(c => c != transform))
            {
                Component part = (Component)component.Copy(_name);
                part.gameObject = copy;
                copy.components.Add(part);
            }
            foreach (Transform child in transform.children)
            {
                ((GameObject)child.gameObject.Copy(child.gameObject.name)).transform.parent = copy.transform;
            }
            return copy;
        }
    }

    // Nothing is rendered: a renderer only holds its materials.
    public class Material { }

    public class Renderer
    {
        public Material[] materials = Array.Empty<Material>();
    }

    public enum TextureFormat { RGB24, RGBA32 }

    public class Texture : Object { }

    // Nothing is drawn: a texture holds the image bytes it loaded.
    public class Texture2D : Texture
    {
        public byte[] bytes;

        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { }

        public bool LoadImage(byte[] data)
        {
            bytes = data;
            return true;
        }
    }

    // A clip holds the file's bytes and the type it was loaded as; nothing decodes or plays it.
    public class AudioClip : Object
    {
        public byte[] bytes;
        public AudioType type;
    }
}

namespace UnityEngine.Networking
{
    // The request reads a local file (a path or a file:// URI) when it is sent, and is done at once.
    public class UnityWebRequest : IDisposable
    {
        public enum Result { InProgress, Success, ConnectionError, ProtocolError, DataProcessingError }

        public readonly string url;
        public DownloadHandlerAudioClip downloadHandler;
        public bool isDone;
        public Result result = Result.InProgress;
        public string error;

        public UnityWebRequest(string url) => this.url = url;

        public void SendWebRequest()
        {
            try
            {
                downloadHandler.data = File.ReadAllBytes(url.StartsWith("file://") ? new Uri(url).LocalPath : url);
                result = Result.Success;
            }
            catch (Exception e)
            {
                result = Result.ConnectionError;
                error = e.Message;
            }
            isDone = true;
        }

        public void Dispose() { }
    }

    public static class UnityWebRequestMultimedia
    {
        public static UnityWebRequest GetAudioClip(string uri, AudioType audioType) =>
            new UnityWebRequest(uri) { downloadHandler = new DownloadHandlerAudioClip(uri, audioType) };
    }

    public class DownloadHandlerAudioClip
    {
        readonly string uri;
        readonly AudioType audioType;
        public byte[] data;

        public DownloadHandlerAudioClip(string uri, AudioType audioType)
        {
            this.uri = uri;
            this.audioType = audioType;
        }

        public static AudioClip GetContent(UnityWebRequest www)
        {
            DownloadHandlerAudioClip handler = www.downloadHandler;
            return new AudioClip { name = Path.GetFileNameWithoutExtension(handler.uri), bytes = handler.data, type = handler.audioType };
        }
    }
}
