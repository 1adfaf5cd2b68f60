// Stand-in for the Unity engine (it can't run here): objects, components, transforms and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public sealed class SerializeField : Attribute
{
}

public class Object
{
    internal bool m_destroyed;

    public virtual string name { get; set; }

    // Destroys at once (Unity waits for the end of the frame).
    public static void Destroy(Object obj)
    {
        if (obj is GameObject go)
        {
            go.transform.SetParent(null, false);
            go.MarkDestroyed();
        }
        else if (obj is Component c)
        {
            c.m_destroyed = true;
            c.gameObject.m_components.Remove(c);
        }
    }

    // A placeholder prefab gives a new placeholder built the same way; a plain object a new one of that name.
    public static T Instantiate<T>(T original) where T : Object
    {
        // Only a GameObject can be copied; any other Object fails this cast, unlike Unity, which
        // clones components too. The copy also keeps the same name, where Unity appends (Clone).
        GameObject go = (GameObject)(Object)original;
        if (go.m_isPlaceholder)
        {
            return (T)(Object)Resources.Build(go.name, go.m_prefabScript, true);
        }
        return (T)(Object)new GameObject(go.name);
    }

    public override string ToString() => name;
}

public sealed class GameObject : Object
{
    // The scene: every GameObject made in it, until destroyed.
    internal static readonly List<GameObject> s_scene = new List<GameObject>();

    internal readonly List<Component> m_components = new List<Component>();
    internal bool m_isPlaceholder;
    internal Type m_prefabScript;
    private bool m_active = true;

    public GameObject() : this("New Game Object")
    {
    }

    public GameObject(string name) : this(name, true)
    {
    }

    internal GameObject(string name, bool inScene)
    {
        this.name = name;
        // Every GameObject gets a RectTransform, while in Unity only UI objects do and the others
        // get a plain Transform.
        transform = new RectTransform();
        transform.gameObject = this;
        m_components.Add(transform);
        if (inScene)
        {
            s_scene.Add(this);
        }
    }

    public Transform transform { get; }
    public GameObject gameObject => this;
    public bool activeSelf => m_active;
    public bool activeInHierarchy => m_active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    /// <summary>
    /// Only flips the flag; no OnEnable or OnDisable is sent, unlike Unity.
    /// </summary>
    public void SetActive(bool value) => m_active = value;

    public T GetComponent<T>() => m_components.OfType<T>().FirstOrDefault();

    public Component GetComponent(string typeName) => m_components.Find(c => c.GetType().Name == typeName);

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type componentType) => AddComponent(componentType, true);

    // Placeholders add their scripts unawakened and wake them once their fields are filled.
    internal Component AddComponent(Type componentType, bool awake)
    {
        Component c = (Component)Activator.CreateInstance(componentType);
        c.gameObject = this;
        m_components.Add(c);
        // Awake runs even on an inactive object, whereas Unity waits until the object is first
        // active.
        if (awake && c is MonoBehaviour mb)
        {
            mb.Message("Awake", null);
        }
        return c;
    }

    public static GameObject Find(string name) => s_scene.Find(go => go.name == name && go.activeInHierarchy);

    // Calls the method of that name on each script here, as the Android app's UnitySendMessage does.
    public void SendMessage(string methodName, object value)
    {
        bool received = false;
        foreach (Component c in m_components.ToArray())
        {
            if (c is MonoBehaviour mb && mb.Message(methodName, value))
            {
                received = true;
            }
        }
        if (!received)
        {
            Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    internal void MarkDestroyed()
    {
        m_destroyed = true;
        s_scene.Remove(this);
        for (int i = 0; i < transform.childCount; i++)
        {
            transform.GetChild(i).gameObject.MarkDestroyed();
        }
    }

    /// <summary>
    /// Gives only "on" or "off", where Unity's ToString gives the name and the type.
    /// </summary>
    public override string ToString() => activeInHierarchy ? "on" : "off";
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    internal bool alive => !m_destroyed && !gameObject.m_destroyed;

    public override string name { get => gameObject.name; set => gameObject.name = value; }

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled { get; set; } = true;
}

// No renderer: a canvas only keeps its sorting.
public class Canvas : Behaviour
{
    public bool overrideSorting { get; set; }
    public int sortingOrder { get; set; }

    public override string ToString() => overrideSorting ? "sorting order " + sortingOrder : "parent's sorting";
}

public class MonoBehaviour : Behaviour
{
    // Unity's messages (Awake, Start, Update, SendMessage) by type and name, found once.
    private static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();

    internal bool m_started;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        Coroutine co = new Coroutine(this, routine);
        PlayerLoop.Begin(co);
        return co;
    }

    // Calls this script's method of that name, of any access, with value if it takes one; false when there is none.
    internal bool Message(string methodName, object value)
    {
        Type type = GetType();
        if (!s_messages.TryGetValue((type, methodName), out MethodInfo method))
        {
            s_messages[(type, methodName)] = method = FindMethod(type, methodName);
        }
        if (method == null)
        {
            return false;
        }
        object[] args = method.GetParameters().Length == 1 ? new[] { value } : null;
        method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        return true;
    }

    private static MethodInfo FindMethod(Type type, string methodName)
    {
        const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
        {
            MethodInfo m = t.GetMethods(FLAGS).FirstOrDefault(mi => mi.Name == methodName && mi.GetParameters().Length <= 1);
            if (m != null)
            {
                return m;
            }
        }
        return null;
    }
}

public class Transform : Component
{
    private Transform m_parent;
    private readonly List<Transform> m_children = new List<Transform>();

    public Vector3 localPosition { get; set; }
    public Quaternion localRotation { get; set; } = Quaternion.identity;
    public Vector3 localScale { get; set; } = Vector3.one;

    public Transform parent { get => m_parent; set => SetParent(value); }

    public int childCount => m_children.Count;

    public Transform GetChild(int index) => m_children[index];

    // No rotation or scale: a world position is the sum of the local positions up the chain.
    public Vector3 position
    {
        get => m_parent == null ? localPosition : m_parent.position + localPosition;
        set => localPosition = m_parent == null ? value : value - m_parent.position;
    }

    public void SetParent(Transform p, bool worldPositionStays = true)
    {
        Vector3 world = position;
        m_parent?.m_children.Remove(this);
        m_parent = p;
        p?.m_children.Add(this);
        if (worldPositionStays)
        {
            position = world;
        }
    }

    public Vector3 InverseTransformPoint(Vector3 worldPosition) => worldPosition - position;
}

// No layout engine: the rect's values are kept as set.
public class RectTransform : Transform
{
    public Vector2 sizeDelta { get; set; }
    public Vector2 offsetMin { get; set; }
    public Vector2 offsetMax { get; set; }

    public Vector2 anchoredPosition
    {
        get => localPosition;
        // This is just localPosition's x and y, as if every anchor sat at the parent's pivot;
        // Unity measures it from the anchors.
        set => localPosition = new Vector3(value.x, value.y, localPosition.z);
    }

    public override string ToString()
    {
        return "pos " + anchoredPosition + " size " + sizeDelta
            + (offsetMin == Vector2.zero && offsetMax == Vector2.zero ? "" : " offsets " + offsetMin + " " + offsetMax);
    }
}
