// Stand-in for the Unity engine: vectors, random numbers, the log, time and input.
using System;
using System.Collections.Generic;

namespace UnityEngine;

public struct Vector3
{
    public float x;
    public float y;

    // The scripts move in the plane, so z is left out.
    public Vector3(float x, float y)
    {
        this.x = x;
        this.y = y;
    }

    public static Vector3 zero => new Vector3(0, 0);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d);

    // Moves current toward target by at most maxDistanceDelta, without passing it.
    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        Vector3 toTarget = target + current * -1;
        float distance = (float)Math.Sqrt(toTarget.x * toTarget.x + toTarget.y * toTarget.y);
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
    public static int frameCount { get; internal set; }
}

public static class Input
{
    internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
    // The frame in which each button was last pressed, or released.
    internal static readonly Dictionary<int, int> pressed = new Dictionary<int, int>();
    internal static readonly Dictionary<int, int> released = new Dictionary<int, int>();

    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);

    public static bool GetMouseButtonDown(int button) => pressed.GetValueOrDefault(button, -1) == Time.frameCount;

    public static bool GetMouseButtonUp(int button) => released.GetValueOrDefault(button, -1) == Time.frameCount;

    // The host's side: what it sets between frames shows in the next frame.
    public static void SetAxisRaw(string axisName, float value) => axes[axisName] = value;

    public static void PressMouseButton(int button) => pressed[button] = Time.frameCount + 1;

    public static void ReleaseMouseButton(int button) => released[button] = Time.frameCount + 1;
}
