/*
 * Routes a switch's on/off value to one target chosen by counter. 0 sets the electricity to the
 * value, 1 opens or closes the door, and 2 toggles the stopper whatever the value is. Other values
 * do nothing.
 */
using UnityEngine;

public class switcherParent : MonoBehaviour {

	public GameObject electric, door, stopper;
    public int counter;

    public void setWorker(bool getVal)
    {
        switch (counter)
        {
            case 0:
                electric.GetComponent<electrodScript>().setElectric(getVal);
                
                break;
            case 1:

                if (getVal)
                {
                    door.GetComponent<doorScript>().openDoor();
                }
                else
                {
                    door.GetComponent<doorScript>().closeDoor();
                }
                break;
            case 2:

                stopper.GetComponent<stopperScript>().runStopper();
                break;
            default:
                break;
        }
    }
}
