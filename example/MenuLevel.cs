/*
 * The mainMenu level: the menu with its data files and art, the object that carries the loading
 * screen script into the next level, the turning figure that wears the shirt colours, and the planes.
 */
using UnityEngine;

namespace Example
{
	public static partial class Levels
	{
		/* the menu's activeScreen as the scene saves it (a menuScript.menuScreens name), or null */
		public static string screen;

		static partial void buildMainMenu()
		{
			// loadingScreenScript keeps its object and then destroys only itself: use the kept object again
			GameObject loader = GameObject.Find("loadingScreenLoader") ?? make("loadingScreenLoader", null, Vector3.zero);
			if (loader.GetComponent<loadingScreenScript>() == null) loader.AddComponent<loadingScreenScript>();

			GameObject playerMesh = make("playerMesh", null, Vector3.zero);
			playerMesh.AddComponent<rotatePlayerinMenu>();
			Transform body = make("Player", playerMesh.transform, Vector3.zero).transform;
			Transform leg = make("Player_Leg", playerMesh.transform, Vector3.zero).transform;
			foreach (string part in new string[] { "shortsLeft", "legLeft", "shirt" }) make(part, body, Vector3.zero).AddComponent<MeshRenderer>();
			foreach (string part in new string[] { "shortsRight", "legRight" }) make(part, leg, Vector3.zero).AddComponent<MeshRenderer>();

			menuScript menu = fill(make("menu", null, Vector3.zero).AddComponent<menuScript>());
			if (screen != null) menu.activeScreen = (menuScript.menuScreens)System.Enum.Parse(typeof(menuScript.menuScreens), screen);
			menu.xmlData = text("teamData");
			menu.xmlRoundData = new TextAsset { name = "roundData" };
			menu.xmlGameOptions = text("gameOptions");
			menu.xmlLanguageData = text("languageData");
			menu.playerMesh = playerMesh;
			menu.particleEffect = make("particleEffect", null, Vector3.zero);
			menu.logoPlane = make("logoPlane", null, Vector3.zero);
			menu.logoPlane.AddComponent<MeshRenderer>();
			menu.galbeZoPlane = make("galbeZoPlane", null, Vector3.zero);
			menu.galbeZoPlane.AddComponent<MeshRenderer>();
		}
	}
}
