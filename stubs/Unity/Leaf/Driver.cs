// Stand-in for the phone's user, screen and native app: drives the frame loop, pointer, fingers, keys and the AR camera.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Vuforia;

namespace UnityEngine
{
    public static class Driver
    {
        // Longest real time a frame waits for HTTP answers still on the wire.
        public static int NetWaitMs = 10000;

        // Engine.Reset, and the phone's other state back to the start: recording, AR camera, native answers.
        public static void Reset()
        {
            Engine.Reset();
            Everyplay.Reset();
            CameraDevice.Instance.Reset();
            AndroidHost.Answers = AndroidHost.Defaults();
        }

        public static void LoadScene(string name) { Engine.LoadSceneNow(name); Step(); }

        // One frame; answers of requests already sent land first, as on a fast network.
        public static void Step()
        {
            System.Threading.SpinWait.SpinUntil(() => Web.Pending == 0, NetWaitMs);
            Engine.Step();
        }

        public static void Wait(float seconds)
        {
            int frames = Mathf.CeilToInt(seconds / Engine.FrameStep - 0.001f);
            for (int i = 0; i < frames; i++) Step();
        }

        public static bool WaitUntil(Func<bool> cond, float maxSeconds)
        {
            for (float t = 0; !cond(); t += Engine.FrameStep)
            {
                if (t >= maxSeconds) return false;
                Step();
            }
            return true;
        }

        static IEnumerable<GameObject> Below(GameObject go)
        {
            yield return go;
            foreach (Transform c in go.transform)
                foreach (GameObject d in Below(c.gameObject)) yield return d;
        }

        static IEnumerable<GameObject> All() { return Engine.Roots.ToList().SelectMany(Below); }

        // By path, inactive objects too: "/A/B" starts at a root, "A/B" at any object named A.
        public static GameObject Find(string path)
        {
            bool rooted = path.StartsWith("/");
            string[] parts = path.Trim('/').Split('/');
            IEnumerable<GameObject> starts = rooted ? Engine.Roots.ToList() : All();
            foreach (GameObject s in starts)
            {
                if (s.name != parts[0]) continue;
                Transform t = s.transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                {
                    Transform next = null;
                    foreach (Transform c in t) if (c.name == parts[i]) { next = c; break; }
                    t = next;
                }
                if (t != null) return t.gameObject;
            }
            return null;
        }

        static GameObject Need(string path)
        {
            GameObject go = Find(path);
            if (go == null) Engine.Write("driver: no object " + path);
            return go;
        }

        // A finger can reach an object only when it is active and shown: no zero scale, no disabled Canvas above it.
        static bool Reachable(GameObject go, string path)
        {
            bool ok = go.activeInHierarchy;
            for (Transform t = go.transform; ok && t != null; t = t.parent)
            {
                Vector3 s = t.localScale;
                Canvas c = t.GetComponent<Canvas>();
                ok = s.x != 0 && s.y != 0 && (c == null || c.enabled);
            }
            if (!ok) Engine.Write("driver: " + path + " is hidden");
            return ok;
        }

        // Sends an event to every component of the object that handles it (enabled behaviours only); exceptions are logged.
        static void Send<T>(GameObject go, Action<T> call) where T : class
        {
            foreach (Component c in go.GetComponents<Component>())
            {
                T h = c as T;
                Behaviour b = c as Behaviour;
                if (h == null || (b != null && !b.isActiveAndEnabled)) continue;
                try { call(h); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        // The pointer's state: over go (null: over no UI object).
        static PointerEventData Pointer(GameObject go) { return new PointerEventData(EventSystem.current) { pointerEnter = go }; }

        public static bool Click(string path)
        {
            GameObject go = Need(path);
            if (go == null || !Reachable(go, path)) return false;
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(Pointer(go)));
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(Pointer(go)));
            Send<IPointerClickHandler>(go, h => h.OnPointerClick(Pointer(go)));
            Step();
            return true;
        }

        public static bool Hold(string path, float seconds)
        {
            GameObject go = Need(path);
            if (go == null || !Reachable(go, path)) return false;
            Send<IPointerDownHandler>(go, h => h.OnPointerDown(Pointer(go)));
            Wait(seconds);
            Send<IPointerUpHandler>(go, h => h.OnPointerUp(Pointer(go)));
            Step();
            return true;
        }

        // Types into an InputField (text, onValueChanged, onEndEdit); a plain Text just gets the text.
        public static bool Type(string path, string text)
        {
            GameObject go = Need(path);
            if (go == null || !Reachable(go, path)) return false;
            InputField field = go.GetComponent<InputField>();
            if (field != null)
            {
                field.text = text;
                field.onEndEdit.Invoke(field.text);
            }
            else if (go.GetComponent<Text>() != null) go.GetComponent<Text>().text = text;
            else { Engine.Write("driver: nothing to type into at " + path); return false; }
            Step();
            return true;
        }

        static void Fingers(TouchPhase phase, params Vector2[] at)
        {
            Touch[] touches = new Touch[at.Length];
            for (int i = 0; i < at.Length; i++)
            {
                touches[i] = new Touch { position = at[i], phase = phase };
                if (prev != null && i < prev.Length) touches[i].deltaPosition = at[i] - prev[i];
            }
            prev = at;
            if (phase == TouchPhase.Began && Object.FindObjectOfType<EventSystem>() != null) Pointer(null);
            Input.SetTouches(touches);
            Input.SetMouse(at[0], phase != TouchPhase.Ended);
            Step();
        }

        static Vector2[] prev;

        // Moves fingers from their start to their end points: Began, Moved over the frames of the time given, Ended.
        static void Gesture(Vector2[] from, Vector2[] to, float seconds)
        {
            prev = null;
            Fingers(TouchPhase.Began, from);
            int frames = Math.Max(1, Mathf.CeilToInt(seconds / Engine.FrameStep - 0.001f));
            for (int f = 1; f <= frames; f++)
            {
                Vector2[] at = new Vector2[from.Length];
                for (int i = 0; i < at.Length; i++) at[i] = Vector2.Lerp(from[i], to[i], (float)f / frames);
                Fingers(TouchPhase.Moved, at);
            }
            Fingers(TouchPhase.Ended, to);
            Input.ClearTouches();
        }

        public static void Touch(float x, float y)
        {
            prev = null;
            Fingers(TouchPhase.Began, new Vector2(x, y));
            Fingers(TouchPhase.Ended, new Vector2(x, y));
            Input.ClearTouches();
        }

        public static void Drag(float x1, float y1, float x2, float y2, float seconds)
        {
            Gesture(new[] { new Vector2(x1, y1) }, new[] { new Vector2(x2, y2) }, seconds);
        }

        // Two fingers around the screen's centre, their distance multiplied by scale.
        public static void Pinch(float scale, float seconds = 0.5f)
        {
            Vector2 c = new Vector2(Screen.width / 2f, Screen.height / 2f);
            Vector2 d = new Vector2(Screen.width / 8f, 0);
            Gesture(new[] { c - d, c + d }, new[] { c - d * scale, c + d * scale }, seconds);
        }

        // A quick finger stroke from the screen's centre: left, right, up or down.
        public static bool Swipe(string direction)
        {
            Vector2 c = new Vector2(Screen.width / 2f, Screen.height / 2f);
            float l = Screen.width / 3f;
            Vector2 v;
            switch (direction.ToLowerInvariant())
            {
                case "left": v = new Vector2(-l, 0); break;
                case "right": v = new Vector2(l, 0); break;
                case "up": v = new Vector2(0, l); break;
                case "down": v = new Vector2(0, -l); break;
                default: Engine.Write("driver: no direction " + direction); return false;
            }
            Gesture(new[] { c }, new[] { c + v }, 0.2f);
            return true;
        }

        public static bool Key(string name)
        {
            KeyCode k;
            if (!Enum.TryParse(name, true, out k)) { Engine.Write("driver: no key " + name); return false; }
            Input.PressKey(k);
            Step();
            return true;
        }

        public static void Gui(int n) { Engine.GuiClick = n; Step(); }

        // The native app calling a script (UnitySendMessage).
        public static bool Send(string objectName, string method, string arg)
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null) { Engine.Write("driver: no object " + objectName); return false; }
            go.SendMessage(method, arg);
            Step();
            return true;
        }

        public static void Native(string key, string value) { AndroidHost.Answers[key] = value; }

        static TargetFinder Finder() { return TrackerManager.Instance.GetTracker<ObjectTracker>().TargetFinder; }

        // The camera sees a card and the cloud recognition finds it: enabled CloudRecoBehaviours report it to their handlers.
        public static bool Scan(string target, string metadata)
        {
            List<CloudRecoBehaviour> recos = All().SelectMany(g => g.GetComponents<CloudRecoBehaviour>())
                .Where(r => r.isActiveAndEnabled && r.CloudRecoEnabled).ToList();
            if (recos.Count == 0) { Engine.Write("driver: cloud recognition is off"); Step(); return false; }
            Finder().CardInView = target;
            TargetFinder.TargetSearchResult result = new TargetFinder.TargetSearchResult { TargetName = target, MetaData = metadata };
            foreach (CloudRecoBehaviour r in recos)
                foreach (ICloudRecoEventHandler h in r.handlers.ToArray()) h.OnNewSearchResult(result);
            Step();
            return true;
        }

        // The card leaves the camera's view.
        public static void Lose() { Finder().See(null); Step(); }

        // The tracked card comes back into view.
        public static void FindTarget()
        {
            ImageTargetBehaviour t = Finder().Tracked;
            Finder().See(t == null ? null : t.TrackableName);
            Step();
        }

        static string F(float f) { return f.ToString("0.###", CultureInfo.InvariantCulture); }

        // One line: active, scale, turn (degrees anticlockwise, if any) and whatever the object shows (text, interactable, sprite, fill, texture), disabled components.
        public static string Show(string path)
        {
            GameObject go = Find(path);
            if (go == null) return path + ": not found";
            Vector3 s = go.transform.localScale;
            StringBuilder sb = new StringBuilder(path + ": active=" + (go.activeInHierarchy ? "true" : go.activeSelf ? "false (parent inactive)" : "false"));
            sb.Append(" scale=" + F(s.x) + "," + F(s.y) + "," + F(s.z));
            if (go.transform.localEulerAngles.z != 0) sb.Append(" turn=" + F(go.transform.localEulerAngles.z));
            InputField field = go.GetComponent<InputField>();
            Text text = go.GetComponent<Text>();
            if (field != null || text != null) sb.Append(" text=\"" + (field != null ? field.text : text.text).Replace("\n", "\\n") + "\"");
            Selectable sel = go.GetComponent<Selectable>();
            if (sel != null) sb.Append(" interactable=" + (sel.interactable ? "true" : "false"));
            Image img = go.GetComponent<Image>();
            if (img != null) sb.Append(" sprite=" + (img.sprite == null ? "none" : img.sprite.name) + " fill=" + F(img.fillAmount));
            RawImage raw = go.GetComponent<RawImage>();
            if (raw != null) sb.Append(" texture=" + (raw.texture == null ? "none" : raw.texture.width + "x" + raw.texture.height));
            foreach (Behaviour b in go.GetComponents<Behaviour>()) if (!b.enabled) sb.Append(" " + b.GetType().Name + ".enabled=false");
            return sb.ToString();
        }

        // The live hierarchy, two spaces a level, with each object's components; inactive objects marked.
        public static string Tree()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject r in Engine.Roots.ToList()) Tree(sb, r.transform, 0);
            return sb.ToString();
        }

        static void Tree(StringBuilder sb, Transform t, int depth)
        {
            string comps = string.Join(", ", t.GetComponents<Component>().Where(c => !(c is Transform)).Select(c => c.GetType().Name));
            sb.Append(new string(' ', depth * 2)).Append(t.name).Append(t.gameObject.activeSelf ? "" : " (inactive)");
            sb.Append(comps.Length > 0 ? " [" + comps + "]" : "").Append('\n');
            foreach (Transform c in t) Tree(sb, c, depth + 1);
        }

        public static string Prefs(string key)
        {
            return key + ": " + (PlayerPrefs.HasKey(key) ? PlayerPrefs.GetString(key) : "(none)");
        }
    }
}
