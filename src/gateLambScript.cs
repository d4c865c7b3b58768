using UnityEngine;

public class gateLambScript : MonoBehaviour
{
    int _boxCounter;
    public int maxBox;
    public Sprite lambOff;
    public bool isOn;
   
    public void boxUpper()
    {
        _boxCounter++;
        // Lights only on an exact match with maxBox. A count that passes maxBox does not light
        // again, and maxBox of 0 never lights.
        if (_boxCounter == maxBox)
        {
            if (PlayerPrefs.GetInt("isSound") == 0)
            {
                GetComponent<AudioSource>().Play();

            }
            GetComponent<Animator>().SetTrigger("isWork");
            isOn = true;
        }

    }
    /// <summary>
    /// Turns the lamp off and fires the trigger once the count falls below maxBox, even if it was
    /// never lit. The count can go below zero.
    /// </summary>
    public void boxLower()
    {
        _boxCounter--;
        if (_boxCounter < maxBox)
        {
            GetComponent<Animator>().SetTrigger("isWork");
            GetComponent<SpriteRenderer>().sprite = lambOff;
            isOn = false;
        }
    }
}
