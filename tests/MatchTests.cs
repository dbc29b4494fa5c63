/*
 * The loading screen and the match (jobs 13, 14's LOADER, 15-24, 28, 29) and the rules they rest
 * on, driven through the start: each test boots it on a fresh data folder, goes through the menu
 * to a quick game in stadium A and types commands; the screen printout and the game state tell.
 * Where a test needs a given turn it turns the ball (its upper colour picks the defender) and lets
 * it land, as the game does after every shot.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Xml;
using Example;
using UnityEngine;
using Xunit;

public class MatchTests : StartTests
{
	/// <summary>
	/// Opens the options and turns the tutorial off, so the match starts without the tutorial pages
	/// that Job23 walks through.
	/// </summary>
	private const string tutorialOff = "\npress optionsButton\npress tutorialAus";
	/// <summary>
	/// {0} takes singlePlayerButton or multiPlayerButton. The rest confirms the quick-game screens
	/// with pfeilLinks at the stadium choice, and match() waits this out until gameStadionA loads.
	/// </summary>
	private const string quickGame = "\npress quickGameButton\npress {0}\npress OKbutton\npress OKbutton\npress OKbutton\npress pfeilLinks\npress OKbutton";

	// a 4-minute quick game in stadium A from the first start, run to the kick-off (tutorial off)
	private static void match(bool onePlayer)
	{
		run(firstStart + tutorialOff + string.Format(quickGame, onePlayer ? "singlePlayerButton" : "multiPlayerButton"));
		// Waits first for the stadium level and then for kick-off: the game unpaused with its
		// camera set. Each wait has its own limit.
		until(() => Application.loadedLevelName == "gameStadionA", 1000);
		until(() => !gameControler.gamePaused && gameControler.cameraIsSet, 1500);
	}

	private static Transform find(string name) { return GameObject.Find(name).transform; }
	private static Transform ball { get { return find("ball"); } }
	private static Transform player(int number) { return find("player" + number); }
	private static mainGUI gui { get { return GameObject.FindGameObjectWithTag("floor").GetComponent<mainGUI>(); } }
	/// <summary>
	/// Measures on the ground plane, using x and z only, so the heights of the ball and the point
	/// play no part. The Rule tests compare this distance with 1.2, 2.2, 3.4 and 4.3.
	/// </summary>
	private static float distanceToBall(Vector3 p) { return Vector2.Distance(new Vector2(p.x, p.z), new Vector2(ball.position.x, ball.position.z)); }

	// the ball comes to rest at a point with the defender's colour up (black: player 1, white: player 2)
	private static void turn(int defender, Vector3 at)
	{
		ball.position = at;
		// Euler(180, 0, 0) turns the ball over so black is on top for defender 1, and identity
		// leaves white on top for defender 2. ballHasLanded then hands the turn over, and the
		// short wait lets the camera settle.
		ball.rotation = defender == 1 ? Quaternion.Euler(180, 0, 0) : Quaternion.identity;
		ball.GetComponent<ballControler>().ballHasLanded();
		until(() => gameControler.cameraIsSet, 10);
	}

	// the computer defends, then the human attacks
	private static void attack(Vector3 at)
	{
		turn(2, at);
		// The computer defends as player 2. The wait, limited to 250, ends once the turn has
		// passed to player 1 and his camera is set.
		until(() => gameControler.activePlayer == 1 && gameControler.cameraIsSet, 250);
	}

	// the screen point of a tagged object, as `show` prints it
	private static Vector2 point(string name)
	{
		// Reads the first entry of the form object <tag> <name> at (x, y) in the current printout.
		// The coordinates are whole numbers and may be negative.
		Match m = Regex.Match(Start.Screen(), "object \\S+ " + name + " at \\((-?\\d+), (-?\\d+)\\)");
		Assert.True(m.Success, name + " not on the screen");
		return new Vector2(float.Parse(m.Groups[1].Value), float.Parse(m.Groups[2].Value));
	}

	// a drag from a screen point; the mouse is moved there first, as a hand would, since the sticks and the
	// slider measure their first movement from where the mouse was
	private static string drag(float x, float y, float dx, float dy, int frames)
	{
		Host.MouseMove(x, y);
		Host.Frame();
		// The drag runs from (x, y) to (x + dx, y + dy) over the given number of frames and
		// returns the printout. For example, shoot() pulls from (700, 100) to (700, 400) over 10
		// frames.
		return run(string.Format("drag {0} {1} {2} {3} {4}", x, y, x + dx, y + dy, frames));
	}

	private static string drag(string stick, float dx, float dy, int frames)
	{
		// Starts at the point where the printout shows the stick, so the drag hits the stick
		// wherever the screen layout puts it.
		Vector2 p = point(stick);
		return drag(p.x, p.y, dx, dy, frames);
	}

	// a full pull of the power slider
	private static string shoot() { return drag(700, 100, 0, 300, 10); }

	// the human defender grabs his move stick and waits out the 4-second countdown
	private static void defend()
	{
		drag("moveStick1", 0, -40, 10);
		// defensePlayerIsSet turns true when the countdown ends, within a limit of 220. The two
		// extra frames let the game pass the turn on.
		until(() => gameControler.defensePlayerIsSet, 220);
		run("wait 2");
	}

	// a flying ball at a point; a kick would also have set the scorer's celebration time
	private static void throwBall(Vector3 from, Vector3 velocity)
	{
		gameControler.animationTimer = 3;
		ball.position = from;
		ball.rigidbody.velocity = velocity;
		// Marking the ball as flying makes its landing in Job19 and its goals in Job21 count as
		// the end of a shot.
		ball.GetComponent<ballControler>().isFlying = true;
	}

	[Fact]
	public void Job13_28_LoadingScreenSpinsTheBallResetsTheMatchAndLoadsTheStadium()
	{
		string screen = run(firstStart + tutorialOff + string.Format(quickGame, "singlePlayerButton"));
		// The quick-game choice leads first to loadingScreen, whose printout shows the banner with
		// a BOTTOM position.
		Assert.Equal("loadingScreen", Application.loadedLevelName);
		Assert.Contains("banner YOUR_MOPUB_AD_UNIT_ID BOTTOM", screen);
		Quaternion before = find("prefBall").rotation;
		// These values are set before the stadium loads. The later assertions show that loading
		// resets the score, the shot counter and the pause flag, and that prefBall spins within
		// one frame.
		gameControler.score[0] = 3;
		gameControler.shotOnGoalIsAllowed = 2;
		gameControler.gamePaused = false;
		run("wait 1");
		Assert.NotEqual(before, find("prefBall").rotation);
		until(() => Application.loadedLevelName == "gameStadionA", 1000);
		Assert.Equal(0, gameControler.score[0]);
		Assert.Equal(0, gameControler.shotOnGoalIsAllowed);
		Assert.True(gameControler.gamePaused);
		// Once the stadium is up, the LOADER object is gone and the banner line names its bottom
		// placement instead.
		Assert.Null(GameObject.Find("LOADER"));
		Assert.Contains("banner YOUR_MOPUB_AD_UNIT_ID MOPUB_AD_PLACEMENT_BOTTOM", run("wait 1"));
	}

	[Fact]
	public void Job14_StadiumB_LoaderInstancesTheBundleAndBundlesGoWithTheLevel()
	{
		run(firstStart + tutorialOff);
		string options = Path.Combine(dir, "gameOptions.xml");
		// Edits the saved options so that reachSecondLeague reads True, then boots again from the
		// same folder so the game starts from the edited file.
		File.WriteAllText(options, File.ReadAllText(options).Replace("<reachSecondLeague>False", "<reachSecondLeague>True"));
		Start.Boot(dir, null, 1);
		// After the reboot the start steps run again: language, intro click and tutorial off. The
		// quick game then uses pfeilRechts at the stadium choice, which leads to gameStadionB.
		run("wait 205\npress germanButton\nwait 201\nclick 400 240\nwait 1" + tutorialOff + "\npress quickGameButton\npress singlePlayerButton\npress OKbutton\npress OKbutton\npress pfeilRechts\npress OKbutton\npress OKbutton");
		until(() => Application.loadedLevelName == "gameStadionB", 1000);
		run("wait 1");
		// One frame after the level loads, the bundle's StadiumB object exists and the stadium
		// carries the tag stadion2.
		Assert.NotNull(GameObject.Find("StadiumB"));
		Assert.Equal("stadion2", find("stadion").tag);
		until(() => !gameControler.gamePaused, 1500);
		// stadium B's keeper reach (13.8) keeps the computer keeper on his line
		run("wait 50");
		Assert.Equal(46f, find("goalKeeper2").position.x, 1);
		// Leaving for the main menu unloads the bundle, so instancing StadiumB afterwards reports
		// that the prefab is not found.
		run("press mainMenuButtonGui\npress Hauptmenü\nwait 1");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Equal("Prefab StadiumB not found", AssetStorage.Instance.InstanceAsset("StadiumB"));
	}

	[Fact]
	public void Job15_KickOff_TossLandsUpperColourPicksTheFirstTurnWhistleClockRuns()
	{
		run(firstStart + tutorialOff + string.Format(quickGame, "singlePlayerButton"));
		until(() => Application.loadedLevelName == "gameStadionA", 1000);
		// The toss throws the ball above y 5 before it lands and the game unpauses, with the
		// whistle and the clock at 04:00.
		until(() => ball.position.y > 5, 300);
		until(() => !gameControler.gamePaused, 1500);
		string screen = Start.Screen();
		Assert.Contains("sound anpfiffSound", screen);
		Assert.Contains("\"04:00\"", screen);
		// Whichever of the ball's white and black children is higher picks the first defender:
		// white up gives 2 and black up gives 1, as in turn().
		int upper = ball.Find("white").position.y > ball.Find("black").position.y ? 2 : 1;
		Assert.Equal(upper, gameControler.defensePlayer);
		Assert.Equal(0f, ball.position.x, 1);
		// If the human defends first, defend() plays out his turn. Then 300 frames take the clock
		// from 04:00 to 03:5x.
		if (upper == 1) defend();
		Assert.Contains("\"03:5", run("wait 300"));
	}

	[Fact]
	public void Job16_HumanDefence_DragTheMoveStickCountdownTurnPasses()
	{
		match(true);
		// Player 1 defends with the ball at x 10, z 5. The defence camera and the 4-second
		// countdown are on the screen.
		turn(1, new Vector3(10, 0.9662f, 5));
		string screen = Start.Screen();
		Assert.Contains("camera playerCameraDefense", screen);
		Assert.Contains("defenseTimer4Sec", screen);
		Vector3 before = player(1).position;
		drag("moveStick1", 0, -60, 10);
		Assert.NotEqual(before, player(1).position);
		// After 100 frames the countdown shows 2 seconds with player 1 still active. After 100
		// more frames the turn has passed to player 2.
		Assert.Contains("defenseTimer2Sec", run("wait 100"));
		Assert.Equal(1, gameControler.activePlayer);
		run("wait 100");
		Assert.Equal(2, gameControler.activePlayer);
		Assert.True(gameControler.defensePlayerIsSet);
	}

	[Fact]
	public void Job17_HumanAttack_MoveTurnShootWithTheSliderFoulAfter25Seconds()
	{
		match(true);
		attack(new Vector3(0, 0.9662f, 0));
		Assert.Contains("camera playerCameraOffense", Start.Screen());
		// A short move and a turn with the rotate stick. The attacker stays within 1.19 to 2.21 of
		// the ball and ends up facing a new direction.
		drag("moveStick1", 0, -30, 5);
		drag("rotateStick1", -150, 0, 10);
		Assert.InRange(distanceToBall(player(1).position), 1.19f, 2.21f);
		Assert.NotEqual(0f, player(1).Find("playerCollider").localEulerAngles.y);
		// a press beside the slider's zone does not shoot
		drag(600, 150, 0, 250, 10);
		Assert.False(ball.GetComponent<ballControler>().isFlying);
		// A full pull of the slider shoots. The ball flies, the shot counter goes to 1, the device
		// vibrates and one of the three shot sounds plays.
		string screen = shoot();
		Assert.True(ball.GetComponent<ballControler>().isFlying);
		Assert.Equal(1, gameControler.shotOnGoalIsAllowed);
		Assert.Contains("vibrate", screen);
		Assert.Matches("sound shoot(Weak|Medium|Hard)Sound", screen);
		run("wait 20");
		Assert.True(ball.position.x > 1);
		// After 20 frames the ball is past x 1 and a pathObject is in the scene.
		Assert.Contains(Host.AllObjects, o => o.name == "pathObject");

		attack(new Vector3(0, 0.9662f, 0));
		// With no shot for 1260 frames, the attack ends in a Foul with timeOut shown, and the shot
		// counter moves on to 2.
		run("wait 1260");
		Assert.Equal("Foul", gameControler.messageString);
		Assert.Contains("timeOut", Start.Screen());
		Assert.Equal(2, gameControler.shotOnGoalIsAllowed);
	}

	[Fact]
	public void Job18_Computer_DefendsThenAttacksAndShoots()
	{
		match(true);
		// The computer defends at the centre and moves within 50 frames. Up to 200 more frames
		// then pass the turn to the human.
		turn(2, new Vector3(0, 0.9662f, 0));
		Vector3 before = player(2).position;
		run("wait 50");
		Assert.NotEqual(before, player(2).position);
		until(() => gameControler.activePlayer == 1, 200);

		turn(1, new Vector3(0, 0.9662f, 0));
		// While the human defends, the computer attacks from 3 to 5 away from the ball. It shoots
		// with spin and is recorded as the last player to touch the ball.
		defend();
		Assert.Equal(2, gameControler.activePlayer);
		until(() => ball.GetComponent<ballControler>().isFlying, 300);
		Assert.InRange(distanceToBall(player(2).position), 3f, 5f);
		Assert.NotEqual(0f, ball.GetComponent<ballControler>().spinPower);
		Assert.Equal(1, gameControler.shotOnGoalIsAllowed);
		Assert.Equal(2, gameControler.lastPlayerWhoTouchedTheBall);
	}

	[Fact]
	public void Job19_Ball_LandsPicksTheTurnResetsWhenOutRecordsTheLastTouch()
	{
		match(true);
		throwBall(new Vector3(0, 3, 0), Vector3.zero);
		// The ball is flipped in the air before it lands: black on top makes player 1 the
		// defender.
		ball.rotation = Quaternion.Euler(180, 0, 0);
		until(() => !ball.GetComponent<ballControler>().isFlying, 300);
		Assert.Equal(1, gameControler.defensePlayer);
		run("wait 2");
		Assert.Contains("camera playerCameraDefense", Start.Screen());

		// Below the ground at y −11, the ball is put back at height 4 with its x kept. Far outside
		// at x 600, it goes back to x 0.
		ball.position = new Vector3(10, -11, 10);
		run("wait 1");
		Assert.Equal(4f, ball.position.y, 1);
		Assert.Equal(10f, ball.position.x, 1);
		ball.position = new Vector3(600, 5, 0);
		run("wait 1");
		Assert.Equal(0f, ball.position.x, 1);

		// the defender's figure is solid: the ball that hits it records him
		throwBall(player(1).position + new Vector3(3, -1.4f, 0), new Vector3(-5, 0, 0));
		// The ball starts 3 to the side of player 1 and a little lower, moving towards him at 5,
		// so it hits his figure.
		until(() => gameControler.lastPlayerWhoTouchedTheBall == 1, 100);
	}

	[Fact]
	public void Job20_ComputerKeeperFollowsAndDives_HumanKeeperMovedAndJumpsByTouches()
	{
		match(true);
		turn(2, new Vector3(30, 0.9662f, 0));
		Animation dives = find("goalKeeper2").Find("GoalkeeperCollider/pivotObject").GetComponent<Animation>();
		// Throws the ball at z 8 in front of the computer keeper up to 20 times, 10 frames apart,
		// until a dive starts. The keeper must have moved past z 6 and played GoalkeeperLeft.
		for (int i = 0; i < 20 && dives.playing == null; i++)
		{
			throwBall(new Vector3(30, 1, 8), new Vector3(3, 0, 0));
			run("wait 10");
		}
		Assert.True(find("goalKeeper2").position.z > 6);
		Assert.Equal("GoalkeeperLeft", dives.playing);

		turn(1, new Vector3(0, 0.9662f, 0));
		defend();
		string screen = Start.Screen();
		Assert.Contains("camera keeperControlCamera", screen);
		Assert.Contains("\"moveButton\"", screen);
		Transform keeper = find("goalKeeper1");
		// A touch at (400, 420) moves the human keeper along z, and his body leaves x 400 on the
		// screen. A touch at (680, 300) makes him jump, tilting him 60 to 90 degrees.
		run("touch 400 420 5 0 20");
		Assert.True(keeper.position.z > 1);
		Assert.NotEqual(400f, point("keeperBody").x);
		run("touch 680 300 0 -4 10");
		Assert.InRange(keeper.Find("GoalkeeperCollider").localEulerAngles.z, 60f, 90f);
	}

	[Fact]
	public void Job21_Goal_ScoreMessageCelebrationNetSoundRestartFromTheCentre()
	{
		match(true);
		turn(2, new Vector3(-30, 0.9662f, 0));
		// A shot counter of 2 means the opening passes are over (see
		// Rule_GoalCountsOnlyAfterTheOpeningPasses). The shot into the goal from x −42 therefore
		// counts for player 2, in score[1].
		gameControler.shotOnGoalIsAllowed = 2;
		throwBall(new Vector3(-42, 1, -7), new Vector3(-15, 0, 0));
		until(() => gameControler.score[1] == 1, 40);
		string screen = Start.Screen();
		Assert.Contains("sound goalNetSound", screen);
		Assert.Contains("\"goal\"", screen);
		Assert.Contains(quoted("1"), screen);
		run("wait 10");
		// After the goal the animation camera runs while the game is paused. At the restart the
		// ball is at the centre and Armature_Player is gone.
		Assert.Contains("camera animationCamera", Start.Screen());
		Assert.True(gameControler.gamePaused);
		until(() => !gameControler.gamePaused, 300);
		Assert.Equal(0f, ball.position.x, 1);
		Assert.Equal(0f, ball.position.z, 1);
		Assert.DoesNotContain(Host.AllObjects, o => o.name == "Armature_Player");
	}

	[Fact]
	public void Job22_MatchScreen_ScoreTokensClockNamesPauseMenuAndCameraButton()
	{
		match(true);
		turn(2, new Vector3(0, 0.9662f, 0));
		string screen = run("wait 1");
		// One frame into the turn, the team token, the score, a player name and the clock are all
		// on the screen.
		Assert.Contains(quoted("NOR"), screen);
		Assert.Contains(quoted("0"), screen);
		Assert.Contains(quoted("Bauer"), screen);
		Assert.Contains("\"03:", screen);

		// The pause menu stops time with timeScale 0. The sound buttons close it and set or clear
		// AudioListener.pause.
		screen = run("press mainMenuButtonGui");
		Assert.True(gameControler.gamePaused);
		Assert.Equal(0f, Time.timeScale);
		Assert.Contains("\"tutorialAusAnButton\"", screen);
		run("press soundAus\nwait 1");
		Assert.True(AudioListener.pause);
		Assert.False(gameControler.gamePaused);
		run("press mainMenuButtonGui\npress soundAn\nwait 1");
		Assert.False(AudioListener.pause);

		// the computer defends: the button switches between his camera and the stadium's
		Assert.Contains("camera stadionCamera", run("press cameraButton"));
		Assert.Contains("camera playerCameraDefense", run("press cameraButton"));

		run("press mainMenuButtonGui\npress tutorialAusAnButton");
		// The tutorial button in the pause menu turns tutorialMode on.
		Assert.True(gameControler.tutorialMode);
	}

	[Fact]
	public void Job23_Tutorial_PagesWithOkAndBackThenTurnedOff()
	{
		// There is no tutorialOff here, so the welcome pages come first. The back button returns
		// from page 2 to page 1.
		run(firstStart + string.Format(quickGame, "singlePlayerButton"));
		until(() => Application.loadedLevelName == "gameStadionA", 1000);
		Assert.Contains(gameControler.languageData["welcomeText1"], run("wait 1"));
		Assert.Contains(gameControler.languageData["welcomeText2"], run("press okButton"));
		Assert.Contains(gameControler.languageData["welcomeText1"], run("press buttonBack"));
		run("press okButton\npress okButton\npress okButton");
		// Waits until a camera is set and the defence has not yet started, which is the moment the
		// first tutorial pages can appear.
		until(() => gameControler.cameraIsSet && !gameControler.defensePlayerIsSet, 1500);
		// whoever defends first: the computer's defence and the player's shot, the player's defence and his keeper
		Action computerDefends = () =>
		{
			pages("comDefense1");
			until(() => gameControler.activePlayer == 1 && gameControler.cameraIsSet, 300);
			pages("playerShoots1", "playerShoots2", "playerShoots3", "playerShoots4");
		};
		Action playerDefends = () =>
		{
			pages("playerDefense1", "playerDefense2");
			defend();
			until(() => gameControler.inKeeperControlMode, 10);
			pages("goalKeeper1", "goalKeeper2", "goalKeeper3");
		};
		// The toss decides who defends first, so the test reads activePlayer and plays that side's
		// pages first. turn() then gives the defence to the other side for the rest of the pages.
		bool computerFirst = gameControler.activePlayer == 2;
		(computerFirst ? computerDefends : playerDefends)();
		turn(computerFirst ? 1 : 2, new Vector3(0, 0.9662f, 0));
		(computerFirst ? playerDefends : computerDefends)();
		Assert.False(gameControler.gamePaused);
		run("wait 1\npress tutorialAusAnButton");
		Assert.False(gameControler.tutorialMode);
	}

	// tutorial pages one after the other, each shown with its OK button
	private static void pages(params string[] keys)
	{
		foreach (string key in keys)
		{
			// Each key's text from languageData must be on the screen together with an OK button.
			// Pressing OK moves to the next page.
			string screen = run("wait 1");
			Assert.Contains(gameControler.languageData[key], screen);
			Assert.Contains("okButton", screen);
			run("press okButton");
		}
	}

	[Fact]
	public void Job24_HalfTimeSecondHalfEndBackToTheMenu()
	{
		match(true);
		turn(2, new Vector3(0, 0.9662f, 0));
		// The clock at 122 reaches half time within 60 frames, with the final whistle and the
		// banner. The keeper stays off until the second half starts.
		gui.mainGameTimer = 122;
		string screen = run("wait 60");
		Assert.Contains("\"halfTime\"", screen);
		Assert.Contains("sound abpfiffSound", screen);
		Assert.True(find("guiAdBanner").GetComponent<GUITexture>().enabled);
		Assert.False(gui.activateKeeper);
		run("press 2. Halbzeit");
		Assert.True(gui.activateKeeper);
		// The second half turns the stadium 180 degrees about y, puts the ball back at the centre
		// and clears isfirsthalf.
		Assert.Equal(180f, find("stadion").eulerAngles.y, 1);
		Assert.False(gameControler.gamePaused);
		Assert.False(gameControler.isfirsthalf);
		Assert.Equal(0f, ball.position.x, 1);

		turn(2, new Vector3(0, 0.9662f, 0));
		// With 1.5 seconds left, the wait ends once the game pauses at time over.
		gui.mainGameTimer = 1.5f;
		until(() => gameControler.gamePaused, 100);
		Assert.Contains("\"timeOver\"", run("wait 1"));
		run("press Spiel beenden\nwait 1");
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void Job24_10_CareerMatch_ScoreLandsInTheTable()
	{
		// Starts a new career: the clicks fill in the team name, two player names and the token
		// TEA, then pick entries on the next screen before the match starts.
		run(firstStart + tutorialOff + "\npress championShipButton\npress Abbrechen\npress Neue Karriere\npress Start\nclick 400 175\ntype Team"
			+ "\nclick 400 235\ntype Max\nclick 400 295\ntype Moritz\nclick 400 355\ntype TEA\npress OKbutton"
			+ "\nclick 400 162\nclick 520 216\nclick 696 269\nclick 716 322\npress OKbutton\npress germanButton\nwait 1\npress OKbutton\npress OKbutton");
		until(() => Application.loadedLevelName == "gameStadionA", 1000);
		until(() => !gameControler.gamePaused && gameControler.cameraIsSet, 1500);
		Assert.Equal("TEA", gameControler.player1.token);
		turn(2, new Vector3(-30, 0.9662f, 0));
		gameControler.shotOnGoalIsAllowed = 2;
		// Player 2 scores once, and the match then runs through both halves to the end.
		throwBall(new Vector3(-42, 1, -7), new Vector3(-15, 0, 0));
		until(() => gameControler.score[1] == 1, 30);
		until(() => !gameControler.gamePaused, 300);
		turn(2, new Vector3(0, 0.9662f, 0));
		gui.mainGameTimer = 122;
		run("wait 60\npress 2. Halbzeit");
		turn(2, new Vector3(0, 0.9662f, 0));
		gui.mainGameTimer = 1.5f;
		until(() => gameControler.gamePaused, 100);
		run("wait 1\npress Spiel beenden\nwait 2");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		// The saved table counts one game played. For TEA it records no goals shot, one goal
		// received and a score of 0.
		XmlDocument teams = new XmlDocument();
		teams.Load(Path.Combine(dir, "teamData.xml"));
		XmlNode team = teams.SelectSingleNode("//team[token='TEA']");
		Assert.Equal("1", teams.DocumentElement.Attributes["gamesPlayed"].Value);
		Assert.Equal("0", team["goalsShot"].InnerText);
		Assert.Equal("1", team["goalsReceived"].InnerText);
		Assert.Equal("0", team["score"].InnerText);
	}

	[Fact]
	public void TwoPlayers_BothHuman_AttackerStartsByClickingKeepersByComputer()
	{
		match(false);
		// AiLevel 0 marks player 2 as human. Keeper 1 is driven by goalKeeperScript rather than by
		// the touch controls.
		Assert.Equal(0, player(2).GetComponent<playerControler>().AiLevel);
		Assert.True(find("goalKeeper1").GetComponent<goalKeeperScript>().enabled);
		Assert.False(find("goalKeeper1").GetComponent<goalKeeperControls>().enabled);
		turn(2, new Vector3(0, 0.9662f, 0));
		// Player 2 defends with moveStick2. After his turn the game pauses until the attacker
		// clicks to start.
		drag("moveStick2", 0, -40, 10);
		until(() => gameControler.defensePlayerIsSet, 220);
		run("wait 2");
		Assert.True(gameControler.gamePaused);
		Assert.Equal(1, gameControler.activePlayer);
		run("click 400 240");
		Assert.False(gameControler.gamePaused);
		shoot();
		Assert.True(ball.GetComponent<ballControler>().isFlying);
	}

	[Fact]
	public void Job29_TagSet_GivesTheStadiumItsTagAtStart()
	{
		run(firstStart + tutorialOff + string.Format(quickGame, "singlePlayerButton"));
		until(() => Application.loadedLevelName == "gameStadionA", 1000);
		// The tag is still Untagged when the level loads and is set during the first frame.
		Assert.Equal("Untagged", find("stadion").tag);
		run("wait 1");
		Assert.Equal("stadion1", find("stadion").tag);
	}

	[Fact]
	public void Rule_DefenderStaysInTheFieldAndOutOfHisPenaltyBox()
	{
		match(true);
		turn(1, new Vector3(0, 0.9662f, 0));
		player(1).position = new Vector3(-25, 2.442235f, 0);
		run("wait 60");
		// back towards his own goal: he stops on the box's edge
		drag("moveStick1", 0, 200, 20);
		Vector3 p = player(1).position;
		// Inside the box means x below −27.5 with |z| under 17.5. Dragging back towards his goal
		// stops him on x = −27.5.
		Assert.True(p.x >= -27.51f || Mathf.Abs(p.z) >= 17.49f, "in the box at " + p);
		Assert.Equal(-27.5f, p.x, 1);
		// far to the side: he stops on the side line
		run("wait 50");
		drag("moveStick1", 600, 0, 20);
		p = player(1).position;
		// The field spans x ±45 and z ±24. A long sideways drag leaves him on a side line, at |z|
		// = 24.
		Assert.InRange(p.z, -24.01f, 24.01f);
		Assert.InRange(p.x, -45.01f, 45.01f);
		Assert.Equal(24f, Mathf.Abs(p.z), 1);
	}

	[Fact]
	public void Rule_AttackerKeptWithin1_2To2_2OfTheBallAndTurnedAtMost20Degrees()
	{
		match(true);
		attack(new Vector3(0, 0.9662f, 0));
		// The attack starts 4.5 from the ball. Long drags either way stop at 1.2 (nearest) and 2.2
		// (farthest).
		Assert.Equal(4.5f, distanceToBall(player(1).position), 1);
		drag("moveStick1", 0, -600, 10);
		Assert.Equal(1.2f, distanceToBall(player(1).position), 2);
		drag("moveStick1", 0, 600, 10);
		Assert.Equal(2.2f, distanceToBall(player(1).position), 2);
		// Rotation is clamped to 20 degrees each way. localEulerAngles gives angles in 0..360, so
		// the other limit reads 340, that is −20.
		drag("rotateStick1", -600, 0, 10);
		Assert.Equal(20f, player(1).Find("playerCollider").localEulerAngles.y, 1);
		drag("rotateStick1", 900, 0, 10);
		Assert.Equal(340f, player(1).Find("playerCollider").localEulerAngles.y, 1);
	}

	[Fact]
	public void Rule_BallsUpperSidePicksTheNextDefenderAndAttacker()
	{
		match(true);
		for (int black = 0; black < 2; black++)
		{
			// For each colour, a dropped ball with that colour up names the defender, who is also
			// the active player. His defence has not started once the camera is set.
			throwBall(new Vector3(5, 3, 5), Vector3.zero);
			ball.rotation = black == 1 ? Quaternion.Euler(180, 0, 0) : Quaternion.identity;
			until(() => !ball.GetComponent<ballControler>().isFlying, 300);
			Assert.Equal(black == 1 ? 1 : 2, gameControler.defensePlayer);
			Assert.Equal(gameControler.defensePlayer, gameControler.activePlayer);
			until(() => gameControler.cameraIsSet, 10);
			Assert.False(gameControler.defensePlayerIsSet);
		}
	}

	[Fact]
	public void Rule_GoalCountsOnlyAfterTheOpeningPasses()
	{
		match(true);
		turn(2, new Vector3(-30, 0.9662f, 0));
		// With a shot counter of 1, the ball crosses the line past x −48 with no goal and no net
		// sound. With 2 it counts: score[1] goes to 1, player 2 is the scorer, the message reads
		// Tor and the counter resets to 0.
		gameControler.shotOnGoalIsAllowed = 1;
		throwBall(new Vector3(-42, 1, -7), new Vector3(-15, 0, 0));
		until(() => ball.position.x < -48, 40);
		string screen = Start.Screen();
		Assert.Equal(0, gameControler.score[1]);
		Assert.DoesNotContain("goalNetSound", screen);

		gameControler.shotOnGoalIsAllowed = 2;
		throwBall(new Vector3(-42, 1, -7), new Vector3(-15, 0, 0));
		until(() => gameControler.score[1] == 1, 40);
		Assert.Equal(0, gameControler.score[0]);
		Assert.Equal(2, gameControler.lastPlayerWhoMadeAGoal);
		Assert.Equal("Tor", gameControler.messageString);
		Assert.Equal(0, gameControler.shotOnGoalIsAllowed);
	}

	[Fact]
	public void Rule_ComputersAimPerLevel()
	{
		match(true);
		turn(1, new Vector3(0, 0.9662f, 0));
		player(1).position = new Vector3(-20, 2.442235f, 23);
		playerControler computer = player(2).GetComponent<playerControler>();
		// Calls the private calculatePositionOffense through reflection and reads desiredPosition,
		// so each level's aim is checked without playing a shot.
		MethodInfo aim = typeof(playerControllerAI).GetMethod("calculatePositionOffense", BindingFlags.Instance | BindingFlags.NonPublic);
		FieldInfo spot = typeof(playerControllerAI).GetField("desiredPosition", BindingFlags.Instance | BindingFlags.NonPublic);
		// spread around the lanes: at the goal (x = -50; lanes 0, -9, +9, level 1 only the middle) once the
		// opening passes are over, else at the side lines (x = -45; z = -24, +24)
		float[] atGoal = { 4, 2, 1, 0.5f, 0 }, atSide = { 0.75f, 2, 4, 6, 8 };
		for (int level = 1; level <= 5; level++)
		{
			computer.AiLevel = level;
			for (int i = 0; i < 20; i++)
			{
				// For each level, twenty aims alternate between the goal (odd i, counter 1) and
				// the side (even i, counter 0).
				bool goal = i % 2 == 1;
				gameControler.shotOnGoalIsAllowed = goal ? 1 : 0;
				aim.Invoke(computer, null);
				Vector3 at = (Vector3)spot.GetValue(computer);
				// The aiming spot lies 3.4 from the ball for levels 1 to 3 and 4.3 for levels 4
				// and 5.
				Assert.Equal(level < 4 ? 3.4f : 4.3f, distanceToBall(at), 2);
				// Extends the line from the spot through the ball to x −50 or x −45 and takes its
				// z there. Example: with the spot at x 4, z 2 and the ball at 0, 0, the slope is
				// (0 − 2)/(0 − 4) = 0.5. At x −45, z is 2 + 0.5 × (−49) = −22.5, which is 1.5 from
				// lane −24 and within level 3's side spread of 4.
				float z = at.z + (ball.position.z - at.z) / (ball.position.x - at.x) * ((goal ? -50 : -45) - at.x);
				// At the goal, the nearest of the lanes 0, −9 and 9 counts, with level 1 held to
				// 0. At the side, the sign of z picks −24 or 24.
				float lane = goal ? (level == 1 ? 0 : new float[] { 0, -9, 9 }.OrderBy(c => Mathf.Abs(c - z)).First()) : (z < 0 ? -24 : 24);
				// As the level rises, the goal spread narrows and the side spread widens. The
				// extra 0.01 leaves room for float rounding.
				float spread = (goal ? atGoal : atSide)[level - 1] + 0.01f;
				Assert.InRange(z - lane, -spread, spread);
			}
		}
	}

	[Fact]
	public void Rule_ClockShowsMinutesAndSecondsAndSwitchesAtHalfTime()
	{
		match(true);
		turn(2, new Vector3(0, 0.9662f, 0));
		gui.mainGameTimer = 185.5f;
		// 185.5 seconds shows as 03:05: whole minutes and whole seconds, with the fraction
		// dropped.
		Assert.Contains(quoted("03:05"), run("wait 1"));
		// the half ends when the clock passes half the match time (2:00 of 4:00) plus a second
		gui.mainGameTimer = 121.05f;
		Assert.DoesNotContain("\"halfTime\"", run("wait 2"));
		// Starting from 121.05, two frames do not reach the switch, and the next frame does.
		Assert.Contains("\"halfTime\"", run("wait 1"));
		run("press 2. Halbzeit");
		turn(2, new Vector3(0, 0.9662f, 0));
		gui.mainGameTimer = 65.5f;
		// The same format holds in the second half, down into the last minute with a leading zero.
		Assert.Contains(quoted("01:05"), run("wait 1"));
		gui.mainGameTimer = 59.5f;
		Assert.Contains(quoted("00:59"), run("wait 1"));
	}

	/// <summary>
	/// Screen texts are printed in double quotes, so a quoted "0" cannot match inside a longer
	/// number or text.
	/// </summary>
	private static string quoted(string text) { return "\"" + text + "\""; }
}
