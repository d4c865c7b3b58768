/*
 * Switch box that flips isOpen on every energy ball hit and then drives one kind of target, chosen
 * by switcher. The value 1 steps the gate lamps, 2 opens or closes a door, 3 runs a stopper, and 4
 * turns a laser on or off. With any other switcher value only isOpen changes, with no animation
 * and no effect on a target.
 */
using System.Collections.Generic;
using UnityEngine;

public class electricBox : MonoBehaviour {
    /// <summary>
    /// Toggled on each hit, so odd hits open and even hits close.
    /// </summary>
    public bool isOpen;
    /// <summary>
    /// Picks the branch in OnCollisionEnter2D, 1 to 4. Only the field that matches that branch has
    /// to be set.
    /// </summary>
    public int switcher;
    public GameObject door;
    public GameObject stopper;
    public GameObject laser;
    public List<GameObject> gateLambList;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    private void OnCollisionEnter2D(Collision2D col)
    {
        // The energy ball is not destroyed here, so it can go on to hit the box again.
        if (col.gameObject.tag == "energyBall")
        {
            isOpen = !isOpen;
            if (switcher == 1)
            {
                if (isOpen)
                {
                    GetComponent<Animator>().SetTrigger("isOpen");
                    // Each lamp counts open boxes with boxUpper and lights when its count reaches
                    // maxBox. For example, with maxBox 2 a lamp lights only after two of its boxes
                    // are open.
                    foreach (GameObject item in gateLambList)
                    {
                        item.GetComponent<gateLambScript>().boxUpper();

                    }
                }
                else
                {
                    GetComponent<Animator>().SetTrigger("isClose");

                    foreach (GameObject item in gateLambList)
                    {
                        item.GetComponent<gateLambScript>().boxLower();

                    }
                }
            }
            else if (switcher == 2)
            {
                if (isOpen)
                {
                    GetComponent<Animator>().SetTrigger("isOpen");
                    door.GetComponent<doorScript>().openDoor();

                }
                else
                {
                    GetComponent<Animator>().SetTrigger("isClose");
                    door.GetComponent<doorScript>().closeDoor();

                }

            }
            else if (switcher == 3)
            {
                if (isOpen)
                {
                    GetComponent<Animator>().SetTrigger("isOpen");
                    // Both states make the same runStopper call, so any difference between opening
                    // and closing depends on stopperScript.
                    stopper.GetComponent<stopperScript>().runStopper();


                }
                else
                {
                    GetComponent<Animator>().SetTrigger("isClose");

                    stopper.GetComponent<stopperScript>().runStopper();

                }
            }
            else if (switcher == 4)
            {
                if (isOpen)
                {
                    GetComponent<Animator>().SetTrigger("isOpen");
                    // Passes isOpen's new value to the laser, so an open box turns the electricity
                    // on.
                    laser.GetComponent<electrodScript>().setElectric(true);


                }
                else
                {
                    GetComponent<Animator>().SetTrigger("isClose");
                    laser.GetComponent<electrodScript>().setElectric(false);


                }
            }
               
        }
    }
}
