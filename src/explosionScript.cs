/*
 * Explosion effect that plays its sound, lights bombs and pushes them away, and sets off barrels
 * that touch its trigger. It lasts 1 s.
 */
using UnityEngine;

public class explosionScript : MonoBehaviour {

    // Use this for initialization
    void Start () {
        if (PlayerPrefs.GetInt("isSound") == 0)
        {
            GetComponent<AudioSource>().Play();

        }
        // The collider turns off after 0.4 s, so only objects that enter within that time are
        // affected.
        Invoke("setCollider",0.4f);
        Invoke("destroyThis", 1f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    private void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "bomb")
        {
            col.gameObject.GetComponent<bombScript>().setBomb();
            // The push equals the offset from the centre times 230/60, about 3.83, so a bomb 1
            // unit away gets an impulse of about 3.83 and farther bombs are pushed harder.
            col.gameObject.GetComponent<Rigidbody2D>().AddForceAtPosition(
               (col.gameObject.transform.position-transform.position)* (230f / 60) , col.transform.position, ForceMode2D.Impulse);
        }
        else if(col.gameObject.tag == "barrel")
        {
            col.gameObject.GetComponent<barrelScript>().setBarrelExplode();
        }
    }
    void setCollider()
    {
        GetComponent<CircleCollider2D>().enabled = false;
    }
    void destroyThis()
    {
        Destroy(gameObject);
    }
}
