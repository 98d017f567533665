// Stand-in for the Unity engine: objects, components and scripts, written from the game's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;

namespace UnityEngine
{
    /// <summary>
    /// Keeps every GameObject in one static list, which Find, the tag searches and
    /// FindObjectsOfType narrow to live objects outside prefabs and in active hierarchies.
    /// Instantiate copies a tree by cloning its components and pointing references between them at
    /// the copies, and Destroy tears a whole tree down at once.
    /// </summary>
    public class Object
    {
        string ownName;
        internal bool destroyed;

        public virtual string name { get { return ownName; } set { ownName = value; } }

        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        internal Object Clone() { return (Object)MemberwiseClone(); }

        /// <summary>Copies a GameObject with its children and components into the scene.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here, and a component passed in throws an
            // InvalidCastException, whereas Unity copies the component's GameObject and returns
            // the copied component.
            GameObject copy = ((GameObject)original).Copy();
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Destruction here is immediate and only for GameObjects, so a component passed in is
            // left as it is; Unity removes a destroyed component and delays any destruction until
            // after the current frame's update.
            GameObject go = obj as GameObject;
            if (go != null && !go.destroyed)
                go.DestroyTree();
        }

        /// <summary>The components of that type on active objects in the scene.</summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.found.SelectMany(g => g.GetComponents<T>()).ToArray();
        }

        /// <summary>
        /// A component passed here throws on the cast, whereas Unity accepts one and keeps its
        /// GameObject.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).transform.root.gameObject.keep = true;
        }

        /// <summary>Gives null public arrays, strings and UnityEvents empty values, as the serializer does.</summary>
        internal static void Serialize(object target)
        {
            foreach (FieldInfo f in target.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(target) != null) continue;
                if (f.FieldType.IsArray) f.SetValue(target, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType == typeof(string)) f.SetValue(target, "");
                else if (typeof(UnityEvent).IsAssignableFrom(f.FieldType)) f.SetValue(target, Activator.CreateInstance(f.FieldType));
            }
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool isPrefab, keep;
        bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public GameObject gameObject { get { return this; } }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        internal bool inScene { get { return !destroyed && !transform.root.gameObject.isPrefab; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public void SetActive(bool value) { active = value; }
        public bool CompareTag(string tag) { return this.tag == tag; }

        public T AddComponent<T>() where T : Component
        {
            T component = (T)Activator.CreateInstance(typeof(T));
            Serialize(component);
            Attach(component);
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            component.id = ++Component.lastId;
            components.Add(component);
            component.Added();
        }

        public T GetComponent<T>() where T : class
        {
            foreach (Component c in components)
                if (c is T && !c.destroyed) return c as T;
            return null;
        }

        public T[] GetComponents<T>() where T : class
        {
            return components.Where(c => !c.destroyed).OfType<T>().ToArray();
        }

        public T GetComponentInParent<T>() where T : class
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>Calls the method on each enabled script of this object that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // Disabled scripts are skipped here, while Unity's SendMessage also reaches disabled
            // scripts on active objects.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                if (script.live)
                    Engine.Call(script, methodName, value == null ? new object[0] : new[] { value });
        }

        internal static IEnumerable<GameObject> found { get { return all.Where(g => g.inScene && g.activeInHierarchy); } }
        /// <summary>
        /// Matches an exact name only, while Unity's Find also takes a slash-separated path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return found.FirstOrDefault(g => g.name == name); }
        public static GameObject FindGameObjectWithTag(string tag) { return found.FirstOrDefault(g => g.tag == tag); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return found.Where(g => g.tag == tag).ToArray(); }

        internal void DestroyTree()
        {
            foreach (Transform child in transform.children.ToList())
                child.gameObject.DestroyTree();
            if (transform.parent != null) transform.parent.children.Remove(transform);
            foreach (Component c in components) c.destroyed = true;
            destroyed = true;
            all.Remove(this);
        }

        /// <summary>Copies this hierarchy, pointing references inside it at their copies.</summary>
        internal GameObject Copy()
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(null, map);
            foreach (Object made in map.Values.ToList())
                if (made is Component && !(made is Transform))
                    Remap(made, map);
            return copy;
        }

        GameObject CopyTree(Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.active = active;
            map[this] = copy;
            map[transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.localRotation = transform.localRotation;
            foreach (Component c in components)
            {
                if (c is Transform) continue;
                // MemberwiseClone copies every field, private and unserialized ones included,
                // where a Unity copy carries over only serialized state.
                Component made = (Component)c.Clone();
                copy.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in transform.children)
                child.gameObject.CopyTree(copy.transform, map);
            return copy;
        }

        static void Remap(object target, Dictionary<Object, Object> map)
        {
            for (Type t = target.GetType(); t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(target);
                    Object mapped;
                    if (value is Object && map.TryGetValue((Object)value, out mapped))
                        f.SetValue(target, mapped);
                    else if (value is Object[] && ((Object[])value).Any(o => o != null && map.ContainsKey(o)))
                    {
                        Array copy = (Array)((Array)value).Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) != null && map.TryGetValue((Object)copy.GetValue(i), out mapped)) copy.SetValue(mapped, i);
                        f.SetValue(target, copy);
                    }
                }
        }
    }

    public class Component : Object
    {
        internal static int lastId;
        internal int id;

        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T GetComponentInParent<T>() where T : class { return gameObject.GetComponentInParent<T>(); }

        public T[] GetComponentsInChildren<T>() where T : class
        {
            // Components on inactive children are included here, while Unity's overload without an
            // argument leaves them out.
            return gameObject.GetComponents<T>().Concat(transform.children.SelectMany(c => c.GetComponentsInChildren<T>())).ToArray();
        }

        public bool CompareTag(string tag) { return gameObject.CompareTag(tag); }

        /// <summary>Called when the component joins an object, new or copied.</summary>
        internal virtual void Added() { }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
        internal bool live { get { return enabled && !destroyed && gameObject.inScene && gameObject.activeInHierarchy; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override void Added() { awoken = started = false; }

        public void Invoke(string methodName, float time) { Engine.Schedule(this, methodName, time, -1); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.Schedule(this, methodName, time, repeatRate); }
        public void CancelInvoke(string methodName) { Engine.invokes.RemoveAll(i => i.target == this && i.method == methodName); }

        public static void print(object message) { Debug.Log(message); }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject
        {
            T made = (T)Activator.CreateInstance(typeof(T));
            Serialize(made);
            return made;
        }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;

        /// <summary>Setting the parent keeps the world position and rotation.</summary>
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
            set { localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        /// <summary>
        /// Searches direct children by exact name only, while Unity's Transform.Find also takes a
        /// path such as a/b.
        /// </summary>
        public Transform Find(string name) { return children.FirstOrDefault(c => c.name == name); }

        public void LookAt(Transform target) { LookAt(target.position); }

        public void LookAt(Vector3 worldPosition)
        {
            Vector3 direction = worldPosition - position;
            if (direction.sqrMagnitude > 0) rotation = Quaternion.LookRotation(direction);
        }

        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }
    }
}
