using UnityEngine;

public class sparkyScript : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Sparks remove themselves after 2 seconds.
        Invoke("Die", 2);
    }

    void Die()
    {
        Destroy(gameObject);
    }

}
