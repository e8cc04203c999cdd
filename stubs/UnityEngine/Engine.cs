// Stand-in for Unity's player loop, written for this project: the host builds a scene, loads it
// and drives frames of 0.02 s, setting the input of each frame. Instantiate clones hierarchies
// here, copying serialized fields and pointing references into the clone at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Engine
    {
        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
            public float repeat;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<KeyValuePair<GameObject, string[]>> mouseMessages = new List<KeyValuePair<GameObject, string[]>>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        internal static bool quitting;
        static int frame;
        const float Epsilon = 1e-4f;

        /// <summary>Every line the game logged, and the exceptions its messages threw.</summary>
        public static readonly List<string> Output = new List<string>();
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>Whether logged lines are also written to standard output.</summary>
        public static bool Echo = true;

        /// <summary>Whether the game has quit: no frame, message or contact reaches its scene.</summary>
        public static bool Ended { get; private set; }

        public static GameObject[] Objects
        {
            get { return objects.Where(g => !g.destroyed).ToArray(); }
        }

        internal static void Print(string line)
        {
            Output.Add(line);
            if (Echo) Console.WriteLine(line);
        }

        internal static void Register(GameObject go)
        {
            objects.Add(go);
        }

        /// <summary>Forgets the scene, time, input and pending calls, seeds Random and starts a new
        /// scene: objects made from now until Load get no Awake.</summary>
        public static void Reset(int seed)
        {
            foreach (GameObject go in objects.ToArray()) DestroyNow(go);
            objects.Clear();
            invocations.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            mouseMessages.Clear();
            Output.Clear();
            Errors.Clear();
            frame = 0;
            quitting = Ended = false;
            Time.time = 0;
            Random.InitState(seed);
            ClearInput();
            Input.mousePosition = Vector3.zero;
            Application.loadedLevelName = null;
            loading = true;
        }

        /// <summary>Loads the built scene: Awake reaches the active objects, Start comes before
        /// their first frame.</summary>
        public static void Load(string sceneName)
        {
            Application.loadedLevelName = sceneName;
            loading = false;
            foreach (GameObject go in Objects)
                if (go.transform.parent == null && go.activeInHierarchy) AwakeTree(go);
        }

        internal static void AwakeTree(GameObject go)
        {
            if (loading || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray()) AwakeComponent(c);
            foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static void AwakeComponent(Component c)
        {
            // Awake is held back while loading is set, until Load or the end of Clone; Unity calls
            // Awake as soon as an active object gets the component.
            if (loading || c.awoken || c.destroyed) return;
            c.awoken = true;
            Call(c, "Awake");
        }

        // ---- the frame loop ----

        public static void Frame()
        {
            if (Ended) return;
            frame++;
            // Every frame here lasts exactly 0.02 s of game time, so frame 50 sets Time.time to 50
            // * 0.02f, about 1 s; in Unity the length of a frame varies.
            Time.time = frame * 0.02f;
            RunStarts();
            Broadcast("FixedUpdate");
            // FixedUpdate and the Rigidbody2D step run exactly once per frame, with the fixed time
            // step; Unity runs them zero or more times per frame, as game time needs.
            foreach (Rigidbody2D body in Live<Rigidbody2D>(false)) body.Step(Time.fixedDeltaTime);
            foreach (var message in mouseMessages.ToArray())
                foreach (string m in message.Value) Deliver(message.Key, m, null);
            mouseMessages.Clear();
            RunStarts();
            Broadcast("Update");
            RunInvokes();
            RunCoroutines();
            Broadcast("LateUpdate");
            foreach (Object pending in toDestroy.ToArray()) DestroyNow(pending);
            toDestroy.Clear();
            ClearInput();
            Ended = quitting;
        }

        /// <summary>Runs frames for the given seconds of game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / 0.02f);
            for (int i = 0; i < frames; i++) Frame();
        }

        static IEnumerable<T> Live<T>(bool enabledOnly) where T : Component
        {
            foreach (GameObject go in Objects)
            {
                if (!go.activeInHierarchy) continue;
                foreach (T c in go.GetComponents<T>())
                    if (!enabledOnly || !(c is Behaviour b) || b.enabled) yield return c;
            }
        }

        static bool Runs(Component c)
        {
            return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled);
        }

        static void RunStarts()
        {
            foreach (Component c in Live<Component>(true).ToArray())
            {
                if (c.started || !c.awoken || !Runs(c)) continue;
                c.started = true;
                Call(c, "Start");
            }
        }

        static void Broadcast(string message)
        {
            foreach (Component c in Live<Component>(true).ToArray())
                if (c.started && Runs(c)) Call(c, message);
        }

        // ---- messages ----

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (found != null) break;
            }
            methods[(type, name)] = found;
            return found;
        }

        static bool Call(Component c, string name, params object[] args)
        {
            MethodInfo m = Find(c.GetType(), name);
            if (m == null) return false;
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : args.Length == 0 ? new object[] { null } : args);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Print("Exception in " + c.GetType().Name + "." + name + ": " + e.InnerException);
            }
            return true;
        }

        /// <summary>The host's call: Deliver, while the game has not ended.</summary>
        public static bool Send(GameObject go, string method)
        {
            if (Ended) return false;
            bool found = Deliver(go, method, null);
            Ended = quitting;
            return found;
        }

        /// <summary>Calls the method on the active object's enabled behaviours; true when one of
        /// them has it.</summary>
        static bool Deliver(GameObject go, string method, object argument)
        {
            if (go == null || !go.activeInHierarchy) return false;
            bool found = false;
            foreach (Component c in go.components.ToArray())
                if (Runs(c) && !(c is Transform)) found |= argument == null ? Call(c, method) : Call(c, method, argument);
            return found;
        }

        // ---- Invoke and coroutines ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method = null)
        {
            invocations.RemoveAll(i => i.owner == (Object)owner && (method == null || i.method == method));
        }

        static void RunInvokes()
        {
            foreach (Invocation i in invocations.OrderBy(i => i.at).ToArray())
            {
                if (!invocations.Contains(i) || i.at > Time.time + Epsilon) continue;
                if (i.owner.destroyed)
                {
                    invocations.Remove(i);
                    continue;
                }
                if (!i.owner.gameObject.activeInHierarchy) continue;
                if (i.repeat >= 0) i.at += Math.Max(i.repeat, 0.02f);
                else invocations.Remove(i);
                Call(i.owner, i.method);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            coroutines.RemoveAll(c => c.owner == (Object)owner);
        }

        static void Step(Coroutine c)
        {
            bool more;
            try
            {
                more = c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Errors.Add(e);
                Print("Exception in coroutine of " + c.owner.GetType().Name + ": " + e);
                more = false;
            }
            if (!more)
            {
                coroutines.Remove(c);
                return;
            }
            // Only WaitForSeconds delays by its time; any other yielded value, a nested coroutine
            // included, resumes on the next frame, whereas Unity waits for a nested coroutine to
            // finish.
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.resumeAt = wait != null ? Time.time + wait.seconds : Time.time + 0.01f;
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy)
                {
                    coroutines.Remove(c);
                    continue;
                }
                if (c.resumeAt <= Time.time + Epsilon) Step(c);
            }
        }

        // ---- Destroy ----

        internal static void ScheduleDestroy(Object obj)
        {
            toDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                // The destroyed components get no OnDisable or OnDestroy message here, unlike
                // Unity, which sends OnDestroy.
                foreach (Component c in go.components) c.destroyed = true;
                go.transform.SetParentRaw(null);
                go.destroyed = true;
                objects.Remove(go);
            }
            else if (obj is Component c && !(c is Transform))
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else if (!(obj is Component))
            {
                obj.destroyed = true;
            }
        }

        // ---- Instantiate ----

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            bool wasLoading = loading;
            loading = true;
            GameObject clone = CloneTree(source, null, map);
            foreach (var pair in map.ToArray())
                if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map, 0);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position ?? source.transform.position;
            clone.transform.rotation = rotation ?? source.transform.rotation;
            clone.transform.localScale = source.transform.localScale;
            loading = wasLoading;
            AwakeTree(clone);
            return map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name);
            copy.activeSelfValue = source.activeSelfValue;
            copy.transform.SetParentRaw(parent);
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component d = (Component)Activator.CreateInstance(c.GetType(), true);
                d.gameObjectValue = copy;
                copy.components.Add(d);
                map[c] = d;
            }
            foreach (Transform child in source.transform.children) CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static bool Serialized(FieldInfo f)
        {
            return !f.IsStatic && !f.IsInitOnly && !f.IsNotSerialized
                && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType);
        }

        static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
        }

        static void CopyFields(object source, object target, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = source.GetType(); t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (Serialized(f)) f.SetValue(target, CopyValue(f.GetValue(source), map, depth));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || depth > 10) return value;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string) return value;
            if (value is Array array)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (value is IList list && t.IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object item in list) copy.Add(CopyValue(item, map, depth + 1));
                return copy;
            }
            object result = t.IsValueType ? value : RuntimeHelpers.GetUninitializedObject(t);
            CopyFields(value, result, map, depth + 1);
            return result;
        }

        // ---- the host's input ----

        static void ClearInput()
        {
            Input.down.Clear();
            Array.Clear(Input.buttonDown, 0, 3);
            Array.Clear(Input.buttonUp, 0, 3);
        }

        static Vector3 ToScreen(Vector3 world)
        {
            Camera cam = Camera.main;
            if (cam != null) return new Vector3(cam.WorldToScreenPoint(world).x, cam.WorldToScreenPoint(world).y, 0);
            return new Vector3((world.x / (10f * 16f / 9f) + 0.5f) * Screen.width, (world.y / 10f + 0.5f) * Screen.height, 0);
        }

        /// <summary>Moves the mouse to a world point.</summary>
        public static void MoveMouse(Vector3 world)
        {
            Input.mousePosition = ToScreen(world);
        }

        /// <summary>Moves the mouse over the object, presses button 0 in one frame and releases it
        /// in the next; the object gets OnMouseDown, then OnMouseUp and OnMouseUpAsButton.</summary>
        public static void Click(GameObject go)
        {
            MoveMouse(go.transform.position);
            Input.buttonDown[0] = true;
            // The message goes straight to the given object with no raycast or collider check;
            // Unity sends mouse messages to the collider under the mouse.
            mouseMessages.Add(new KeyValuePair<GameObject, string[]>(go, new[] { "OnMouseDown" }));
            Frame();
            Input.buttonUp[0] = true;
            mouseMessages.Add(new KeyValuePair<GameObject, string[]>(go, new[] { "OnMouseUp", "OnMouseUpAsButton" }));
            Frame();
        }

        /// <summary>Holds the key for one frame and releases it in the next.</summary>
        public static void Press(KeyCode key)
        {
            Input.down.Add(key);
            Input.held.Add(key);
            Frame();
            Input.held.Remove(key);
            Frame();
        }

        static Collider2D ColliderOf(GameObject go)
        {
            return go.GetComponent<Collider2D>() ?? go.GetComponentInChildren<Collider2D>();
        }

        /// <summary>Sends a trigger message (OnTriggerEnter2D, OnTriggerStay2D, OnTriggerExit2D) to
        /// each object with the other's collider; a disabled collider takes no contact.</summary>
        public static void Trigger(GameObject a, GameObject b, string message)
        {
            Collider2D ca = ColliderOf(a), cb = ColliderOf(b);
            // Contacts come only from the host, with no overlap detection, and neither object
            // needs a Rigidbody2D, which Unity requires on one of them for trigger messages.
            if (Ended || (ca != null && !ca.enabled) || (cb != null && !cb.enabled)) return;
            Deliver(a, message, cb);
            Deliver(b, message, ca);
            Ended = quitting;
        }

        /// <summary>Sends OnCollisionEnter2D to both objects; a's body comes to rest until a force
        /// moves it.</summary>
        public static void Collide(GameObject a, GameObject b)
        {
            Collider2D ca = ColliderOf(a), cb = ColliderOf(b);
            if (Ended || (ca != null && !ca.enabled) || (cb != null && !cb.enabled)) return;
            Rigidbody2D body = a.GetComponent<Rigidbody2D>();
            if (body != null)
            {
                body.velocity = Vector2.zero;
                body.resting = true;
            }
            Deliver(a, "OnCollisionEnter2D", new Collision2D { collider = cb });
            Deliver(b, "OnCollisionEnter2D", new Collision2D { collider = ca });
            Ended = quitting;
        }
    }
}
