// Stand-in for the Unity engine's player loop (host): registered scenes, the frame with Awake,
// Start and Update, coroutines, end-of-frame destruction and scene loading, and Instantiate's copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // host: every live object in creation order, the scene builders by index, the loaded index.
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        public static int scene { get; private set; }

        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static int? loading;
        static readonly List<Routine> routines = new List<Routine>();
        static bool building;
        static int frame;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public string name;
            public float until;
            public int frame;
            public bool done;
        }

        // host: one frame of 1/60 s; input delivers the host's input and messages.
        public static void Frame(Action input = null)
        {
            frame++;
            // Every frame lasts exactly 1/60 s before scaling, so deltaTime is timeScale / 60 (a
            // timeScale of 0.5 gives 1/120), unlike Unity, where it is the measured time of the
            // last frame.
            Time.deltaTime = Time.timeScale / 60f;
            Time.time += Time.deltaTime;
            input?.Invoke();
            List<MonoBehaviour> scripts = objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started && Live(s)))
            {
                script.started = true;
                Wake(script);
                Call(script, "Start");
            }
            foreach (MonoBehaviour script in scripts.Where(s => s.started && Live(s)))
            {
                Call(script, "Update");
            }
            foreach (Routine routine in routines.ToList())
            {
                GameObject owner = routine.owner.gameObject;
                if (owner.destroyed || !owner.activeInHierarchy)
                {
                    routine.done = true;
                }
                else if (!routine.done && routine.frame < frame && Time.time >= routine.until)
                {
                    Step(routine);
                }
            }
            routines.RemoveAll(r => r.done);
            Input.pressed = false;
            foreach (GameObject gone in doomed.ToList())
            {
                gone.transform.parent?.children.Remove(gone.transform);
                foreach (GameObject o in Tree(gone))
                {
                    o.destroyed = true;
                    objects.Remove(o);
                }
            }
            doomed.Clear();
            if (loading is int index)
            {
                loading = null;
                Build(index);
            }
        }

        // Every object of the old scene goes; Awake runs on every active script before any Start.
        static void Build(int index)
        {
            foreach (GameObject o in objects)
            {
                o.destroyed = true;
            }
            objects.Clear();
            routines.Clear();
            scene = index;
            building = true;
            scenes[index]();
            building = false;
            foreach (Component component in objects.SelectMany(o => o.components).ToList())
            {
                Wake(component);
            }
        }

        static bool Live(MonoBehaviour script)
        {
            return script.enabled && !script.gameObject.destroyed && script.gameObject.activeInHierarchy;
        }

        internal static void Wake(Component component)
        {
            if (component is MonoBehaviour script && !building && !script.awoken && script.gameObject.activeInHierarchy)
            {
                script.awoken = true;
                Call(script, "Awake");
            }
        }

        // Calls a script's method by name, private ones too; what it throws is printed and the frame goes on.
        internal static object Call(MonoBehaviour script, string method, object value = null)
        {
            MethodInfo info = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                return info?.Invoke(script, info.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine(script.GetType().Name + "." + method + ": " + e.InnerException.GetType().Name + ": " + e.InnerException.Message);
                return null;
            }
        }

        // The body runs up to its first yield at once.
        internal static void Run(MonoBehaviour owner, IEnumerator body, string name)
        {
            if (body != null)
            {
                Routine routine = new Routine { owner = owner, body = body, name = name };
                routines.Add(routine);
                Step(routine);
            }
        }

        internal static void Stop(MonoBehaviour owner, string name)
        {
            foreach (Routine routine in routines.Where(r => r.owner == owner && r.name == name))
            {
                routine.done = true;
            }
        }

        // yield null or 0 waits for the next frame; WaitForSeconds waits scaled time.
        static void Step(Routine routine)
        {
            routine.frame = frame;
            try
            {
                routine.done = !routine.body.MoveNext();
                // Any yielded value but WaitForSeconds, a nested IEnumerator included, waits just
                // one frame, whereas Unity runs a yielded IEnumerator as a coroutine of its own
                // and waits for it to end.
                routine.until = routine.body.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
            }
            catch (Exception e)
            {
                Console.WriteLine(routine.owner.GetType().Name + ": " + e.GetType().Name + ": " + e.Message);
                routine.done = true;
            }
        }

        static IEnumerable<GameObject> Tree(GameObject root)
        {
            return new[] { root }.Concat(root.transform.children.SelectMany(child => Tree(child.gameObject)));
        }

        // Instantiate: a root copy at the original's world place, children keeping their names, and
        // field references into the copied tree pointing at the copies.
        internal static GameObject Copy(GameObject original)
        {
            var copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject root = Clone(original, null, copies);
            root.name = original.name + "(Clone)";
            root.transform.localPosition = original.transform.position;
            root.transform.localRotation = original.transform.rotation;
            root.transform.localScale = original.transform.lossyScale;
            foreach (var pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    if (type == typeof(MonoBehaviour))
                    {
                        continue;
                    }
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        // Every instance field is copied, private and unserialized ones included,
                        // while MonoBehaviour's own flags are skipped so the copy is woken afresh;
                        // Unity copies only serialized fields.
                        field.SetValue(pair.Value, Map(field.GetValue(pair.Key), copies));
                    }
                }
            }
            foreach (Component component in copies.Values.OfType<Component>().ToList())
            {
                Wake(component);
            }
            return root;
        }

        static GameObject Clone(GameObject original, Transform parent, Dictionary<object, object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, activeSelf = original.activeSelf };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.parentTransform = parent;
            parent?.children.Add(copy.transform);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            copy.transform.localScale = original.transform.localScale;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                copies[component] = copy.Add((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (Transform child in original.transform.children)
            {
                Clone(child.gameObject, copy.transform, copies);
            }
            return copy;
        }

        // A list gets one of its own, and a renderer's material is its own.
        static object Map(object value, Dictionary<object, object> copies)
        {
            if (value != null && copies.TryGetValue(value, out object copy))
            {
                return copy;
            }
            if (value is Material material)
            {
                return new Material { color = material.color };
            }
            // Arrays are not copied, so the original and the clone share one array object, unlike
            // Unity, where the clone's serialized array is its own.
            if (value is IList list && !(value is Array))
            {
                IList own = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    own.Add(Map(item, copies));
                }
                return own;
            }
            return value;
        }
    }
}
