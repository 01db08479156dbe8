// Stand-in for the rest of the Unity engine that the scripts call: time, stored settings, bodies,
// contacts, sound, the cursor and scene loading. Nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine {
    public static class Time {
        // deltaTime is the frame's seconds times timeScale; time is the game time they add up to.
        public static float deltaTime, time, timeScale = 1;
    }

    // Kept in memory only.
    public static class PlayerPrefs {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    // The player loop moves a body that is not kinematic by its velocity each frame.
    public class Rigidbody : Component {
        public Vector3 velocity;
        public bool isKinematic;
    }

    public class Collision {
    }

    public class Collider : Component {
    }

    public class AudioSource : Behaviour {
        public bool isPlaying;

        public void Play() => isPlaying = true;
    }

    public static class AudioListener {
        public static bool pause;
    }

    public static class Cursor {
        public static bool visible = true;
    }

    public class WaitForSeconds {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public static class Application {
        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);
    }
}

namespace UnityEngine.SceneManagement {
    public static class SceneManager {
        // The scene asked for takes effect after the current frame; lastLoaded is -1 until then.
        internal static int asked = -1;
        public static int lastLoaded = -1;

        public static void LoadScene(int sceneBuildIndex) => asked = sceneBuildIndex;
    }
}

// The scripts say `using UnityEngine.UI;` and call nothing in it.
namespace UnityEngine.UI {
}
