// Stand-in for the Unity engine: objects, components, colliders and audio, as the scripts use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public string name { get; set; }

    public static T FindObjectOfType<T>() where T : Object => Engine.Active<T>().FirstOrDefault();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new List<Component>();

    public string tag { get; set; } = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform { get; }

    // Joins the scene that is being built.
    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { name = name, gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;

    public static GameObject FindGameObjectWithTag(string tag) => Engine.ActiveObjects().FirstOrDefault(o => o.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public bool CompareTag(string tag) => gameObject.tag == tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
}

public class Transform : Component
{
    public Vector3 position;
}

[AttributeUsage(AttributeTargets.Field)]
public class SerializeField : Attribute
{
}

// A box around the object's position; Unity's own shapes are not modelled.
public class Collider2D : Component
{
    public bool isTrigger;
    public Vector3 size = new Vector3(1, 1);
}

public class CapsuleCollider2D : Collider2D
{
}

// A blank placeholder: a clip is only its name.
public class AudioClip : Object
{
}

// Playing writes a line that names the clip, in place of sound.
public class AudioSource : Component
{
    public AudioClip clip;
    public bool loop;

    public void Play() => Console.WriteLine("sound: " + clip.name + (loop ? " (loop)" : ""));

    public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
}
