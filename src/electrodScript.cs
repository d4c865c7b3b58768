/*
 * Toggles the third child's visibility from a flag passed to setElectric.
 */
using UnityEngine;

public class electrodScript : MonoBehaviour
{
    /// <summary>
    /// Starts true; the child is untouched until setElectric is called.
    /// </summary>
    private bool isOpen = true;

    public void setElectric(bool newState)
    {
        isOpen = newState;

        if (isOpen)
        {
            transform.GetChild(2).transform.gameObject.SetActive(true);
        }

        else
        {
            transform.GetChild(2).transform.gameObject.SetActive(false);
        }
    }
}
