/*
 * Drives a gun that draws an aiming line each frame and fires bouncing laser bombs, three per
 * charge. bulletCounter counts the shots left. The parent's children 1 to 3 form a charge display
 * that fire steps down and batteryUp refills. Sounds play only while the "isSound" pref is 0.
 */
using UnityEngine;

public class gunScript : MonoBehaviour
{

    RaycastHit2D hit;
    Ray2D ray;
    public GameObject laserBomb;
    public GameObject laserBombPos;
    public LineRenderer gunRay;
    public AudioClip fireClip;
    public AudioClip emptyClip;
    public int bulletCounter = 3;

    void Start()
    {
    }

    void Update()
    {

        // The ray runs 15 units along the muzzle's right axis. A miss leaves hit.point at zero,
        // which the check below uses to collapse the line onto the muzzle.
        hit = Physics2D.Raycast(laserBombPos.transform.position, laserBombPos.transform.right, 15f);
        gunRay.SetPosition(0, laserBombPos.transform.position);
        gunRay.SetPosition(1, hit.point);

        if (hit.point == Vector2.zero)
        {
            gunRay.SetPosition(1, laserBombPos.transform.position);
        }
    }

    public void batteryUp()
    {
        bulletCounter = 3;
        // Leaves only the full-charge indicator, child 3, lit to match the count of 3.
        transform.parent.transform.GetChild(3).gameObject.SetActive(true);
        transform.parent.transform.GetChild(2).gameObject.SetActive(false);
        transform.parent.transform.GetChild(1).gameObject.SetActive(false);
    }

    public void fire()
    {
        if (bulletCounter > 0)
        {
            if (PlayerPrefs.GetInt("isSound") == 0)
            {
                GetComponent<AudioSource>().clip = fireClip;
                GetComponent<AudioSource>().Play();
            }
            bulletCounter = bulletCounter - 1;

            // The count is already decremented here. For example, 3 shots left becomes 2, which
            // hides child 3 and shows child 2. At 0, no indicator stays lit.
            switch (bulletCounter)
            {
                case 2:
                    transform.parent.transform.GetChild(3).gameObject.SetActive(false);
                    transform.parent.transform.GetChild(2).gameObject.SetActive(true);
                    break;
                case 1:
                    transform.parent.transform.GetChild(2).gameObject.SetActive(false);
                    transform.parent.transform.GetChild(1).gameObject.SetActive(true);
                    break;
                case 0:
                    transform.parent.transform.GetChild(1).gameObject.SetActive(false);
                    break;
            }
            gameObject.transform.GetChild(0).GetComponent<Animator>().SetTrigger("isFire");

            GameObject laser = Instantiate(laserBomb, laserBombPos.transform.position, Quaternion.identity);
            // A force of 750 along the muzzle's right axis, so the bomb's mass sets its launch
            // speed.
            laser.GetComponent<Rigidbody2D>().AddForce(laserBombPos.transform.right * 750);

        }
        else
        {
            if (PlayerPrefs.GetInt("isSound") == 0)
            {
                GetComponent<AudioSource>().clip = emptyClip;
                GetComponent<AudioSource>().Play();
            }
        }
    }
}
