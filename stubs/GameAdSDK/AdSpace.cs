/*
 * Stand-in for the ad service SDK's AdSpace: one place that shows ads. It keeps its settings and
 * registers with the AdManager. Initialising (also restarting) downloads a blank placeholder ad
 * ("placeholderAd"): with a valid manager the download takes 25 of the manager's updates, then the
 * ad goes on the space's surface and success goes to the given callbacks and to InitDoneCallback;
 * without a valid manager it fails at once. A destroyed space is unregistered and, if set, takes
 * its ad off again.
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

		private const int downloadFrames = 25;

		protected GameObject gameObject;
		private int loading;
		private Action<bool> loadedCallback;

		public string Name { get; private set; }
		public bool Initialized { get; private set; }
		internal bool Loading { get { return loading > 0; } }
		internal int AdsShown { get; private set; }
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

		/// <summary>
		/// One step of a running download; the last one shows the ad and reports success.
		/// </summary>
		internal virtual void Update()
		{
			if( loading > 0 && --loading == 0 )
			{
				Texture2D ad = new Texture2D( 1, 1 );
				ad.name = "placeholderAd";
				ShowAd( ad );
				Initialized = true;
				AdsShown++;
				if( AdManager.Verbose != AdManager.VerboseMode.NONE )
				{
					Debug.Log( "AdSpace " + Name + " initialised" );
				}
				Report( true );
			}
		}

		/// <summary>
		/// Starts the placeholder ad's download; the callback hears how it ended.
		/// </summary>
		public void Initialize( Action<bool> callback )
		{
			loadedCallback += callback;
			if( AdManager.IsValid() )
			{
				loading = downloadFrames;
			}
			else
			{
				Report( false );
			}
		}

		private void Report( bool success )
		{
			Action<bool> callback = loadedCallback;
			loadedCallback = null;
			if( callback != null )
			{
				callback( success );
			}
			if( InitDoneCallback != null )
			{
				InitDoneCallback( success );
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
