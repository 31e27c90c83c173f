// Stands in for the Unity engine: objects, components and scripts, as design.md describes them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>Copies the object, its components and children; the copy is live and active.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            original.CopyInto(copy, position);
            return copy;
        }

        public static void Destroy(Object obj)
        {
            if (obj != null)
                Engine.doomed.Add(obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return Engine.Active().SelectMany(o => o.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform = new Transform();
        internal readonly List<Component> components = new List<Component>();
        internal bool live;
        public bool activeSelf { get; private set; } = true;

        public GameObject(string name) : this(name, true) { }

        internal GameObject(string name, bool live)
        {
            this.name = name;
            this.live = live;
            transform.gameObject = this;
            components.Add(transform);
            if (live)
                Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake and Start wait for the next Engine.Frame here, whereas Unity calls Awake
            // inside AddComponent on an active object.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>()
        {
            var own = GetComponent<T>();
            if (own != null)
                return own;
            return transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(o => o.tag == tag).ToArray();

        internal void CopyInto(GameObject copy, Vector3 position)
        {
            copy.transform.position = position;
            foreach (var component in components.Skip(1))
                copy.components.Add(component.CopyFor(copy));
            foreach (var child in transform.children)
            {
                var childCopy = new GameObject(child.gameObject.name) { tag = child.gameObject.tag };
                child.gameObject.CopyInto(childCopy, position + child.position - transform.position);
                childCopy.activeSelf = child.gameObject.activeSelf;
                childCopy.transform.parent = copy.transform;
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        internal Component CopyFor(GameObject owner)
        {
            // This is a shallow copy, so fields that point at objects inside the template still
            // point there. Unity's Instantiate redirects such fields to the matching copies.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            if (copy is MonoBehaviour script)
                script.started = false;
            return copy;
        }
    }

    public class Transform : Component
    {
        /// <summary>
        /// This is a plain world position. Moving a parent leaves its children where they are,
        /// unlike in Unity.
        /// </summary>
        public Vector3 position;
        internal readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, routine);

        public void StopCoroutine(IEnumerator routine) => Engine.routines.RemoveAll(r => r.steps == routine);
    }
}
