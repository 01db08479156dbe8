// Stand-in for the Unity engine's player loop: the scene's objects, and one call that plays a frame.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
    public static class PlayerLoop {
        public static readonly List<GameObject> Scene = new List<GameObject>();

        // Plays one frame; true when a scene load took effect after it.
        public static bool Frame(float seconds) {
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Each("Start");
            Each("FixedUpdate");
            foreach (var body in Scene.Where(g => g.activeSelf).Select(g => g.GetComponent<Rigidbody>()).Where(b => b && !b.isKinematic)) {
                body.transform.position += body.velocity * Time.deltaTime;
            }
            Each("Update");
            Each(nameof(MonoBehaviour.RunPending));
            Each("LateUpdate");
            if (SceneManager.asked < 0) {
                return false;
            }
            Clear();
            SceneManager.lastLoaded = SceneManager.asked;
            SceneManager.asked = -1;
            return true;
        }

        // The scene's objects go; what is static, such as the GameManager singleton, stays.
        public static void Clear() {
            Scene.ForEach(g => g.destroyed = true);
            Scene.Clear();
        }

        // Start runs once for each enabled behaviour on an active object, before its other callbacks.
        static void Each(string callback) {
            foreach (var g in Scene.ToArray()) {
                foreach (var b in g.components.OfType<MonoBehaviour>().ToArray()) {
                    if (g && g.activeSelf && b && b.enabled && b.started != (callback == "Start")) {
                        b.started = true;
                        Call(b, callback);
                    }
                }
            }
        }

        // Finds the callback by name, public or not, as the engine does.
        internal static void Call(MonoBehaviour b, string method, object value = null) {
            var m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }
}
