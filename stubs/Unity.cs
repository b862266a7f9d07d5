// A stand-in for the Unity engine parts that the mod calls, written for this mod; not Unity itself.
// It logs to the console, reads files for its web requests and renders or plays nothing.
using System;
using System.IO;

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
    }

    // Nothing is rendered: a renderer only holds its materials.
    public class Material { }

    public class Renderer
    {
        public Material[] materials = Array.Empty<Material>();
    }

    // A clip holds the file's bytes and the type it was loaded as; nothing decodes or plays it.
    public class AudioClip
    {
        public string name;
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
