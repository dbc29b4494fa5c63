/*
 * After its camera renders, draws the ad manager's debug view while debugging is set.
 */
using UnityEngine;

public class AdSpaceDebug : MonoBehaviour
{
	public bool debugging = true;

	void Start ()
	{
	
	}
	
	void Update ()
	{
	
	}

	void OnPostRender()
	{
		if( debugging )
		{
			GameAdSDK.AdManager.DrawDebug();
		}
	}
}
