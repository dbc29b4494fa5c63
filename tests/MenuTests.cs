/*
 * The menu's jobs (1-12, 29) and the rules they rest on, driven through the start: every test
 * boots it on a fresh data folder and types commands; the screen printout and the data files tell.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml;
using Example;
using UnityEngine;
using Xunit;

/// <summary>
/// Inherits the per-test boot on a fresh temporary dir from StartTests, and the reset and folder
/// delete in Dispose. Tests can therefore overwrite data files without affecting each other.
/// </summary>
public class MenuTests : StartTests
{
	/// <summary>
	/// Commands to reach the main menu on any boot after the first: wait, choose German in the
	/// language choice, wait again, then click and run one frame.
	/// </summary>
	private const string laterStart = "wait 205\npress germanButton\nwait 201\nclick 400 240\nwait 1";
	/// <summary>
	/// Leaves the current screen and opens the running career through Weiter. Tests use it after
	/// saving an edited teamData.xml and then check what the menu shows.
	/// </summary>
	private const string continueCareer = "press backButton\npress championShipButton\npress Weiter";

	/// <summary>
	/// The screen dump quotes each text, so matching with the quotes only finds an exact text.
	/// "Team" does not match inside "Team:" or "Team 2".
	/// </summary>
	private static bool shows(string screen, string text)
	{
		return screen.Contains("\"" + text + "\"");
	}

	private string file(string name)
	{
		// Returns the raw XML text, so checks such as "<language>english</language>" depend on
		// elements being written without inner whitespace.
		return File.ReadAllText(Path.Combine(dir, name + ".xml"));
	}

	private XmlDocument xml(string name)
	{
		XmlDocument document = new XmlDocument();
		document.Load(Path.Combine(dir, name + ".xml"));
		return document;
	}

	// first start, then a career with typed names, four slider clicks (values 0, 120, 296, 316) and a country
	private string newCareer(string teamName, string token)
	{
		// Each name field is clicked before typing, and the whole sequence goes through run, so a
		// missing button fails the test. The token is typed with four letters so the tests can see
		// it cut to three.
		return run(firstStart + "\npress championShipButton\npress Abbrechen\npress Neue Karriere\npress Start\nclick 400 175\ntype " + teamName
			+ "\nclick 400 235\ntype Max\nclick 400 295\ntype Moritz\nclick 400 355\ntype " + token + "\npress OKbutton"
			+ "\nclick 400 162\nclick 520 216\nclick 696 269\nclick 716 322\npress OKbutton\npress germanButton\nwait 1");
	}

	private static XmlNode playerTeam(XmlDocument teams)
	{
		// SelectSingleNode gives the first team in document order with status player, or null if
		// none has it.
		return teams.SelectSingleNode("//team[@status='player']");
	}

	// team names of the table in the order shown (both pages)
	private List<string> table()
	{
		List<string> names = new List<string>();
		// Page 0 is the screen as it stands; page 1 is reached by pressing pfeilRechts, so after
		// this call the menu sits on the second page.
		for (int page = 0; page < 2; page++)
		{
			string screen = page == 0 ? Start.Screen() : run("press pfeilRechts");
			// Only labels at x 200 with width 250 are table rows. The header "Team:" is dropped,
			// and so would be a team with that exact name.
			foreach (Match m in Regex.Matches(screen, "Label \\(200, \\d+, 250, \\d+\\) \"(.*)\""))
			{
				if (m.Groups[1].Value != "Team:") names.Add(m.Groups[1].Value);
			}
		}
		return names;
	}

	// scores 100, 95, 90, ... by team number in every league, the season at its end
	private void endSeason(XmlDocument teams, int gamesPlayed)
	{
		// gamesPlayed is set to twice the rounds of the league, so the menu sees the season as
		// over. That is 18 for a 10-team league (2 × 9) and 26 for a 14-team one (2 × 13).
		teams.DocumentElement.SetAttribute("gamesPlayed", gamesPlayed.ToString());
		foreach (XmlNode team in teams.SelectNodes("//team"))
		{
			// Team number 0 gets 100 and number 13 gets 35. Every league's table order then equals
			// its number order, which the promotion checks rely on.
			team["score"].InnerText = (100 - 5 * int.Parse(team["number"].InnerText)).ToString();
		}
		teams.Save(Path.Combine(dir, "teamData.xml"));
	}

	private static string[] names(XmlDocument teams, int league, Func<int, bool> number)
	{
		// Returns names in document order for one league type, keeping teams whose number passes
		// the predicate. Callers sort before comparing.
		return teams.SelectNodes("//league[@type='" + league + "']/team").Cast<XmlNode>()
			.Where(t => number(int.Parse(t["number"].InnerText))).Select(t => t["teamName"].InnerText).ToArray();
	}

	// a match of the career ends with this score and the menu comes back
	private string matchEnds(int own, int other)
	{
		run("press OKbutton\npress OKbutton");
		// Pressing OK twice starts the match, which must reach loadingScreen. Setting
		// gameControler.score with the own goals first and then loading mainMenu directly stands
		// in for a played match. The two waits let the menu read the result.
		Assert.Equal("loadingScreen", Application.loadedLevelName);
		gameControler.score = new int[] { own, other };
		Host.LoadLevel("mainMenu");
		return run("wait 2");
	}

	// each round: every team once; each pair of teams once in the rounds
	private void checkRounds(int teams)
	{
		// Pair keys are written smaller number first, so 3-7 and 7-3 count as the same pair.
		// HashSet.Add returns false on a repeat, which fails the assert.
		HashSet<string> pairs = new HashSet<string>();
		XmlNodeList rounds = xml("roundData").SelectNodes("//round");
		Assert.Equal(teams - 1, rounds.Count);
		foreach (XmlNode round in rounds)
		{
			List<int> playing = new List<int>();
			foreach (XmlNode match in round.ChildNodes)
			{
				int a = int.Parse(match.Attributes["teamOne"].Value), b = int.Parse(match.Attributes["teamTwo"].Value);
				playing.Add(a);
				playing.Add(b);
				Assert.True(pairs.Add(Math.Min(a, b) + "-" + Math.Max(a, b)));
			}
			Assert.Equal(Enumerable.Range(0, teams), playing.OrderBy(n => n));
		}
		// For 10 teams this is 9 rounds of 5 matches, 45 pairs, which equals 10 × 9 / 2. All pairs
		// therefore appear once.
		Assert.Equal(teams * (teams - 1) / 2, pairs.Count);
	}

	[Fact]
	public void Job1_FirstStart_LogoDownloadTapMainMenu()
	{
		Assert.DoesNotContain("Stadien", run("wait 150"));
		// The loading text must be absent after the first 150 waits and read 100% after 100 more.
		Assert.Contains("\"Stadien werden geladen 100%\"", run("wait 100"));
		Assert.True(shows(run("wait 160"), "Bildschirm berühren"));
		Assert.True(shows(run("click 400 240\nwait 1"), "quickGameButton"));
		// The first start writes the data files and both stadium bundles into dir.
		foreach (string name in new string[] { "teamData.xml", "languageData.xml", "gameOptions.xml", "StadiumB.unity3d", "StadiumC.unity3d" })
		{
			Assert.True(File.Exists(Path.Combine(dir, name)), name);
		}
		Assert.True(gameControler.tutorialMode);
	}

	[Fact]
	public void Job2_LaterStart_LanguageChoiceSkipsBundlesAndMatchSkipsLogo()
	{
		run(firstStart);
		File.WriteAllText(Path.Combine(dir, "StadiumB.unity3d"), "prefab StadiumB\nkept\n");
		Start.Boot(dir, null, 1);
		Assert.True(shows(run("wait 205"), "englishButton"));
		Assert.Contains("Loading stadiums", run("press englishButton"));
		Assert.Contains("<language>english</language>", file("gameOptions"));
		Assert.True(shows(run("wait 201\nclick 400 240\nwait 1"), "quickGameButton"));
		Assert.Equal("prefab StadiumB\nkept\n", File.ReadAllText(Path.Combine(dir, "StadiumB.unity3d")));

		// Loading mainMenu directly, as after a match, must land on the main menu and leave
		// exactly one object holding a loadingScreenScript.
		Host.LoadLevel("mainMenu");
		Assert.True(shows(run("wait 2"), "quickGameButton"));
		Assert.Single(Host.AllObjects, o => o.GetComponent<loadingScreenScript>() != null);
	}

	[Fact]
	public void Job3_Options_LanguageTutorialSoundCredits()
	{
		Assert.True(shows(run(firstStart + "\npress optionsButton\npress Sprache ändern\npress englishButton"), "Change language"));
		Assert.Contains("<language>english</language>", file("gameOptions"));
		run("press tutorialAus");
		Assert.False(gameControler.tutorialMode);
		run("press optionsButton\npress tutorialAn");
		Assert.True(gameControler.tutorialMode);
		// One frame passes before AudioListener.pause is checked.
		run("press optionsButton\npress soundAus\nwait 1");
		Assert.True(AudioListener.pause);
		run("press optionsButton\npress soundAn\nwait 1");
		Assert.False(AudioListener.pause);
		Assert.True(shows(run("press optionsButton\npress Credits"), "creditsPicture"));
		// Back from credits returns to the options screen, which shows Achievements; a second back
		// reaches the main menu.
		Assert.True(shows(run("press backButton"), "Achievements"));
		Assert.True(shows(run("press backButton"), "quickGameButton"));
	}

	[Fact]
	public void Job4_Achievements_PicturesTextAndBanner()
	{
		string screen = run(firstStart + "\npress optionsButton\npress Erfolge");
		// All five achievement pictures start in their False state.
		Assert.Equal(5, Regex.Matches(screen, "\"ach\\w+False\"").Count);
		Assert.True(shows(run("press achReachTitleFalse"), "Meistertitel gewonnen"));

		// A 3:0 result followed by a menu load counts as a win without conceding. The banner
		// appears within 50 waits and the flag is saved to gameOptions.
		gameControler.score = new int[] { 3, 0 };
		Host.LoadLevel("mainMenu");
		Assert.Contains("Erfolg freigeschaltet:\n- Sieg ohne Gegentor", run("wait 50"));
		Assert.True(shows(run("press optionsButton\npress Erfolge"), "achWinGameToZeroTrue"));
		Assert.Contains("<winGameToZero>True</winGameToZero>", file("gameOptions"));
	}

	[Fact]
	public void Job5_Website_LeaveOpensAddressBackReturns()
	{
		Assert.Contains("Du verlässt jetzt das Spiel", run(firstStart + "\npress webButton"));
		Assert.True(shows(run("press backButton"), "quickGameButton"));
		// Confirming the leave dialog writes a url line to the output.
		Assert.Contains("url http", run("press webButton\npress OKbutton"));
	}

	[Fact]
	public void Job6_QuickGame_TeamsStadiumTimeToLoadingScreen()
	{
		run(firstStart + "\npress quickGameButton\npress singlePlayerButton\npress OKbutton");
		Color shirt = GameObject.Find("playerMesh").transform.Find("Player/shirt").renderer.material.GetColor("_Color3");
		// The default shirt's third colour is magenta.
		Assert.Equal(new Color(1, 0, 1, 1), shirt);
		List<string> opponents = new List<string>();
		for (int i = 0; i < 34; i++)
		{
			opponents.Add(Regex.Match(run("press pfeilRechts"), "Label \\(560, 161, 351, 64\\) \"(.*)\"").Groups[1].Value);
		}
		Assert.DoesNotContain("Team", opponents);
		// 34 presses of pfeilRechts give 33 distinct opponent names, so one name repeats, and the
		// label never reads Team.
		Assert.Equal(33, opponents.Distinct().Count());
		// After opponent and stadium are confirmed, one press of pfeilLinks on the time screen
		// sets 4 minutes. The checks below read that back as gameTime 4 and stadium 1.
		Assert.True(shows(run("press OKbutton\npress OKbutton\npress pfeilLinks"), "4 min."));
		run("press OKbutton");
		Assert.Equal("loadingScreen", Application.loadedLevelName);
		Assert.Equal(4f, gameControler.gameTime);
		Assert.Equal(1, gameControler.activeStadion);
		Assert.Equal("FC Nordhafen", gameControler.player1.teamName);
		Assert.Equal(0, gameControler.player1.playerAi);
		Assert.True(gameControler.isOnePlayerGame);
	}

	[Fact]
	public void Job6_StadiumBNotDownloaded_ShowsSceneNotLoadedAndStays()
	{
		run(firstStart);
		// Setting reachSecondLeague makes the second stadium selectable. Deleting its bundle and
		// booting against an unreachable address leaves it unloaded.
		File.WriteAllText(Path.Combine(dir, "gameOptions.xml"), file("gameOptions").Replace("<reachSecondLeague>False", "<reachSecondLeague>True"));
		File.Delete(Path.Combine(dir, "StadiumB.unity3d"));
		Start.Boot(dir, "file:///nonexistent-server", 1);
		string screen = run(laterStart + "\npress quickGameButton\npress singlePlayerButton\npress OKbutton\npress OKbutton\npress pfeilRechts");
		Assert.True(shows(screen, "stadion2") && shows(screen, "Stadion nicht geladen"));
		screen = run("press OKbutton");
		Assert.True(shows(screen, "Stadion nicht geladen"));
		// OK on an unloaded stadium keeps the same screen instead of moving on to the match
		// length.
		Assert.False(shows(screen, "Spieldauer"));
	}

	[Fact]
	public void Job7_QualityAndSoundScreens()
	{
		// The fourth Boot argument starts on the named scene. Medium writes quality 2 and returns
		// to the options screen.
		Start.Boot(dir, null, 1, "qualitySettingsMenu");
		Assert.Contains("quality 2", run("wait 1\npress Medium"));
		Assert.Equal(menuScript.menuScreens.optionsMenu, GameObject.Find("menu").GetComponent<menuScript>().activeScreen);
		Start.Boot(dir, null, 1, "soundMenu");
		// With sound off, pressing Erfolge writes no sound line; with sound on, it plays
		// buttonOkSound.
		Assert.DoesNotContain("sound ", run("wait 1\npress Sound Aus\npress Erfolge"));
		Start.Boot(dir, null, 1, "soundMenu");
		Assert.Contains("sound buttonOkSound", run("wait 1\npress Sound An\npress Erfolge"));
	}

	[Fact]
	public void Job8And9_NewCareer_NamesCutToFieldsTableNextMatch()
	{
		// The 30-character name is cut to 25, ending at "All", and MUSX is cut to MUS.
		newCareer("Eintracht Musterstadt Allstars", "MUSX");
		List<string> shown = table();
		XmlDocument teams = xml("teamData");
		XmlNode player = playerTeam(teams);
		Assert.Equal("Eintracht Musterstadt All", player["teamName"].InnerText);
		Assert.Equal("MUS", player["token"].InnerText);
		Assert.Equal("Max", player["playerName"].InnerText);
		Assert.Equal("true", player.ParentNode.Attributes["playerInLeague"].Value);
		Assert.Equal(10, shown.Count);
		Assert.Contains("Eintracht Musterstadt All", shown);
		checkRounds(10);

		string screen = run("press OKbutton");
		Assert.True(shows(screen, "Heim") && shows(screen, "Eintracht Musterstadt All"));
		// In the first round the player meets team number 9 of league 3.
		Assert.True(shows(screen, names(teams, 3, n => n == 9)[0]));
		run("press OKbutton");
		Assert.Equal("loadingScreen", Application.loadedLevelName);
		Assert.Equal("Eintracht Musterstadt All", gameControler.player1.teamName);
	}

	[Fact]
	public void Job10_CareerResult_RoundPointsGoIntoTable()
	{
		newCareer("Team", "TEA");
		string screen = matchEnds(2, 0);
		// The label at this position shows 1 after one played match.
		Assert.Contains("Label (525, 72, 75, 73) \"1\"", screen);
		XmlDocument teams = xml("teamData");
		Assert.Equal("1", teams.DocumentElement.Attributes["gamesPlayed"].Value);
		Assert.Equal("3", playerTeam(teams)["score"].InnerText);
		Assert.Equal("2", playerTeam(teams)["goalsShot"].InnerText);
		XmlNode opponent = teams.SelectSingleNode("//league[@type='3']/team[number=9]");
		Assert.Equal("0", opponent["score"].InnerText);
		Assert.Equal("2", opponent["goalsReceived"].InnerText);
		// every match of the round: 3 and 0, or 1 and 1
		int[] points = teams.SelectNodes("//league[@type='3']/team/score").Cast<XmlNode>().Select(s => int.Parse(s.InnerText)).ToArray();
		Assert.All(points, p => Assert.Contains(p, new int[] { 0, 1, 3 }));
		// Each win pairs with a loss, so counts of 3 and 0 must be equal.
		Assert.Equal(points.Count(p => p == 3), points.Count(p => p == 0));
		Assert.Contains("<winGameToZero>True</winGameToZero>", file("gameOptions"));

		matchEnds(1, 1);
		// A 1:1 draw adds one point to the earlier 3.
		Assert.Equal("4", playerTeam(xml("teamData"))["score"].InnerText);
	}

	[Fact]
	public void Job11And12_SeasonEnd_ThreeUpThreeDownNewRounds()
	{
		newCareer("Team", "TEA");
		XmlDocument before = xml("teamData");
		endSeason(before, 18);
		run(continueCareer);
		string screen = run("press OKbutton");
		Assert.True(shows(screen, "Aufstieg!") && shows(screen, "trophSilber"));

		XmlDocument after = xml("teamData");
		Assert.Equal("0", after.DocumentElement.Attributes["gamesPlayed"].Value);
		Assert.Equal("true", playerTeam(after).ParentNode.Attributes["playerInLeague"].Value);
		Assert.Equal("2", playerTeam(after).ParentNode.Attributes["type"].Value);
		// League 1 keeps numbers 0 to 10 and gains league 2's numbers 0 to 2. League 2 keeps 3 to
		// 6 and gains league 1's 11 and up plus league 3's top three. League 3 keeps 3 and up and
		// gains league 2's 7 to 9.
		Assert.Equal(names(before, 1, n => n < 11).Concat(names(before, 2, n => n < 3)).OrderBy(s => s), names(after, 1, n => true).OrderBy(s => s));
		Assert.Equal(names(before, 2, n => n >= 3 && n < 7).Concat(names(before, 1, n => n >= 11)).Concat(names(before, 3, n => n < 3)).OrderBy(s => s), names(after, 2, n => true).OrderBy(s => s));
		Assert.Equal(names(before, 3, n => n >= 3).Concat(names(before, 2, n => n >= 7)).OrderBy(s => s), names(after, 3, n => true).OrderBy(s => s));
		// The player's new 10-team league gets a fresh schedule.
		checkRounds(10);
		Assert.True(shows(run("press OKbutton"), "Platz"));
		Host.LoadLevel("mainMenu");
		run("wait 1");
		// Achievement flags are checked only after the menu reloads and saves gameOptions.
		Assert.Contains("<reachSecondLeague>True</reachSecondLeague>", file("gameOptions"));
		Assert.Contains("<reachFirstLeague>False</reachFirstLeague>", file("gameOptions"));
	}

	[Fact]
	public void Job11_SeasonEnd_ChampionOfFirstLeagueWinsTitle()
	{
		newCareer("Team", "TEA");
		XmlDocument teams = xml("teamData");
		XmlNode player = playerTeam(teams), top = teams.SelectSingleNode("//league[@type='1']/team[number=0]");
		XmlNode playerLeague = player.ParentNode, topLeague = top.ParentNode;
		// A clone goes into the player's league because inserting top itself would remove it from
		// topLeague first. The next ReplaceChild would then fail. The moved nodes keep their own
		// number elements.
		playerLeague.ReplaceChild(top.Clone(), player);
		topLeague.ReplaceChild(player, top);
		playerLeague.Attributes["playerInLeague"].Value = "false";
		topLeague.Attributes["playerInLeague"].Value = "true";
		endSeason(teams, 26);
		run(continueCareer);
		Assert.Equal("Team", table()[0]);
		string screen = run("press OKbutton");
		Assert.True(shows(screen, "Meister!") && shows(screen, "trophyGold"));
		Assert.Contains("<reachTitle>True</reachTitle>", file("gameOptions"));
		// League 1 has 14 teams, so 13 rounds.
		checkRounds(14);
	}

	[Fact]
	public void TableOrder_PointsThenGoalDifferenceThenGoals()
	{
		newCareer("Team", "TEA");
		XmlDocument teams = xml("teamData");
		// number: score, shot, received
		int[][] rows = { new int[] { 9, 5, 5 }, new int[] { 9, 4, 1 }, new int[] { 9, 6, 3 }, new int[] { 12, 0, 9 }, new int[] { 9, 2, 4 } };
		for (int n = 0; n < rows.Length; n++)
		{
			XmlNode team = teams.SelectSingleNode("//league[@type='3']/team[number=" + n + "]");
			team["score"].InnerText = rows[n][0].ToString();
			team["goalsShot"].InnerText = rows[n][1].ToString();
			team["goalsReceived"].InnerText = rows[n][2].ToString();
		}
		teams.Save(Path.Combine(dir, "teamData.xml"));
		run(continueCareer);
		// Team 3 leads with 12 points. Among the 9-point teams, 1 and 2 both have +3 difference,
		// and 2 goes first with 6 goals to 4. Team 0 follows at 0 difference, then team 4 at −2.
		Assert.Equal(new int[] { 3, 2, 1, 0, 4 }.Select(n => names(teams, 3, k => k == n)[0]), table().Take(5));
	}

	[Fact]
	public void ShirtColours_SlidersToColorCodeAndBack()
	{
		newCareer("Team", "TEA");
		string code = playerTeam(xml("teamData"))["colorCode"].InnerText;
		float[][] expected = { new float[] { 1, 0, 0 }, new float[] { 0, 0.5f, 1 }, new float[] { 1, 1, 1 }, new float[] { 0.5f, 0.5f, 0.5f } };
		// colorCode holds four colours separated by '_' with channels separated by '-'. They must
		// match the four slider clicks within 0.01.
		string[] parts = code.Split('_');
		for (int i = 0; i < 4; i++)
		{
			Assert.Equal(expected[i], parts[i].Split('-').Select(float.Parse), (a, b) => Math.Abs(a - b) < 0.01f);
		}

		run("press backButton\npress quickGameButton\npress singlePlayerButton");
		// Presses pfeilLinks at most 34 times until the player's own team, Team, is shown.
		for (int i = 0; i < 34 && !shows(Start.Screen(), "Team"); i++)
		{
			run("press pfeilLinks");
		}
		Material shirt = GameObject.Find("playerMesh").transform.Find("Player/shirt").renderer.material;
		for (int i = 0; i < 4; i++)
		{
			// Shirt channels _Color1 to _Color4 must carry the same colours as the saved code.
			Color c = shirt.GetColor("_Color" + (i + 1));
			Assert.Equal(expected[i], new float[] { c.r, c.g, c.b }, (a, b) => Math.Abs(a - b) < 0.01f);
		}
	}

	[Fact]
	public void Job29_MenuFigureTurns()
	{
		run("wait 10");
		// The precision argument compares to one decimal place, so after 10 waits the figure's y
		// angle must round to 16.0.
		Assert.Equal(16f, GameObject.Find("playerMesh").transform.eulerAngles.y, 1);
	}
}
