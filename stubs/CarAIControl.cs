// Stand-in for Standard Assets' car AI: while enabled and given a target, it turns the car to face
// the target and drives the car's body toward it at a fixed speed.
using UnityEngine;

namespace UnityStandardAssets.Vehicles.Car {
    public class CarAIControl : MonoBehaviour {
        const float speed = 10;
        Transform target;

        public void SetTarget(Transform target) {
            this.target = target;
        }

        void FixedUpdate() {
            if (target) {
                transform.LookAt(target);
                GetComponent<Rigidbody>().velocity = transform.forward * speed;
            }
        }
    }
}
