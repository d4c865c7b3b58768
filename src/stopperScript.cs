using UnityEngine;

public class stopperScript : MonoBehaviour
{

    public bool doorState;
    

    public void runStopper()
    {
        if (PlayerPrefs.GetInt("isSound") == 0)
        {
            GetComponent<AudioSource>().Play();
        }
        // Every call flips the state, so calling it twice restores it.
        doorState = !doorState;

        if (doorState)
        {
            GetComponent<Animator>().SetTrigger("isOpen");
            // The collider stays on for 0.5 s while the open animation plays.
            Invoke("setCollider", 0.5f);
        }
        else
        {
            GetComponent<Animator>().SetTrigger("isClose");
            // When closing, the collider is enabled at once, with no delay, and a pending open no
            // longer turns it off.
            CancelInvoke("setCollider");
            GetComponent<BoxCollider2D>().enabled = true;
        }
    }

    void setCollider()
    {
        GetComponent<BoxCollider2D>().enabled = false;
    }
}
