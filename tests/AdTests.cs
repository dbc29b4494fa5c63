/*
 * The ads of the free version (jobs 25-27) and the rules they rest on, driven through the start: the
 * job tests go from the first start through the menu to a quick game in stadium A (tutorial off);
 * the debug view, the ad surfaces, the screen printout and Player.log tell.
 */
using System;
using System.IO;
using System.Linq;
using Example;
using GameAdSDK;
using UnityEngine;
using Xunit;

public class AdTests : StartTests
{
	/// <summary>
	/// From the first start, the options screen turns the tutorial off and a one-player quick game
	/// is picked and confirmed through its OK screens, with pfeilLinks at the stadium choice; Job25
	/// checks that these steps end in gameStadionA, and the closing wait 300 gives the level time
	/// to come up.
	/// </summary>
	private const string toMatch = firstStart + "\npress optionsButton\npress tutorialAus\npress quickGameButton\npress singlePlayerButton\npress OKbutton\npress OKbutton\npress OKbutton\npress pfeilLinks\npress OKbutton\nwait 300";
	/// <summary>
	/// The five ad spaces that the debug view lists: four boards in the stadium and the GUI banner.
	/// Job26 takes the first four as the boards that follow the game camera.
	/// </summary>
	private static readonly string[] spaces = { "adBoard1", "adBoard2", "adBoard3", "adBoard4", "guiAdBanner" };

	// the debug view's line of an ad space in the last frame, or null
	private static string view(string space)
	{
		// The name is matched together with a following space, so one space's lookup cannot pick
		// up the line of another space whose name only begins the same way.
		GuiItem item = Host.Gui.FirstOrDefault(i => i.kind == "Label" && i.text.StartsWith(space + " "));
		return item == null ? null : item.text;
	}

	/// <summary>
	/// Counts the lines instead of finding one, so a test can tell a view drawn once in the frame
	/// from one drawn twice or not at all.
	/// </summary>
	private static int lines(string space)
	{
		return Host.Gui.Count(i => i.kind == "Label" && i.text.StartsWith(space + " "));
	}

	/// <summary>
	/// Reads the whole of Player.log from the folder that dir names on each call, so counts over
	/// its lines cover every message written to it so far.
	/// </summary>
	private string log()
	{
		return File.ReadAllText(Path.Combine(dir, "Player.log"));
	}

	[Fact]
	public void Job25_AdManager_ValidFromItsSettings_DebugViewTogglesAndListsTheSpaces()
	{
		run(toMatch);
		Assert.Equal("gameStadionA", Application.loadedLevelName);
		Assert.True(AdManager.IsValid());
		// AdSpaceDebug draws the view after the stadium camera renders, while debugging is set
		Camera stadionCamera = GameObject.Find("stadionCamera").camera;
		// Switching the camera on makes it render in the next frame. One adBoard1 line shows that
		// the view drew exactly once, and with debugging off the frame after that draws none.
		stadionCamera.enabled = true;
		run("wait 1");
		Assert.Equal(1, lines("adBoard1"));
		stadionCamera.GetComponent<AdSpaceDebug>().debugging = false;
		run("wait 1");
		Assert.Equal(0, lines("adBoard1"));

		// KeypadPlus opens the view. Each space is listed with one ad and group 0, and adBoard1
		// has no camera yet; a second press hides the view again.
		run("key KeypadPlus");
		foreach (string space in spaces) Assert.StartsWith(space + " ads 1 group 0", view(space));
		Assert.Equal("adBoard1 ads 1 group 0 camera none", view("adBoard1"));
		run("key KeypadPlus");
		Assert.Null(view("adBoard1"));

		// a property pushes its change to the manager at once
		GameObject.Find("adManager").GetComponent<AdManagerComponent>().ToggleDebugView = KeyCode.KeypadMinus;
		// Once the key has been changed, the old key no longer opens the view and only KeypadMinus
		// does. No other step comes between setting the property and the key presses.
		run("key KeypadPlus");
		Assert.Null(view("adBoard1"));
		run("key KeypadMinus");
		Assert.NotNull(view("adBoard1"));
	}

	[Fact]
	public void Job26_AdSpaces_PlaceholderAdsOnBoardsAndBanner_BoardsFollowTheGameCamera()
	{
		run(toMatch);
		for (int i = 1; i <= 4; i++)
		{
			// Each of the four boards carries the placeholderAd texture in its material's _MainTex
			// slot, and the banner's GUITexture shows the same texture.
			Assert.Equal("placeholderAd", GameObject.Find("adBoard" + i).renderer.material.GetTexture("_MainTex").name);
		}
		Assert.Equal("placeholderAd", GameObject.Find("guiAdBanner").guiTexture.texture.name);

		run("key KeypadPlus");
		// Waits for kick-off, meaning the game is running and a camera is set, with a limit of
		// 1500. Only then does gameAdCamera point at a player camera.
		until(() => !gameControler.gamePaused && gameControler.cameraIsSet, 1500);
		run("wait 1");
		Assert.StartsWith("player", gameControler.gameAdCamera.name);
		foreach (string board in spaces.Take(4)) Assert.EndsWith(" camera " + gameControler.gameAdCamera.name, view(board));
		string player = gameControler.gameAdCamera.name;
		// The camera button switches to stadionCamera and back again. The boards' debug lines
		// follow each switch and end on the same player camera as before.
		run("press cameraButton");
		Assert.EndsWith(" camera stadionCamera", view("adBoard1"));
		run("press cameraButton");
		Assert.EndsWith(" camera " + player, view("adBoard4"));
	}

	[Fact]
	public void Job26_Banner_ShowsAtHalfTimeAndTakesMainGuisPlaceAtTheEnd()
	{
		run(toMatch);
		until(() => !gameControler.gamePaused && gameControler.cameraIsSet, 1500);
		GUITexture banner = GameObject.Find("guiAdBanner").guiTexture;
		Material board = GameObject.Find("adBoard1").renderer.material;
		mainGUI gui = GameObject.FindGameObjectWithTag("floor").GetComponent<mainGUI>();
		// The banner's line in the screen printout while it is drawn. Each run's output is
		// searched for this line to tell shown from hidden.
		const string shown = "GUITexture (550, 270, 240, 200) \"placeholderAd\"";
		Assert.DoesNotContain(shown, run("wait 1"));

		// 122 is a little above the half-time point of the 240-second clock, so 60 frames of
		// countdown reach half time, which brings up the banner; pressing 2. Halbzeit hides it
		// again.
		gui.mainGameTimer = 122;
		string screen = run("wait 60");
		Assert.Contains("\"halfTime\"", screen);
		Assert.Contains(shown, screen);
		Assert.DoesNotContain(shown, run("press 2. Halbzeit"));

		// Half a second left runs out within the next frame's run, which brings the timeOver
		// screen and the banner back.
		gui.mainGameTimer = 0.5f;
		screen = run("wait 1");
		Assert.Contains("\"timeOver\"", screen);
		Assert.Contains(shown, screen);
		run("press Spiel beenden");
		// in the last frame of the match: top right, 10 pixels from the edges
		Assert.True(banner.enabled);
		Assert.Equal(new Rect(550, 270, 240, 200).ToString(), banner.GetScreenRect().ToString());
		Assert.Equal("mainMenu", Application.loadedLevelName);
		// the level went: the boards took their ads off
		Assert.Null(board.GetTexture("_MainTex"));
	}

	[Fact]
	public void Job27_AdKeys_SpaceRestartsAndReinitialises_ReturnRestartsOne_HeldSpaceKeepsProceedOn()
	{
		// Space, pressed while the view is open, restarts every space at once. Each line shows
		// loading, and adBoard4's line also carries proceedOnFinishDownload.
		run(toMatch + "\nkey KeypadPlus\nkey Space");
		foreach (string space in spaces) Assert.StartsWith(space + " loading ads 1", view(space));
		Assert.EndsWith(" proceedOnFinishDownload", view("adBoard4"));
		// Thirty frames later the reinitialisation has logged success, each line has reached ads
		// 2, and adBoard4 has lost its proceed flag.
		run("wait 30");
		Assert.Contains("Reinit success: True", log());
		foreach (string space in spaces) Assert.StartsWith(space + " ads 2", view(space));
		Assert.DoesNotContain("proceed", view("adBoard4"));

		// Return restarts a single space: adBoard2 is the only one that shows loading.
		run("key Return");
		Assert.Equal(new[] { "adBoard2" }, spaces.Where(s => view(s).Contains(" loading ")));
		// Holding Space for 10 frames sets adBoard4's proceed flag again. After its download ends
		// the flag clears and its count is 3.
		run("wait 30\nhold Space 10");
		Assert.EndsWith(" proceedOnFinishDownload", view("adBoard4"));
		run("wait 20");
		Assert.StartsWith("adBoard4 ads 3", view("adBoard4"));
		Assert.DoesNotContain("proceed", view("adBoard4"));
		// By the end of this sequence the log holds three AdSpaceInitDone: True lines in all.
		Assert.Equal(3, log().Split('\n').Count(l => l.StartsWith("AdSpaceInitDone: True")));
	}

	[Fact]
	public void Rule_PropertySetBeforeAndAfterTheAdSpaceExists_GroupIdWrapsInto0To65535()
	{
		AdSpaceGameComponent board = null;
		Camera camera = null;
		// The setup runs inside Host.Build, where GetAdSpace is still null. The values set there
		// must therefore be carried into the ad space that is made afterwards.
		Host.Build(() =>
		{
			camera = new GameObject("adCamera").AddComponent<Camera>();
			board = new GameObject("board").AddComponent<AdSpaceGameComponent>();
			board.GroupId = 70000;
			board.Initialize = false;
			board.AdCamera = camera;
			Assert.Null(board.GetAdSpace);
		});
		AdSpaceGame space = (AdSpaceGame)board.GetAdSpace;
		// 70000 wraps to 70000 − 65536 = 4464, which keeps the group id in 0..65535.
		Assert.Equal(4464u, space.GroupId);
		Assert.False(space.AutoInit);
		Assert.Same(camera, space.AdCamera);

		// Once the space exists, each property change reaches it at once. For example, −1 wraps to
		// 65535 in both the component and the space.
		board.GroupId = -1;
		board.Initialize = true;
		board.AdCamera = null;
		Assert.Equal(65535, board.GroupId);
		Assert.Equal(65535u, space.GroupId);
		Assert.True(space.AutoInit);
		Assert.Null(space.AdCamera);
	}

	[Fact]
	public void Rule_ManagerWithoutGameId_StaysInvalidAndNothingIsForwarded()
	{
		// Host.Reset leaves a scene made only of the objects built below: a manager that has a
		// game key but no game id, and one board.
		Host.Reset();
		Material ad = new Material("advertisingMaterial");
		Host.Build(() =>
		{
			AdManagerComponent manager = new GameObject("adManager").AddComponent<AdManagerComponent>();
			manager.gameKey = "gameKey";
			GameObject board = new GameObject("adBoard1");
			board.AddComponent<AdSpaceGameComponent>().advertisingMaterial = ad;
			board.AddComponent<ReinitializationExample>();
		});
		// Even after 60 frames and a toggle press, the manager stays invalid. The board's material
		// gets no texture, and the debug view has no line for it.
		run("wait 30\nkey KeypadPlus\nwait 30");
		Assert.False(AdManager.IsValid());
		Assert.Null(ad.GetTexture("_MainTex"));
		Assert.Null(view("adBoard1"));
		// Space makes ReinitializationExample reinitialise, and the log reports failure because
		// the manager is invalid.
		run("key Space");
		Assert.Contains("Reinit success: False", log());
	}
}
