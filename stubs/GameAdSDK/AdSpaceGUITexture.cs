/*
 * Stand-in for the ad service SDK's AdSpaceGUITexture: an ad space on the object's GUI texture
 * (the banner). The placeholder ad becomes the GUI texture's texture; with CheckClicking, a left
 * click on the shown banner is recorded as the host event "ad click NAME".
 */
using UnityEngine;

namespace GameAdSDK
{
	public class AdSpaceGUITexture : AdSpace
	{
		public bool CheckClicking { get; set; }

		public AdSpaceGUITexture( string name, GameObject gameObject, AdSpaceCategory category, bool debugging, uint groupId, bool autoInit,
		                          AdSpaceFormat format, bool allowAlphaTexture, bool removeAdContentOnDestroy, bool restartOnCampaignLimitsReached,
		                          bool checkClicking )
			: base( name, gameObject, category, debugging, groupId, autoInit, format, allowAlphaTexture, removeAdContentOnDestroy, restartOnCampaignLimitsReached )
		{
			CheckClicking = checkClicking;
		}

		protected override void ShowAd( Texture2D ad )
		{
			GUITexture banner = gameObject.GetComponent<GUITexture>();
			if( banner != null )
			{
				banner.texture = ad;
			}
		}

		internal override void Update()
		{
			base.Update();
			GUITexture banner = gameObject.GetComponent<GUITexture>();
			if( CheckClicking && Initialized && banner != null && banner.enabled && Input.GetMouseButtonDown( 0 ) && banner.HitTest( Input.mousePosition ) )
			{
				Host.AddEvent( "ad click " + Name );
			}
		}
	}
}
