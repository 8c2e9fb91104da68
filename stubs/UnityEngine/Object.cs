// Stand-in for UnityEngine's object model (Object, GameObject, Component, Transform, Behaviour,
// MonoBehaviour): the members the scripts call, with Unity's life cycle run by Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Models Unity's objects as plain C# instances. Each GameObject registers itself in
    /// Engine.objects and always carries a Transform, and a Component's name is its GameObject's
    /// name. SetActive, SetParent, enabled, AddComponent and Instantiate all lead into
    /// Enable/Disable and MonoBehaviour.Wake/Sleep, which call Awake once and OnEnable/OnDisable by
    /// reflection, but only while Engine.wired is set. Destroy takes effect at once, unlike Unity,
    /// which finishes destruction after the current update. A destroyed object reads as false
    /// through the bool conversion, but == null stays false, since no equality operator is defined
    /// as in Unity.
    /// </summary>
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public string name
        {
            get { return this is Component ? ((Component)this).gameObject.objectName : objectName; }
            set { if (this is Component) ((Component)this).gameObject.objectName = value; else objectName = value; }
        }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        /// <summary>
        /// Clones a GameObject with its components and children; field values are copied as they are.
        /// </summary>
        public static Object Instantiate(Object original)
        {
            // The cast means a component passed here throws InvalidCastException, while Unity
            // clones the component's whole object.
            GameObject clone = ((GameObject)original).Clone(null);
            clone.name = original.name + "(Clone)";
            clone.Enable();
            return clone;
        }

        public static void Destroy(Object o)
        {
            GameObject go = o as GameObject;
            if (go == null)
            {
                Component c = (Component)o;
                if (c is MonoBehaviour) ((MonoBehaviour)c).Sleep();
                Engine.StopCoroutines(c);
                c.gameObject.components.Remove(c);
                c.destroyed = true;
                return;
            }
            if (go.activeInHierarchy) go.Disable();
            if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
            foreach (GameObject part in Engine.objects.Where(g => g.IsUnder(go)).ToList())
            {
                part.destroyed = true;
                part.components.ForEach(c => c.destroyed = true);
                Engine.objects.Remove(part);
            }
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        bool active = true;
        internal List<Component> components = new List<Component>();

        public Transform transform { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            ActiveChanged(was);
        }

        // Wakes or puts to sleep this object's scripts when it has come into or gone out of the hierarchy.
        internal void ActiveChanged(bool was)
        {
            if (!was && activeInHierarchy) Enable();
            else if (was && !activeInHierarchy) Disable();
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public T[] GetComponents<T>()
        {
            return components.OfType<T>().ToArray();
        }

        public Component GetComponent(Type type)
        {
            return components.FirstOrDefault(type.IsInstanceOfType);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour && Engine.wired) ((MonoBehaviour)c).Wake();
            return c;
        }

        /// <summary>
        /// Calls the named method on every script of this object that has it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            // A method name that no script has is skipped silently here; Unity's default logs an
            // error when nothing receives the message.
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(methodName, value);
        }

        internal bool IsUnder(GameObject root)
        {
            for (Transform t = transform; t != null; t = t.parent) if (t.gameObject == root) return true;
            return false;
        }

        // Awake once and OnEnable for the scripts now active, this object's and its children's.
        internal void Enable()
        {
            if (!Engine.wired || !activeInHierarchy) return;
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Wake();
            foreach (Transform child in transform.children.ToList()) child.gameObject.Enable();
        }

        // OnDisable for the scripts that were active; their coroutines end with the object.
        internal void Disable()
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
            {
                b.Sleep();
                Engine.StopCoroutines(b);
            }
            foreach (Transform child in transform.children.ToList()) if (child.gameObject.active) child.gameObject.Disable();
        }

        internal GameObject Clone(Transform parent)
        {
            GameObject copy = new GameObject(name);
            copy.tag = tag;
            copy.layer = layer;
            copy.active = active;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.eulerAngles = transform.eulerAngles;
            copy.transform.SetParent(parent);
            foreach (Component c in components.Where(c => !(c is Transform))) copy.components.Add(c.CloneTo(copy));
            foreach (Transform child in transform.children) child.gameObject.Clone(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }

        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        internal virtual Component CloneTo(GameObject owner)
        {
            // Fields are copied shallowly, so references to objects inside the cloned hierarchy
            // still point at the originals, whereas Unity remaps them to the clones.
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 eulerAngles;
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// localPosition is kept, so the world position moves with the new parent; Unity's
        /// SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            bool was = gameObject.activeInHierarchy;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = newParent;
            if (newParent != null) newParent.children.Add(this);
            gameObject.ActiveChanged(was);
        }

        public Vector3 position
        {
            // Only the parent's position is added here; Unity also applies the parent's rotation
            // and scale.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        /// <summary>
        /// The z axis turned by the euler angles: y is up, z forward, x is the pitch and y the yaw.
        /// </summary>
        public Vector3 forward
        {
            get
            {
                double pitch = eulerAngles.x * Math.PI / 180, yaw = eulerAngles.y * Math.PI / 180;
                return new Vector3((float)(Math.Sin(yaw) * Math.Cos(pitch)), (float)-Math.Sin(pitch), (float)(Math.Cos(yaw) * Math.Cos(pitch)));
            }
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            // The relativeTo argument is ignored and the angles are simply added.
            eulerAngles = eulerAngles + eulers;
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (this is MonoBehaviour && value) ((MonoBehaviour)this).Wake();
                else if (this is MonoBehaviour) ((MonoBehaviour)this).Sleep();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        internal bool awoken, started, onEnabled;

        internal bool Running { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

        public void Invoke(string methodName, float time)
        {
            Engine.Schedule(this, time, methodName, null);
        }

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Resume(this, routine);
        }

        public void StartCoroutine(string methodName)
        {
            StartCoroutine((IEnumerator)Call(methodName));
        }

        /// <summary>
        /// Calls a method of this script by name, private ones too; a missing method is skipped.
        /// </summary>
        internal object Call(string methodName, params object[] args)
        {
            string key = GetType().FullName + "." + methodName;
            MethodInfo m;
            if (!methods.TryGetValue(key, out m))
            {
                m = GetType().GetMethods(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).FirstOrDefault(x => x.Name == methodName);
                methods[key] = m;
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(this, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }

        internal void Wake()
        {
            if (!Engine.wired || !gameObject.activeInHierarchy) return;
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled && !onEnabled && gameObject.activeInHierarchy)
            {
                onEnabled = true;
                Call("OnEnable");
            }
        }

        internal void Sleep()
        {
            if (onEnabled)
            {
                onEnabled = false;
                Call("OnDisable");
            }
        }

        internal override Component CloneTo(GameObject owner)
        {
            MonoBehaviour copy = (MonoBehaviour)base.CloneTo(owner);
            copy.awoken = copy.started = copy.onEnabled = false;
            return copy;
        }
    }
}
