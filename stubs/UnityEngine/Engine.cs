// Stand-in for the Unity engine's player loop and scene loading: the host (example/, tests/) registers
// scene builders, starts a scene and runs frames; the game's scripts only see the lifecycle it drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Threading;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FRAME_TIME = 1f / 60f;

        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<GameObject> scene = new List<GameObject>();
        private static readonly List<GameObject> kept = new List<GameObject>();
        private static readonly List<Component> toAwake = new List<Component>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static bool building;
        private static string levelToLoad;

        public static string sceneName { get; private set; }
        public static bool quitRequested { get; internal set; }

        public static void register(string name, Action builder) => builders[name] = builder;

        /// <summary>Starts the program afresh on the named scene: nothing of an earlier start is kept.</summary>
        public static void start(string name)
        {
            foreach (GameObject go in kept.Concat(scene).ToList())
                destroy(go);
            kept.Clear();
            coroutines.Clear();
            Time.time = 0;
            Input.clear();
            quitRequested = false;
            levelToLoad = null;
            load(name);
        }

        private static void load(string name)
        {
            foreach (GameObject go in scene.ToList())
                destroy(go);
            sceneName = name;
            building = true;
            builders[name]();
            building = false;
            List<Component> built = toAwake.ToList();
            toAwake.Clear();
            awake(built);
        }

        /// <summary>
        /// One frame: Start on new components, the host's input (a button's click, as Unity's event
        /// system handles it), Update on active behaviours, then coroutine steps.
        /// </summary>
        public static void frame(Action input = null)
        {
            Time.time += FRAME_TIME;
            List<Component> fresh;
            while ((fresh = findAll<Component>().Where(c => !c.started).ToList()).Count > 0)
            {
                foreach (Component component in fresh)
                {
                    component.started = true;
                    // Start runs here on each new component of an active object, even on a
                    // behaviour whose enabled is false, whereas Unity calls Start only on enabled
                    // scripts.
                    if (component is MonoBehaviour && component)
                        call(component, "Start");
                }
            }
            input?.Invoke();
            foreach (MonoBehaviour behaviour in findAll<MonoBehaviour>().ToList())
            {
                if (behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy)
                    call(behaviour, "Update");
            }
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                // A coroutine whose object is inactive is only paused and resumes once the object
                // is active again, whereas Unity stops the coroutines of a deactivated object.
                if (!coroutine.owner)
                    coroutines.Remove(coroutine);
                else if (coroutine.owner.gameObject.activeInHierarchy && coroutine.ready())
                    step(coroutine);
            }
            Input.clear();
            if (coroutines.Any(c => c.waitingOn is WWW www && !www.isDone))
                Thread.Sleep(TimeSpan.FromSeconds(FRAME_TIME));
            if (levelToLoad != null)
            {
                string name = levelToLoad;
                levelToLoad = null;
                load(name);
            }
        }

        public static void run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FRAME_TIME) && !quitRequested; i++)
                frame();
        }

        /// <summary>The objects of the current scene and those kept through loads; prefab templates are not among them.</summary>
        public static IEnumerable<GameObject> sceneObjects() => kept.Concat(scene).ToList();

        public static IEnumerable<T> findAll<T>() =>
            sceneObjects().Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<T>();

        /// <summary>Takes an object and its children out of the scene, to serve as a prefab template.</summary>
        public static void makePrefab(GameObject template)
        {
            foreach (GameObject go in hierarchy(template))
            {
                scene.Remove(go);
                toAwake.RemoveAll(c => c.gameObject == go);
            }
        }

        internal static void loadLevel(string name) => levelToLoad = name;

        internal static void join(GameObject go) => scene.Add(go);

        internal static void keep(GameObject root)
        {
            foreach (GameObject go in hierarchy(root))
            {
                if (scene.Remove(go))
                    kept.Add(go);
            }
        }

        internal static void destroy(GameObject root)
        {
            foreach (GameObject go in hierarchy(root))
            {
                go.destroyed = true;
                scene.Remove(go);
                kept.Remove(go);
            }
        }

        internal static Component create(Type type, GameObject go)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = go;
            go.components.Add(component);
            return component;
        }

        internal static void awakeLater(Component component)
        {
            if (building)
                toAwake.Add(component);
            else
                awake(new[] { component });
        }

        internal static void awake(IEnumerable<Component> components)
        {
            foreach (Component component in components.ToList())
            {
                // Awake is not held back for inactive objects here, whereas Unity calls Awake only
                // once the object is active in the hierarchy.
                if (component.awoken || !component)
                    continue;
                component.awoken = true;
                if (component is MonoBehaviour)
                    call(component, "Awake");
            }
        }

        /// <summary>
        /// Copies a hierarchy as Instantiate does: each component's fields are copied, and references
        /// into the copied hierarchy point at the copy. The map takes each original to its copy.
        /// </summary>
        internal static GameObject cloneHierarchy(GameObject source, Dictionary<object, object> map)
        {
            List<GameObject> originals = hierarchy(source);
            foreach (GameObject original in originals)
            {
                var copy = new GameObject(original.name) { tag = original.tag, activeSelfValue = original.activeSelfValue };
                map[original] = copy;
                map[original.transform] = copy.transform;
                foreach (Component component in original.components.Where(c => !(c is Transform)))
                    map[component] = create(component.GetType(), copy);
            }
            foreach (GameObject original in originals)
            {
                var copy = (Transform)map[original.transform];
                copy.localPosition = original.transform.localPosition;
                copy.localScale = original.transform.localScale;
                if (original != source)
                {
                    copy.parentValue = (Transform)map[original.transform.parentValue];
                    copy.parentValue.children.Add(copy);
                }
                foreach (Component component in original.components.Where(c => !(c is Transform)))
                    copyFields(component, (Component)map[component], map);
            }
            return (GameObject)map[source];
        }

        private static void copyFields(Component from, Component to, Dictionary<object, object> map)
        {
            for (Type type = from.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(from);
                    // Every instance field is copied, private and non-serialized ones too, whereas
                    // Unity's Instantiate copies only serialized fields and leaves the rest at
                    // their defaults.
                    field.SetValue(to, value != null && map.TryGetValue(value, out object copy) ? copy : value);
                }
            }
        }

        private static List<GameObject> hierarchy(GameObject root)
        {
            var all = new List<GameObject> { root };
            foreach (Transform child in root.transform.children)
                all.AddRange(hierarchy(child.gameObject));
            return all;
        }

        private static void call(Component component, string methodName)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes);
            try
            {
                method?.Invoke(component, null);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static Coroutine startCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(coroutine);
            step(coroutine);
            return coroutine;
        }

        private static void step(Coroutine coroutine)
        {
            if (coroutine.routine.MoveNext())
            {
                coroutine.waitingOn = coroutine.routine.Current;
                if (coroutine.waitingOn is WaitForSeconds wait)
                    coroutine.resumeAt = Time.time + wait.seconds;
            }
            else
            {
                coroutine.done = true;
                coroutines.Remove(coroutine);
            }
        }
    }
}
