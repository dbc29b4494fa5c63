/*
 * Reinitializes the sibling component's ad space each time Space is pressed, and logs whether it
 * worked.
 */
using UnityEngine;
using GameAdSDK;

public class ReinitializationExample : MonoBehaviour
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

	private void AdSpaceInitCallback( bool success )
	{
		Debug.Log( "Reinit success: " + success );
	}
	
	private void Update()
	{
		// GetKeyDown fires once per press, so holding Space does not repeat the call.
		if( Input.GetKeyDown( KeyCode.Space ) && adSpace != null )
		{
			adSpace.Initialize( AdSpaceInitCallback );
		}
	}
}
