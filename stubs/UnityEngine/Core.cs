// Stands in for UnityEngine's Time, Screen, Debug, LayerMask, the inspector attributes and the plain assets and renderers.
using System;
using System.Globalization;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Every frame of the stand-in's loop lasts 0.02 s, physics steps included.
        /// </summary>
        public static float deltaTime => Engine.FrameDuration;
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void LogException(Exception exception) => Console.Error.WriteLine("exception: " + exception);
    }

    [Serializable]
    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspectorAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MinAttribute : Attribute
    {
        public MinAttribute(float min) => this.min = min;
        public float min { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
            this.min = min;
            this.max = max;
        }

        public float min { get; }
        public float max { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CreateAssetMenuAttribute : Attribute
    {
        public string fileName { get; set; }
        public string menuName { get; set; }
    }

    /// <summary>
    /// A blank placeholder: the stand-in draws nothing.
    /// </summary>
    public class Sprite : Object
    {
    }

    /// <summary>
    /// A blank placeholder: the stand-in holds no samples.
    /// </summary>
    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Prints the clip instead of playing it, since the host has no sound device.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale) =>
            Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "sound: {0} volume {1}",
                clip?.name, volumeScale));
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public bool flipX;
    }
}
