// Stand-in for Unity's scene loading and its frame loop: not Unity. The host hands in one builder per
// build index, which makes a scene's objects and sets their fields, and runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation
    {
        internal int scene, steps;

        public float progress { get { return steps / 10f; } }

        public bool isDone { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static Action[] builders;
        public static int buildIndex = -1;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(GameObject obj, float time)> doomed = new List<(GameObject, float)>();
        internal static bool building;
        private static AsyncOperation loading;

        // Both load at the end of the frame that asks; the asynchronous one shows progress first.
        public static void LoadScene(int sceneBuildIndex)
        {
            loading = new AsyncOperation { scene = sceneBuildIndex, steps = 9 };
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            return loading = new AsyncOperation { scene = sceneBuildIndex };
        }

        // Runs one frame and tells whether it ended by loading a scene.
        public static bool Frame()
        {
            Time.frameCount++;
            Time.time += Time.deltaTime;
            Each(null);
            if (Time.timeScale > 0)
            {
                Each("FixedUpdate");
                foreach (Rigidbody body in Object.FindObjectsOfType(typeof(Rigidbody)))
                    if (!body.isKinematic) body.position += body.velocity * Time.deltaTime;
            }
            Each("Update");
            foreach (MonoBehaviour behaviour in Live()) behaviour.Resume();
            GUI.labels.Clear();
            Each("OnGUI");
            foreach (var d in doomed.ToArray())
            {
                if (d.time > Time.time) continue;
                doomed.Remove(d);
                Object.DestroyImmediate(d.obj);
            }
            if (loading == null || loading.steps++ < 9) return false;
            Load(loading);
            return true;
        }

        private static void Load(AsyncOperation operation)
        {
            loading = null;
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            doomed.Clear();
            building = true;
            builders[operation.scene]();
            building = false;
            buildIndex = operation.scene;
            foreach (GameObject o in objects.ToArray()) o.Awaken();
            operation.isDone = true;
        }

        // Start runs before a behaviour's first message of a frame.
        private static void Each(string message)
        {
            foreach (MonoBehaviour behaviour in Live())
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                if (message != null) behaviour.Call(message);
            }
        }

        private static IEnumerable<MonoBehaviour> Live()
        {
            return objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray())
                .Where(b => b.enabled && !b.gameObject.destroyed && b.gameObject.activeInHierarchy);
        }
    }
}
