// Stand-in for the Unity engine: vectors, random numbers, the log, time and input.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Vector3
{
    public float x;
    public float y;
    public float z;

    public Vector3(float x, float y, float z = 0)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 zero => new Vector3(0, 0, 0);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    // Moves current toward target by at most maxDistanceDelta, without passing it.
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        Vector3 toTarget = target + current * -1;
        float distance = (float)Math.Sqrt(toTarget.x * toTarget.x + toTarget.y * toTarget.y + toTarget.z * toTarget.z);
        if (distance <= maxDistanceDelta || distance == 0)
        {
            return target;
        }
        return current + toTarget * (maxDistanceDelta / distance);
    }
}

public static class Random
{
    static readonly System.Random generator = new System.Random();

    // The upper bound is exclusive.
    public static int Range(int minInclusive, int maxExclusive) => generator.Next(minInclusive, maxExclusive);
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);

    public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
}

public static class Time
{
    public static float timeScale { get; set; } = 1;
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
}

public static class Input
{
    static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    static HashSet<int> pressed = new HashSet<int>();
    static HashSet<int> released = new HashSet<int>();
    static HashSet<int> down = new HashSet<int>();
    static HashSet<int> up = new HashSet<int>();

    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);

    public static bool GetMouseButtonDown(int button) => down.Contains(button);

    public static bool GetMouseButtonUp(int button) => up.Contains(button);

    // The host's side: what it sets between frames shows in the next frame.
    public static void SetAxisRaw(string axisName, float value) => axes[axisName] = value;

    public static void PressMouseButton(int button) => pressed.Add(button);

    public static void ReleaseMouseButton(int button) => released.Add(button);

    internal static void BeginFrame()
    {
        (down, pressed) = (pressed, new HashSet<int>());
        (up, released) = (released, new HashSet<int>());
    }

    internal static void Reset()
    {
        axes.Clear();
        pressed.Clear();
        released.Clear();
        BeginFrame();
    }
}
