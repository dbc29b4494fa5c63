/*
 * Keeps an ad space's ProceedOnFinishDownload flag on while Space is held, and clears it once
 * initialization reports success, logging each result.
 */
using UnityEngine;
using GameAdSDK;

public class ProceedOnFinishDownload : MonoBehaviour
{
	public AdSpace adSpace;
	
	private void Start()
	{
		// Done in Start because the sibling component creates its ad space in Awake, which Unity
		// calls first.
		AdSpaceComponent adSpaceComponent = GetComponent<AdSpaceComponent>();
		
		if( adSpaceComponent != null )
		{
			adSpace = adSpaceComponent.GetAdSpace;
		}

		if( adSpace != null )
		{
			adSpace.InitDoneCallback = AdSpaceInitDone;
		}
	}
	
	private void Update()
	{
		// GetKey is true on every frame the key is held, so the flag is set again each frame.
		if( Input.GetKey( KeyCode.Space ) && adSpace != null )
		{
			adSpace.ProceedOnFinishDownload = true;
		}			
	}

	private void AdSpaceInitDone( bool success )
	{
		Debug.Log( "AdSpaceInitDone: " + success );
		if( success && adSpace != null )
		{
			adSpace.ProceedOnFinishDownload = false;
		}
	}
}
