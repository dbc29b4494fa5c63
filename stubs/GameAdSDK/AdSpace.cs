/*
 * Stand-in for the ad service SDK's AdSpace: one place that shows ads. It keeps its settings,
 * registers with the AdManager, and on initialisation puts a blank placeholder ad ("placeholderAd")
 * on its surface and reports success to the given callback and to InitDoneCallback. A destroyed
 * space is unregistered and, if set, takes its ad off again.
 */
using System;
using UnityEngine;

namespace GameAdSDK
{
	public abstract class AdSpace
	{
		public enum AdSpaceCategory
		{
			GENERAL
		}

		public enum AdSpaceFormat
		{
			DEFAULT
		}

		protected GameObject gameObject;

		public string Name { get; private set; }
		public bool Initialized { get; private set; }
		public AdSpaceCategory Category { get; set; }
		public bool Debugging { get; set; }
		public uint GroupId { get; set; }
		public bool AutoInit { get; set; }
		public AdSpaceFormat Format { get; set; }
		public bool AllowAlphaTexture { get; set; }
		public bool RemoveAdContentOnDestroy { get; set; }
		public bool RestartOnCampaignLimitsReached { get; set; }
		public bool ProceedOnFinishDownload { get; set; }
		public Action<bool> InitDoneCallback { get; set; }

		protected AdSpace( string name, GameObject gameObject, AdSpaceCategory category, bool debugging, uint groupId, bool autoInit,
		                   AdSpaceFormat format, bool allowAlphaTexture, bool removeAdContentOnDestroy, bool restartOnCampaignLimitsReached )
		{
			Name = name;
			this.gameObject = gameObject;
			Category = category;
			Debugging = debugging;
			GroupId = groupId;
			AutoInit = autoInit;
			Format = format;
			AllowAlphaTexture = allowAlphaTexture;
			RemoveAdContentOnDestroy = removeAdContentOnDestroy;
			RestartOnCampaignLimitsReached = restartOnCampaignLimitsReached;
			AdManager.Register( this );
		}

		/// <summary>
		/// Shows the placeholder ad on the space's surface (null takes the ad off).
		/// </summary>
		protected abstract void ShowAd( Texture2D ad );

		internal virtual void Update()
		{
		}

		public void Initialize( Action<bool> callback )
		{
			Texture2D ad = new Texture2D( 1, 1 );
			ad.name = "placeholderAd";
			ShowAd( ad );
			Initialized = true;
			if( AdManager.Verbose != AdManager.VerboseMode.NONE )
			{
				Debug.Log( "AdSpace " + Name + " initialised" );
			}
			if( callback != null )
			{
				callback( true );
			}
			if( InitDoneCallback != null )
			{
				InitDoneCallback( true );
			}
		}

		public void Restart()
		{
			Initialize( null );
		}

		public void OnDestroy()
		{
			AdManager.Unregister( this );
			if( RemoveAdContentOnDestroy && Initialized )
			{
				ShowAd( null );
			}
		}

		// Views and visibility are not counted by the stand-in.
		public void OnRenderObject()
		{
		}

		public void OnBecameVisible()
		{
		}

		public void OnBecameInvisible()
		{
		}

		public void OnEnable()
		{
		}

		public void OnDisable()
		{
		}
	}
}
