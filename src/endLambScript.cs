using UnityEngine;

public class endLambScript : MonoBehaviour {

    public bool isOn,isWorked;
	// Update is called once per frame
	void Update () {
		// isWorked latches and is never reset, so the trigger fires only once even if isOn stays
		// true.
		if (isOn && !isWorked )
        {
            isWorked = true;
            GetComponent<Animator>().SetTrigger("isWork");
        }
	}
}
