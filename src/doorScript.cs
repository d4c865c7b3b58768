/*
 * Opens and closes a door made of two child leaves, 0 and 1. Each leaf gets an animator trigger
 * and its collider switched, and the sound plays only when "isSound" is 0.
 */
using UnityEngine;

public class doorScript : MonoBehaviour {
    public void openDoor()
    {
        if (PlayerPrefs.GetInt("isSound") == 0)
        {
            GetComponent<AudioSource>().Play();

        }
        transform.GetChild(0).GetComponent<Animator>().SetTrigger("isOpen");
        // Turning off the colliders lets objects pass through the open leaves. closeDoor turns
        // them back on.
        transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = false;

        transform.GetChild(1).GetComponent<Animator>().SetTrigger("isOpen");
        transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = false;


    }
    public void closeDoor()
    {
        if (PlayerPrefs.GetInt("isSound") == 0)
        {
            GetComponent<AudioSource>().Play();

        }
        transform.GetChild(0).GetComponent<Animator>().SetTrigger("isClose");
        transform.GetChild(0).GetComponent<BoxCollider2D>().enabled = true;
        transform.GetChild(1).GetComponent<Animator>().SetTrigger("isClose");
        transform.GetChild(1).GetComponent<BoxCollider2D>().enabled = true;


    }
}
