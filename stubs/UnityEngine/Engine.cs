// Stand-in for the Unity engine: the host's side of it, which holds the build order and the loaded
// scene's objects and runs the frame loop. Unity has no such class.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public const float FrameTime = 0.02f;

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static List<(string name, Action build)> scenes;
    internal static int activeScene;
    internal static int queuedScene = -1;
    static readonly HashSet<GameObject> started = new HashSet<GameObject>();
    static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

    // Takes the scenes in build order, each a name and the code that builds it, and builds scene 0.
    public static void Boot(IEnumerable<(string name, Action build)> buildOrder)
    {
        scenes = buildOrder.ToList();
        Time.timeScale = 1;
        Time.time = 0;
        Time.frameCount = 0;
        Input.axes.Clear();
        Input.pressed.Clear();
        Input.released.Clear();
        Build(0);
    }

    public static void Run(float seconds)
    {
        for (int frame = (int)Math.Round(seconds / FrameTime); frame > 0; frame--)
        {
            Step();
        }
    }

    // One frame: a queued load, the clock, Start and Update, then trigger contacts.
    public static void Step()
    {
        if (queuedScene >= 0)
        {
            Build(queuedScene);
        }
        Time.deltaTime = FrameTime * Time.timeScale;
        Time.time += Time.deltaTime;
        Time.frameCount++;
        foreach (GameObject gameObject in ActiveObjects())
        {
            if (started.Add(gameObject))
            {
                Send(gameObject, "Start");
            }
        }
        foreach (GameObject gameObject in ActiveObjects())
        {
            Send(gameObject, "Update");
        }
        Contacts();
    }

    static void Build(int index)
    {
        queuedScene = -1;
        activeScene = index;
        objects.Clear();
        started.Clear();
        contacts.Clear();
        scenes[index].build();
        foreach (GameObject gameObject in ActiveObjects())
        {
            Send(gameObject, "Awake");
        }
    }

    internal static List<GameObject> ActiveObjects() => objects.Where(o => o.activeSelf).ToList();

    // The components of type T on the active objects.
    internal static List<T> Active<T>() => ActiveObjects().SelectMany(o => o.components).OfType<T>().ToList();

    // Two active colliders that start to overlap, one of them a trigger, make one contact.
    static void Contacts()
    {
        List<Collider2D> colliders = Active<Collider2D>();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider2D a = colliders[i];
                Collider2D b = colliders[j];
                if (!(a.isTrigger || b.isTrigger) || !Overlap(a, b))
                {
                    contacts.Remove((a, b));
                }
                else if (contacts.Add((a, b)))
                {
                    // The trigger's own object hears of it first.
                    (Collider2D first, Collider2D second) = a.isTrigger ? (a, b) : (b, a);
                    Send(first.gameObject, "OnTriggerEnter2D", second);
                    Send(second.gameObject, "OnTriggerEnter2D", first);
                }
            }
        }
    }

    static bool Overlap(Collider2D a, Collider2D b)
    {
        Vector3 p = a.transform.position;
        Vector3 q = b.transform.position;
        return Math.Abs(p.x - q.x) * 2 < a.size.x + b.size.x && Math.Abs(p.y - q.y) * 2 < a.size.y + b.size.y;
    }

    // Calls a message by name, private or public, on each behaviour of the object. As in Unity, an
    // exception is logged and the frame goes on.
    static void Send(GameObject gameObject, string message, params object[] args)
    {
        foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>())
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(behaviour, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }
    }
}
