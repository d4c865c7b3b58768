/*
 * A power unit that breaks once, when hit by a live saw or caught in an explosion. On breaking it
 * shows an explosion and a broken sprite, then acts on its linked object. objSwitcher picks the
 * action: 0 cuts electricity, 1 opens a door, 2 toggles a stopper, and other values do nothing.
 */
using UnityEngine;

public class powerCenter : MonoBehaviour
{

    bool isWorking = true;
    public Sprite brokenSprite;
    public GameObject explode;
    public GameObject workingObject;
    public int objSwitcher;

    void OnCollisionEnter2D(Collision2D col)
    {
        // Saws that are already exploding are skipped. A saw that passes the check is broken on
        // impact.
        if ((col.gameObject.tag == "saw") && (isWorking == true) && col.gameObject.GetComponent<sawScript>().isExplode == false)
        {
            col.gameObject.GetComponent<sawScript>().brokeSaw();
            setObject();
        }
    }

    void OnTriggerEnter2D(Collider2D col)
    {
        if ((col.gameObject.tag == "explode") && (isWorking == true))
        {
            setObject();
        }
    }

    void setObject()
    {
        // Cleared first, so any later collision or trigger sees the unit as broken.
        isWorking = false;
        Instantiate(explode, transform.position, Quaternion.identity);
        GetComponent<Animator>().enabled = false;
        GetComponent<SpriteRenderer>().sprite = brokenSprite;
        switch (objSwitcher)
        {
            case 0:
                workingObject.GetComponent<electrodScript>().setElectric(false);
                break;
            case 1:
                workingObject.GetComponent<doorScript>().openDoor();
                break;
            case 2:
                workingObject.GetComponent<stopperScript>().runStopper();
                break;
            default:
                break;
        }
    }



}
