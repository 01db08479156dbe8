/*
 * On level 1, this hides the jump, run, attack and defence buttons by scaling them to zero. It
 * restores them to full scale as this object enters tagged trigger checkpoints, and the first two
 * checkpoints also switch on the next checkpoint object.
 */
using UnityEngine;

public class Level1Only : MonoBehaviour
{
    public GameObject jumpB, RunB, AttackB, DefenceB, check2, check3;
    // Start is called before the first frame update
    void Start()
    {
        // Other levels leave the buttons at their scene scale, and the PlayerPrefs key "level" is
        // read only once at start.
        if (PlayerPrefs.GetInt("level")==1)
        {
            jumpB.GetComponent<RectTransform>().localScale = Vector3.zero;
            RunB.GetComponent<RectTransform>().localScale = Vector3.zero;
            AttackB.GetComponent<RectTransform>().localScale = Vector3.zero;
            DefenceB.GetComponent<RectTransform>().localScale = Vector3.zero;
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("check"))
        {
            // Disabling the entered trigger makes each checkpoint fire once, and activating check2
            // exposes the next trigger in the sequence.
            other.gameObject.SetActive(false);
            check2.SetActive(true);            
            RunB.GetComponent<RectTransform>().localScale = Vector3.one;
            DefenceB.GetComponent<RectTransform>().localScale = Vector3.one;
        }
        if (other.gameObject.CompareTag("check1"))
        {
            other.gameObject.SetActive(false);
            check3.SetActive(true);
            jumpB.GetComponent<RectTransform>().localScale = Vector3.one;            
        }
        if (other.gameObject.CompareTag("check2"))
        {
            other.gameObject.SetActive(false);            
            AttackB.GetComponent<RectTransform>().localScale = Vector3.one;
        }

    }
}
