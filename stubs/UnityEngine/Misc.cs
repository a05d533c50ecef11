// Stand-in for Unity's Debug, Time, Input, JsonUtility, AudioSource, AnimationCurve, textures,
// sprites, CanvasGroup and Renderer.
using System;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.Error.WriteLine(message);

        /// <summary>
        /// Draws nothing here; Unity shows the line in the Scene view for the given duration.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }
    }

    public static class Time
    {
        /// <summary>Set by the host's player loop.</summary>
        public static float time { get; internal set; }
        /// <summary>
        /// Every frame lasts a fixed 0.02 seconds here; Unity's deltaTime is the measured time of
        /// the last frame.
        /// </summary>
        public static float deltaTime => fixedDeltaTime;
        public static float fixedDeltaTime => 0.02f;
    }

    public static class Input
    {
        /// <summary>The host sets it as the mouse would.</summary>
        public static Vector3 mousePosition { get; set; }
    }

    /// <summary>Reads and writes the public and [SerializeField] fields only.</summary>
    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver
            {
                Modifiers =
                {
                    info =>
                    {
                        foreach (var property in info.Properties.Where(p => p.AttributeProvider is PropertyInfo).ToList())
                            info.Properties.Remove(property);
                    }
                }
            }
        };

        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), options);

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        /// <summary>
        /// Only marks the source as playing, and it stays true; no sound plays.
        /// </summary>
        public void Play() => isPlaying = true;
    }

    [Serializable]
    public struct Keyframe
    {
        public float time, value;

        public Keyframe(float time, float value)
        {
            this.time = time;
            this.value = value;
        }
    }

    /// <summary>Evaluates linearly between its keys and holds the end values outside them.</summary>
    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve(params Keyframe[] keys) => this.keys = keys;

        public float Evaluate(float time)
        {
            if (time <= keys[0].time)
                return keys[0].value;
            for (var i = 1; i < keys.Length; i++)
                if (time <= keys[i].time)
                    return Mathf.Lerp(keys[i - 1].value, keys[i].value,
                        (time - keys[i - 1].time) / (keys[i].time - keys[i - 1].time));
            return keys[^1].value;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        private readonly Color[] pixels, applied;
        public int width { get; }
        public int height { get; }

        public Texture2D(int width, int height)
        {
            (this.width, this.height) = (width, height);
            pixels = new Color[width * height];
            applied = new Color[width * height];
        }

        public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;

        /// <summary>What the texture shows: the pixels as of the last Apply.</summary>
        public Color GetPixel(int x, int y) => applied[y * width + x];

        public void Apply() => pixels.CopyTo(applied, 0);
    }

    public class Sprite : Object
    {
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
    }

    public class Renderer : Component
    {
    }
}
