/*
 * Puts an ad space on a 3D material. Awake builds an AdSpaceGame from the shared base settings
 * plus the shader texture property name, the advertising material and the UV set, then hands over
 * an optional camera.
 */
using UnityEngine;
using GameAdSDK;

public class AdSpaceGameComponent : AdSpaceComponent
{
	public Material advertisingMaterial;
	
	[SerializeField]
	protected AdSpaceGame.AdSpaceUvSet uvSet;
	
	[SerializeField]
	protected Camera adCamera;
	
	[SerializeField]
	protected string shaderPropertyTextureName = "_MainTex";

	public string ShaderPropertyTextureName
	{
		get
		{ 
			return shaderPropertyTextureName; 
		}
		set
		{
			shaderPropertyTextureName = value;
			if( adSpace != null )
			{
				// These setters cast adSpace to AdSpaceGame, which is the type Awake creates here.
				AdSpaceGame adSpaceGame = adSpace as AdSpaceGame;
				adSpaceGame.ShaderPropertyTextureName = shaderPropertyTextureName;
			}
		}
	}
	
	public AdSpaceGame.AdSpaceUvSet UvSet
	{
		get
		{ 
			return uvSet; 
		}
		set
		{
			uvSet = value;
			if( adSpace != null )
			{
				AdSpaceGame adSpaceGame = adSpace as AdSpaceGame;
				adSpaceGame.UvSet = uvSet;
			}
		}
	}

	public Camera AdCamera
	{
		get
		{ 
			return adCamera; 
		}
		set
		{
			adCamera = value;
			if( adSpace != null )
			{
				AdSpaceGame adSpaceGame = adSpace as AdSpaceGame;
				adSpaceGame.AdCamera = adCamera;
			}
		}
	}

	public void Awake()
	{
		adSpace = new AdSpaceGame( name, gameObject, adSpaceCategory, debugging, (uint)groupId, initialize, 
		                           adSpaceFormat, allowAlphaTexture, removeAdContentOnDestroy, restartOnCampaignLimitsReached, 
		                           shaderPropertyTextureName, advertisingMaterial, uvSet );
		
		// The constructor takes no camera, so an assigned one is passed afterwards through the
		// AdCamera setter, which forwards it now that adSpace exists.
		if( adCamera != null )
		{
			AdCamera = adCamera;
		}
	}
}
