/*
 * Blows up a barrel that an energy ball or saw hits, or that another script tells to explode. It
 * plays the animation, turns off the collider, spawns an explosion, spawns the parts 0.12 s later,
 * and removes the barrel 1 s after that.
 */
using UnityEngine;

public class barrelScript : MonoBehaviour {

    public GameObject explodeObj,explosion;
    private void OnCollisionEnter2D(Collision2D col)
    {
        // The object that hits the barrel is destroyed as well.
        if (col.gameObject.tag == "energyBall" || col.gameObject.tag == "saw")
        {
            Destroy(col.gameObject);
            setBarrelExplode();
        }
    }
    public void setBarrelExplode()
    {
        GetComponent<Animator>().SetTrigger("isExplode");
        // With the collider off, later hits and explosion triggers no longer reach this barrel, so
        // it explodes only once.
        GetComponent<BoxCollider2D>().enabled = false;

        Instantiate(explosion, transform.position, Quaternion.identity);
        Invoke("spawnParts", 0.12f);
    }
    void spawnParts()
    {
        Instantiate(explodeObj, transform.position, Quaternion.identity);

        Invoke("destroyBarrel", 1.0f);
    }
    void destroyBarrel()
    {
        Destroy(gameObject);
    }
}
