/*
 * An effect object that plays its sound when sound is on and removes itself after destroyTime
 * seconds.
 */
using UnityEngine;

public class particleDestroyer : MonoBehaviour {

    public float destroyTime;
	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetInt("isSound") == 0)
        {
            GetComponent<AudioSource>().Play();
        }
        Invoke("destroyThis", destroyTime);
	}
	
    void destroyThis()
    {
        Destroy(gameObject);
    }
}
