// Stand-in for the Unity engine, with only the members that the game and the example call.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using StbImageSharp;
using N = System.Numerics;

namespace UnityEngine;

public class Object
{
    public string name;
    /// <summary>
    /// Removes a GameObject from the list at once and does nothing for any other Object, unlike
    /// Unity, which destroys at the end of the frame and can remove single components.
    /// </summary>
    public static void Destroy(Object o) => GameObject.all.Remove(o as GameObject);
    /// <summary>
    /// Only a null check; Unity also treats destroyed objects as false.
    /// </summary>
    public static implicit operator bool(Object o) => o is not null;
}
public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}
public class Behaviour : Component { public bool enabled = true; }
public class MonoBehaviour : Behaviour { }
public class GameObject : Object
{
    public static List<GameObject> all = new();
    public int layer;
    public string tag;
    public bool activeSelf = true;
    public Transform transform;
    List<Component> components = new();
    public GameObject() { all.Add(this); transform = AddComponent<Transform>(); }
    public T AddComponent<T>() where T : Component, new() { T c = new() { gameObject = this }; components.Add(c); return c; }
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public void SetActive(bool value) => activeSelf = value;
    public static GameObject FindGameObjectWithTag(string tag) => all.Find(g => g.tag == tag);
    public void SendMessage(string methodName, object value = null)
    {
        foreach (Component c in components.ToArray())
            c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, value == null ? null : new[] { value });
    }
}
public class Transform : Component
{
    public Transform parent;
    public Vector3 localPosition, localScale = Vector3.one;
    public Quaternion localRotation = new(N.Quaternion.Identity);
    /// <summary>
    /// Adds local positions only, ignoring parent rotation and scale, unlike Unity.
    /// </summary>
    public Vector3 position => parent ? parent.position + localPosition : localPosition;
    public void Translate(Vector3 v) => localPosition += v;
}
public record struct Vector2(float x, float y)
{
    public static readonly Vector2 up = new(0, 1);
    public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
}
public record struct Vector3(float x, float y, float z)
{
    public static readonly Vector3 zero = new(0, 0, 0), one = new(1, 1, 1), forward = new(0, 0, 1);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
}
public record struct Quaternion(N.Quaternion q)
{
    public static Quaternion AngleAxis(float angle, Vector3 axis) => new(N.Quaternion.CreateFromAxisAngle(new(axis.x, axis.y, axis.z), angle / Mathf.Rad2Deg));
    public static float Angle(Quaternion a, Quaternion b) => MathF.Acos(MathF.Min(1, MathF.Abs(N.Quaternion.Dot(a.q, b.q)))) * 2 * Mathf.Rad2Deg;
    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta) => new(N.Quaternion.Slerp(from.q, to.q, MathF.Min(1, maxDegreesDelta / Angle(from, to))));
}
public static class Mathf
{
    public const float Rad2Deg = 180 / MathF.PI;
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
}
public record struct Color(float r, float g, float b, float a = 1)
{
    public static Color Lerp(Color a, Color b, float t) => new(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
}
public static class Time { public static float deltaTime, time; }
public static class Random { public static float Range(float min, float max) => min + (max - min) * System.Random.Shared.NextSingle(); }
public static class Input { public static Vector3 mousePosition; }
public class Camera : Behaviour
{
    public static Camera main;
    public int cullingMask;
    public float pixelWidth = 800, pixelHeight = 600;
    /// <summary>
    /// Treats world coordinates as screen pixels, unlike Unity's projection through the camera.
    /// </summary>
    public Vector2 WorldToViewportPoint(Vector3 p) => new(p.x / pixelWidth, p.y / pixelHeight);
    public Vector3 ViewportToScreenPoint(Vector2 v) => new(v.x * pixelWidth, v.y * pixelHeight, 0);
}
public class AudioClip : Object { }
public class AudioSource : Behaviour
{
    public AudioClip clip;
    public bool loop;
    public void PlayOneShot(AudioClip c) => Console.WriteLine("sound: " + c.name);
    public void PlayDelayed(float delay) => Console.WriteLine($"sound: {clip.name}, loop {loop}, in {delay}s");
    public void Stop() => Console.WriteLine($"sound: {clip.name} stops");
}
public enum FilterMode { Bilinear }
public class Texture : Object { public int width, height, anisoLevel; public FilterMode filterMode; }
public class Texture2D : Texture
{
    Color[] pixels;
    public Texture2D(int width, int height) => Reinitialize(width, height);
    public void Reinitialize(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
    public Color[] GetPixels() => (Color[])pixels.Clone();
    public void SetPixels(Color[] colors) => pixels = colors;
    /// <summary>
    /// Does nothing; Unity uploads the pixels to the GPU, while here SetPixels has already replaced
    /// them.
    /// </summary>
    public void Apply() { }
    public void LoadImage(byte[] png)
    {
        ImageResult image = ImageResult.FromMemory(png, ColorComponents.RedGreenBlueAlpha);
        Reinitialize(image.Width, image.Height);
        pixels = image.Data.Chunk(4).Select(b => new Color(b[0] / 255f, b[1] / 255f, b[2] / 255f, b[3] / 255f)).ToArray();
    }
    public byte[] EncodeToPNG()
    {
        byte[] data = pixels.SelectMany(c => new[] { c.r, c.g, c.b, c.a }).Select(v => (byte)(Math.Clamp(v, 0, 1) * 255 + 0.5f)).ToArray();
        MemoryStream stream = new();
        new StbImageWriteSharp.ImageWriter().WritePng(data, width, height, StbImageWriteSharp.ColorComponents.RedGreenBlueAlpha, stream);
        return stream.ToArray();
    }
}
