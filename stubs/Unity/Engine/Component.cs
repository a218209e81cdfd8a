// Stand-in for UnityEngine.Component, Behaviour, Transform and RectTransform.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentInChildren<T>(includeInactive); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
    }

    public class Behaviour : Component
    {
        internal bool isEnabled = true;

        /// <summary>A disabled behaviour gets no Update; switching it on an awake active object sends OnEnable/OnDisable.</summary>
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                MonoBehaviour b = this as MonoBehaviour;
                if (b == null || !b.awoken || !gameObject.activeInHierarchy) return;
                if (value) b.Activate(); else b.Deactivate();
            }
        }

        public bool isActiveAndEnabled { get { return isEnabled && gameObject.activeInHierarchy; } }
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        /// <summary>Setting it keeps the world position, rotation and scale (SetParent(value, true)).</summary>
        public Transform parent { get { return parentTransform; } set { SetParent(value, true); } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
        public int childCount { get { return children.Count; } }
        /// <summary>
        /// Out of range, this stub throws the list's ArgumentOutOfRangeException, unlike Unity,
        /// which throws a UnityException for a child out of bounds.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }
        /// <summary>
        /// This stub iterates a copy of the child list, unlike Unity, which walks the children live
        /// by index, so a loop that reparents children reaches every original child here but skips
        /// some in Unity.
        /// </summary>
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
        public void SetAsLastSibling()
        {
            IList list = parentTransform != null ? (IList)parentTransform.children : Engine.objects;
            object me = parentTransform != null ? this : (object)gameObject;
            list.Remove(me);
            list.Add(me);
        }

        public void SetParent(Transform p, bool worldPositionStays) { SetParent(p, worldPositionStays, true); }

        internal void SetParent(Transform p, bool worldPositionStays, bool notify)
        {
            if (ReferenceEquals(p, parentTransform)) return;
            bool was = gameObject.activeInHierarchy;
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            if (parentTransform != null) parentTransform.children.Remove(this);
            parentTransform = p;
            if (p != null) p.children.Add(this);
            if (worldPositionStays)
            {
                position = pos;
                rotation = rot;
                localScale = p == null ? scale : Vector3.Divide(scale, p.lossyScale);
            }
            if (notify) Engine.ActiveChanged(gameObject, was);
        }

        // takes the place of the Transform it replaces (the object becoming a UI object)
        internal void Take(Transform old)
        {
            parentTransform = old.parentTransform;
            if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(old)] = this;
            children.AddRange(old.children);
            foreach (Transform c in children) c.parentTransform = this;
            localPosition = old.localPosition;
            localRotation = old.localRotation;
            localScale = old.localScale;
        }

        /// <summary>The child at a relative path "a/b", inactive ones too.</summary>
        public Transform Find(string n)
        {
            Transform t = this;
            foreach (string part in n.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        public Transform FindChild(string n) { return Find(n); }

        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
            set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
        }

        public Quaternion rotation
        {
            get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
            set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
        public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
        /// <summary>
        /// This stub keeps lossyScale internal, unlike Unity, where it is a public read-only
        /// property.
        /// </summary>
        internal Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); } }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }

        /// <summary>
        /// TransformPoint and InverseTransformPoint are internal in this stub, unlike Unity, where
        /// both are public.
        /// </summary>
        internal Vector3 TransformPoint(Vector3 p)
        {
            Vector3 l = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parentTransform == null ? l : parentTransform.TransformPoint(l);
        }

        internal Vector3 InverseTransformPoint(Vector3 p)
        {
            Vector3 l = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
            return Vector3.Divide(Quaternion.Inverse(localRotation) * (l - localPosition), localScale);
        }
    }

    public sealed class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }

        public Vector2 sizeDelta = new Vector2(100, 100);

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            // This stub sets sizeDelta to the size outright and has no anchors, unlike Unity,
            // which subtracts the parent's size times the anchor spread on that axis, so the two
            // agree only when the anchors coincide.
            if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
        }
    }
}
