// Stand-in for the Unity engine's scene objects (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform): only what the scripts call, plus what the
// example needs to build a scene. World and local space are one: a parent only keeps its children.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        // False when null or destroyed, as the engine's objects test.
        public static implicit operator bool(Object o) => (object)o != null && !o.destroyed;

        // Copies a GameObject, with shallow copies of its components, into the scene.
        public static T Instantiate<T>(T original) where T : Object {
            var source = original as GameObject;
            var copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
            copy.SetActive(source.activeSelf);
            foreach (var c in source.components) {
                copy.Attach((Component)c.MemberwiseClone());
            }
            return copy as T;
        }

        // A GameObject leaves the scene; a component leaves its object.
        public static void Destroy(Object obj) {
            if (obj is Component c) {
                c.gameObject.components.Remove(c);
            }
            PlayerLoop.Scene.Remove(obj as GameObject);
            if ((object)obj != null) {
                obj.destroyed = true;
            }
        }
    }

    public class GameObject : Object {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform => (Transform)components[0];

        public GameObject(string name) {
            this.name = name;
            Attach(new Transform());
            PlayerLoop.Scene.Add(this);
        }

        // A Transform, such as a UI object's RectTransform, takes the place of the one there.
        internal T Attach<T>(T c) where T : Component {
            c.gameObject = this;
            if (c is Transform && components.Count > 0) {
                components[0] = c;
            } else {
                components.Add(c);
            }
            return c;
        }

        public T AddComponent<T>() where T : Component, new() => Attach(new T());
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;
        public bool CompareTag(string value) => tag == value;

        // Calls that method, public or not, on each of the object's behaviours.
        public void SendMessage(string methodName, object value) {
            foreach (var b in components.OfType<MonoBehaviour>().ToArray()) {
                PlayerLoop.Call(b, methodName, value);
            }
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool started;
        // Invokes (a method's name) and coroutines (a routine), each with the game time it is due.
        readonly List<(string method, IEnumerator routine, float due)> pending = new List<(string, IEnumerator, float)>();

        public static void print(object message) => System.Console.WriteLine(message);

        public void Invoke(string methodName, float time) => pending.Add((methodName, null, Time.time + time));

        public void CancelInvoke(string methodName) => pending.RemoveAll(p => p.method == methodName);

        // Runs the routine to its first yield at once.
        public void StartCoroutine(IEnumerator routine) => Step(routine);

        public void StopAllCoroutines() => pending.RemoveAll(p => p.routine != null);

        void Step(IEnumerator routine) {
            if (routine.MoveNext()) {
                pending.Add((null, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
            }
        }

        internal void RunPending() {
            var due = pending.FindAll(p => p.due <= Time.time);
            pending.RemoveAll(p => p.due <= Time.time);
            foreach (var p in due) {
                if (p.routine != null) {
                    Step(p.routine);
                } else {
                    PlayerLoop.Call(this, p.method);
                }
            }
        }
    }

    public class Transform : Component {
        public Vector3 position;
        public Quaternion rotation = Quaternion.Euler(0, 0, 0);
        public Vector3 localScale = Vector3.one;
        readonly List<Transform> children = new List<Transform>();

        public Vector3 localEulerAngles {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value.x, value.y, value.z);
        }
        public Vector3 forward => rotation * Vector3.forward;

        public void Translate(Vector3 translation) => position += rotation * translation;
        public void Rotate(Vector3 eulers) => rotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);

        public void LookAt(Transform target) {
            var d = target.position - position;
            rotation = Quaternion.Euler(Mathf.Rad2Deg * System.MathF.Atan2(-d.y, System.MathF.Sqrt(d.x * d.x + d.z * d.z)), Mathf.Rad2Deg * System.MathF.Atan2(d.x, d.z), 0);
        }

        public Transform GetChild(int index) => children[index];
        public void SetParent(Transform parent) => parent.children.Add(this);
    }

    // A UI object's transform.
    public class RectTransform : Transform {
    }
}
