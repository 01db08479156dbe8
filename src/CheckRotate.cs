using UnityEngine;

public class CheckRotate : MonoBehaviour {
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Turns 2.25 degrees (45 × 0.05) about x each frame, so the speed depends on frame rate.
        gameObject.transform.Rotate(new Vector3(45, 0, 0) * 0.05f);
    }
}
