// Stand-in for the Unity player loop and scene loading, with the host's handle on them (Engine,
// which Unity doesn't have): a plain replacement, not Unity.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60;
        internal const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Object> destroyQueue = new List<Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<int, (string name, Action build)> scenes = new Dictionary<int, (string, Action)>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        internal static int pendingScene = -1;
        internal static SceneManagement.Scene activeScene;
        internal static bool inFixedUpdate;
        internal static float realtime;
        static float fixedTime;
        static int frameCount;

        public static bool QuitRequested { get; internal set; }

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public float wake;
        }

        // Build index, the name that SceneManager.GetActiveScene reports, and the code that builds it.
        public static void AddScene(int buildIndex, string name, Action build)
        {
            scenes[buildIndex] = (name, build);
        }

        // As a scene file does: sets fields, private ones too, by name and value pairs.
        public static void Set(object target, params object[] namesAndValues)
        {
            for (int i = 0; i < namesAndValues.Length; i += 2)
            {
                FieldInfo field = null;
                for (Type type = target.GetType(); field == null; type = type.BaseType)
                {
                    field = type.GetField((string)namesAndValues[i], Flags);
                }
                object value = namesAndValues[i + 1];
                if (field.FieldType.IsEnum && value is string name)
                {
                    value = Enum.Parse(field.FieldType, name);
                }
                else if (field.FieldType.IsPrimitive)
                {
                    value = Convert.ChangeType(value, field.FieldType);
                }
                field.SetValue(target, value);
            }
        }

        // Keeps a GameObject and its children out of the scene: it gets no calls, only clones.
        public static void MakePrefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform)
            {
                MakePrefab(child.gameObject);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !QuitRequested; i--)
            {
                Frame();
            }
        }

        public static void Reset()
        {
            KillAll();
            destroyQueue.Clear();
            routines.Clear();
            scenes.Clear();
            pendingScene = -1;
            Time.timeScale = 1;
            Time.time = 0;
            fixedTime = 0;
            QuitRequested = false;
            Physics2D.contacts.Clear();
            InputSystem.InputSystem.Reset();
            LeanTween.tweens.Clear();
        }

        public static void Frame()
        {
            if (pendingScene >= 0)
            {
                LoadPendingScene();
            }
            frameCount++;
            realtime += FrameTime;
            Time.frameDeltaTime = FrameTime * Time.timeScale;
            Time.time += Time.frameDeltaTime;
            // Awake and OnEnable run at the start of the next frame for behaviours added since the
            // last one; Unity calls them inside AddComponent or Instantiate on an active object.
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
                if (behaviour.enabled)
                {
                    Call(behaviour, "OnEnable");
                }
            }
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            for (fixedTime += Time.frameDeltaTime; fixedTime >= Time.fixedDeltaTime - 1e-5f; fixedTime -= Time.fixedDeltaTime)
            {
                inFixedUpdate = true;
                Send("FixedUpdate");
                Physics2D.Step(Time.fixedDeltaTime);
                inFixedUpdate = false;
            }
            Send("Update");
            foreach (Routine routine in routines.ToArray())
            {
                // A routine ends only when its owner is destroyed or its body finishes; unlike
                // Unity, deactivating the owner's object doesn't stop it.
                if (!routine.owner || (frameCount > routine.frame && Time.time >= routine.wake && !Advance(routine)))
                {
                    routines.Remove(routine);
                }
            }
            LeanTween.Update(FrameTime);
            Send("LateUpdate");
            foreach (Object o in destroyQueue.ToArray())
            {
                Kill(o);
            }
            destroyQueue.Clear();
        }

        static void LoadPendingScene()
        {
            KillAll();
            activeScene = new SceneManagement.Scene { name = scenes[pendingScene].name, buildIndex = pendingScene };
            pendingScene = -1;
            scenes[activeScene.buildIndex].build();
        }

        static void KillAll()
        {
            foreach (GameObject gameObject in objects.ToArray())
            {
                Kill(gameObject);
            }
        }

        static void Kill(Object o)
        {
            if (o is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform)
                {
                    Kill(child.gameObject);
                }
                // OnDisable is called but OnDestroy never is, while Unity calls OnDestroy on each
                // awoken behaviour it destroys.
                foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => b.awoken && b.enabled && gameObject.activeInHierarchy).ToArray())
                {
                    Call(behaviour, "OnDisable");
                }
                gameObject.transform.SetParent(null);
                gameObject.components.ForEach(c => c.destroyed = true);
                objects.Remove(gameObject);
            }
            else if (o is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            o.destroyed = true;
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Advance(routine))
            {
                routines.Add(routine);
            }
        }

        // Runs a coroutine to its next yield; false once it has ended.
        static bool Advance(Routine routine)
        {
            if (!Invoke(routine.owner, () => routine.body.MoveNext()))
            {
                return false;
            }
            routine.frame = frameCount;
            // Any yield other than WaitForSeconds, a nested coroutine included, resumes on the
            // next frame; Unity waits for a nested coroutine to finish.
            routine.wake = Time.time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
            return true;
        }

        // The components of type T on active objects.
        internal static T[] Live<T>()
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
        }

        static void Send(string message)
        {
            foreach (MonoBehaviour behaviour in Live<MonoBehaviour>().Where(b => b.enabled && b.started))
            {
                Call(behaviour, message);
            }
        }

        // Sends a message with one argument to every behaviour of an object, as collisions do.
        internal static void Send(GameObject gameObject, string message, Type argumentType, object argument)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                Call(behaviour, message, argumentType, argument);
            }
        }

        static void Call(MonoBehaviour behaviour, string message, Type argumentType = null, object argument = null)
        {
            var key = (behaviour.GetType(), message, argumentType);
            if (!methods.TryGetValue(key, out MethodInfo method))
            {
                Type[] types = argumentType == null ? Type.EmptyTypes : new[] { argumentType };
                methods[key] = method = behaviour.GetType().GetMethod(message, Flags, null, types, null);
            }
            if (method != null)
            {
                Invoke(behaviour, () => method.Invoke(behaviour, argumentType == null ? null : new[] { argument }));
            }
        }

        // As Unity does, an exception in a script is logged and the loop goes on.
        internal static bool Invoke(object owner, Func<object> body)
        {
            try
            {
                return body() is bool result && result;
            }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException ? e.InnerException : e;
                Console.Error.WriteLine(owner.GetType().Name + ": " + inner);
                return false;
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
        internal static float frameDeltaTime;

        /// <summary>
        /// Inside FixedUpdate this still reads the frame's time, while Unity returns the fixed time
        /// there.
        /// </summary>
        public static float time { get; internal set; }

        // Inside FixedUpdate it reads the fixed step, as in Unity.
        public static float deltaTime
        {
            get { return Engine.inFixedUpdate ? fixedDeltaTime : frameDeltaTime; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        // Loaded at the start of the next frame, after this frame's destroys.
        public static void LoadScene(int sceneBuildIndex)
        {
            Engine.pendingScene = sceneBuildIndex;
        }

        public static Scene GetActiveScene()
        {
            // Before the first scene loads this is the default Scene, with a null name and build
            // index 0; in Unity a scene is always active.
            return Engine.activeScene;
        }
    }
}
