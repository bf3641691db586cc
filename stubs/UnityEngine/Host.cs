// A plain stand-in for the Unity engine, written for this project: the frame loop, scenes, prefabs,
// destroys and coroutines, and the host's side of input, that the Unity player runs around the
// scripts. The host program calls the public members here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// The live scene objects, in creation order; prefabs and destroyed objects are not here.
        /// </summary>
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<(GameObject target, float due)> doomed = new List<(GameObject, float)>();
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake, int frame)> coroutines = new List<(MonoBehaviour, IEnumerator, float, int)>();
        static float time;
        static int frame;

        public static bool QuitRequested;
        public static bool PointerOverUI;

        public static void RegisterScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        /// <summary>
        /// Takes the object and its children out of the scene: no callbacks, finds or physics, but
        /// Instantiate makes live copies of it.
        /// </summary>
        public static void KeepAsPrefab(GameObject prefab)
        {
            objects.Remove(prefab);
            foreach (Transform child in prefab.transform.children)
            {
                KeepAsPrefab(child.gameObject);
            }
        }

        public static void Press(string buttonName)
        {
            Input.held.Add(buttonName);
            Input.pressed.Add(buttonName);
        }

        public static void Release(string buttonName)
        {
            Input.held.Remove(buttonName);
            Input.released.Add(buttonName);
        }

        public static void MoveMouse(float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
        }

        public static void Scroll(float dy)
        {
            Input.mouseScrollDelta = new Vector2(0, dy);
        }

        /// <summary>
        /// One frame of step seconds: Awake, Start, Update, coroutines, physics, then destroys.
        /// </summary>
        public static void RunFrame(float step)
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            foreach (MonoBehaviour script in Live<MonoBehaviour>())
            {
                Awake(script);
            }
            foreach (MonoBehaviour script in Live<MonoBehaviour>().Where(s => !s.started))
            {
                if (Runs(script))
                {
                    script.started = true;
                    Send(script, "Start");
                }
            }
            foreach (MonoBehaviour script in Live<MonoBehaviour>().Where(s => s.started))
            {
                if (Runs(script))
                {
                    Send(script, "Update");
                }
            }
            coroutines.RemoveAll(c => c.owner.IsGone);
            foreach (var c in coroutines.Where(c => c.frame < frame && time >= c.wake).ToList())
            {
                coroutines.Remove(c);
                if (!c.owner.IsGone)
                {
                    Resume(c.owner, c.routine);
                }
            }
            Physics.Step(Time.deltaTime);
            foreach (var d in doomed.Where(d => time >= d.due).ToList())
            {
                doomed.Remove(d);
                Kill(d.target);
            }
            Input.pressed.Clear();
            Input.released.Clear();
            Input.mouseScrollDelta = new Vector2(0, 0);
        }

        static bool Runs(Component script)
        {
            return !script.IsGone && script.gameObject.activeInHierarchy;
        }

        internal static List<T> Live<T>() where T : class
        {
            return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();
        }

        internal static void Awake(MonoBehaviour script)
        {
            if (!script.awoken)
            {
                script.awoken = true;
                Send(script, "Awake");
            }
        }

        internal static void Send(GameObject target, string method, object argument)
        {
            foreach (MonoBehaviour script in target.GetComponents<MonoBehaviour>())
            {
                Send(script, method, argument);
            }
        }

        /// <summary>
        /// Calls a callback found by name, public or private, as Unity does; an exception is written
        /// to standard error and the frame goes on.
        /// </summary>
        static void Send(MonoBehaviour script, string method, params object[] arguments)
        {
            MethodInfo callback = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (callback == null)
            {
                return;
            }
            try
            {
                callback.Invoke(script, callback.GetParameters().Length == 0 ? null : arguments);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException, script.GetType().Name + "." + method);
            }
        }

        static void Report(Exception e, string where)
        {
            Console.Error.WriteLine(e.GetType().Name + ": " + e.Message + " in " + where);
        }

        /// <summary>
        /// Starts or resumes a coroutine and runs it to the next yield: null waits a frame,
        /// WaitForSeconds that many scaled seconds.
        /// </summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            try
            {
                if (routine.MoveNext())
                {
                    float wait = routine.Current is WaitForSeconds w ? w.seconds : 0;
                    coroutines.Add((owner, routine, time + wait, frame));
                }
            }
            catch (Exception e)
            {
                Report(e, owner.GetType().Name + " coroutine");
            }
        }

        internal static void Destroy(GameObject target, float delay)
        {
            doomed.Add((target, time + delay));
        }

        static void Kill(GameObject target)
        {
            target.destroyed = true;
            objects.Remove(target);
            target.transform.Attach(null);
            foreach (Transform child in target.transform.children.ToList())
            {
                Kill(child.gameObject);
            }
        }

        internal static void LoadScene(string name)
        {
            foreach (GameObject root in objects.Where(o => o.transform.parent is null && !o.kept).ToList())
            {
                Kill(root);
            }
            Console.WriteLine("scene " + name);
            if (scenes.TryGetValue(name, out Action builder))
            {
                builder();
            }
        }
    }
}
