// Stand-in for the Unity engine: objects, components and the transform hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;

        public virtual string name { get => objectName; set => objectName = value; }

        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object b && this == b;
        public override int GetHashCode() => base.GetHashCode();

        internal Object Clone() => (Object)MemberwiseClone();

        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = original.Copy(null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.roots.Add(copy);
            Engine.Tree(copy).SelectMany(g => g.GetComponents<MonoBehaviour>()).ToList().ForEach(Engine.Wake);
            return copy;
        }

        /// <summary>
        /// Only GameObjects can be destroyed here, while Unity's Destroy also takes components and
        /// other objects plus an optional delay.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.destroys.Add(obj);

        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Component => Engine.Components().OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        internal bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            Attach(types.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
            foreach (Type type in types.Where(t => t != typeof(RectTransform)))
            {
                Attach((Component)Activator.CreateInstance(type));
            }
            Engine.roots.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only the flag changes, while Unity also sends OnEnable or OnDisable.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public bool CompareTag(string other) => tag == other;

        /// <summary>
        /// A new script's Awake waits for the next Frame here, while Unity calls it inside
        /// AddComponent.
        /// </summary>
        public T AddComponent<T>() where T : Component => (T)Attach(Activator.CreateInstance<T>());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        internal IEnumerable<T> GetComponents<T>() => components.OfType<T>();

        Component Attach(Component component)
        {
            component.gameObject = this;
            component.Fresh();
            components.Add(component);
            if (component is Transform t) { transform = t; }
            if (component is MonoBehaviour script) { Engine.created.Add(script); }
            return component;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = (GameObject)Clone();
            copy.components = new List<Component>();
            foreach (Component component in components)
            {
                copy.Attach((Component)component.Clone());
            }
            if (parent != null) { copy.transform.Adopt(parent); }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copy.transform);
            }
            return copy;
        }

        internal void Kill()
        {
            destroyed = true;
            components.ForEach(c => c.destroyed = true);
            transform.children.ForEach(c => c.gameObject.Kill());
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        public string tag { get => gameObject.tag; set => gameObject.tag = value; }

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public bool CompareTag(string other) => gameObject.CompareTag(other);

        internal virtual void Fresh() { }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake;
        internal bool started;
        internal List<IEnumerator> routines;

        internal override void Fresh()
        {
            awake = started = false;
            routines = new List<IEnumerator>();
        }

        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) { routines.Add(routine); }
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children;

        public Transform parent { get; private set; }

        public Vector3 position
        {
            // Parent rotation is ignored in both directions, and rotation is a plain field not
            // combined with the parent's. Unity's position and rotation include the parents'
            // rotations.
            get => parent == null ? localPosition : parent.position + Vector3.Scale(parent.lossyScale, localPosition);
            set
            {
                if (parent == null) { localPosition = value; return; }
                Vector3 origin = parent.position, scale = parent.lossyScale;
                localPosition = new Vector3(Local(value.x, origin.x, scale.x, localPosition.x), Local(value.y, origin.y, scale.y, localPosition.y), Local(value.z, origin.z, scale.z, localPosition.z));
            }
        }

        static float Local(float world, float origin, float scale, float old) => scale == 0 ? old : (world - origin) / scale;

        public Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public Transform Find(string path)
        {
            Transform found = this;
            foreach (string part in path.Split('/'))
            {
                found = found.children.FirstOrDefault(c => c.name == part);
                if (found == null) { return null; }
            }
            return found;
        }

        public void SetParent(Transform newParent)
        {
            // Only the world position is kept, while Unity also keeps world rotation and scale by
            // default. A null parent throws here, where Unity moves the object to the scene root.
            Vector3 world = position;
            if (parent == null) { Engine.roots.Remove(gameObject); } else { parent.children.Remove(this); }
            Adopt(newParent);
            position = world;
        }

        internal void Adopt(Transform newParent)
        {
            parent = newParent;
            newParent.children.Add(this);
        }

        internal override void Fresh()
        {
            children = new List<Transform>();
            parent = null;
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 anchoredPosition;
    }
}
