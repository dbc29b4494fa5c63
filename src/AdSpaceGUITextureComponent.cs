/*
 * Puts an ad space on an on-screen GUI texture: Awake builds an AdSpaceGUITexture from the base
 * settings plus the click-check flag.
 */
using UnityEngine;
using GameAdSDK;

public class AdSpaceGUITextureComponent : AdSpaceComponent
{
	[SerializeField]
	protected bool checkClicking = true;

	public bool CheckClicking
	{
		get
		{ 
			return checkClicking; 
		}
		set
		{
			checkClicking = value;
			if( adSpace != null )
			{
				// adSpace is the AdSpaceGUITexture that Awake creates, so the cast finds it.
				AdSpaceGUITexture adSpaceGUITexture = adSpace as AdSpaceGUITexture;
				adSpaceGUITexture.CheckClicking = checkClicking;
			}
		}
	}

	public void Awake()
	{
		adSpace = new AdSpaceGUITexture( name, gameObject, adSpaceCategory, debugging, (uint)groupId, initialize, 
		                                 adSpaceFormat, allowAlphaTexture, removeAdContentOnDestroy, restartOnCampaignLimitsReached, checkClicking );
	}
}
