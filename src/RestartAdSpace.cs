/*
 * Restarts only the sibling component's ad space when Return is pressed, once per press; nothing
 * happens if no ad space was found.
 */
using UnityEngine;
using GameAdSDK;

public class RestartAdSpace : MonoBehaviour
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
		if( Input.GetKeyDown( KeyCode.Return ) && adSpace != null )
		{
			adSpace.Restart();
		}
	}
}
