/*
 * Points the AdSpaceGameComponent on every direct child at one ad camera, then re-points them
 * whenever gameControler.gameAdCamera changes.
 */
using UnityEngine;

public class switchGameAdCamera : MonoBehaviour {

	public Camera activeGameAdCamera;
	
	// Use this for initialization
	void Start () {
		foreach ( Transform cameraAd in transform ) 
		{
			cameraAd.GetComponent<AdSpaceGameComponent>().AdCamera = activeGameAdCamera;
		}
	}
	
	void Update ( ){

	if(activeGameAdCamera == null || activeGameAdCamera != gameControler.gameAdCamera)
{
	// While paused, a camera change waits; the per-frame check applies it after unpausing.
	if(gameControler.gamePaused == false)
	{
	activeGameAdCamera = gameControler.gameAdCamera;
	
	foreach ( Transform cameraAd in transform ) 
	{   
	cameraAd.GetComponent<AdSpaceGameComponent>().AdCamera = activeGameAdCamera;
	}
	}
	
	}
	}
}
