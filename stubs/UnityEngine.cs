// Stand-in for the Unity engine: plain objects with components and a transform hierarchy, no rendering.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
    public override string ToString() => $"({x}, {y}, {z})";
}

public class GameObject
{
    internal readonly List<Component> components = new List<Component>();
    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
    }
    /// <summary>
    /// Read-only here, while Unity's GameObject.name can be set.
    /// </summary>
    public string name { get; }
    /// <summary>
    /// Settable here; in Unity activeSelf is read-only and changed through SetActive.
    /// </summary>
    public bool activeSelf { get; set; } = true;
    public Transform transform { get; }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        components.Add(component);
        return component;
    }
}

public class Component
{
    public GameObject gameObject { get; internal set; }
    public string name => gameObject.name;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// This object's components and its children's, depth first; inactive objects are skipped
    /// unless includeInactive.
    /// </summary>
    public T[] GetComponentsInChildren<T>(bool includeInactive)
    {
        if (!includeInactive && !gameObject.activeSelf) return new T[0];
        return gameObject.components.OfType<T>()
            .Concat(gameObject.transform.children.SelectMany(c => c.GetComponentsInChildren<T>(includeInactive)))
            .ToArray();
    }
}

public class Transform : Component
{
    internal readonly List<Transform> children = new List<Transform>();
    public Transform parent { get; private set; }
    public void SetParent(Transform parent)
    {
        this.parent?.children.Remove(this);
        this.parent = parent;
        // A null parent throws here, while Unity's SetParent(null) moves the object to the scene
        // root.
        parent.children.Add(this);
    }
}

public class MeshRenderer : Component
{
    public Material material { get; set; }
}

public class Material
{
    private readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
    public string name { get; set; }
    public void SetTexture(string name, Texture value) => textures[name] = value;
    public Texture GetTexture(string name) => textures.GetValueOrDefault(name);
}

public class Texture
{
    public string name { get; set; }
}

public class Texture2D : Texture
{
    public static Texture2D whiteTexture { get; } = new Texture2D { name = "white" };
}
