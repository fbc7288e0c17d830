// A stand-in for the Unity engine's API, not the engine: only what src/ and example/ call.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public class Component
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component { }

public class GameObject
{
    public string tag = "Untagged";
    public bool activeSelf = true;
    public readonly Transform transform = new Transform();
    readonly List<Component> components = new List<Component>();

    public bool CompareTag(string tag) => this.tag == tag;
    /// <summary>
    /// Only the flag changes here; Unity also runs OnEnable or OnDisable on the object's scripts.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() where T : Component => components.Find(c => c is T) as T;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    /// <summary>
    /// A method that no component has is skipped silently here; Unity's SendMessage by default logs
    /// an error when nothing receives it.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (Component component in components)
            component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(component, value == null ? null : new[] { value });
    }
}

public class Transform
{
    public Transform parent;
    Vector3 local;
    float yaw;

    public Vector3 position
    {
        get => parent == null ? local : parent.position + Turn(local, parent.yaw);
        set => local = parent == null ? value : Turn(value - parent.position, -parent.yaw);
    }

    public Vector3 eulerAngles
    {
        set => yaw = value.y;
    }

    // A yaw of θ degrees takes (0, 0, 1) to (sin θ, 0, cos θ).
    static Vector3 Turn(Vector3 v, float degrees)
    {
        double r = degrees * Math.PI / 180, cos = Math.Cos(r), sin = Math.Sin(r);
        return new Vector3((float)(v.x * cos + v.z * sin), v.y, (float)(v.z * cos - v.x * sin));
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public float magnitude => MathF.Sqrt(Dot(this, this));
    public Vector3 normalized => magnitude > 1e-5f ? this * (1 / magnitude) : new Vector3();
    static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Reflect(Vector3 direction, Vector3 normal) => direction - normal * (2 * Dot(direction, normal));
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public class Rigidbody : Component
{
    public Vector3 velocity;
    public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
}

public enum ForceMode { Impulse }

public class Collision
{
    public GameObject gameObject;
    public ContactPoint[] contacts;
}

public struct ContactPoint
{
    public Vector3 normal;
}

public class LineRenderer : Component
{
    readonly Vector3[] points = new Vector3[2];
    public void SetPosition(int index, Vector3 position) => points[index] = position;
    public Vector3 GetPosition(int index) => points[index];
}

public static class Mathf
{
    public static float Round(float f) => MathF.Round(f);
}

public static class Time
{
    /// <summary>
    /// Fixed here at 0.02; in Unity it is the measured length of the last frame.
    /// </summary>
    public static float deltaTime => 0.02f;
}

public enum KeyCode { None, R }

public static class Input
{
    public static KeyCode down; // set by the host for the step in which a key is down
    public static bool GetKeyDown(KeyCode key) => down == key;
}
