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
    internal static List<(string name, Action build)> scenes = new List<(string name, Action build)>();
    internal static int activeScene = -1;
    internal static int queuedScene = -1;
    static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
    static readonly HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

    // Takes the scenes in build order, each a name and the code that builds its objects, resets
    // the clock and input, and builds scene 0.
    public static void Boot(IEnumerable<(string name, Action build)> buildOrder)
    {
        scenes = buildOrder.ToList();
        Time.timeScale = 1;
        Time.time = 0;
        Input.Reset();
        Build(0);
    }

    public static void Run(float seconds)
    {
        for (int frame = (int)Math.Round(seconds / FrameTime); frame > 0; frame--)
        {
            Step();
        }
    }

    // One frame: a queued load, the clock and input, Start and Update, then trigger contacts.
    public static void Step()
    {
        if (queuedScene >= 0)
        {
            Build(queuedScene);
        }
        Time.deltaTime = FrameTime * Time.timeScale;
        Time.time += Time.deltaTime;
        Input.BeginFrame();
        foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
        {
            if (started.Add(behaviour))
            {
                Send(behaviour, "Start");
            }
        }
        foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
        {
            Send(behaviour, "Update");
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
        foreach (MonoBehaviour behaviour in Active<MonoBehaviour>())
        {
            Send(behaviour, "Awake");
        }
    }

    // The components of type T on the loaded scene's active objects.
    internal static List<T> Active<T>()
    {
        return objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToList();
    }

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
                    if (!a.isTrigger)
                    {
                        (a, b) = (b, a);
                    }
                    foreach ((Collider2D self, Collider2D other) in new[] { (a, b), (b, a) })
                    {
                        foreach (MonoBehaviour behaviour in self.gameObject.components.OfType<MonoBehaviour>())
                        {
                            Send(behaviour, "OnTriggerEnter2D", other);
                        }
                    }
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

    // Calls a message by name, private or public. As in Unity, an exception is logged and the
    // frame goes on.
    static void Send(MonoBehaviour behaviour, string message, params object[] args)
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
