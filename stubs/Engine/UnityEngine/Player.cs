// Stand-in for the Unity player loop, with the host's side of it (not a Unity API): the host builds
// the scene, calls Load once, then Frame for every frame.
using System.Collections;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Player
    {
        sealed class Routine
        {
            public IEnumerator body;
            public object wait;
            public int frame;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static int frame;

        public static bool running { get; private set; }
        public static bool quit { get; internal set; }

        /// <summary>Forgets the scene and the loop's state, once sent requests have ended.</summary>
        public static void Reset()
        {
            WWW.WaitForAll();
            objects.Clear();
            invokes.Clear();
            routines.Clear();
            running = quit = false;
            frame = 0;
            Time.time = 0;
            Input.touching = false;
            Input.NextFrame();
        }

        /// <summary>Loads the built scene: Awake on every active object.</summary>
        public static void Load()
        {
            running = true;
            foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList()) Wake(root);
        }

        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.NextFrame();
            // Only Awake, Start, Update and Invoke targets are called here, whereas Unity also
            // sends OnEnable, LateUpdate and other messages.
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.started))
            {
                behaviour.started = true;
                Message(behaviour, "Start");
            }
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => b.started)) Message(behaviour, "Update");
            foreach (Routine routine in routines.ToList())
                if (routine.wait is WaitForEndOfFrame || (routine.wait is WWW www ? www.isDone : routine.frame < frame)) Step(routine);
            foreach (var invoke in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(invoke);
                Message(invoke.owner, invoke.method);
            }
            Input.key = KeyCode.None;
            if (quit) WWW.WaitForAll();
        }

        static List<MonoBehaviour> Behaviours() =>
            Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled && b.woke).ToList();

        internal static void Wake(GameObject gameObject)
        {
            if (!gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().Where(b => !b.woke).ToList())
            {
                behaviour.woke = true;
                Message(behaviour, "Awake");
            }
            foreach (Transform child in gameObject.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static void StartCoroutine(IEnumerator body)
        {
            // Routines are not tied to a behaviour here, so they keep running after its object is
            // deactivated or removed, whereas Unity stops them.
            var routine = new Routine { body = body };
            routines.Add(routine);
            Step(routine);
        }

        static void Step(Routine routine)
        {
            try
            {
                if (routine.body.MoveNext())
                {
                    routine.wait = routine.body.Current;
                    routine.frame = frame;
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
            routines.Remove(routine);
        }

        /// <summary>A message of the loop: an exception is printed and the loop goes on.</summary>
        static void Message(MonoBehaviour behaviour, string methodName)
        {
            MethodInfo method = Method(behaviour, methodName);
            if (method == null || !behaviour.gameObject.activeInHierarchy) return;
            try { Call(behaviour, method, null); }
            catch (Exception e) { Console.WriteLine(e); }
        }

        internal static MethodInfo Method(object target, string methodName) =>
            target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

        /// <summary>Invokes by reflection, throwing what the method threw.</summary>
        internal static object Call(object target, MethodInfo method, object[] args)
        {
            try { return method.Invoke(target, args); }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
        }
    }
}
