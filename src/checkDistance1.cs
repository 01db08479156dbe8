/*
 * Points an AI car either at the player or at a waypoint. Every frame it measures the distance to
 * player. Within 15 units CarAIControl targets the player, and otherwise it targets WayPoint.
 */
using UnityEngine;
using UnityStandardAssets.Vehicles.Car;

public class checkDistance1 : MonoBehaviour
{
    public GameObject player;
    public GameObject WayPoint;

    float xDist;
    float Distance;
    float y_euler;
    bool once;

    // Use this for initialization
    void Start()
    {
        once = false;
    }

    // Update is called once per frame
    void Update()
    {
        Distance = Vector3.Distance(player.transform.position, gameObject.transform.position);

        // Vector3.Distance is never negative, so the lower bound always holds.
        if (Distance >= -15 && Distance <= 15)
        {
            // The component is disabled, given its target and enabled again every frame, even when
            // the target has not changed.
            gameObject.GetComponent<CarAIControl>().enabled = false;
            gameObject.GetComponent<CarAIControl>().SetTarget(player.transform);
            gameObject.GetComponent<CarAIControl>().enabled = true;
        }
        else
        {
            gameObject.GetComponent<CarAIControl>().enabled = false;
            gameObject.GetComponent<CarAIControl>().SetTarget(WayPoint.transform);
            gameObject.GetComponent<CarAIControl>().enabled = true;
        }
    }
}
