// Stand-in for the Unity engine (UnityEngine): objects, components and messages, enough for the
// game's scripts to run in plain .NET. No rendering, no physics simulation, no editor; the host
// makes the objects and drives the frames through Loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unity overloads == so that a destroyed object compares equal to null; this stub has no such
    /// operator, so a destroyed object stays non-null and only the internal destroyed flag marks
    /// it.
    /// </summary>
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>Copies the object and its children; references into the copied tree point at the copies.</summary>
        public static Object Instantiate(Object original)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = Copy((GameObject)original, map);
            foreach (var pair in map)
                foreach (FieldInfo field in pair.Key.GetType().GetFields())
                {
                    object value = field.GetValue(pair.Key);
                    field.SetValue(pair.Value, value is Object o && map.TryGetValue(o, out Object mapped) ? mapped : value);
                }
            // Unity's clone keeps the original's active state, but this stub always activates the
            // copy, which is what wakes its behaviours.
            copy.SetActive(true);
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            var copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType()) { tag = source.tag };
            copy.active = false;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component component in source.components.Skip(1))
                map[component] = copy.Attach(component.GetType());
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject, map);
                childCopy.active = child.gameObject.active;
                childCopy.transform.SetParent(copy.transform);
            }
            return copy;
        }

        /// <summary>Destroys at once: OnDestroy on each awoken behaviour; a GameObject takes its children.</summary>
        public static void Destroy(Object obj)
        {
            // Unity defers the actual destruction to the end of the current frame; here it all
            // happens during the call.
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                component.Gone();
                return;
            }
            var gameObject = (GameObject)obj;
            foreach (Transform child in gameObject.transform.children.ToArray())
                Destroy(child.gameObject);
            foreach (Component each in gameObject.components)
                each.Gone();
            gameObject.destroyed = true;
            gameObject.transform.parent?.children.Remove(gameObject.transform);
            Loop.objects.Remove(gameObject);
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();

        /// <summary>A RectTransform given among the components takes the place of the Transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Loop.objects.Add(this);
            Attach(components.FirstOrDefault(t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform));
            foreach (Type type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
                AddComponent(type);
        }

        public GameObject gameObject => this;
        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Unity also sends OnEnable on activation and OnDisable on deactivation; this stub sends
        /// only the first Awake.
        /// </summary>
        public void SetActive(bool value)
        {
            active = value;
            if (activeInHierarchy)
                Awake();
        }

        void Awake()
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    behaviour.Send("Awake");
                }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.active)
                    child.gameObject.Awake();
        }

        internal Component Attach(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        /// <summary>Null public fields of a [Serializable] class get a new instance, as the serializer gives them.</summary>
        public Component AddComponent(Type type)
        {
            Component component = Attach(type);
            foreach (FieldInfo field in type.GetFields())
                if (field.GetValue(component) == null && field.FieldType.IsDefined(typeof(SerializableAttribute), false) && field.FieldType.GetConstructor(Type.EmptyTypes) != null)
                    field.SetValue(component, Activator.CreateInstance(field.FieldType));
            if (activeInHierarchy)
                Awake();
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Unity's SendMessage by default logs an error when no script has the method; this stub
        /// skips such a call silently.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                behaviour.Send(methodName, value);
        }

        public static GameObject Find(string name) => Loop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindGameObjectWithTag(string tag) => Loop.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found)
                    return found;
            return default;
        }

        /// <summary>
        /// Unity's version skips inactive objects, while this stub searches inactive ones too.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            if (GetComponent<T>() is T found)
                return found;
            return transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        internal void Gone()
        {
            destroyed = true;
            if (this is MonoBehaviour behaviour && behaviour.awoken)
                behaviour.Send("OnDestroy");
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine) => new Loop.Routine(this, routine).Resume();

        public static void print(object message) => Debug.Log(message);

        /// <summary>Calls the message of that name, private or public, when the script has one.</summary>
        internal void Send(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : args, null);
        }
    }
}
