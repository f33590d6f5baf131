// Stand-in for the Unity player (the engine can't be had here): the scenes the host registers and the
// player loop that Unity runs around the scripts, at a fixed frame step. Not a Unity API; the host calls it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameStep = 0.02f;
        public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
        public static readonly List<GameObject> Objects = new List<GameObject>();
        public static bool Quit;

        static readonly List<KeyValuePair<MonoBehaviour, IEnumerator>> coroutines = new List<KeyValuePair<MonoBehaviour, IEnumerator>>();
        static readonly List<GameObject> destroyed = new List<GameObject>();
        static AsyncOperation sceneLoad;
        static int sceneToLoad;

        public static void LoadScene(int index)
        {
            Objects.Clear();
            coroutines.Clear();
            destroyed.Clear();
            Scenes[index]();
        }

        public static GameObject Find(string name) => Objects.FirstOrDefault(o => o.name == name);

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameStep) && !Quit; i++)
            {
                Frame();
            }
        }

        public static void Frame()
        {
            List<MonoBehaviour> behaviours = Objects.SelectMany(o => o.Components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.Started && b.isActiveAndEnabled))
            {
                behaviour.Started = true;
                Send(behaviour, "Start");
            }
            // Unlike Unity, which runs FixedUpdate as often as the fixed step fits into elapsed
            // scaled time, this stub runs it once per frame whenever the time scale is above zero.
            if (Time.timeScale > 0)
            {
                Send(behaviours, "FixedUpdate");
            }
            Send(behaviours, "Update");
            // Each coroutine advances one step per frame and its yielded value is ignored, so a
            // WaitForSeconds that would delay it in Unity does not here.
            foreach (var coroutine in coroutines.ToList().Where(c => c.Key.isActiveAndEnabled && !c.Value.MoveNext()))
            {
                coroutines.Remove(coroutine);
            }
            destroyed.ForEach(Remove);
            destroyed.Clear();
            if (sceneLoad != null)
            {
                LoadScene(sceneToLoad);
                sceneLoad.isDone = true;
                sceneLoad = null;
            }
            Input.Clear();
        }

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
            {
                coroutines.Add(new KeyValuePair<MonoBehaviour, IEnumerator>(owner, routine));
            }
        }

        internal static void Destroy(GameObject obj) => destroyed.Add(obj);

        internal static AsyncOperation LoadSceneAsync(int index)
        {
            sceneToLoad = index;
            return sceneLoad = new AsyncOperation();
        }

        static void Send(List<MonoBehaviour> behaviours, string message)
        {
            foreach (MonoBehaviour behaviour in behaviours.Where(b => b.Started && b.isActiveAndEnabled))
            {
                Send(behaviour, message);
            }
        }

        static void Send(MonoBehaviour behaviour, string message)
        {
            behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        static void Remove(GameObject obj)
        {
            Objects.Remove(obj);
            obj.transform.parent?.children.Remove(obj.transform);
            obj.transform.children.ToList().ForEach(c => Remove(c.gameObject));
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => Engine.LoadSceneAsync(sceneBuildIndex);
    }
}
