/*
 * Stand-in for the ad service SDK's AdSpaceGame: an ad space on a 3D material. The placeholder ad
 * goes on the advertising material's texture property named ShaderPropertyTextureName.
 */
using UnityEngine;

namespace GameAdSDK
{
	public class AdSpaceGame : AdSpace
	{
		public enum AdSpaceUvSet
		{
			UV1,
			UV2
		}

		private Material advertisingMaterial;

		public string ShaderPropertyTextureName { get; set; }
		public AdSpaceUvSet UvSet { get; set; }
		public Camera AdCamera { get; set; }

		public AdSpaceGame( string name, GameObject gameObject, AdSpaceCategory category, bool debugging, uint groupId, bool autoInit,
		                    AdSpaceFormat format, bool allowAlphaTexture, bool removeAdContentOnDestroy, bool restartOnCampaignLimitsReached,
		                    string shaderPropertyTextureName, Material advertisingMaterial, AdSpaceUvSet uvSet )
			: base( name, gameObject, category, debugging, groupId, autoInit, format, allowAlphaTexture, removeAdContentOnDestroy, restartOnCampaignLimitsReached )
		{
			ShaderPropertyTextureName = shaderPropertyTextureName;
			this.advertisingMaterial = advertisingMaterial;
			UvSet = uvSet;
		}

		protected override void ShowAd( Texture2D ad )
		{
			if( advertisingMaterial != null )
			{
				advertisingMaterial.SetTexture( ShaderPropertyTextureName, ad );
			}
		}
	}
}
