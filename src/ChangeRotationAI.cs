/*
 * Turns a stuck vehicle 30 degrees about its vertical axis. CheckRotation first runs 2 seconds
 * after Start and reschedules itself every 2 seconds. It turns the object when speed in mph is
 * under 1 (m/s times 2.23693629) and the body is not kinematic. A slow collision on a
 * Player-tagged object also turns it.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class ChangeRotationAI : MonoBehaviour {
    GameObject b;
    private bool now;


    // Use this for initialization
    void Start() {
        Invoke("CheckRotation", 2);

    }

    void OnCollisionEnter(Collision o) {
        if (this.gameObject.tag == "Player") {
            now = true;
            if (this.gameObject.GetComponent<Rigidbody>().velocity.magnitude * 2.23693629f < 1f) {
                now = true;
                this.gameObject.transform.localEulerAngles = new Vector3(0, this.gameObject.transform.localEulerAngles.y + 30, 0);
                // Cancelling before invoking again keeps one pending CheckRotation, so repeated
                // collisions don't stack timers.
                CancelInvoke("CheckRotation");
                Invoke("CheckRotation", 2);
            }
        }
    }

    void CheckRotation() {
        if (this.gameObject.GetComponent<Rigidbody>().velocity.magnitude * 2.23693629f < 1f && !this.gameObject.GetComponent<Rigidbody>().isKinematic) {
            this.gameObject.transform.localEulerAngles = new Vector3(0, this.gameObject.transform.localEulerAngles.y + 30, 0);
        }
        Invoke("CheckRotation", 2);
    }
}
