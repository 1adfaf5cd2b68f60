// Stand-in for the Unity engine (it can't run here): assets, and blank placeholder prefabs for the missing art.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

/// <summary>
/// Resources.Load builds a new blank GameObject named after the last path segment. When an assembly
/// referencing UnityEngine holds a non-abstract MonoBehaviour of that name, the object gets that
/// script, and its public or [SerializeField] fields are filled with blank children, named sprites,
/// nested components, serializable objects and six-element arrays or lists, down to a depth of
/// five. Unity instead returns the asset saved at that path under a Resources folder, or null when
/// there is none. Build with inScene set registers the tree in the scene and sends Awake to the
/// scripts, deepest first.
/// </summary>
public class Sprite : Object
{
}

public class Texture : Object
{
}

public class Texture2D : Texture
{
    public Texture2D(int width, int height)
    {
        this.width = width;
        this.height = height;
    }

    public int width { get; }
    public int height { get; }

    public override string ToString() => width + "x" + height;
}

public static class Resources
{
    private const int LIST_SIZE = 6;   // the most any caller indexes: rank colours 0 to 5
    private const int MAX_DEPTH = 5;   // scripts and classes nested deeper are left blank

    private static readonly Dictionary<string, Type> s_scripts = new Dictionary<string, Type>();

    // The prefab at path: a blank object carrying the script named after the path's last segment.
    public static T Load<T>(string path) where T : Object
    {
        string name = path.Substring(path.LastIndexOf('/') + 1);
        return Build(name, FindScript(name), false) as T;
    }

    // Fills the whole tree, then (in the scene) wakes its scripts, children first and the root last.
    internal static GameObject Build(string name, Type script, bool inScene)
    {
        GameObject root = new GameObject(name, false);
        root.m_isPlaceholder = true;
        root.m_prefabScript = script;
        List<MonoBehaviour> scripts = new List<MonoBehaviour>();
        if (script != null)
        {
            AddScript(root, script, 0, scripts);
        }
        if (inScene)
        {
            Register(root.transform);
            foreach (MonoBehaviour mb in scripts)
            {
                mb.Message("Awake", null);
            }
        }
        return root;
    }

    private static Type FindScript(string name)
    {
        if (!s_scripts.TryGetValue(name, out Type found))
        {
            // Only assemblies built against this one can hold a script.
            found = AppDomain.CurrentDomain.GetAssemblies()
                .Where(a => a.GetReferencedAssemblies().Any(r => r.Name == "UnityEngine"))
                .SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == name && !t.IsAbstract && typeof(MonoBehaviour).IsAssignableFrom(t));
            s_scripts[name] = found;
        }
        return found;
    }

    private static Component AddScript(GameObject go, Type type, int depth, List<MonoBehaviour> scripts)
    {
        Component c = go.AddComponent(type, false);
        if (c is MonoBehaviour mb)
        {
            Fill(mb, type, go, depth, scripts);
            scripts.Add(mb);
        }
        return c;
    }

    // Unity's serialized fields: public ones, or non-public ones marked [SerializeField], never [NonSerialized].
    private static void Fill(object target, Type type, GameObject holder, int depth, List<MonoBehaviour> scripts)
    {
        if (depth > MAX_DEPTH)
        {
            return;
        }
        const BindingFlags FLAGS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        for (Type t = type; t != null && t.Assembly != typeof(Object).Assembly && t != typeof(object); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(FLAGS))
            {
                if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly)
                {
                    object value = Blank(f.FieldType, f.Name, holder, depth, scripts);
                    if (value != null)
                    {
                        f.SetValue(target, value);
                    }
                }
            }
        }
    }

    // A blank value for a field of that type, or null for plain values (numbers, strings, enums, structs).
    private static object Blank(Type type, string name, GameObject holder, int depth, List<MonoBehaviour> scripts)
    {
        if (type.IsArray)
        {
            Array array = Array.CreateInstance(type.GetElementType(), LIST_SIZE);
            for (int i = 0; i < LIST_SIZE; i++)
            {
                array.SetValue(Blank(type.GetElementType(), name + "_" + i, holder, depth, scripts), i);
            }
            return array;
        }
        if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
        {
            Type element = type.GetGenericArguments()[0];
            IList list = (IList)Activator.CreateInstance(type);
            for (int i = 0; i < LIST_SIZE; i++)
            {
                object item = Blank(element, name + "_" + i, holder, depth, scripts);
                list.Add(item ?? (element.IsValueType ? Activator.CreateInstance(element) : null));
            }
            return list;
        }
        if (type == typeof(GameObject))
        {
            return Child(holder, name);
        }
        if (type == typeof(Sprite))
        {
            return new Sprite { name = name };
        }
        if (typeof(Transform).IsAssignableFrom(type))
        {
            return Child(holder, name).transform;
        }
        if (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)
        {
            return AddScript(Child(holder, name), type, depth + 1, scripts);
        }
        if (type.IsClass && type != typeof(string) && !typeof(Object).IsAssignableFrom(type)
            && type.IsDefined(typeof(SerializableAttribute), false) && type.GetConstructor(Type.EmptyTypes) != null)
        {
            object instance = Activator.CreateInstance(type);
            Fill(instance, type, holder, depth + 1, scripts);
            return instance;
        }
        return null;
    }

    private static void Register(Transform t)
    {
        GameObject.s_scene.Add(t.gameObject);
        for (int i = 0; i < t.childCount; i++)
        {
            Register(t.GetChild(i));
        }
    }

    private static GameObject Child(GameObject holder, string name)
    {
        GameObject child = new GameObject(name, false);
        child.transform.SetParent(holder.transform, false);
        return child;
    }
}
