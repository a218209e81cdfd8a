// Stand-in for UnityEngine.GameObject: components, active state, Find by name or path, SendMessage.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool asset, ddol;

        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;
        public string tag = "Untagged";
        public GameObject gameObject { get { return this; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && !asset && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name)
        {
            this.name = name;
            asset = Engine.assetBuilding > 0;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>Adds a component; a behaviour gets Awake/OnEnable at once when the object is live and active (after the build during one).</summary>
        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.gameObject = this;
            if (c is Transform)
            {
                // the object becomes a UI object: its Transform is replaced in place by the RectTransform
                ((Transform)c).Take(transform);
                transform.destroyed = true;
                components[0] = transform = (Transform)c;
                return c;
            }
            components.Add(c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                Engine.behaviours.Add(b);
                Engine.Added(b);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components) if (c is T) return (T)(object)c;
            return default(T);
        }

        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy) return;
            found.AddRange(go.components.OfType<T>());
            foreach (Transform t in go.transform) Collect(t.gameObject, includeInactive, found);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            bool was = activeInHierarchy;
            activeSelf = value;
            Engine.ActiveChanged(this, was);
        }

        /// <summary>Calls the named method (any access, with value when it takes one) on every behaviour of this active object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            bool any = false;
            if (activeInHierarchy)
                foreach (Component c in components.ToList())
                    if (c is MonoBehaviour && ((MonoBehaviour)c).Call(methodName, 1, value, null)) any = true;
            if (!any) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>The first active object with that name; a path "A/B" matches B whose parent is A; a leading / anchors at a root.</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split('/');
            foreach (GameObject go in Engine.objects)
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && (!name.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }
    }
}
