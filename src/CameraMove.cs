using UnityEngine;

public class CameraMove : MonoBehaviour {
    public GameObject Cycle;

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        // Moves right at 3 units per second in local space, then re-aims at Cycle every frame.
        transform.Translate(Vector3.right * Time.deltaTime * 3f);
        transform.LookAt(Cycle.transform);
    }
}
