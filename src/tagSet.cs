using UnityEngine;

/**
 * this script sets the tag property of the game object it is placed on
 * 
 * in the editor the tag can be set up via the tagName property 
 * 
 * */
public class tagSet : MonoBehaviour {

	public string tagName;
	
	// Use this for initialization
	void Start () {
		gameObject.tag = tagName;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
