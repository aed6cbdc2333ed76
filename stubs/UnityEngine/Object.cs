// Stand-in for Unity's engine (not Unity): objects, components and the transform hierarchy, with
// Instantiate cloning a template and DontDestroyOnLoad keeping a root across scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";

        public virtual string name { get => objectName; set => objectName = value; }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            Engine.Keep(go.transform.root.gameObject);
        }

        /// <summary>Destroys a root object and its children at once; Unity waits for the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            // Only GameObjects are handled: a component passed here fails the cast, while Unity
            // removes just that component.
            Engine.RemoveRoot((GameObject)obj);
            Engine.Destroy((GameObject)obj);
        }

        /// <summary>
        /// Clones the template's objects and components with their field values; references that
        /// point inside the template point at the clone's own parts. The clone wakes in the active
        /// scene.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<object, object>();
            GameObject clone = CloneTree(source, map);
            foreach (KeyValuePair<object, object> pair in map)
            {
                if (pair.Key is Component from && !(from is Transform))
                    CopyFields(from, (Component)pair.Value, map);
            }
            clone.name = source.name + "(Clone)";
            // The rotation argument is ignored, unlike Unity, which sets the clone's rotation.
            clone.transform.localPosition = position;
            Engine.AddRoot(clone);
            Engine.Wake(clone);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<object, object> map)
        {
            var clone = new GameObject(source.name, source.transform is RectTransform, false);
            clone.activeSelf = source.activeSelf;
            clone.transform.CopyFrom(source.transform);
            map[source] = clone;
            map[source.transform] = clone.transform;
            foreach (Component component in source.components.Skip(1))
                map[component] = clone.AddComponent(component.GetType());
            foreach (Transform child in source.transform.children)
                CloneTree(child.gameObject, map).transform.Attach(clone.transform);
            return clone;
        }

        static void CopyFields(Component from, Component to, Dictionary<object, object> map)
        {
            // Every instance field below the engine base types is copied, private ones too, and
            // arrays are shared with the template; Unity copies only serialized fields and gives
            // arrays their own copies.
            for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(from);
                    if (value != null && map.TryGetValue(value, out object mapped))
                        value = mapped;
                    else if (value is IList list && value.GetType().IsGenericType)
                    {
                        var copy = (IList)Activator.CreateInstance(value.GetType());
                        foreach (object item in list)
                            copy.Add(item != null && map.TryGetValue(item, out object m) ? m : item);
                        value = copy;
                    }
                    field.SetValue(to, value);
                }
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool destroyed;

        public GameObject(string name, params Type[] components) : this(name, components.Contains(typeof(RectTransform)), true)
        {
            foreach (Type type in components)
            {
                if (!typeof(Transform).IsAssignableFrom(type))
                    AddComponent(type);
            }
        }

        internal GameObject(string name, bool rect, bool inScene)
        {
            this.name = name;
            Transform t = rect ? new RectTransform() : new Transform();
            t.gameObject = this;
            components.Add(t);
            if (inScene)
                Engine.AddRoot(this);
        }

        public Transform transform => (Transform)components[0];

        public bool activeSelf { get; internal set; } = true;

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            activeSelf = value;
            if (value && activeInHierarchy && Engine.IsLive(this))
                Engine.Wake(this);
        }

        public T GetComponent<T>()
        {
            foreach (Component component in components)
            {
                if (component is T found)
                    return found;
            }
            return default;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            // Unity runs Awake at once when a component is added to an active object; here the
            // component gets no Awake or Start until Engine.Wake next reaches its object.
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Calls the named method, public or private, on every script of this object.</summary>
        public void SendMessage(string methodName)
        {
            // A method that no script has is skipped silently, where Unity's default SendMessage
            // logs an error for a missing receiver.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(script, methodName);
        }
    }

    public class Component : Object
    {
        internal bool awoken;

        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>What the engine does for this component when its object first wakes.</summary>
        internal virtual void OnWake() { }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent { get; private set; }
        public Vector3 localPosition { get; set; }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 eulerAngles { get; set; }

        /// <summary>World position: the parent's position plus the local one.</summary>
        public Vector3 position
        {
            // Parent rotation and scale are ignored here, unlike Unity, which applies both to a
            // child's world position.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public int childCount => children.Count;

        public Transform root => parent == null ? this : parent.root;

        public Transform GetChild(int index) => children[index];

        /// <summary>Moves this object under the new parent, keeping its world position.</summary>
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            bool live = Engine.IsLive(gameObject);
            Attach(newParent);
            if (newParent == null && live)
                Engine.AddRoot(gameObject);
            position = world;
        }

        internal void Attach(Transform newParent)
        {
            if (parent != null)
                parent.children.Remove(this);
            else
                Engine.RemoveRoot(gameObject);
            parent = newParent;
            if (newParent != null)
                newParent.children.Add(this);
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            // relativeTo is ignored and the angles are added and wrapped, 350 plus 20 giving 10;
            // Unity composes the rotation in the named space.
            Vector3 e = eulerAngles + eulers;
            eulerAngles = new Vector3(Wrap(e.x), Wrap(e.y), Wrap(e.z));
        }

        static float Wrap(float angle) => ((angle % 360f) + 360f) % 360f;

        internal virtual void CopyFrom(Transform other)
        {
            localPosition = other.localPosition;
            localScale = other.localScale;
            eulerAngles = other.eulerAngles;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition { get; set; }

        internal override void CopyFrom(Transform other)
        {
            base.CopyFrom(other);
            anchoredPosition = ((RectTransform)other).anchoredPosition;
        }
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Calls the named method of this script after the given seconds of game time.</summary>
        public void Invoke(string methodName, float time) => Engine.Schedule(this, time, () => Engine.Call(this, methodName), methodName);

        /// <summary>Drops the calls of the named method that Invoke has queued on this script.</summary>
        public void CancelInvoke(string methodName) => Engine.Unschedule(this, methodName);

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

        public static void print(object message) => Debug.Log(message);
    }

    public class YieldInstruction { }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool endOfFrame;
        internal int frame;
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;

        public HeaderAttribute(string header) { this.header = header; }
    }
}
