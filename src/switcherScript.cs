/*
 * Works as a two-way switch: hitting the left or right trigger flips the shared direction flags,
 * animates the switch and its grandparent, and passes the new direction to switcherParent. The
 * flags are static, so every switcherScript shares them and the last Start to run sets their
 * starting values.
 */
using UnityEngine;

public class switcherScript : MonoBehaviour {
    public bool leftWay;
    public bool rightWay;
    public static bool isLeft;
    public static bool isRight;
	void Start () {
        isLeft = leftWay;
        isRight = rightWay;
	}

    private void OnCollisionEnter2D(Collision2D col)
    {
        if (PlayerPrefs.GetInt("isSound") == 0)
        {
            transform.parent.gameObject.transform.parent.gameObject.GetComponent<AudioSource>().Play();
        }
        if (this.gameObject.tag == "leftSW")
        {
            if (!isRight)
            {
                isLeft = false;
                isRight = true;
                transform.parent.GetComponent<Animator>().SetTrigger("isSw");
                transform.parent.gameObject.transform.parent.GetComponent<Animator>().SetTrigger("isSW");
            }
        }else if(this.gameObject.tag == "rightSW")
        {
            if (!isLeft)
            {
                isRight = false;
                isLeft = true;
                transform.parent.GetComponent<Animator>().SetTrigger("isRw");
                transform.parent.gameObject.transform.parent.GetComponent<Animator>().SetTrigger("isRW");
            }
        }
        // Runs on every collision, even when the flags did not change, so the grandparent always
        // receives the current isRight.
        transform.parent.gameObject.transform.parent.GetComponent<switcherParent>().setWorker(isRight);
    }
}
