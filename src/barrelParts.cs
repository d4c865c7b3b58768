using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scatters the parts outward from centerPos. The impulse scales with each part's distance, whatever
/// the frame rate, and it is applied at the barrel's position.
/// </summary>
public class barrelParts : MonoBehaviour {

    public List<GameObject> partList;
    public Transform centerPos;
	// Use this for initialization
	void Start () {
		foreach (GameObject item in partList)
        {
            Vector2 distance = item.transform.position - centerPos.position;
             item.GetComponent<Rigidbody2D>().AddForceAtPosition((distance) * (400f / 60), transform.position, ForceMode2D.Impulse);
        }
	}
	
	
}
