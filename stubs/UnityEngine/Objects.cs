// Stand-in for the Unity engine's scene objects (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): the Unity engine is not rebuilt here. Named, tagged objects with
// components and a parent/child hierarchy, as the game's scripts call them; Engine.cs runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        static bool Alive(Object o) => (object)o != null && !o.destroyed;
        public static implicit operator bool(Object o) => Alive(o);
        public static bool operator ==(Object a, Object b) => Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !Alive(this);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>A copy of a GameObject with copies of its components and children.</summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Only a GameObject can be copied here; a component passed in fails this cast. Unity's
            // Instantiate instead clones the component's object and returns the new component.
            var copy = ((GameObject)original).Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        /// <summary>
        /// Removes the object at once in this stub. Unity delays destruction until after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (!obj) return;
            if (obj is GameObject go) go.DestroyNow();
            else if (obj is Component c) c.gameObject.Remove(c);
        }

        public static void Destroy(Object obj, float t) => Engine.DestroyLater(obj, Time.time + t);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Matches whole names only. Unity's Find also accepts a slash-separated hierarchy path.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);

        public T GetComponent<T>() where T : class => components.Find(c => c is T) as T;
        public Component GetComponent(string type) => components.Find(c => c.GetType().Name == type);
        public T GetComponentInChildren<T>() where T : class
        {
            if (!activeInHierarchy) return null;
            if (GetComponent<T>() is T mine) return mine;
            foreach (Transform child in transform)
                if (child.gameObject.GetComponentInChildren<T>() is T found) return found;
            return null;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>Adds what [RequireComponent] names first and, as Unity's serializer does, gives
        /// null public List and array fields empty values.</summary>
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (components.Find(c => r.type.IsInstanceOfType(c)) == null) AddComponent(r.type);
            var component = (Component)Activator.CreateInstance(type, true);
            foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
                if (f.GetValue(component) == null && (f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>)))
                    f.SetValue(component, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
            Attach(component);
            return component;
        }

        void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy && component is MonoBehaviour mb) mb.Wake();
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (was != activeInHierarchy) Activated(value);
        }

        void Activated(bool on)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb)
                {
                    if (on) mb.Wake();
                    else if (mb.enabled) Engine.Call(mb, "OnDisable");
                }
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf) child.gameObject.Activated(on);
        }

        internal GameObject Copy(Transform parent)
        {
            var go = new GameObject(name) { tag = tag, layer = layer, activeSelf = activeSelf };
            go.transform.parent = parent;
            go.transform.localPosition = transform.localPosition;
            go.transform.localRotation = transform.localRotation;
            foreach (var c in components)
                if (!(c is Transform)) go.Attach(c.Copy());
            foreach (Transform child in transform) child.gameObject.Copy(go.transform);
            return go;
        }

        internal void Remove(Component c)
        {
            if (c is MonoBehaviour mb) mb.Gone();
            c.destroyed = true;
            components.Remove(c);
        }

        internal void DestroyNow()
        {
            foreach (Transform child in transform) child.gameObject.DestroyNow();
            foreach (var c in components.ToArray()) Remove(c);
            transform.parent = null;
            destroyed = true;
            Engine.objects.Remove(this);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
        /// <summary>
        /// A memberwise copy: fields that point at the original's own components or children still
        /// point there in the copy. Unity's Instantiate remaps such references to the clone.
        /// </summary>
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here: setting it calls neither OnEnable nor OnDisable, as Unity's enabled
        /// property does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        internal override Component Copy()
        {
            var copy = (MonoBehaviour)base.Copy();
            copy.awoken = copy.started = false;
            return copy;
        }

        internal void Wake()
        {
            if (!awoken) { awoken = true; Engine.Call(this, "Awake"); }
            if (enabled && gameObject.activeInHierarchy) Engine.Call(this, "OnEnable");
        }

        internal void Gone()
        {
            if (gameObject.activeInHierarchy && enabled) Engine.Call(this, "OnDisable");
            if (awoken) Engine.Call(this, "OnDestroy");
        }

        /// <summary>Runs the routine at once up to its first yield; Engine resumes it each frame.</summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(new Engine.Routine { owner = this, body = routine });
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position; Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p; rotation = r;
            }
        }

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 localEulerAngles { get => localRotation.eulerAngles; set => localRotation = Quaternion.Euler(value); }
        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
        public Vector3 InverseTransformDirection(Vector3 direction) => Quaternion.Inverse(rotation) * direction;

        public void LookAt(Vector3 worldPosition) => LookAt(worldPosition, Vector3.up);
        /// <summary>
        /// worldUp is ignored in this stub. The result always keeps world up, whereas Unity orients
        /// to the given up vector.
        /// </summary>
        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var direction = worldPosition - position;
            if (direction.magnitude > 1e-5f) rotation = Quaternion.LookRotation(direction);
        }

        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(float xAngle, float yAngle, float zAngle) => localRotation = localRotation * Quaternion.Euler(xAngle, yAngle, zAngle);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var q = Quaternion.AngleAxis(angle, axis);
            position = point + q * (position - point);
            rotation = q * rotation;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
