// Stand-in for the iTween package: ScaleTo tweens an object's x and y scale linearly, on the object
// itself, from where it stands over `time` seconds of game time, and back and forth for pingPong.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
    public enum EaseType { linear }
    public enum LoopType { pingPong }

    Vector3 from, to;
    float time, elapsed;
    bool pingPong;

    // Keys are read in any case.
    public static Hashtable Hash(params object[] args) {
        var hash = new Hashtable(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < args.Length; i += 2) {
            hash[args[i]] = args[i + 1];
        }
        return hash;
    }

    public static void ScaleTo(GameObject target, Hashtable args) {
        var tween = target.AddComponent<iTween>();
        tween.from = target.transform.localScale;
        tween.to = new Vector3((float)args["x"], (float)args["y"], tween.from.z);
        tween.time = (float)args["time"];
        tween.pingPong = args["looptype"] is LoopType.pingPong;
    }

    void Update() {
        elapsed += Time.deltaTime;
        float t = pingPong ? 1 - Math.Abs(elapsed / time % 2 - 1) : Math.Min(elapsed / time, 1);
        transform.localScale = from + (to - from) * t;
    }
}
