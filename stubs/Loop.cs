// Stand-in for Unity's player loop: message calls, instantiation, destruction and coroutines.
// It is not the engine. One frame: Start, FixedUpdate and the physics step, Update, coroutines,
// LateUpdate, then the destroys that are due.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Exception> errors = new List<Exception>();
        static readonly List<(Object obj, float due)> destroys = new List<(Object, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static int frame;
        static float fixedAccum;

        internal static void Reset()
        {
            objects.Clear(); coroutines.Clear(); errors.Clear(); destroys.Clear();
            frame = 0; fixedAccum = 0;
        }

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            return methods[(type, name)] = m;
        }

        /// <summary>Calls a message; an exception is logged and the loop goes on, as in Unity.</summary>
        internal static object Call(MonoBehaviour b, string name, object arg = null)
        {
            var m = Find(b.GetType(), name);
            if (m == null) return null;
            try { return m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 1 ? new[] { arg } : null, null); }
            catch (Exception e) { Report(e); return null; }
        }

        static void Report(Exception e)
        {
            errors.Add(e);
            Console.Error.WriteLine(e);
        }

        /// <summary>Awake once the script is live, then OnEnable/OnDisable as it starts or stops running.</summary>
        internal static void Sync(Component c)
        {
            if (!(c is MonoBehaviour b)) return;
            bool live = !b.destroyed && b.gameObject.Live;
            if (live && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
            bool run = live && b.enabled && !b.destroyed;
            if (run && !b.active) { b.active = true; Call(b, "OnEnable"); }
            else if (!run && b.active) { b.active = false; Call(b, "OnDisable"); }
        }

        internal static void SyncTree(GameObject go)
        {
            foreach (var c in go.components.ToList()) Sync(c);
            foreach (var child in go.transform.children.ToList()) SyncTree(child.gameObject);
        }

        /// <summary>Copies the object, its components' serialized fields and its children; references into the copied tree point at the copies.</summary>
        internal static T Clone<T>(T original, Vector3? position, Quaternion? rotation) where T : Object
        {
            var src = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            var copy = CopyTree(src, null, map);
            foreach (var pair in map.ToList())
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, pair.Value, map);
            copy.transform.position = position ?? src.transform.position;
            copy.transform.rotation = rotation ?? src.transform.rotation;
            copy.name = src.name + "(Clone)";
            SyncTree(copy);
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { tag = src.tag, layer = src.layer };
            go.m_Active = src.activeSelf;
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.m_LocalPosition = src.transform.m_LocalPosition;
            go.transform.m_LocalRotation = src.transform.m_LocalRotation;
            go.transform.m_LocalScale = src.transform.m_LocalScale;
            if (parent != null) go.transform.SetParentRaw(parent);
            foreach (var c in src.components.Skip(1).Where(c => !c.destroyed))
            {
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.Attach(go);
                map[c] = n;
            }
            foreach (var child in src.transform.children) CopyTree(child.gameObject, go.transform, map);
            return go;
        }

        /// <summary>Unity's rule: public and [SerializeField] fields of scripts, the whole state of engine components.</summary>
        static IEnumerable<FieldInfo> Serialized(Type type)
        {
            for (Type t = type; t != typeof(Component); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && (f.IsPublic || t.Assembly == typeof(Engine).Assembly || f.IsDefined(typeof(SerializeField))))
                        yield return f;
        }

        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (var f in Serialized(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        /// <summary>As the serializer does for a new script: its lists, arrays and strings are empty, not null.</summary>
        internal static void InitSerialized(Component c)
        {
            foreach (var f in Serialized(c.GetType()).Where(f => f.GetValue(c) == null))
            {
                if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
                else if (f.FieldType == typeof(string)) f.SetValue(c, "");
                else if (typeof(IList).IsAssignableFrom(f.FieldType) && !f.FieldType.IsAbstract) f.SetValue(c, Activator.CreateInstance(f.FieldType));
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map)
        {
            if (v is Object o) return map.TryGetValue(o, out var m) ? m : v;
            if (v is Array a)
            {
                var n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
                return n;
            }
            if (v is IList l && v.GetType().IsGenericType)
            {
                var n = (IList)Activator.CreateInstance(v.GetType());
                foreach (var e in l) n.Add(CopyValue(e, map));
                return n;
            }
            return v;
        }

        internal static void Destroy(Object obj, float t)
        {
            if (!(obj is null)) destroys.Add((obj, Time.time + t));
        }

        static void Kill(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToList()) Kill(child.gameObject);
                foreach (var c in go.components.ToList()) Kill(c);
                go.destroyed = true;
                go.transform.parent?.children.Remove(go.transform);
                objects.Remove(go);
                return;
            }
            var comp = (Component)obj;
            if (comp is MonoBehaviour b)
            {
                if (b.active) { b.active = false; Call(b, "OnDisable"); }
                if (b.awoken) Call(b, "OnDestroy");
            }
            comp.destroyed = true;
            if (!(comp is Transform)) comp.gameObject.components.Remove(comp);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Runs to the next yield: null waits a frame, WaitForSeconds that many seconds of scaled time.</summary>
        static void Step(Coroutine c)
        {
            c.lastFrame = frame;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Report(e); more = false; }
            if (!more) { coroutines.Remove(c); return; }
            // Any yield other than WaitForSeconds, including a nested coroutine, waits one frame
            // here. Unity waits for a nested coroutine to finish.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0f;
        }

        static List<MonoBehaviour> Running() => objects.Where(o => o.Live)
            .SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.active).ToList();

        static void RunStarts()
        {
            foreach (var b in Running())
                if (!b.started && b.active)
                {
                    b.started = true;
                    if (Call(b, "Start") is IEnumerator routine) StartCoroutine(b, routine);
                }
        }

        static void Each(string message)
        {
            foreach (var b in Running())
                if (b.started && b.active && !b.destroyed) Call(b, message);
        }

        internal static void Frame(float dt)
        {
            frame++;
            Input.BeginFrame();
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            RunStarts();
            fixedAccum += Time.deltaTime;
            // Nothing caps the number of fixed steps in one frame; Unity limits catch-up through
            // Time.maximumDeltaTime.
            while (Time.fixedDeltaTime > 0 && fixedAccum >= Time.fixedDeltaTime - 1e-6f)
            {
                fixedAccum -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Each("FixedUpdate");
                // Unlike Unity, no OnTriggerEnter2D or OnCollisionEnter2D follows this step.
                Physics2D.Step(objects.Where(o => o.Live).ToList());
                Time.inFixedStep = false;
            }
            RunStarts();
            Each("Update");
            foreach (var c in coroutines.ToList())
            {
                if (!coroutines.Contains(c)) continue;
                if (c.owner.destroyed || !c.owner.gameObject.Live) coroutines.Remove(c);
                else if (c.lastFrame != frame && Time.time >= c.resumeAt - 1e-4f) Step(c);
            }
            Each("LateUpdate");
            foreach (var d in destroys.ToList())
                if (d.due <= Time.time + 1e-4f) { destroys.Remove(d); Kill(d.obj); }
        }
    }
}
