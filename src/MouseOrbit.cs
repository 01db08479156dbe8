/*
 * Orbits this transform around target at a fixed distance, driven by the CnControls axes
 * "Horizontl" and "Verticl". Drag input adds up into yaw x and pitch y, and pitch is clamped to
 * yMinLimit..yMaxLimit degrees.
 */
using UnityEngine;

public class MouseOrbit : MonoBehaviour
{

    public Transform target;
    public float distance = 10.0f;

    public float xSpeed = 250.0f;
    public float ySpeed = 120.0f;

    public float yMinLimit = -20f;
    public float yMaxLimit = 80f;

    private float x = 0.0f;
    private float y = 0.0f;

    void LateUpdate()
    {
        float dragX = CnControls.CnInputManager.GetAxis ("Horizontl");
        float dragY = CnControls.CnInputManager.GetAxis ("Verticl");
        
        if (target)
        {
            x += dragX * Time.deltaTime *4;
            y -= dragY * Time.deltaTime *4;

            y = ClampAngle(y, yMinLimit, yMaxLimit);

            Quaternion rotation = Quaternion.Euler(y, x, 0);
            // Rotating (0, 0, -distance) puts the camera behind the target along its view. With no
            // rotation and distance 10, it sits 10 units down -Z from the target.
            Vector3 position = rotation * new Vector3(0.0f, 0.0f, -distance) + target.position;

            transform.rotation = rotation;
            transform.position = position;

        }
        else
        {
            Cursor.visible = true;
        }
    }

    static float ClampAngle(float angle, float min, float max)
    {
        // Wrapping by one turn first brings a value like 370 back to 10 before it is clamped to
        // the range.
        if (angle < -360F)
            angle += 360F;
        if (angle > 360F)
            angle -= 360F;
        return Mathf.Clamp(angle, min, max);
    }
}
