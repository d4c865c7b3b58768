/*
 * While a press on this element is held and a touch exists, each frame turns the object named Gun
 * toward the first touch's world position, and makeFire tells that gun to fire. isDown comes only
 * from this element's pointer down and up events, so aiming starts only after a press here.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class touchPane : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    private bool isDown = false;
    private GameObject gunObj;
    private Quaternion rot;
	
	// Update is called once per frame
	void Update () {

        if (Input.touchCount > 0)

        {

            var touch = Input.GetTouch(0);
            var worldPoint = Camera.main.ScreenToWorldPoint(touch.position);

            if (isDown)
            {
               
                gunObj = GameObject.Find("Gun");
                rot = Quaternion.LookRotation(gunObj.transform.position - worldPoint, Vector3.forward);
                gunObj.transform.rotation = rot;
                // Keeps only the z angle of the look rotation, then turns a further 100 degrees.
                gunObj.transform.eulerAngles = new Vector3(0, 0, gunObj.transform.eulerAngles.z);
                gunObj.transform.Rotate(new Vector3(0, 0, 100));
            }
        }
    }

    public void OnPointerDown(PointerEventData data)
    {

        isDown = true;

    }

    public void OnPointerUp(PointerEventData data)
    {

        isDown = false;

    }

    public void makeFire()
    {
        gunObj = GameObject.Find("Gun");
        gunObj.GetComponent<gunScript>().fire();
    }

   
}
