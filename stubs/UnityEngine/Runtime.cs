// Stand-in for the Unity engine's player loop. It does the host's part around the scripts: scenes
// are registered and loaded, frames are stepped, messages are sent by name (Awake, Start, Update,
// LateUpdate, OnEnable, OnDisable, OnDestroy, OnTriggerEnter/Stay/Exit), coroutines, invokes and
// delayed destroys run on scaled time, and Instantiate clones a whole tree. The start and the tests
// drive it through the public calls here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Runtime
    {
        public const float FrameTime = 1f / 60f;

        static readonly Dictionary<int, Action> sScenes = new Dictionary<int, Action>();
        internal static readonly List<GameObject> sObjects = new List<GameObject>();
        static readonly List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
        static List<MonoBehaviour> sPendingStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
        static readonly List<InvokeCall> sInvokes = new List<InvokeCall>();
        static readonly List<KeyValuePair<Object, double>> sDestroys = new List<KeyValuePair<Object, double>>();
        static Dictionary<long, Collider[]> sTouching = new Dictionary<long, Collider[]>();
        static readonly Dictionary<(Type, string), MethodInfo> sMethods = new Dictionary<(Type, string), MethodInfo>();
        static List<MonoBehaviour> sLoading;
        static int sPendingLoad = -1;

        public static int Frame { get; private set; }
        public static int LoadedScene { get; private set; } = -1;
        public static bool QuitRequested { get; set; }
        public static bool LogToConsole { get; set; } = true;
        /// <summary>Exceptions thrown by scripts; the engine logs them and goes on, as Unity does.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        sealed class InvokeCall
        {
            public MonoBehaviour mOwner;
            public string mMethod;
            public double mTime;
            public float mRepeat;
        }

        #region Calls for the start and the tests

        public static void RegisterScene(int index, Action build) { sScenes[index] = build; }

        /// <summary>Creates a prefab root: kept out of the scene, its messages run only in clones.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject go = new GameObject(name);
            go.mPrefab = true;
            return go;
        }

        /// <summary>Destroys every object and clears time, input, prefs, scenes and the random seed.</summary>
        public static void Reset()
        {
            foreach (GameObject go in sObjects.ToArray())
                if (!go.mDestroyed && go.transform.parent is null) DestroyNow(go);
            sObjects.Clear();
            sBehaviours.Clear();
            sPendingStart.Clear();
            sCoroutines.Clear();
            sInvokes.Clear();
            sDestroys.Clear();
            sTouching.Clear();
            sScenes.Clear();
            sPendingLoad = -1;
            LoadedScene = -1;
            Frame = 0;
            QuitRequested = false;
            Exceptions.Clear();
            Time.Reset();
            Input.Clear();
            Input.sMouseHeld = false;
            PlayerPrefs.DeleteAll();
            Random.InitState(0);
        }

        /// <summary>Destroys the scene's objects, except those kept on load, and builds scene index.</summary>
        public static void LoadScene(int index)
        {
            foreach (GameObject go in sObjects.ToArray())
                if (!go.mDestroyed && go.transform.parent is null && !go.mDontDestroy) DestroyNow(go);
            Compact();
            sTouching.Clear();
            LoadedScene = index;
            sLoading = new List<MonoBehaviour>();
            try
            {
                sScenes[index]();
            }
            finally
            {
                List<MonoBehaviour> built = sLoading;
                sLoading = null;
                foreach (MonoBehaviour m in built)
                    if (!m.mDestroyed && m.gameObject.InScene && m.gameObject.activeInHierarchy) Wake(m);
            }
        }

        public static void SetMouse(bool down, bool held, bool up, Vector3 position)
        {
            Input.sMouseDown = down;
            Input.sMouseHeld = held;
            Input.sMouseUp = up;
            Input.sMousePosition = position;
        }

        public static void SetKeyUp(KeyCode key) { Input.sKeysUp.Add(key); }

        public static void Run(float seconds, float dt = FrameTime)
        {
            int frames = (int)Math.Round(seconds / dt);
            for (int i = 0; i < frames; i++) Step(dt);
        }

        /// <summary>One frame: starts, updates, coroutines and invokes, triggers, late updates,
        /// end-of-frame coroutines, destroys, then a requested scene load.</summary>
        public static void Step(float dt = FrameTime)
        {
            // Unity also runs FixedUpdate and its physics step, where trigger messages arise,
            // before Update; this frame never sends FixedUpdate and checks triggers only after
            // Update, coroutines and invokes.
            Frame++;
            Time.Advance(dt);
            RunStarts();
            SendToAll("Update");
            RunCoroutines(false);
            RunInvokes();
            RunTriggers();
            SendToAll("LateUpdate");
            RunCoroutines(true);
            // Unity carries out Destroy calls before rendering, so ahead of WaitForEndOfFrame
            // coroutines; here they run after those coroutines, so an end-of-frame coroutine still
            // finds objects destroyed earlier in the same frame.
            RunDestroys();
            Input.Clear();
            if (sPendingLoad >= 0)
            {
                int n = sPendingLoad;
                sPendingLoad = -1;
                LoadScene(n);
            }
            Compact();
        }

        public static void Report(Exception e)
        {
            Exceptions.Add(e);
            if (LogToConsole) Console.Error.WriteLine(e);
        }

        #endregion

        #region Messages

        internal static MethodInfo FindMessage(Type type, string name)
        {
            if (sMethods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsAbstract && m.GetParameters().Length <= 1) { found = m; break; }
            sMethods[(type, name)] = found;
            return found;
        }

        internal static void Send(Component c, string name, object arg = null)
        {
            MethodInfo m = FindMessage(c.GetType(), name);
            if (m == null) return;
            try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Report(e.InnerException); }
        }

        static void SendToAll(string name)
        {
            int count = sBehaviours.Count;
            for (int i = 0; i < count; i++)
            {
                MonoBehaviour m = sBehaviours[i];
                if (m.mStarted && !m.mDestroyed && m.mEnabled && m.gameObject.activeInHierarchy) Send(m, name);
            }
        }

        internal static void Added(Component c)
        {
            if (!(c is MonoBehaviour m)) return;
            sBehaviours.Add(m);
            if (!m.gameObject.InScene) return;
            if (sLoading != null) sLoading.Add(m);
            else if (m.gameObject.activeInHierarchy) Wake(m);
        }

        static void Wake(MonoBehaviour m)
        {
            if (m.mAwoken) return;
            m.mAwoken = true;
            Send(m, "Awake");
            if (m.mEnabled && !m.mDestroyed) Send(m, "OnEnable");
            sPendingStart.Add(m);
        }

        /// <summary>Called when an object in the scene becomes active or inactive in the hierarchy.</summary>
        internal static void ActiveChanged(GameObject go, bool active)
        {
            if (sLoading != null) return;
            foreach (Component c in go.mComponents.ToArray())
            {
                if (!(c is MonoBehaviour m) || m.mDestroyed) continue;
                if (active)
                {
                    if (!m.mAwoken) Wake(m);
                    else if (m.mEnabled) Send(m, "OnEnable");
                }
                else if (m.mAwoken)
                {
                    if (m.mEnabled) Send(m, "OnDisable");
                    StopCoroutines(m);
                }
            }
            foreach (Transform child in go.transform.mChildren.ToArray())
                if (child.gameObject.mActiveSelf) ActiveChanged(child.gameObject, active);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (b is MonoBehaviour m && m.mAwoken && m.gameObject.activeInHierarchy)
                Send(m, m.mEnabled ? "OnEnable" : "OnDisable");
        }

        static void RunStarts()
        {
            bool any = true;
            while (any)
            {
                any = false;
                List<MonoBehaviour> pending = sPendingStart;
                sPendingStart = new List<MonoBehaviour>();
                foreach (MonoBehaviour m in pending)
                {
                    if (m.mDestroyed || m.mStarted) continue;
                    if (!m.mEnabled || !m.gameObject.activeInHierarchy) { sPendingStart.Add(m); continue; }
                    m.mStarted = true;
                    any = true;
                    Send(m, "Start");
                }
            }
        }

        #endregion

        #region Coroutines and invokes

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { mOwner = owner, mRoutine = routine };
            sCoroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            bool more;
            try { more = c.mRoutine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { c.mDone = true; return; }
            object y = c.mRoutine.Current;
            c.mWakeFrame = Frame + 1;
            c.mWakeTime = 0;
            c.mEndOfFrame = y is WaitForEndOfFrame;
            c.mWaitFor = y as Coroutine;
            if (y is WaitForSeconds w) c.mWakeTime = Time.sTime + w.mSeconds;
            if (c.mEndOfFrame) c.mWakeFrame = Frame;
            if (y is IEnumerator nested) c.mWaitFor = StartCoroutine(c.mOwner, nested);
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine c in sCoroutines.ToArray())
            {
                if (c.mDone || c.mEndOfFrame != endOfFrame || Frame < c.mWakeFrame || Time.sTime < c.mWakeTime) continue;
                if (c.mWaitFor != null && !c.mWaitFor.mDone) continue;
                if (c.mOwner.mDestroyed) { c.mDone = true; continue; }
                Advance(c);
            }
            sCoroutines.RemoveAll(c => c.mDone);
        }

        static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in sCoroutines)
                if (ReferenceEquals(c.mOwner, owner)) c.mDone = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            sInvokes.Add(new InvokeCall { mOwner = owner, mMethod = method, mTime = Time.sTime + time, mRepeat = repeat });
        }

        static void RunInvokes()
        {
            foreach (InvokeCall call in sInvokes.ToArray())
            {
                if (call.mOwner.mDestroyed) { sInvokes.Remove(call); continue; }
                if (Time.sTime < call.mTime) continue;
                if (call.mRepeat > 0f) call.mTime += call.mRepeat; else sInvokes.Remove(call);
                Send(call.mOwner, call.mMethod);
            }
        }

        #endregion

        #region Destroy and scene loads

        internal static void RequestLoad(int index) { sPendingLoad = index; }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            sDestroys.Add(new KeyValuePair<Object, double>(obj, t <= 0f ? -1 : Time.sTime + t));
        }

        static void RunDestroys()
        {
            foreach (KeyValuePair<Object, double> d in sDestroys.ToArray())
            {
                if (d.Value > Time.sTime) continue;
                sDestroys.Remove(d);
                DestroyNow(d.Key);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.mDestroyed) return;
            if (obj is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour m) Dispose(m, m.gameObject.activeInHierarchy);
                c.mDestroyed = true;
                c.gameObject.mComponents.Remove(c);
                return;
            }
            GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
            if (go is null) { obj.mDestroyed = true; return; }
            bool active = go.activeInHierarchy;
            go.transform.parent?.mChildren.Remove(go.transform);
            DestroyTree(go, active);
        }

        static void DestroyTree(GameObject go, bool active)
        {
            foreach (Component c in go.mComponents)
            {
                if (c is MonoBehaviour m) Dispose(m, active);
                c.mDestroyed = true;
            }
            go.mDestroyed = true;
            foreach (Transform child in go.transform.mChildren.ToArray())
                DestroyTree(child.gameObject, active && child.gameObject.mActiveSelf);
        }

        static void Dispose(MonoBehaviour m, bool active)
        {
            if (m.mAwoken)
            {
                if (active && m.mEnabled) Send(m, "OnDisable");
                Send(m, "OnDestroy");
            }
            m.mDestroyed = true;
            StopCoroutines(m);
        }

        static void Compact()
        {
            sObjects.RemoveAll(g => g.mDestroyed);
            sBehaviours.RemoveAll(m => m.mDestroyed);
        }

        #endregion

        #region Instantiate

        /// <summary>Clones the tree of original into the scene and returns what each source object became.</summary>
        internal static Dictionary<Object, Object> Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject copy = CloneTree(original, null, map, sources);
            if (!(original.transform.parent is null))
            {
                copy.transform.position = original.transform.position;
                copy.transform.rotation = original.transform.rotation;
            }
            foreach (Component src in sources) CopyFields(src, map[src], map);
            copy.name = original.name + "(Clone)";
            copy.mPrefab = false;
            if (sLoading != null) CollectForLoad(copy);
            else if (copy.activeInHierarchy) ActiveChanged(copy, true);
            return map;
        }

        static void CollectForLoad(GameObject go)
        {
            foreach (Component c in go.mComponents) if (c is MonoBehaviour m) sLoading.Add(m);
            foreach (Transform child in go.transform.mChildren) CollectForLoad(child.gameObject);
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject go = src.transform is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
            go.mPrefab = parent is null;
            go.tag = src.tag;
            go.layer = src.layer;
            go.mActiveSelf = src.mActiveSelf;
            if (!(parent is null)) go.transform.parent = parent;
            go.transform.CopyLocal(src.transform);
            map[src] = go;
            map[src.transform] = go.transform;
            foreach (Component c in src.mComponents)
            {
                if (c is Transform || c.mDestroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(n);
                if (n is MonoBehaviour m) sBehaviours.Add(m);
                map[c] = n;
                sources.Add(c);
            }
            foreach (Transform child in src.transform.mChildren.ToArray())
                if (!child.mDestroyed) CloneTree(child.gameObject, go.transform, map, sources);
            return go;
        }

        /// <summary>Copies the fields Unity serializes: public or [SerializeField], of serializable types.</summary>
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            for (Type t = src.GetType(); t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute), false) || !Serialized(f.FieldType)) continue;
                    if (!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), map));
                }
            }
        }

        static bool Serialized(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (typeof(Delegate).IsAssignableFrom(t) || t.IsInterface || t == typeof(object)) return false;
            // Nested containers such as int[][] or List<int[]>, and arrays of more than one rank,
            // pass here and are copied, though Unity's serializer skips such multilevel types.
            if (t.IsArray) return Serialized(t.GetElementType());
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && Serialized(t.GetGenericArguments()[0]);
            return t.IsValueType || t.GetCustomAttribute<SerializableAttribute>() != null;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            // A null field of a plain [Serializable] class stays null in the clone, while Unity's
            // serializer gives the clone a new instance of that class.
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Array a)
            {
                Array copy = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map), i);
                return copy;
            }
            if (v is IList list)
            {
                IList copy = (IList)Activator.CreateInstance(t);
                foreach (object e in list) copy.Add(CopyValue(e, map));
                return copy;
            }
            object instance = Activator.CreateInstance(t, true);
            CopyFields(v, instance, map);
            return instance;
        }

        #endregion

        #region Triggers

        /// <summary>Overlapping pairs in which one collider is a trigger get Enter, Stay while they
        /// overlap and Exit when they part, on both objects.</summary>
        static void RunTriggers()
        {
            // Unity sends trigger messages only when one of the two objects has a Rigidbody, and
            // tests the real collider shapes; here no Rigidbody is needed and each collider counts
            // as the axis-aligned box from GetBounds.
            List<Collider> live = new List<Collider>();
            List<Vector3[]> boxes = new List<Vector3[]>();
            List<int> receivers = new List<int>();
            foreach (GameObject go in sObjects)
            {
                if (go.mDestroyed || !go.activeInHierarchy || !go.InScene) continue;
                bool listens = false;
                foreach (Component c in go.mComponents)
                    if (c is MonoBehaviour m && (FindMessage(m.GetType(), "OnTriggerEnter") != null || FindMessage(m.GetType(), "OnTriggerStay") != null || FindMessage(m.GetType(), "OnTriggerExit") != null))
                        listens = true;
                foreach (Component c in go.mComponents)
                {
                    if (!(c is Collider col) || !col.enabled) continue;
                    col.GetBounds(out Vector3 min, out Vector3 max);
                    if (listens) receivers.Add(live.Count);
                    live.Add(col);
                    boxes.Add(new[] { min, max });
                }
            }
            Dictionary<long, Collider[]> now = new Dictionary<long, Collider[]>();
            foreach (int r in receivers)
            {
                for (int i = 0; i < live.Count; i++)
                {
                    Collider a = live[r], b = live[i];
                    if (ReferenceEquals(a.gameObject, b.gameObject) || !(a.isTrigger || b.isTrigger)) continue;
                    long key = Math.Min(a.mId, b.mId) * 100000000L + Math.Max(a.mId, b.mId);
                    if (now.ContainsKey(key) || !Overlap(boxes[r], boxes[i])) continue;
                    now[key] = new[] { a, b };
                }
            }
            foreach (KeyValuePair<long, Collider[]> pair in now)
                Notify(pair.Value, sTouching.ContainsKey(pair.Key) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (KeyValuePair<long, Collider[]> pair in sTouching)
                if (!now.ContainsKey(pair.Key) && pair.Value[0].Live && pair.Value[1].Live) Notify(pair.Value, "OnTriggerExit");
            sTouching = now;
        }

        static bool Overlap(Vector3[] a, Vector3[] b)
        {
            return a[0].x <= b[1].x && b[0].x <= a[1].x && a[0].y <= b[1].y && b[0].y <= a[1].y && a[0].z <= b[1].z && b[0].z <= a[1].z;
        }

        static void Notify(Collider[] pair, string message)
        {
            for (int side = 0; side < 2; side++)
            {
                Collider self = pair[side], other = pair[1 - side];
                if (!self.Live || !other.Live) return;
                foreach (Component c in self.gameObject.mComponents.ToArray())
                    if (c is MonoBehaviour m && !m.mDestroyed) Send(m, message, other);
            }
        }

        #endregion
    }
}
