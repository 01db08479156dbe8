using UnityEngine;

public class enemyControl : MonoBehaviour
{

    public GameObject icon; 
    public GameObject enemy;
    // Start is called before the first frame update

    private bool once = true;

    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Polled each frame; the icon is removed once, after v_AIController leaves the enemy.
        if (enemy.GetComponent<Invector.v_AIController>() == null && once == true && icon != null)
        {

            Destroy(icon);
            once = false;

        }
    }
}
