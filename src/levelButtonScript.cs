/*
 * A one-shot level end. Once both linked gateLambScript lamps are on, the next hit removes the
 * colliding object, hides "Canvas" and starts the camera GameManager's end phase.
 */
using UnityEngine;

public class levelButtonScript : MonoBehaviour {

    public GameObject lamb1;
    public GameObject lamb2;

    bool isWorked;


    void OnCollisionEnter2D(Collision2D col)
    {
        if ((lamb1.GetComponent<gateLambScript>().isOn) && (lamb2.GetComponent<gateLambScript>().isOn) && (isWorked == false))
        {
            Destroy(col.gameObject);

            GameObject.Find("Canvas").SetActive(false);
            isWorked = true;
            GetComponent<Animator>().SetTrigger("isWork");
            Camera.main.GetComponent<GameManager>().setEndPhase();
            
        }

    }

}
