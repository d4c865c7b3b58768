/*
 * A saw that an energy ball starts. After a 0.9 s wind-up it turns dynamic, gets pushed sideways
 * according to way, and breaks itself 4 s later. An explosion trigger breaks it at once. isExplode
 * marks a saw that is already breaking, and powerCenter checks it.
 */
using UnityEngine;

public class sawScript : MonoBehaviour
{

    public Sprite brokenSaw, brokenMotor, openMotor;
    public AudioClip lastSound;
    public bool isWork, isStarted, isExplode;
    public int way;

    void OnCollisionEnter2D(Collision2D col)
    {
        // isStarted makes the start one-shot. Energy balls that hit afterwards stay alive.
        if ((col.gameObject.tag == "energyBall") && (isStarted == false))
        {
            setWork();
            Destroy(col.gameObject);
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.tag == "explode")
        {
            // Drops any pending startSaw or timed brokeSaw, so the saw neither launches nor breaks
            // again on a timer.
            CancelInvoke();
            isExplode = true;
            brokeSaw();
        }
    }

    public void setWork()
    {
        isWork = true;
        isStarted = true;

        if (PlayerPrefs.GetInt("isSound") == 0)
        {
            GetComponent<AudioSource>().Play();
        }
        GetComponent<Animator>().SetTrigger("isWork");
        Invoke("startSaw", 0.9f);
    }

    void startSaw()
    {
        GetComponent<Rigidbody2D>().isKinematic = false;
        transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = openMotor;
        // way sets the direction, so 1 or -1 moves right or left, with a push of 450 units at any
        // frame rate.
        GetComponent<Rigidbody2D>().AddForce(Vector3.right * way * 450);
        Invoke("brokeSaw", 4);
    }

    public void brokeSaw()
    {
        // A saw that was never started and has not exploded ignores the call.
        if (isWork || isExplode)
        {
            if (PlayerPrefs.GetInt("isSound") == 0)
            {
                GetComponent<AudioSource>().clip = lastSound;
                GetComponent<AudioSource>().Play();
            }
            isExplode = true;

            GetComponent<Animator>().SetTrigger("isLast");
            transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().sprite = brokenMotor;
            // The object is removed 3 s later, leaving time for the last animation and sound.
            Destroy(gameObject, 3);
        }
    }



}
