/*
 * Stand-in for the in-game ad service SDK's static AdManager: it keeps the settings, holds the
 * registered ad spaces, initialises the auto-init ones at Start (each downloads a blank placeholder
 * ad), restarts them all on request, steps their downloads each update and draws a one-line-per-space
 * debug view (after a camera renders, and while the toggle key has it shown). No network, no campaigns; the proxy, tweaking and
 * scroll settings are accepted and not used.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GameAdSDK
{
	public static class AdManager
	{
		public enum VerboseMode
		{
			NONE,
			ERRORS,
			ALL
		}

		public static KeyCode DebugScrollHold1 { get; set; }
		public static KeyCode DebugScrollHold2 { get; set; }
		public static KeyCode DebugScrollUp { get; set; }
		public static KeyCode DebugScrollDown { get; set; }
		public static KeyCode ToggleDebugView { get; set; }
		public static VerboseMode Verbose { get; set; }
		public static bool Debugging { get; set; }
		public static bool EnableTweaking { get; set; }

		private static bool valid;
		private static bool showDebugView;
		private static Vector2 debugPosition;
		private static List<AdSpace> adSpaces = new List<AdSpace>();

		public static void CreateInstance( KeyCode debugScrollHold1, KeyCode debugScrollHold2, KeyCode debugScrollUp, KeyCode debugScrollDown,
		                                   KeyCode toggleDebugView, VerboseMode verbose, int gameId, string gameKey, bool debugging,
		                                   bool enableTweaking, string tweakingSessionName, string proxyIp, int proxyPort, Vector2 initDebugPosition )
		{
			DebugScrollHold1 = debugScrollHold1;
			DebugScrollHold2 = debugScrollHold2;
			DebugScrollUp = debugScrollUp;
			DebugScrollDown = debugScrollDown;
			ToggleDebugView = toggleDebugView;
			Verbose = verbose;
			Debugging = debugging;
			EnableTweaking = enableTweaking;
			debugPosition = initDebugPosition;
			valid = gameId > 0 && !string.IsNullOrEmpty( gameKey );
		}

		public static bool IsValid()
		{
			return valid;
		}

		public static void Awake()
		{
			showDebugView = false;
		}

		public static void Start()
		{
			foreach( AdSpace adSpace in adSpaces.ToArray() )
			{
				if( adSpace.AutoInit )
				{
					adSpace.Initialize( null );
				}
			}
		}

		public static void Update()
		{
			if( Input.GetKeyDown( ToggleDebugView ) )
			{
				showDebugView = !showDebugView;
			}
			foreach( AdSpace adSpace in adSpaces.ToArray() )
			{
				adSpace.Update();
			}
		}

		public static void OnGUI()
		{
			if( showDebugView )
			{
				DrawDebug();
			}
		}

		/// <summary>
		/// One label per ad space: its ad state, group id, for a game space its camera, and the
		/// ProceedOnFinishDownload flag when set.
		/// </summary>
		public static void DrawDebug()
		{
			for( int i = 0; i < adSpaces.Count; i++ )
			{
				AdSpace adSpace = adSpaces[i];
				string line = adSpace.Name + ( adSpace.Loading ? " loading" : string.Empty ) + " ads " + adSpace.AdsShown + " group " + adSpace.GroupId;
				AdSpaceGame adSpaceGame = adSpace as AdSpaceGame;
				if( adSpaceGame != null )
				{
					line += " camera " + ( adSpaceGame.AdCamera != null ? adSpaceGame.AdCamera.name : "none" );
				}
				if( adSpace.ProceedOnFinishDownload )
				{
					line += " proceedOnFinishDownload";
				}
				GUI.Label( new Rect( debugPosition.x, debugPosition.y + i * 20, 400, 20 ), line );
			}
		}

		public static void Restart()
		{
			foreach( AdSpace adSpace in adSpaces.ToArray() )
			{
				adSpace.Restart();
			}
		}

		internal static void Register( AdSpace adSpace )
		{
			adSpaces.Add( adSpace );
		}

		internal static void Unregister( AdSpace adSpace )
		{
			adSpaces.Remove( adSpace );
		}
	}
}
