/*
 * Bomb with a 2.6 s fuse. It is lit by an energy ball hit or by an explosion, shows and plays its
 * first child, then swaps itself for the explosion prefab.
 */
using UnityEngine;

public class bombScript : MonoBehaviour {

    public GameObject explode;
    bool isActive;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void setBomb()
    {
        // isActive keeps later hits or explosions from restarting the fuse.
        if (!isActive)
        {
            transform.GetChild(0).gameObject.SetActive(true);
            transform.GetChild(0).gameObject.GetComponent<AudioSource>().Play();

            GetComponent<Animator>().SetTrigger("isWork");
            isActive = true;
            Invoke("destroyBomb",2.6f);
        }
    }
    void destroyBomb()
    {
        // The new explosion can light nearby bombs and barrels, so explosions spread in a chain.
        Instantiate(explode,transform.position,Quaternion.identity);
        Destroy(gameObject);

    }
    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "energyBall")
        {
            setBomb();
        }
    }
}
