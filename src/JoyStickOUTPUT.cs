/*
 * Each physics step reads the joystick's horizontal axis and sets the GameManager's left and right
 * movement flags from it.
 */
using UnityEngine;
using UnityEngine.UI;
using CnControls;

public class JoyStickOUTPUT : MonoBehaviour
{
    private float Horizontal = 0f;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void FixedUpdate()
    {
        Horizontal = CnInputManager.GetAxis("Horizontal");

        // Only a deflection beyond 0.8 either way counts, so a value like -0.5 leaves both flags
        // false.
        if (Horizontal < -0.8)
        {
            GameManager.Instance.MovLeft = true;
        }
        else
        {
            GameManager.Instance.MovLeft = false;
        }
        if (Horizontal > 0.8)
        {

            GameManager.Instance.MovRight = true;
        }
        else
        {
            GameManager.Instance.MovRight = false;
        }
    }
}
