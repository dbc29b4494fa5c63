/*
 * On a Space press, restarts through the static AdManager rather than through the ad space that
 * Start looks up from the sibling component.
 */
using UnityEngine;
using GameAdSDK;

public class Restart : MonoBehaviour
{
	public AdSpace adSpace;
	
	private void Start()
	{
		AdSpaceComponent adSpaceComponent = GetComponent<AdSpaceComponent>();
		
		if( adSpaceComponent != null )
		{
			adSpace = adSpaceComponent.GetAdSpace;
		}
	}
	
	private void Update()
	{
		if( Input.GetKeyDown( KeyCode.Space ) )
		{
			AdManager.Restart();
		}
	}
}
