/*
 * Pulses the attached object by scaling x and y to 0.9 and back, endlessly.
 */
using UnityEngine;

public class TEfect : MonoBehaviour {

    void Start () {
        // Each 0.7-second leg runs at constant speed; z scale stays unchanged.
        iTween.ScaleTo (this.gameObject, iTween.Hash ("x",0.9f,"y",0.9f,"time",0.7f,"easetype",iTween.EaseType.linear,"loopType",iTween.LoopType.pingPong));
    }

    void Update () {
    }
}
