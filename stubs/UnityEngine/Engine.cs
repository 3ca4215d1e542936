// Stand-in for Unity's player loop: script messages, coroutines, destroys and time. Engine is driven by the start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public bool atEndOfFrame;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        private static readonly List<Object> pendingDestroys = new List<Object>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        private static int frameCount;

        // Destroys every object, kept ones too, and starts the clock anew.
        public static void Reset()
        {
            objects.ToList().ForEach(DestroyNow);
            pendingDestroys.Clear();
            routines.Clear();
            DG.Tweening.DOTween.tweens.Clear();
            SceneManager.Reset();
            Time.time = 0f;
            Time.timeScale = 1f;
        }

        public static void Frame(float delta)
        {
            frameCount++;
            Time.deltaTime = delta * Time.timeScale;
            Time.time += Time.deltaTime;

            SceneManager.RunPendingLoad();

            foreach (Component component in Live())
            {
                if (!component.started && component.awoken)
                {
                    component.started = true;
                    Send(component, "Start");
                }
            }
            Live().Where(item => item.started).ToList().ForEach(item => Send(item, "Update"));
            RunRoutines(false);
            Live().Where(item => item.started).ToList().ForEach(item => Send(item, "LateUpdate"));
            RunRoutines(true);

            while (pendingDestroys.Count > 0)
            {
                Object obj = pendingDestroys[0];
                pendingDestroys.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        private static List<Component> Live()
        {
            return components.Where(item => !item.destroyed && item.gameObject.activeInHierarchy && (!(item is Behaviour) || ((Behaviour)item).enabled)).ToList();
        }

        internal static void Destroy(Object obj)
        {
            pendingDestroys.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed)
            {
                return;
            }

            GameObject gameObject = obj as GameObject;
            if (gameObject != null)
            {
                gameObject.transform.children.ToList().ForEach(item => DestroyNow(item.gameObject));
                gameObject.components.ToList().ForEach(DestroyNow);
                gameObject.transform.Detach();
                gameObject.destroyed = true;
                objects.Remove(gameObject);
                return;
            }

            Component component = obj as Component;
            if (component is null)
            {
                obj.destroyed = true;
                return;
            }
            if (component.awoken)
            {
                Send(component, "OnDestroy");
            }
            component.destroyed = true;
            components.Remove(component);
            if (!(component is Transform))
            {
                component.gameObject.components.Remove(component);
            }
        }

        internal static void AwakeHierarchy(GameObject gameObject)
        {
            if (!gameObject.activeSelf || gameObject.destroyed)
            {
                return;
            }
            gameObject.components.ToList().ForEach(item =>
            {
                if (gameObject.activeInHierarchy)
                {
                    Awake(item);
                }
            });
            gameObject.transform.children.ToList().ForEach(item => AwakeHierarchy(item.gameObject));
        }

        internal static void Awake(Component component)
        {
            if (!component.awoken)
            {
                component.awoken = true;
                Send(component, "Awake");
            }
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { owner = owner, body = body });
        }

        private static void Step(Routine routine)
        {
            if (routine.owner == null || !routine.body.MoveNext())
            {
                return;
            }
            // Any yield other than WaitForEndOfFrame resumes on the next frame here,
            // WaitForSeconds included. Unity instead waits the given seconds.
            routine.atEndOfFrame = routine.body.Current is WaitForEndOfFrame;
            routine.frame = frameCount;
            routines.Add(routine);
        }

        private static void RunRoutines(bool atEndOfFrame)
        {
            List<Routine> due = routines.Where(item => item.atEndOfFrame == atEndOfFrame && (atEndOfFrame || item.frame < frameCount)).ToList();
            routines.RemoveAll(due.Contains);
            due.ForEach(Step);
        }

        // Calls a script message by name, whatever its access, as Unity does.
        private static void Send(Component component, string message)
        {
            Type type = component.GetType();
            if (!messages.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type current = type; current != null && method == null; current = current.BaseType)
                {
                    method = current.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(type, message)] = method;
            }
            if (method != null && !component.destroyed)
            {
                try
                {
                    method.Invoke(component, null);
                }
                catch (TargetInvocationException exception)
                {
                    // A script's exception leaves Frame and ends the run here. Unity logs it and
                    // goes on with other scripts and the next frame.
                    System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(exception.InnerException).Throw();
                }
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }

        public static float deltaTime { get; internal set; }

        public static float timeScale { get; set; } = 1f;
    }

    public static class Screen
    {
        public static int width
        {
            // Always 1080 here, and height is always 1920, whereas Unity reports the actual screen
            // or window size.
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }
    }
}
