// Stand-in for the Unity engine's objects and coroutines; PlayerLoop runs the player's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

#pragma warning disable 660, 661
namespace UnityEngine;

public class Object
{
    internal bool m_Destroyed;
    public string name { get; set; }

    // A destroyed object equals null, as in Unity.
    public static bool operator ==(Object a, Object b) => Alive(a) ? (object)a == b : !Alive(b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    static bool Alive(Object obj) => obj is not null && !obj.m_Destroyed;

    /// <summary>
    /// Only a prefab from Resources.Load can be instantiated here, unlike Unity, which copies any
    /// object.
    /// </summary>
    public static Object Instantiate(Object original) => ((Prefab)original).Build();
    /// <summary>
    /// Destruction takes effect at once here, unlike Unity, which destroys the object after the
    /// current Update loop.
    /// </summary>
    public static void Destroy(Object obj) => obj.Remove();
    public static void DestroyImmediate(Object obj) => obj.Remove();
    /// <summary>
    /// This does nothing here, as there are no scene loads; Unity keeps the object across them.
    /// </summary>
    public static void DontDestroyOnLoad(Object obj) { }
    internal virtual void Remove() => m_Destroyed = true;
}

public sealed class GameObject : Object
{
    internal static readonly List<GameObject> s_All = new();
    internal readonly List<Component> m_Components = new();

    public GameObject(string name)
    {
        this.name = name;
        s_All.Add(this);
        transform = AddComponent<Transform>();
    }

    public Transform transform { get; }
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public T GetComponent<T>() where T : Component => m_Components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() where T : Component => m_Components.OfType<T>().ToArray();

    /// <summary>
    /// Only Awake is called on adding here; Unity also calls OnEnable on an active object.
    /// </summary>
    internal Component AddComponent(Type type)
    {
        var component = (Component)Activator.CreateInstance(type, true);
        component.gameObject = this;
        m_Components.Add(component);
        (component as MonoBehaviour)?.Call("Awake");
        return component;
    }

    /// <summary>
    /// Options are ignored here, so a missing receiver logs no error, unlike Unity with
    /// RequireReceiver.
    /// </summary>
    public void SendMessage(string methodName, SendMessageOptions options)
    {
        foreach (var behaviour in GetComponents<MonoBehaviour>()) behaviour.Call(methodName);
    }

    internal override void Remove()
    {
        base.Remove();
        s_All.Remove(this);
        foreach (var component in m_Components.ToArray()) component.Remove();
        foreach (var child in transform.m_Children.ToArray()) child.gameObject.Remove();
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public Renderer renderer => GetComponent<Renderer>();
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    public void SendMessage(string methodName, SendMessageOptions options) => gameObject.SendMessage(methodName, options);

    internal override void Remove()
    {
        base.Remove();
        gameObject.m_Components.Remove(this);
    }
}

public sealed class Transform : Component
{
    internal readonly List<Transform> m_Children = new();
    Transform m_Parent;

    public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

    public Transform parent
    {
        get => m_Parent;
        set { m_Parent?.m_Children.Remove(this); m_Parent = value; m_Parent?.m_Children.Add(this); }
    }

    public Transform FindChild(string path)
    {
        Transform found = this;
        foreach (var part in path.Split('/')) found = found?.m_Children.Find(child => child.gameObject.name == part);
        return found;
    }
}

public class Behaviour : Component
{
    public bool enabled { get; set; } = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool m_Started;

    public Coroutine StartCoroutine(IEnumerator routine)
    {
        var coroutine = new Coroutine { m_Owner = this, m_Routine = routine };
        coroutine.Step();
        return coroutine;
    }

    // The method of that name, of any access, declared on the script's class or a base class.
    internal object Call(string methodName)
    {
        for (var type = GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
        {
            var method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, Type.EmptyTypes);
            if (method == null) continue;
            try { return method.Invoke(this, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }
        return null;
    }
}

public sealed class Coroutine
{
    internal static readonly List<Coroutine> s_Waiting = new();
    internal MonoBehaviour m_Owner;
    internal IEnumerator m_Routine;
    object m_Wait;
    float m_WakeTime;
    int m_Frame;
    bool m_Done;

    // Every wait lasts at least until the next frame.
    internal bool Ready => PlayerLoop.s_Frame > m_Frame && Time.time >= m_WakeTime
        && (m_Wait as WWW)?.isDone != false && (m_Wait as Coroutine)?.m_Done != false;

    internal void Step()
    {
        s_Waiting.Remove(this);
        try
        {
            if (m_Owner != null && m_Routine.MoveNext())
            {
                m_Wait = m_Routine.Current;
                m_Frame = PlayerLoop.s_Frame;
                m_WakeTime = Time.time + ((m_Wait as WaitForSeconds)?.m_Seconds ?? 0);
                s_Waiting.Add(this);
                return;
            }
        }
        catch (Exception e) { Debug.LogError(e); }
        m_Done = true;
    }
}

public sealed class WaitForSeconds(float seconds)
{
    internal readonly float m_Seconds = seconds;
}

public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

public static class Resources
{
    // A prefab is a text file: one line a child object, "Path/Under/Root: Component, Component".
    public static Object Load(string path)
    {
        string file = Application.dataPath + "/Resources/" + path + ".prefab";
        return File.Exists(file) ? new Prefab(File.ReadAllLines(file)) { name = Path.GetFileName(path) } : null;
    }
}

sealed class Prefab(string[] lines) : Object
{
    internal GameObject Build()
    {
        var root = new GameObject(name);
        foreach (var parts in lines.Where(line => line.Contains(':')).Select(line => line.Split(':')))
        {
            var node = root.transform;
            foreach (var childName in parts[0].Trim().Split('/'))
            {
                var child = node.FindChild(childName);
                if (child == null) (child = new GameObject(childName).transform).parent = node;
                node = child;
            }
            foreach (var typeName in parts[1].Split(',')) node.gameObject.AddComponent(typeof(Object).Assembly.GetType(typeName.Trim()));
        }
        return root;
    }
}

public static class PlayerLoop
{
    internal static int s_Frame;

    // Start for new behaviours, Update for enabled ones, then the coroutines whose wait is over.
    public static void Frame()
    {
        s_Frame++;
        Time.time += Time.deltaTime;
        // Start runs here even for a disabled behaviour; Unity waits until the behaviour is
        // enabled.
        foreach (var behaviour in Behaviours().Where(b => b != null && !b.m_Started))
        {
            behaviour.m_Started = true;
            if (behaviour.Call("Start") is IEnumerator routine) behaviour.StartCoroutine(routine);
        }
        foreach (var behaviour in Behaviours().Where(b => b != null && b.enabled)) behaviour.Call("Update");
        foreach (var coroutine in Coroutine.s_Waiting.ToArray().Where(c => c.Ready)) coroutine.Step();
    }

    public static void Run(float seconds)
    {
        for (var end = DateTime.UtcNow.AddSeconds(seconds); DateTime.UtcNow < end; Thread.Sleep(TimeSpan.FromSeconds(Time.deltaTime))) Frame();
    }

    static MonoBehaviour[] Behaviours() => GameObject.s_All.ToArray().SelectMany(obj => obj.GetComponents<MonoBehaviour>()).ToArray();
}
