/*
 * A laser bomb that bounces off walls with sparks and sound. It ends on its third collision of any
 * kind, and it refills the gun when it passes through a battery pickup.
 */
using UnityEngine;

public class laserBombScript : MonoBehaviour
{

    public GameObject sparky;
    public GameObject lastSparky;
    Vector3 force;
    Quaternion rot;

    int hitCounter = 3;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnCollisionEnter2D(Collision2D col)
    {

        // Every collision counts, including non-wall ones. The third takes the count to 0 and ends
        // the bomb below.
        hitCounter -= 1;

        if (((col.gameObject.tag == "wall")) && (hitCounter > 0))
        {
            if (PlayerPrefs.GetInt("isSound") == 0)
            {
                GetComponent<AudioSource>().Play();
            }
            Instantiate(sparky, gameObject.transform.position, Quaternion.identity);
        }
        else if (hitCounter == 0)
        {
            Instantiate(lastSparky, gameObject.transform.position, Quaternion.identity);
            Destroy(gameObject);
        }


    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if ((col.gameObject.tag == "batteryUp"))
        {
            Destroy(col.gameObject);
            GameObject.Find("Gun").GetComponent<gunScript>().batteryUp();
        }
    }
}
