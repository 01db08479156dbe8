/*
 * Throws a copy of the fidget prefab from the hand when the shoot button is pressed. Shoot sets a
 * flag, hides the button and restores it after 0.5 seconds. The next Update spawns the projectile
 * 2 units ahead of the hand, moving at 80 units per second along the hand's forward.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class MainScript : MonoBehaviour
{

    public GameObject ShootingButton;
    public GameObject ThrowSound; 

    public GameObject hand;
    public GameObject fidget;
	
	private GameObject Projectile;

    

    private bool shooting;

    int FidgetCount;
	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(shooting)
		{
			Projectile = Instantiate (fidget);
			Projectile.transform.position = hand.transform.position + hand.transform.forward*2;
			Projectile.transform.rotation = hand.transform.rotation;
            Projectile.GetComponent<Rigidbody>().velocity = hand.transform.forward * 80f;
            // Clearing the flag here means several Shoot calls within one frame still spawn only
            // one projectile.
            shooting = false;
		}
	}
	
	public void Shoot()
	{
		shooting = true;
		ShootingButton.GetComponent<RectTransform> ().localScale = Vector3.zero;
		StartCoroutine (buttonOn());
	}

	IEnumerator buttonOn()
	{
		yield return new WaitForSeconds (0.5f);
        ShootingButton.GetComponent<RectTransform> ().localScale = Vector3.one;
	}

	
}
