// Stand-in for UnityEngine.Object (name, Instantiate, Destroy, a destroyed object == null) and the inspector attributes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string objectName = "";
        internal bool destroyed;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        static bool Gone(Object o) { return (object)o == null || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            if (Gone(a) || Gone(b)) return Gone(a) && Gone(b) && ((object)a == null || (object)b == null || ReferenceEquals(a, b));
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Gone(o); }
        public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }
        public override int GetHashCode() { return RuntimeHelpers.GetHashCode(this); }

        /// <summary>Destroys the object (a GameObject with its children, or a component) at the end of the frame.</summary>
        public static void Destroy(Object obj) { if (obj) Engine.DestroyLater(obj); }

        public static void DestroyImmediate(Object obj) { if (obj) DestroyNow(obj); }

        /// <summary>A root object (or the root object of a component) outlives scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? (target as Component)?.gameObject;
            // A child object, or a component of one, is ignored here without a message. Unity logs
            // a warning that DontDestroyOnLoad only works for root GameObjects.
            if (go && go.transform.parent == null) go.ddol = true;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            foreach (GameObject go in Engine.objects)
                if (go.activeInHierarchy)
                    foreach (Component c in go.components) if (c is T) return (T)(object)c;
            return null;
        }

        /// <summary>A copy of the object (of its whole GameObject tree for a GameObject or component), references inside the tree pointing at the copies.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject src = original as GameObject ?? (original as Component)?.gameObject;
            if (src == null)
            {
                // Any other Object is copied by MemberwiseClone, so arrays and other references
                // are shared between original and copy (a cloned Texture2D keeps the same PNG byte
                // array). Unity instead gives the copy its own data.
                Object o = (Object)original.MemberwiseClone();
                o.name = original.name + "(Clone)";
                return (T)o;
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Engine.Build(() =>
            {
                GameObject copy = CloneTree(src, map);
                foreach (KeyValuePair<object, object> p in map.ToList())
                    if (p.Key is Component) CopyFields(p.Key, p.Value, map);
                copy.name = src.name + "(Clone)";
                copy.transform.position = src.transform.position;
                copy.transform.rotation = src.transform.rotation;
            });
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
        {
            GameObject g = new GameObject(src.name);
            g.activeSelf = src.activeSelf;
            g.tag = src.tag;
            if (src.transform is RectTransform) g.AddComponent<RectTransform>();
            map[src] = g;
            map[src.transform] = g.transform;
            g.transform.localPosition = src.transform.localPosition;
            g.transform.localRotation = src.transform.localRotation;
            g.transform.localScale = src.transform.localScale;
            foreach (Component c in src.components.Skip(1))
            {
                Component d = g.AddComponent(c.GetType());
                map[c] = d;
                if (c is Behaviour) ((Behaviour)d).isEnabled = ((Behaviour)c).enabled;
            }
            foreach (Transform t in src.transform) CloneTree(t.gameObject, map).transform.SetParent(g.transform, false);
            return g;
        }

        // Copies the fields below the engine's own bases as Unity's serializer would carry them: objects of
        // the tree go to their copies, arrays, lists and [Serializable] classes are copied, delegates aimed at
        // objects of the tree aim at the copies; other references keep the copy's own value.
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            // Every instance field not marked [NonSerialized] is copied here, private and readonly
            // ones included. Unity copies only public or [SerializeField] fields that are not
            // readonly, and leaves the rest at the copy's own values.
            for (Type t = src.GetType(); t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(Transform) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsDefined(typeof(NonSerializedAttribute))) f.SetValue(dst, Copy(f.GetValue(src), map, f.GetValue(dst)));
        }

        static object Copy(object v, Dictionary<object, object> map, object keep)
        {
            if (v == null || v is string || v.GetType().IsValueType) return v;
            object done;
            if (map.TryGetValue(v, out done)) return done;
            if (v is Object) return v;
            Type t = v.GetType();
            if (v is Delegate)
            {
                Delegate r = null;
                foreach (Delegate d in ((Delegate)v).GetInvocationList())
                    r = Delegate.Combine(r, d.Target is Object && map.TryGetValue(d.Target, out done) ? Delegate.CreateDelegate(t, done, d.Method) : d);
                return r;
            }
            if (v is Array)
            {
                Array a = (Array)v, c = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = c;
                for (int i = 0; i < a.Length; i++) c.SetValue(Copy(a.GetValue(i), map, a.GetValue(i)), i);
                return c;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList c = (IList)Activator.CreateInstance(t);
                map[v] = c;
                foreach (object e in (IList)v) c.Add(Copy(e, map, e));
                return c;
            }
            if (t.Assembly != typeof(Object).Assembly && !(t.IsDefined(typeof(SerializableAttribute), false) && !t.FullName.StartsWith("System."))) return keep;
            object n = RuntimeHelpers.GetUninitializedObject(t);
            map[v] = n;
            CopyFields(v, n, map);
            return n;
        }

        // Destroys at once: OnDisable and OnDestroy of the behaviours, then the object, its children and components are gone.
        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            GameObject go = o as GameObject;
            Component comp = o as Component;
            // Destroying a Transform is ignored here with no message. Unity refuses it too, but
            // logs an error saying to destroy the GameObject instead.
            if (comp is Transform) return;
            if (go == null && comp == null) { o.destroyed = true; return; }
            if (go != null)
            {
                Engine.Deactivate(go);
                go.transform.SetParent(null, false, false);
                Gone(go);
            }
            else
            {
                MonoBehaviour b = comp as MonoBehaviour;
                if (b != null)
                {
                    b.Deactivate();
                    if (b.awoken) b.Send("OnDestroy");
                    Engine.behaviours.Remove(b);
                }
                comp.gameObject.components.Remove(comp);
                comp.destroyed = true;
            }
        }

        static void Gone(GameObject go)
        {
            foreach (Component c in go.components)
                if (c is MonoBehaviour && ((MonoBehaviour)c).awoken) ((MonoBehaviour)c).Send("OnDestroy");
            foreach (Transform t in go.transform.children.ToList()) Gone(t.gameObject);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour) Engine.behaviours.Remove((MonoBehaviour)c);
            }
            Engine.invokes.RemoveAll(i => i.owner.gameObject == go);
            Engine.objects.Remove(go);
            go.destroyed = true;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspector : Attribute { }
}
