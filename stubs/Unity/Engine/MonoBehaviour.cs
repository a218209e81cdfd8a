// Stand-in for UnityEngine.MonoBehaviour (messages found by name, coroutines, Invoke) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, onEnabled;
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        internal bool Runs { get { return !destroyed && isEnabled && awoken && gameObject.activeInHierarchy; } }

        public static void print(object message) { Debug.Log(message); }

        internal void Activate()
        {
            if (!awoken)
            {
                awoken = true;
                Send("Awake");
            }
            if (isEnabled && !onEnabled && !destroyed && gameObject.activeInHierarchy)
            {
                onEnabled = true;
                Send("OnEnable");
            }
        }

        internal void Deactivate()
        {
            if (!onEnabled) return;
            onEnabled = false;
            Send("OnDisable");
        }

        internal void Send(string message) { Call(message, 0, null, null); }

        // The named method of any access (the most derived one) taking at most maxArgs arguments.
        static MethodInfo Method(Type type, string name, int maxArgs)
        {
            MethodInfo found;
            lock (methods)
            {
                if (methods.TryGetValue((type, name, maxArgs), out found)) return found;
                for (Type t = type; found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= maxArgs);
                methods[(type, name, maxArgs)] = found;
            }
            return found;
        }

        // Calls a message; a method returning IEnumerator runs as a coroutine. False when there is none (then missing is logged).
        internal bool Call(string name, int maxArgs, object arg, string missing)
        {
            MethodInfo m = Method(GetType(), name, maxArgs);
            if (m == null)
            {
                if (missing != null) Debug.LogError(missing);
                return false;
            }
            try
            {
                IEnumerator r = m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg }) as IEnumerator;
                if (r != null) Begin(r, null);
            }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

        /// <summary>Runs the named method (any access, with value when it takes one) as a coroutine that StopCoroutine(methodName) can stop.</summary>
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Method(GetType(), methodName, 1);
            if (m == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started!");
                return null;
            }
            try { return Begin((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName); }
            catch (Exception e) { Debug.LogException(e); }
            return null;
        }

        Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(this, routine, methodName);
            Engine.coroutines.Add(c);
            c.Resume();
            return c;
        }

        /// <summary>Stops the coroutines this behaviour started by that method name.</summary>
        public void StopCoroutine(string methodName)
        {
            foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this && c.name == methodName).ToList()) c.Stop();
        }

        /// <summary>Calls the named method (any access) after time seconds of game time.</summary>
        public void Invoke(string methodName, float time) { Engine.invokes.Add((this, methodName, Engine.time + time)); }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    // Both resume in the next frame here.
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public virtual void Reset() { }
    }

    // A running coroutine: yields of IEnumerators (CustomYieldInstructions too) run nested; null and the
    // other instructions wait for a later frame, WaitForSeconds for game time, a Coroutine for its end.
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly string name;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        double until;
        int frame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator root, string name)
        {
            this.owner = owner;
            this.name = name;
            stack.Push(root);
        }

        internal bool Ready
        {
            get { return wait is Coroutine ? ((Coroutine)wait).done : Engine.FrameCount > frame && Engine.time + 1e-6 >= until; }
        }

        internal void Stop()
        {
            done = true;
            Engine.coroutines.Remove(this);
        }

        internal void Resume()
        {
            while (!done)
            {
                IEnumerator e = stack.Peek();
                bool more;
                try { more = e.MoveNext(); }
                catch (Exception x)
                {
                    Debug.LogException(x);
                    Stop();
                    return;
                }
                if (done) return;
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) Stop();
                    continue;
                }
                if (e.Current is IEnumerator)
                {
                    stack.Push((IEnumerator)e.Current);
                    continue;
                }
                wait = e.Current;
                frame = Engine.FrameCount;
                until = wait is WaitForSeconds ? Engine.time + ((WaitForSeconds)wait).seconds : 0;
                return;
            }
        }
    }
}
