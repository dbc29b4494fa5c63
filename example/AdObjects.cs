/*
 * The ad objects of the free version in the match levels: the ad manager, four boards along the far
 * touchline under the object that hands them the game camera (each board carries one of the four
 * example scripts), the debug view on the stadium camera and the banner on mainGUI's GUI texture.
 */
using System;
using UnityEngine;

namespace Example
{
	public static partial class Levels
	{
		static partial void buildAds(GameObject stadionCamera, GameObject guiAdBanner)
		{
			AdManagerComponent manager = make("adManager", null, Vector3.zero).AddComponent<AdManagerComponent>();
			manager.gameId = 1;
			manager.gameKey = "gameKey";
			stadionCamera.AddComponent<AdSpaceDebug>();

			Transform boards = make("adBoards", null, Vector3.zero).AddComponent<switchGameAdCamera>().transform;
			Type[] scripts = { typeof(Restart), typeof(RestartAdSpace), typeof(ReinitializationExample), typeof(ProceedOnFinishDownload) };
			for (int i = 0; i < scripts.Length; i++)
			{
				GameObject board = make("adBoard" + (i + 1), boards, new Vector3(-30 + 20 * i, 1, 28));
				board.AddComponent<MeshRenderer>().material = new Material("advertisingMaterial");
				board.AddComponent<AdSpaceGameComponent>().advertisingMaterial = board.renderer.material;
				board.AddComponent(scripts[i]);
			}

			guiAdBanner.AddComponent<AdSpaceGUITextureComponent>();
			guiAdBanner.AddComponent<GuiBannerAdPosition>();
		}
	}
}
