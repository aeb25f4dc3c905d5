// Stand-in for the host side of the Unity engine: the scene's objects, the frame loop (Start,
// Update, coroutines), Time, Application and SceneManager. The console example drives it; it
// renders nothing and runs no physics. Not the engine; see README.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class HideInInspector : Attribute
    {
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "city-game-data")).FullName; }
        }

        public static void Quit()
        {
            EngineHost.quitCalled = true;
        }
    }

    public static class EngineHost
    {
        public const float FrameTime = 0.05f;
        public static List<GameObject> objects = new List<GameObject>();
        public static bool quitCalled;
        private static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        private static int sceneToLoad = -1;
        private static int frame;
        private static List<Routine> routines = new List<Routine>();
        private static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int afterFrame;
            public float until;
        }

        public static void RegisterScene(int index, Action build)
        {
            scenes[index] = build;
        }

        // The scene's objects go and the builder makes them anew; statics stay.
        public static void LoadScene(int index)
        {
            sceneToLoad = -1;
            objects.Clear();
            routines.Clear();
            scenes[index]();
        }

        internal static void LoadSceneAtEndOfFrame(int index)
        {
            sceneToLoad = index;
        }

        public static void Run(float seconds)
        {
            for (int count = (int)Math.Round(seconds / FrameTime); count > 0; count--)
            {
                Frame();
            }
        }

        // One frame: Start for scripts that have not started, Update for all, then the
        // coroutines that are due (a wait ends on the frame nearest its time), then a scene load
        // that was asked for.
        public static void Frame()
        {
            frame++;
            Time.time = frame * FrameTime;
            List<MonoBehaviour> scripts = objects.Where(each => each.activeInHierarchy)
                .SelectMany(each => each.GetComponents<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour script in scripts)
            {
                if (!script.started && script.isActiveAndEnabled)
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            foreach (MonoBehaviour script in scripts)
            {
                if (script.started && script.isActiveAndEnabled)
                {
                    Send(script, "Update");
                }
            }
            foreach (Routine routine in routines.ToList())
            {
                if (!routine.owner.gameObject.activeInHierarchy)
                {
                    routines.Remove(routine);
                }
                else if (frame > routine.afterFrame && Time.time + FrameTime / 2 > routine.until)
                {
                    Step(routine);
                }
            }
            if (sceneToLoad >= 0)
            {
                LoadScene(sceneToLoad);
            }
        }

        // A coroutine runs to its first yield at once.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Step(new Routine { owner = owner, body = body });
        }

        private static void Step(Routine routine)
        {
            routines.Remove(routine);
            try
            {
                if (!routine.body.MoveNext())
                {
                    return;
                }
            }
            catch (Exception error)
            {
                Console.Error.WriteLine("error in " + routine.owner + ": " + error);
                return;
            }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.afterFrame = frame;
            routine.until = wait == null ? 0 : Time.time + wait.seconds;
            routines.Add(routine);
        }

        // Calls a script's method by name, private too; an IEnumerator result runs as a
        // coroutine. Like Unity, an error is logged and the game goes on.
        internal static void Send(MonoBehaviour script, string methodName, params object[] args)
        {
            MethodInfo method = ScriptMethod(script.GetType(), methodName, args.Length);
            if (method == null)
            {
                return;
            }
            try
            {
                IEnumerator routine = method.Invoke(script, args) as IEnumerator;
                if (routine != null)
                {
                    StartCoroutine(script, routine);
                }
            }
            catch (TargetInvocationException error)
            {
                Console.Error.WriteLine("error in " + script + "." + methodName + ": " + error.InnerException);
            }
        }

        // The script's method of that name and number of parameters, private too, or null.
        public static MethodInfo ScriptMethod(Type scriptType, string methodName, int argumentCount)
        {
            string key = scriptType.FullName + "." + methodName + "/" + argumentCount;
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
            {
                method = scriptType.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(each => each.Name == methodName && each.GetParameters().Length == argumentCount);
                methods[key] = method;
            }
            return method;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // As in Unity, the load happens at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            EngineHost.LoadSceneAtEndOfFrame(sceneBuildIndex);
        }
    }
}
