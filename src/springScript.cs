/*
 * Bounces bomb-tagged objects upward on contact, with an animation and, when the isSound
 * preference is 0, a sound.
 */
using UnityEngine;

public class springScript : MonoBehaviour {

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (col.gameObject.tag == "bomb")
        {
            if (PlayerPrefs.GetInt("isSound") == 0)
            {
                this.GetComponent<AudioSource>().Play();
            }
            // Zeroing the velocity first makes every bounce the same, whatever the incoming speed.
            col.gameObject.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
            col.gameObject.GetComponent<Rigidbody2D>().AddForce(Vector3.up * (20000f / 60));
            this.GetComponent<Animator>().SetTrigger("isWork");
        }
    }
}
