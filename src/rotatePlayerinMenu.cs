/*
 * Spins the object about its y axis at 80 degrees per second, independent of frame rate.
 */
using UnityEngine;

public class rotatePlayerinMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Rotate(0, 80*Time.deltaTime, 0);
	}
}
