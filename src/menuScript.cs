/*
 * Runs the front-end menus and the single-player career (league) mode. OnGUI draws the screen
 * named by activeScreen, and button handlers move between screens by assigning that field. Start
 * copies bundled TextAssets to files on disk (league table, options, language strings), reads the
 * options and the chosen language into shared gameControler fields, and loads the teams; when
 * returning from a league match it also scores the finished matchday before showing the table.
 * Career state lives in the league file plus a fixtures file, and resetTeamDataXml, calculateScore
 * and createNewLeagues each end by reloading the teams array from the league file. Matches are
 * handed off through gameControler fields such as player1, player2 and gameTime before the
 * loadingScreen scene is loaded, while Update rescales the GUI and applies the sound setting every
 * frame.
 */
using UnityEngine;
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

public class menuScript : MonoBehaviour {

	/// <summary>
	/// One team's record as stored in the league XML. It is a struct, so copies placed in
	/// gameControler.player1/player2 or in the local arrays are independent of teams. A playerAi of
	/// 0 marks the human-controlled team throughout this class.
	/// </summary>
	public struct playerData{
		/// <summary>
		/// The team's slot within its league. The fixtures file refers to teams by this value,
		/// calculateScore and createNewLeagues use it as an array index, and the human team is
		/// written with 0.
		/// </summary>
		public int number;
		public string teamName;
		public int playerAi;
		public int keeperAi;
		public int score;
		public string playerName;
		public string keeperName;
		public int goalsShot;
		public int goalsReceived;
		/// <summary>
		/// League type the team is recorded as coming from, written back as the originLeague
		/// attribute. resetTeamDataXml uses it to choose which league array receives the team.
		/// </summary>
		public int originLeague;
		/// <summary>
		/// Four colours separated by "_", each written as "r-g-b" channels from 0 to 1.
		/// saveColorCode produces this text and setColor parses it.
		/// </summary>
		public string colorCode;
		public string token;
	}



    /// <summary>
    /// Selects the case drawn by OnGUI. Start overwrites the Inspector value when the logo is
    /// skipped or when returning from a league match.
    /// </summary>
    public menuScreens activeScreen;
    public AudioSource buttonOkSound;
    public AudioSource buttonBackSound;


    public TextAsset xmlData;
	public TextAsset xmlRoundData;
	public TextAsset xmlGameOptions;
	public TextAsset xmlLanguageData;
	public GameObject particleEffect;

    /// <summary>
    /// Positions of the four jersey-colour sliders, each in the range 0 to 332. getColorFromSlider
    /// turns each position into an RGB colour.
    /// </summary>
    private float[] colorSlider;

    public bool isAppleVersion = false;
    
	public bool isFreeVersion = true;

	public bool isMobileVersion = true;

	/// <summary>
	/// Each value is one case of the switch in OnGUI; the screen changes when a handler assigns a
	/// different value to activeScreen.
	/// </summary>
	public enum menuScreens{beltaniaLogoScreen,logoScreen,mainMenu,selectLanguageMenuStart,selectLanguageMenu,optionsMenu,openWebisteMenu,showAchievementsMenu,qualitySettingsMenu,quickGameMenu,selectTeamMenu,creditsMenu,gameOptionsMenu,
		selectStadionMenu,carrierMainMenu,newCarrierMenu,showCarrierTableMenu, nextMatchMenu, carrierCountryMenu, carrierTrikotMenu,newLeagueMenu, soundMenu,loadFromServer};
	
	/// <summary>
	/// Teams currently in memory, replaced wholesale by loadTeamDataFromXml. sortTeamList reorders
	/// it, so an array index is not the same as the team's number field.
	/// </summary>
	private playerData[] teams = new playerData[0];

    //skript variables
    private int activeTeam;
    /// <summary>
    /// Holds the 1-based type attribute of the league flagged playerInLeague after any load.
    /// calculateScore briefly stores type minus one, but its closing reload restores the 1-based
    /// value.
    /// </summary>
    private int activeLeague;
    /// <summary>
    /// 0 until the first team of a pairing is confirmed, then 1. saveChosenTeams raises it from 0
    /// to 1, and getNextMatch and calculateScore reset it to 0.
    /// </summary>
    private int teamsSelected;
    private int numberOfTeams;
    /// <summary>
    /// Matchdays completed in the current season, read from the gamesPlayed attribute of the
    /// leagues element. The season is over when this reaches 2 × numberOfTeams − 2, which is two
    /// rounds against each opponent.
    /// </summary>
    private int gamesPlayed;
    /// <summary>
    /// Chooses which half of a 10- or 14-team table is visible.
    /// </summary>
    private bool isPageOne = true;
    private bool leagueEnded = false;
    /// <summary>
    /// Set by sortTeamList when the human team tops the sorted table. createNewLeagues reads it to
    /// award the title.
    /// </summary>
    private bool playerIsFirst;
    /// <summary>
    /// Guards the download so it is started and subscribed to once, and no more.
    /// </summary>
    private bool startLoading;
    /// <summary>
    /// Set by OnLoadingFinished. The loadFromServer screen waits for it before moving on.
    /// </summary>
    private bool loadingFinished;
    /// <summary>
    /// Match length in minutes. The game-options arrows cycle it through 4, 6, 8 and 10.
    /// </summary>
    private float gameTime;
	/// <summary>
	/// Seconds left on the sliding achievement banner. Setting it to 10 starts the slide-in
	/// animation in showAchievementMessage.
	/// </summary>
	private float achievementCounter = 0f;
    private string newPlayerTeamName;
    private string newPlayerPlayerName;
    private string newPlayerKeeperName;
    private string newPlayerColorCode;
	private string newPlayerToken;
    public string activeStadion;
    private string filePath;
	private string filePathRound;
	private string filePathGameOptions;
	private string filePathLanguage;
    /// <summary>
    /// Holds the achievement description on the achievements screen, or the season result on
    /// newLeagueMenu, where its last character selects a trophy. Each screen clears it when it is
    /// left.
    /// </summary>
    private string messageString = string.Empty;
	private string achievementString;
	/// <summary>
	/// Filled from the options file by readGameOptions. The code indexes it directly, so the five
	/// keys used here must exist in that file or a KeyNotFoundException is thrown.
	/// </summary>
	private Dictionary<string, bool> achievements = new Dictionary<string, bool>();


	public GUIStyle menuStyle;
	public GUIStyle logoStyle;
	public GUIStyle backGroundBox;
	public GUIStyle leaderBoardStyle;
	public GUIStyle fontWithoutBackground;
	public GUIStyle webButtonStyle;


	public Texture optionsButton;
	public Texture stadion1;
	public Texture stadion2;
	public Texture stadion3;
    public Texture backButton;
    public Texture OKbutton;
	public Texture germanButton;
	public Texture englishButton;
	public Texture turkishButton;
	public Texture italianButton;
	public Texture spanishButton;
	public Texture championShipButton;
	public Texture multiPlayerButton;
	public Texture singlePlayerButton;
	public Texture quickGameButton;
    public Texture pfeilLinks;
    public Texture pfeilRechts;
	public Texture2D exitButton;
	public Texture creditsPicture;
	public Texture2D tutorialAn;
	public Texture2D tutorialAus;
	public Texture2D soundAn;
	public Texture2D soundAus;
    public Texture trophyBronze;
    public Texture trophSilber;
    public Texture trophyGold;

	public Font size12;
	public Font size13;
	public Font size14;
	public Font size15;
	public Font size16;
	public Font size17;
	public Font size18;
	public Font size19;
	public Font size20;
	public Font size21;
	public Font size22;
	public Font size25;
	public Font size32;

	public float x;
	public float y;
	public float xScale;
	public float yScale;

	/// <summary>
	/// The thirteen menu fonts in ascending size. Update picks one by index from the GUI scale, so
	/// the order must not change.
	/// </summary>
	private Font[] fonts;


	public Texture achReachSecondLeagueTrue;
	public Texture achReachSecondLeagueFalse;
	public Texture achReachFirstLeagueTrue;
	public Texture achReachFirstLeagueFalse;
	public Texture achReachTitleTrue;
	public Texture achReachTitleFalse;
	public Texture achWinGameToZeroTrue;
	public Texture achWinGameToZeroFalse;
	public Texture achShootTenGoalsTrue;
	public Texture achShootTenGoalsFalse;

	public Texture2D webButton;

	public GameObject logoPlane;
	public GameObject galbeZoPlane;

	public GUISkin menuSkin;

	/// <summary>
	/// Ratios of the current screen to an 800×450 design layout; GUI rectangles are written in
	/// design units and multiplied by these.
	/// </summary>
	private float guiScaleX;
	private float guiScaleY;
	/// <summary>
	/// Accumulates Time.deltaTime for the 4-second waits on the logo and loading screens.
	/// </summary>
	private float timer = 0f;

	private Vector3 oldMousePosition;
	public GameObject playerMesh;
	/// <summary>
	/// Index of the stadium being previewed: 0 shows stadion3 and selects gameStadionA, 1 shows
	/// stadion2 and selects B, and 2 shows stadion1 and selects C.
	/// </summary>
	private int stadionNumber;
	/// <summary>
	/// When true, OnGUI skips its default full-screen background box because the current screen
	/// draws its own box or none.
	/// </summary>
	private bool dontShowBox = false;

	public Texture championshipLogo;
	public Texture beltaniaLogo;


	/// <summary>
	/// A flag with several roles that depend on the screen. After Start it means the options file
	/// was just created (a first run), which sends the logo screen to loadFromServer and makes
	/// OnLoadingFinished turn the tutorial on. In carrierMainMenu it shows the "progress will be
	/// lost" confirmation. In showCarrierTableMenu it records that the table's one-time setup has
	/// already run.
	/// </summary>
	private bool checkValue = false;


	// Use this for initialization
	void Start () 
	{
		// Start prepares paths, files and shared state before the first OnGUI call. The "galbeZo"
		// plane stays hidden until a loading or tap screen enables it.
		galbeZoPlane.renderer.enabled = false;
		gameControler.freeVersion = isFreeVersion;
		gameControler.appleVersion = isAppleVersion;

		if(!gameControler.planeCheck)
		{
			logoPlane.renderer.enabled = false;
		}

		// Index order matches the font sizes 12 to 32, which Update relies on when it maps
		// guiScaleX to an entry.
		fonts = new Font[13];
		fonts[0] = size12;
		fonts[1] = size13;
		fonts[2] = size14;
		fonts[3] = size15;
		fonts[4] = size16;
		fonts[5] = size17;
		fonts[6] = size18;
		fonts[7] = size19;
		fonts[8] = size20;
		fonts[9] = size21;
		fonts[10] = size22;
		fonts[11] = size25;
		fonts[12] = size32;

		// GUI timers here advance with Time.deltaTime, which is scaled by timeScale, so the menu
		// resets it to normal speed.
		Time.timeScale = 1;

		stadionNumber = 0;
		// Parks the preview player above the view at y = 5. The team and jersey screens move it
		// into place and put it back here when they are left.
		playerMesh.transform.localPosition = new Vector3(0f,5f,0f);

		// Example: on a 1600×900 screen both factors are 2, so a design width of 160 becomes 320
		// pixels.
		guiScaleX = Screen.width / 800f;
		guiScaleY = Screen.height / 450f;

		checkValue = false;

		// Example: on a 1280-pixel-wide screen, 16 × 1.6 = 25.6, which rounds to a 26-point font.
		menuStyle.fontSize = (int)Mathf.Round(16 * guiScaleX);

		print("GUIScaleX" + guiScaleX);

		leaderBoardStyle.fontSize = (int)Mathf.Round(16 * guiScaleX);
		fontWithoutBackground.fontStyle = FontStyle.Bold;
		fontWithoutBackground.normal.textColor = Color.white;

		// Mobile builds store files under persistentDataPath; other builds write next to the
		// application data.
		if(isMobileVersion)
		{
			filePath = Application.persistentDataPath + "/" + xmlData.name + ".xml";
			filePathRound = Application.persistentDataPath + "/" + xmlRoundData.name + ".xml";
			filePathGameOptions = Application.persistentDataPath + "/" + xmlGameOptions.name + ".xml";
			filePathLanguage = Application.persistentDataPath + "/" + xmlLanguageData.name + ".xml";
		}
		else
		{
			filePath = Application.dataPath + "/" + xmlData.name + ".xml";
			filePathRound = Application.dataPath + "/" + xmlRoundData.name + ".xml";
			filePathGameOptions = Application.dataPath + "/" + xmlGameOptions.name + ".xml";
			filePathLanguage = Application.dataPath + "/" + xmlLanguageData.name + ".xml";
		}

		// The league file is copied only when missing, so career progress survives a restart.
		if(!File.Exists(filePath))
		{
			writeNewXmlDocument(filePath,xmlData.text);
		}

		// The language file is rewritten from the bundled asset on every start, so the text on
		// disk matches the build.
		writeNewXmlDocument(filePathLanguage,xmlLanguageData.text);

		// The options file is also copied only when missing. Its absence marks a first run, which
		// is recorded in checkValue.
		if(!File.Exists(filePathGameOptions))
		{
			writeNewXmlDocument(filePathGameOptions,xmlGameOptions.text);
			checkValue = true;
		}

		

		teams = new playerData[0];
		gameTime = 6f;
		activeTeam = 0;
		numberOfTeams = 0;
		activeLeague = 0;
		achievementCounter = 0;
		isPageOne = true;
		leagueEnded = false;
		
		newPlayerTeamName = "teamName";
		newPlayerPlayerName = "playerName";
		newPlayerKeeperName = "keeperName";
		newPlayerToken = "TEA";
		newPlayerColorCode = "1-1-1_1-1-1_1-1-1_1-1-1";
		activeStadion = "gameStadionB";
		messageString = string.Empty;
		playerIsFirst = false;
		colorSlider = new float[4];
		colorSlider[0] = 0f;
		colorSlider[1] = 0f;
		colorSlider[2] = 0f;
		colorSlider[3] = 0f;
		timer = 0f;
		particleEffect.SetActiveRecursively(false);

		// The order matters. readGameOptions sets gameControler.language and the achievements,
		// readLanguageData needs that language, and the achievementMain lookup needs languageData.
		// checkAchievements needs activeLeague, which the load sets, and it must see the last
		// match's gameControler.score before calculateScore clears it.
		readGameOptions();
		readLanguageData(gameControler.language);
		loadTeamDataFromXml("all");
		achievementString = gameControler.languageData["achievementMain"];

		checkAchievements();

		// When the logo is not to be shown again, startup goes straight to the main menu and the
		// logo plane is hidden.
		if(!gameControler.showLogo)
		{
			activeScreen = menuScreens.mainMenu;
			gameControler.showLogo = false;
			logoPlane.renderer.enabled = false;
		}

		// Coming back from a league match: reload the player's league, score the matchday just
		// played, and open the table. Clearing checkValue makes the table screen run its one-time
		// setup.
		if(gameControler.isLeagueGame)
		{
			checkValue = false;
			loadTeamDataFromXml("playerLeague");
			calculateScore();
			activeScreen = menuScreens.showCarrierTableMenu;
			gameControler.showLogo = false;
			logoPlane.renderer.enabled = false;
		}
	}



	void OnGUI()
	{
		// Immediate-mode GUI: the whole menu is rebuilt on each OnGUI call, and button results are
		// acted on in the same call.
		GUI.skin = menuSkin;

		if(!dontShowBox)
		{
			// The background is drawn first so the screen's controls render on top of it.
			GUI.Box(new Rect(13.15f * guiScaleX, 15.1f * guiScaleX, 769.39f * guiScaleX, 425f * guiScaleY),string.Empty,backGroundBox);
		}
        switch (activeScreen)
        {
			// Splash screen. Once the timer exceeds 4 seconds, a first run (checkValue) goes to
			// the download screen; otherwise the start-up language choice follows.
			case menuScreens.beltaniaLogoScreen:
				timer += Time.deltaTime;
				if(timer > 4f)
				{
					if(checkValue)
					{
						activeScreen = menuScreens.loadFromServer;
					}
					else
					{
						activeScreen = menuScreens.selectLanguageMenuStart;
					}
					 
					timer = 0f;
				}

				gameControler.showLogo = false;
				logoPlane.renderer.enabled = false;
				dontShowBox = true;
			break;

			// Shows the localized loading text on one line, followed by the download progress
			// reported by AssetStorage.
			case menuScreens.loadFromServer:
				galbeZoPlane.renderer.enabled = true;
				string loadString = gameControler.languageData["loadFromServer"];
				loadString = loadString.Replace(Environment.NewLine,string.Empty);
				loadString += " " + AssetStorage.Instance.Progress();

				
				timer += Time.deltaTime;
				// The screen leaves only after both the 4-second minimum and the loadingFinished
				// event.
				if(timer > 4f && loadingFinished)
				{
					activeScreen = menuScreens.logoScreen;
				}

				// Both offsets reduce to 0, so the label spans the entire screen.
				GUI.Label(new Rect((Screen.width/2)-(Screen.width/2),(Screen.height/2)-(Screen.height/2),Screen.width,Screen.height),loadString,logoStyle);

				// The handler is attached before StartDownload so that a completion raised during
				// that call is still received.
				if (!startLoading)
				{
					startLoading = true;
					AssetStorage.Instance.LoadingFinished += OnLoadingFinished;
					AssetStorage.Instance.StartDownload();
				}
			break;

			
			case menuScreens.logoScreen:
				galbeZoPlane.renderer.enabled = true;
				// A full-screen button, so a tap anywhere continues to the main menu.
				if(GUI.Button(new Rect((Screen.width/2)-(Screen.width/2),(Screen.height/2)-(Screen.height/2),Screen.width,Screen.height), gameControler.languageData["tapScreen"],logoStyle))
				{
					activeScreen = menuScreens.mainMenu;
					galbeZoPlane.renderer.enabled = false;
				}
			break;

			case menuScreens.mainMenu:
				// Quick game reloads every league with "all", because a career visit may have left
				// only the player's league in teams.
				if (GUI.Button(new Rect((Screen.width/2)-(335f * guiScaleX),(Screen.height/2)-(145f*guiScaleY),296f * guiScaleX,177f * guiScaleY),quickGameButton,GUIStyle.none))
				{
					gameControler.isLeagueGame = false;
					teamsSelected = 0;
					gameControler.maxDefenseTimer = 4f;
					loadTeamDataFromXml("all");
					activeScreen = menuScreens.quickGameMenu;
					buttonOkSound.Play();
				}

				// Enters career mode, starting the table view on its first page.
				if (GUI.Button(new Rect((Screen.width/2)-(-39 * guiScaleX),(Screen.height/2)-(146f*guiScaleY),296f * guiScaleX,177f * guiScaleY),championShipButton,GUIStyle.none))
				{
					gameControler.isLeagueGame = true;
					activeScreen = menuScreens.carrierMainMenu;
					isPageOne = true;
					buttonOkSound.Play();
				}

				if (GUI.Button(new Rect(66 * guiScaleX,(Screen.height/2)+(118f * guiScaleY),98.54f * guiScaleX,81.31f * guiScaleY),optionsButton,GUIStyle.none))
				{
					activeScreen = menuScreens.optionsMenu;
					buttonOkSound.Play();
				}

				// Opens a confirmation screen rather than the browser directly.
				if(GUI.Button(new Rect((Screen.width/2)+(19 * guiScaleX),(Screen.height/2)+(120 * guiScaleY),325 * guiScaleX, 649 * guiScaleY),webButton,GUIStyle.none))
				{
					activeScreen = menuScreens.openWebisteMenu;
					buttonOkSound.Play();
				}

				dontShowBox = false;
			break;

			case menuScreens.optionsMenu:
				if (GUI.Button(new Rect(Screen.width * 0.5f - (135f * guiScaleX),Screen.height * 0.5f-(162f*guiScaleY),295 * guiScaleX,70 * guiScaleY),gameControler.languageData["changeLanguage"],menuStyle))
				{
					activeScreen = menuScreens.selectLanguageMenu;
					buttonOkSound.Play();
				}

				// The tutorial-off and tutorial-on buttons only set the shared flag. It is saved
				// to the options file the next time writeGameOptionsToXml runs.
				if (GUI.Button(new Rect(Screen.width * 0.5f + (240f * guiScaleX),Screen.height * 0.5f - (67f * guiScaleY),116 * guiScaleX,96 * guiScaleY),tutorialAus,GUIStyle.none))
				{
					gameControler.tutorialMode = false;
					activeScreen = menuScreens.mainMenu;
				}

				if (GUI.Button(new Rect(Screen.width * 0.5f + (240f * guiScaleX),Screen.height * 0.5f - (195f * guiScaleY),116 * guiScaleX,96 * guiScaleY),tutorialAn,GUIStyle.none))
				{
					gameControler.tutorialMode = true;
					activeScreen = menuScreens.mainMenu;
				}

				if (GUI.Button(new Rect(Screen.width * 0.5f - (135f * guiScaleX),Screen.height * 0.5f - (33f * guiScaleY),295 * guiScaleX,70 * guiScaleY),gameControler.languageData["achievements"],menuStyle))
				{
					activeScreen = menuScreens.showAchievementsMenu;
					buttonOkSound.Play();
				}

				// The sound toggles set a flag; Update applies it each frame by pausing or
				// unpausing the AudioListener.
				if(GUI.Button(new Rect(Screen.width * 0.5f - (356f * guiScaleX),Screen.height * 0.5f - (194f * guiScaleY),123 * guiScaleX, 110 * guiScaleY),soundAn,GUIStyle.none))
				{
					gameControler.soundActive = true;
					activeScreen = menuScreens.mainMenu;
					buttonOkSound.Play();
				}
					
				if(GUI.Button(new Rect(Screen.width * 0.5f - (357f * guiScaleX),Screen.height * 0.5f - (68f * guiScaleY),123 * guiScaleX, 110 * guiScaleY),soundAus,GUIStyle.none))
				{
					gameControler.soundActive = false;
					activeScreen = menuScreens.mainMenu;
					buttonOkSound.Play();
				}
				

				if (GUI.Button(new Rect(Screen.width * 0.5f - (135f * guiScaleX),Screen.height * 0.5f + (94f * guiScaleY),295 * guiScaleX,70 * guiScaleY),gameControler.languageData["credits"],menuStyle))
				{
					activeScreen = menuScreens.creditsMenu;
					buttonOkSound.Play();
				}

				if (GUI.Button(new Rect(Screen.width * 0.5f - (350 * guiScaleX),Screen.height * 0.5f + (140 * guiScaleY),160 * guiScaleX,60 * guiScaleY),backButton,GUIStyle.none))
				{
					activeScreen = menuScreens.mainMenu;
					buttonBackSound.Play();
				}
			break;
			
			case menuScreens.qualitySettingsMenu:
				if(GUI.Button(new Rect(Screen.width * 0.5f - (135 * guiScaleX),Screen.height * 0.5f-(162*guiScaleY),295 * guiScaleX,70 * guiScaleY),"High",menuStyle))
				{
					// The indices 5, 2 and 0 select entries in the project's quality list; passing
					// true also applies the changes that are expensive to switch.
					QualitySettings.SetQualityLevel(5,true);
					activeScreen = menuScreens.optionsMenu;
					buttonOkSound.Play();
				}
				
				if(GUI.Button(new Rect(Screen.width * 0.5f - (135 * guiScaleX),Screen.height * 0.5f-(40*guiScaleY),295 * guiScaleX,70 * guiScaleY),"Medium",menuStyle))
				{
					QualitySettings.SetQualityLevel(2,true);
					activeScreen = menuScreens.optionsMenu;
					buttonOkSound.Play();
				}

				if(GUI.Button(new Rect(Screen.width * 0.5f - (135 * guiScaleX),Screen.height * 0.5f+(86*guiScaleY),295 * guiScaleX,70 * guiScaleY),"Low",menuStyle))
				{
					QualitySettings.SetQualityLevel(0,true);				
					activeScreen = menuScreens.optionsMenu;
					buttonOkSound.Play();
				}

				if (GUI.Button(new Rect(Screen.width * 0.5f - (350f * guiScaleX),Screen.height * 0.5f + (140f * guiScaleY),160 * guiScaleX,60 * guiScaleY),backButton,GUIStyle.none))
				{
					activeScreen = menuScreens.optionsMenu;
					buttonBackSound.Play();
				}
			break;

			case menuScreens.showAchievementsMenu:

				// Each achievement is drawn with its unlocked or locked texture. Tapping either
				// one shows the same description text.
				if(achievements["reachSecondLeague"])
				{
					if(GUI.Button(new Rect(Screen.width * 0.5f-(275f*guiScaleX),(40f*guiScaleY),150f*guiScaleX,150f*guiScaleY),achReachSecondLeagueTrue,GUIStyle.none))
					{
						messageString = gameControler.languageData["achSecondLeague"];
					}
				}
				else
				{
					if(GUI.Button(new Rect(Screen.width * 0.5f-(275f*guiScaleX),(40f*guiScaleY),150f*guiScaleX,150f*guiScaleY),achReachSecondLeagueFalse,GUIStyle.none))
					{
						messageString = gameControler.languageData["achSecondLeague"];
					}
				}

				if(achievements["reachFirstLeague"])
				{
					if(GUI.Button(new Rect(Screen.width * 0.5f-(75f*guiScaleX),(40f*guiScaleY),150f*guiScaleX,150f*guiScaleY),achReachFirstLeagueTrue,GUIStyle.none))
					{
						messageString = gameControler.languageData["achFirstLeague"];
					}
				}
				else
				{
					if(GUI.Button(new Rect(Screen.width * 0.5f-(75f*guiScaleX),(40f*guiScaleY),150f*guiScaleX,150f*guiScaleY),achReachFirstLeagueFalse,GUIStyle.none))
					{
						messageString = gameControler.languageData["achFirstLeague"];
					}
				}

				if(achievements["reachTitle"])
				{
					if(GUI.Button(new Rect(Screen.width * 0.5f+(125f*guiScaleX),(40f*guiScaleY),150f*guiScaleX,150f*guiScaleY),achReachTitleTrue,GUIStyle.none))
					{
						messageString = gameControler.languageData["achTitle"];
					}
				}
				else
				{
					if(GUI.Button(new Rect(Screen.width * 0.5f+(125f*guiScaleX),(40f*guiScaleY),150f*guiScaleX,150f*guiScaleY),achReachTitleFalse,GUIStyle.none))
					{
						messageString = gameControler.languageData["achTitle"];
					}
				}

				if(achievements["shootTenGoals"])
				{
					if(GUI.Button(new Rect(Screen.width * 0.5f-(175f*guiScaleX),(275f*guiScaleY),150f*guiScaleX,150f*guiScaleY),achShootTenGoalsTrue,GUIStyle.none))
					{
						messageString = gameControler.languageData["achTenGoals"];
					}
				}
				else
				{
					if(GUI.Button(new Rect(Screen.width * 0.5f-(175f*guiScaleX),(275f*guiScaleY),150f*guiScaleX,150f*guiScaleY),achShootTenGoalsFalse,GUIStyle.none))
					{
						messageString = gameControler.languageData["achTenGoals"];
					}
				}

				if(achievements["winGameToZero"])
				{
					if(GUI.Button(new Rect(Screen.width * 0.5f+(25f*guiScaleX),(275f*guiScaleY),150f*guiScaleX,150f*guiScaleY),achWinGameToZeroTrue,GUIStyle.none))
					{
						messageString = gameControler.languageData["achZero"];
					}
				}
				else
				{
					if(GUI.Button(new Rect(Screen.width * 0.5f+(25f*guiScaleX),(275f*guiScaleY),150f*guiScaleX,150f*guiScaleY),achWinGameToZeroFalse,GUIStyle.none))
					{
						messageString = gameControler.languageData["achZero"];
					}
				}

				// The description stays visible until the back button clears messageString.
				if(messageString != string.Empty)
				{
					GUI.Label(new Rect(Screen.width * 0.5f-(200f*guiScaleX),200f*guiScaleY,400f*guiScaleX,50f*guiScaleY),messageString,menuStyle);
				}

				if (GUI.Button(new Rect(Screen.width * 0.5f - (350f * guiScaleX),Screen.height * 0.5f + (140f * guiScaleY),160f * guiScaleX, 60f * guiScaleY),backButton,GUIStyle.none))
				{
					messageString = string.Empty;
					activeScreen = menuScreens.optionsMenu;
					buttonBackSound.Play();
				}
			break;

			case menuScreens.soundMenu:
				if(GUI.Button(new Rect(Screen.width * 0.5f - (70 * guiScaleX),Screen.height * 0.5f-(74*guiScaleY),160 * guiScaleX,60 * guiScaleY),"Sound An",menuStyle))
				{
					gameControler.soundActive = true;
					activeScreen = menuScreens.optionsMenu;
					buttonOkSound.Play();
				}
					
				if(GUI.Button(new Rect(Screen.width * 0.5f - (70 * guiScaleX),Screen.height * 0.5f-(0*guiScaleY),160 * guiScaleX,60 * guiScaleY),"Sound Aus",menuStyle))
				{
					gameControler.soundActive = false;
					activeScreen = menuScreens.optionsMenu;
				}
			break;

			case menuScreens.quickGameMenu:
				dontShowBox = false;
				if (GUI.Button(new Rect(Screen.width * 0.5f-(342*guiScaleX),Screen.height * 0.5f-(70*guiScaleY),296 * guiScaleX,177 * guiScaleY),singlePlayerButton,GUIStyle.none))
				{
					// isOnePlayerGame decides how saveChosenTeams assigns AI strengths to the two
					// teams.
					gameControler.isOnePlayerGame = true;
					activeTeam = 0;
					activeScreen = menuScreens.selectTeamMenu;
					buttonOkSound.Play();
				}

				if (GUI.Button(new Rect(Screen.width * 0.5f+(34*guiScaleX),Screen.height * 0.5f-(70*guiScaleY),296 * guiScaleX,177 * guiScaleY),multiPlayerButton,GUIStyle.none))
				{
					gameControler.isOnePlayerGame = false;
					activeTeam = 0;
					activeScreen = menuScreens.selectTeamMenu;
					buttonOkSound.Play();
				}

				if (GUI.Button(new Rect(Screen.width * 0.5f - (350 * guiScaleX),Screen.height * 0.5f + (140 * guiScaleY),160 * guiScaleX,60 * guiScaleY),backButton,GUIStyle.none))
				{
					activeScreen = menuScreens.mainMenu;
					buttonBackSound.Play();
				}
			break;
				
			case menuScreens.openWebisteMenu:
				// Warns that the external site will open. Only the OK button calls
				// Application.OpenURL.
				GUI.Label(new Rect(Screen.width * 0.5f - (292.2f * guiScaleX),Screen.height * 0.5f - (49.3f * guiScaleY),643.46f * guiScaleX,431.7f * guiScaleY),gameControler.languageData["youAreLEavingtheGame"],fontWithoutBackground);

				if (GUI.Button(new Rect(Screen.width * 0.5f - (350 * guiScaleX),Screen.height * 0.5f + (140 * guiScaleY),160 * guiScaleX,60 * guiScaleY),backButton,GUIStyle.none))
				{
					activeScreen = menuScreens.mainMenu;
					buttonBackSound.Play();
				}

				if (GUI.Button(new Rect(Screen.width * 0.5f + (288 * guiScaleX),Screen.height * 0.5f + (140 * guiScaleY),160 * guiScaleX,60 * guiScaleY),OKbutton,GUIStyle.none))
				{
					activeScreen = menuScreens.mainMenu;
					buttonBackSound.Play();
					Application.OpenURL("http://www.tabletop-football.example");
				}
			break;

			case menuScreens.selectTeamMenu:
				// This screen draws its own smaller box, so the default background is turned off.
				dontShowBox = true;
				GUI.Box(new Rect(Screen.width/2-50 * guiScaleX,Screen.height/2-107*guiScaleY,400*guiScaleX,139*guiScaleY),string.Empty,backGroundBox);

				// Moves the preview model in front of the camera beside the team details.
				playerMesh.transform.localPosition = new Vector3(-0.310f,-0.2065763f,0.649116f);

				// teams must be non-empty and activeTeam in range for this lookup to succeed.
				Color[] newColor = setColor(teams[activeTeam].colorCode);

				// Each of the five model parts has four colour slots, _Color1 to _Color4, filled
				// from the four groups of the team's colour code.
				playerMesh.transform.Find ("Player/shortsLeft").renderer.material.SetColor ("_Color4",newColor[3]);
				playerMesh.transform.Find ("Player/shortsLeft").renderer.material.SetColor ("_Color3",newColor[2]);
				playerMesh.transform.Find ("Player/shortsLeft").renderer.material.SetColor ("_Color2",newColor[1]);
				playerMesh.transform.Find ("Player/shortsLeft").renderer.material.SetColor ("_Color1",newColor[0]);
				playerMesh.transform.Find ("Player/legLeft").renderer.material.SetColor ("_Color4",newColor[3]);
				playerMesh.transform.Find ("Player/legLeft").renderer.material.SetColor ("_Color3",newColor[2]);
				playerMesh.transform.Find ("Player/legLeft").renderer.material.SetColor ("_Color2",newColor[1]);
				playerMesh.transform.Find ("Player/legLeft").renderer.material.SetColor ("_Color1",newColor[0]);

				playerMesh.transform.Find ("Player_Leg/shortsRight").renderer.material.SetColor ("_Color4",newColor[3]);
				playerMesh.transform.Find ("Player_Leg/shortsRight").renderer.material.SetColor ("_Color3",newColor[2]);
				playerMesh.transform.Find ("Player_Leg/shortsRight").renderer.material.SetColor ("_Color2",newColor[1]);
				playerMesh.transform.Find ("Player_Leg/shortsRight").renderer.material.SetColor ("_Color1",newColor[0]);

				playerMesh.transform.Find ("Player_Leg/legRight").renderer.material.SetColor ("_Color4",newColor[3]);
				playerMesh.transform.Find ("Player_Leg/legRight").renderer.material.SetColor ("_Color3",newColor[2]);
				playerMesh.transform.Find ("Player_Leg/legRight").renderer.material.SetColor ("_Color2",newColor[1]);
				playerMesh.transform.Find ("Player_Leg/legRight").renderer.material.SetColor ("_Color1",newColor[0]);

				playerMesh.transform.Find ("Player/shirt").renderer.material.SetColor ("_Color4",newColor[3]);
				playerMesh.transform.Find ("Player/shirt").renderer.material.SetColor ("_Color3",newColor[2]);
				playerMesh.transform.Find ("Player/shirt").renderer.material.SetColor ("_Color2",newColor[1]);
				playerMesh.transform.Find ("Player/shirt").renderer.material.SetColor ("_Color1",newColor[0]);

				// While the second team is being chosen, the human team (playerAi 0) is stepped
				// over so it cannot be picked as the opponent, wrapping back to index 0 at the end
				// of the list.
				if(teamsSelected == 1 && teams[activeTeam].playerAi == 0)
				{
					activeTeam++;
					if(activeTeam >= teams.Length)
					{
						activeTeam = 0;
					}
				}

				// The prompt depends on whether the first or second team is being chosen and on
				// the single- or two-player mode.
				if(teamsSelected == 0 && gameControler.isOnePlayerGame)
				{
					GUI.Label(new Rect(Screen.width*0.5f - 40f*guiScaleX,Screen.height*0.2f - 50f*guiScaleX,350f*guiScaleX,60f*guiScaleX),gameControler.languageData["choseTeam"],menuStyle);
				}

				if(teamsSelected == 1 && gameControler.isOnePlayerGame)
				{
					GUI.Label(new Rect(Screen.width*0.5f - 40f*guiScaleX,Screen.height*0.2f - 50f*guiScaleX,350f*guiScaleX,60f*guiScaleX),gameControler.languageData["choseEnemyTeam"],menuStyle);
				}

				if(teamsSelected == 0 && !gameControler.isOnePlayerGame)
				{
					GUI.Label(new Rect(Screen.width*0.5f - 40f*guiScaleX,Screen.height*0.2f - 50f*guiScaleX,350f*guiScaleX,60f*guiScaleX),gameControler.languageData["choseTeam"],menuStyle);
				}

				if(teamsSelected == 1 && !gameControler.isOnePlayerGame)
				{
					GUI.Label(new Rect(Screen.width*0.5f - 40f*guiScaleX,Screen.height*0.2f - 50f*guiScaleX,350f*guiScaleX,60f*guiScaleX),gameControler.languageData["chose2ndTeam"],menuStyle);
				}

				GUI.Label(new Rect(Screen.width * 0.5f + (-25 * guiScaleX),Screen.height * 0.5f - (74.52f*guiScaleY),210 * guiScaleX,60 * guiScaleY),gameControler.languageData["teamName"],fontWithoutBackground);
				GUI.Label(new Rect(Screen.width * 0.5f + (160 * guiScaleX),Screen.height * 0.5f - (74.52f*guiScaleY),351 * guiScaleX,60 * guiScaleY),teams[activeTeam].teamName,fontWithoutBackground);
				GUI.Label(new Rect(Screen.width * 0.5f + (-25 * guiScaleX),Screen.height * 0.5f - (46.6f*guiScaleY),210 * guiScaleX,60 * guiScaleY),gameControler.languageData["strength"],fontWithoutBackground);
				GUI.Label(new Rect(Screen.width * 0.5f + (160 * guiScaleX),Screen.height * 0.5f - (46.6f*guiScaleY),351 * guiScaleX,60 * guiScaleY),teams[activeTeam].playerAi.ToString(),fontWithoutBackground);
			
				GUI.Label(new Rect(Screen.width * 0.5f + (-25 * guiScaleX),Screen.height * 0.5f - (20.4f*guiScaleY),210 * guiScaleX,60 * guiScaleY),gameControler.languageData["keeperStrength"],fontWithoutBackground);
				GUI.Label(new Rect(Screen.width * 0.5f + (160 * guiScaleX),Screen.height * 0.5f - (20.4f*guiScaleX),351 * guiScaleX,60 * guiScaleY),teams[activeTeam].keeperAi.ToString(),fontWithoutBackground);

				// Left arrow: step back, wrapping to the last team. During the second pick a human
				// team is skipped by one extra step, then the index wraps again if needed.
				if (GUI.Button(new Rect(Screen.width*0.5f - (2*guiScaleX),Screen.height * 0.5f - (-45*guiScaleY),60 * guiScaleX,60 * guiScaleY),pfeilLinks,GUIStyle.none))
				{
					activeTeam--;

					if(activeTeam < 0)
					{
						activeTeam = teams.Length-1;
					}

					if(teamsSelected == 1)
					{
						if(teams[activeTeam].playerAi == 0)
						{
							activeTeam--;
						}

						if(activeTeam < 0)
						{
							activeTeam = teams.Length-1;
						}
					}
				}

				// Right arrow: the same as the left arrow in the forward direction, wrapping to 0
				// past the end.
				if (GUI.Button(new Rect(Screen.width*0.5f - (-247*guiScaleX),Screen.height * 0.5f - (-45*guiScaleY),60 * guiScaleX,60 * guiScaleY),pfeilRechts,GUIStyle.none))
				{
					activeTeam++;

					if(activeTeam >= teams.Length)
					{
						activeTeam = 0;
					}
				
					if(teamsSelected == 1)
					{
						if(teams[activeTeam].playerAi == 0)
						{
							activeTeam++;
						}

						if(activeTeam >= teams.Length)
						{
							activeTeam = 0;
						}
					}
				}

				// First confirmation: the shown team becomes player 1, saveChosenTeams raises
				// teamsSelected to 1, and the list restarts at index 0 for the opponent.
				if(teamsSelected == 0 && GUI.Button(new Rect(Screen.width*0.5f + (295 * guiScaleX),Screen.height * 0.9f - (37 * guiScaleX),160 * guiScaleX,60 * guiScaleX),OKbutton,GUIStyle.none))
				{
					saveChosenTeams(true);
					activeTeam = 0;
					buttonOkSound.Play();
				}

				// Second confirmation: the shown team becomes player 2, the preview model is
				// parked again, and stadium selection opens.
				if(teamsSelected == 1 && GUI.Button(new Rect(Screen.width*0.5f + (295 * guiScaleX),Screen.height * 0.9f - (37 * guiScaleX),160 * guiScaleX,60 * guiScaleX),OKbutton,GUIStyle.none))
				{
					saveChosenTeams(false);
					playerMesh.transform.localPosition = new Vector3(0f,5f,0f);
					dontShowBox = false;
					activeScreen = menuScreens.selectStadionMenu;
					buttonOkSound.Play();
				}
				
				if (GUI.Button(new Rect(Screen.width*0.5f - (350 * guiScaleX),Screen.height * 0.5f + (140 * guiScaleY),160 * guiScaleX,60 * guiScaleY),backButton,GUIStyle.none))
				{
					// Back during the second pick undoes only the first pick; back during the
					// first pick returns to the mode choice.
					if(teamsSelected == 1)
					{
						teamsSelected = 0;
						activeTeam = 0;
					}
					else
					{
						playerMesh.transform.localPosition = new Vector3(0f,5f,0f);
						activeScreen = menuScreens.quickGameMenu;
					}
					buttonBackSound.Play();
				}
			break;

			case menuScreens.selectStadionMenu:
				dontShowBox = true;

				// The stadium arrows appear only after the second-league achievement, and the
				// clamps below keep locked stadiums out of reach. Example with only that
				// achievement: from 1, right gives 2, which exceeds 1 and wraps to 0. From 0, left
				// gives −1, which wraps to 2 and is then clamped to 1.
				if(achievements["reachSecondLeague"])
				{
					if (GUI.Button(new Rect(Screen.width * 0.5f - (361* guiScaleX),Screen.height * 0.5f - (80 * guiScaleY),78 * guiScaleX,126 * guiScaleY),pfeilLinks,GUIStyle.none))
					{
						stadionNumber--;

						if(stadionNumber < 0)
						{
							stadionNumber = 2;
						}

						if(!achievements["reachSecondLeague"] && stadionNumber > 0)
						{
							stadionNumber = 0;
						}

						if(!achievements["reachFirstLeague"] && stadionNumber > 1)
						{
							stadionNumber = 1;
						}
					}

					if (GUI.Button(new Rect(Screen.width * 0.5f + (288* guiScaleX),Screen.height * 0.5f - (80 * guiScaleY),78 * guiScaleX,126 * guiScaleY),pfeilRechts,GUIStyle.none))
					{
						// Right arrow: the wrap point depends on how many stadiums are unlocked
						// (three with reachFirstLeague, two with reachSecondLeague). The two
						// checks after it repeat the same limits.
						stadionNumber++;

						if(achievements["reachFirstLeague"])
						{
							if(stadionNumber > 2)
							{
								stadionNumber = 0;
							}
						}
						else if (achievements["reachSecondLeague"])
						{
							if(stadionNumber > 1)
							{
								stadionNumber = 0;
							}
						}
						else
						{
							stadionNumber = 0;
						}

						if(!achievements["reachSecondLeague"] && stadionNumber > 0)
						{
							stadionNumber = 0;
						}
						
						if(!achievements["reachFirstLeague"] && stadionNumber > 1)
						{
							stadionNumber = 1;
						}
					}
				}

				if(stadionNumber == 2)
				{
					GUI.Box(new Rect(140 * guiScaleX,46 * guiScaleY,530 * guiScaleX,500 * guiScaleY),stadion1,GUIStyle.none);
				}

				if(stadionNumber == 1)
				{
					GUI.Box(new Rect(140 * guiScaleX,46 * guiScaleY,530 * guiScaleX,500 * guiScaleY),stadion2,GUIStyle.none);
				}

				if(stadionNumber == 0)
				{
					GUI.Box(new Rect(140 * guiScaleX,46 * guiScaleY,530 * guiScaleX,500 * guiScaleY),stadion3,GUIStyle.none);
				}

				// Stadiums 1 and 2 need the downloaded asset. Without it a notice is shown and OK
				// ignores those choices.
				if(!AssetStorage.Instance.CheckAsset())
				{
					if(stadionNumber == 1 || stadionNumber == 2)
					{
						GUI.Label(new Rect(Screen.width/2 - 120 * guiScaleX,380 * guiScaleY,530 * guiScaleX,500 * guiScaleY),gameControler.languageData["SzeneNotLoad"],fontWithoutBackground);
					}
				}

				// gameControler.activeStadion receives 1, 2 or 3 for gameStadionA, B or C.
				if(GUI.Button(new Rect(Screen.width*0.5f + (295 * guiScaleX),Screen.height * 0.9f - (37 * guiScaleX),160 * guiScaleX,60 * guiScaleX),OKbutton,GUIStyle.none))
				{
					if(stadionNumber == 2 && AssetStorage.Instance.CheckAsset())
					{
						activeStadion = "gameStadionC";
						activeScreen = menuScreens.gameOptionsMenu;
						gameControler.activeStadion = 3;
						buttonOkSound.Play();
						dontShowBox = false;
					}

					if(stadionNumber == 1 && AssetStorage.Instance.CheckAsset())
					{
						activeStadion = "gameStadionB";
						activeScreen = menuScreens.gameOptionsMenu;
						gameControler.activeStadion = 2;
						buttonOkSound.Play();
						dontShowBox = false;
					}

					if(stadionNumber == 0)
					{
						activeStadion = "gameStadionA";
						activeScreen = menuScreens.gameOptionsMenu;
						gameControler.activeStadion = 1;
						buttonOkSound.Play();
						dontShowBox = false;
					}
				}

				if (GUI.Button(new Rect(Screen.width*0.5f - (350 * guiScaleX),Screen.height * 0.5f + (140 * guiScaleY),160 * guiScaleX,60 * guiScaleY),backButton,GUIStyle.none))
				{
					activeScreen = menuScreens.selectTeamMenu;
					buttonBackSound.Play();
					dontShowBox = false;
				}
			break;

			case menuScreens.creditsMenu:
				dontShowBox = true;
				GUI.Label(new Rect(10f * guiScaleX,10f * guiScaleY,Screen.width - (20f * guiScaleX),Screen.height - (20f * guiScaleY)),creditsPicture,GUIStyle.none);

				if (GUI.Button(new Rect(Screen.width * 0.5f - (350 * guiScaleX),Screen.height * 0.5f + (140 * guiScaleY),160 * guiScaleX,60 * guiScaleY),backButton,GUIStyle.none))
				{
					activeScreen = menuScreens.optionsMenu;
					dontShowBox = false;
					buttonBackSound.Play();
				}
			break;

			case menuScreens.gameOptionsMenu:
				GUI.Label(new Rect(Screen.width*0.5f-(168f*guiScaleX),Screen.height*0.5f - (197.3f*guiScaleX),354.3f*guiScaleX,97.6f*guiScaleX),gameControler.languageData["timeOptions"],menuStyle);

				GUI.Label(new Rect(Screen.width * 0.5f - (21*guiScaleX),Screen.height * 0.5f + (22 *guiScaleX),100 * guiScaleX,100 * guiScaleX),gameTime.ToString() + " min.",fontWithoutBackground);

				// Left from 4 gives 2, which wraps to 10; right from 10 gives 12, which wraps to
				// 4.
				if(GUI.Button(new Rect(Screen.width*0.5f - (164f*guiScaleX),Screen.height*0.5f + (0*guiScaleX),160 * guiScaleX,60 * guiScaleX),pfeilLinks,GUIStyle.none))
				{
					gameTime -= 2f;
					if(gameTime < 4)
					{
						gameTime = 10;
					}
				}

				if(GUI.Button(new Rect(Screen.width*0.5f +(110*guiScaleX),Screen.height*0.5f + (0*guiScaleX),160 * guiScaleX,60 * guiScaleX),pfeilRechts,GUIStyle.none))
				{
					gameTime += 2f;
					if(gameTime > 10)
					{
						gameTime = 4;
					}
				}

				// Starting needs both teams chosen. The match length is stored in gameControler
				// before the loadingScreen scene is loaded.
				if(teamsSelected == 1 && GUI.Button(new Rect(Screen.width*0.5f + (295 * guiScaleX),Screen.height * 0.9f - (37 * guiScaleX),160 * guiScaleX,60 * guiScaleX),OKbutton,GUIStyle.none))
				{
					gameControler.gameTime = gameTime;
					buttonOkSound.Play();
					Application.LoadLevel ("loadingScreen");
				}
				
				if (GUI.Button(new Rect(Screen.width*0.5f - (350 * guiScaleX),Screen.height * 0.5f + (140 * guiScaleY),160 * guiScaleX,60 * guiScaleY),backButton,GUIStyle.none))
				{
					activeScreen = menuScreens.selectStadionMenu;
					buttonBackSound.Play();
				}
			break;

			case menuScreens.carrierMainMenu:

				// Here checkValue means "confirm starting a new career". Cancel clears it, and
				// start goes on to name entry in single-player mode.
				if(checkValue)
				{
					GUI.Label(new Rect(Screen.width*0.5f - (277.2f * guiScaleX),Screen.height*0.5f - (103f*guiScaleX),550f*guiScaleX,110f*guiScaleX),gameControler.languageData["allProgressWillbeLost"],menuStyle);

					if(GUI.Button(new Rect(Screen.width * 0.5f - (200 * guiScaleX),Screen.height * 0.7f - (30 * guiScaleX),160 * guiScaleX,60 * guiScaleX),gameControler.languageData["cancel"],menuStyle))
					{
						checkValue = false;
						buttonBackSound.Play();
					}

					if(GUI.Button(new Rect(Screen.width * 0.5f + (40 * guiScaleX),Screen.height * 0.7f - (30 * guiScaleX),160 * guiScaleX,60 * guiScaleX),gameControler.languageData["start"],menuStyle))
					{
						gameControler.isOnePlayerGame = true;
						checkValue = false;
						activeScreen = menuScreens.newCarrierMenu;
						buttonOkSound.Play();
					}
				}
				else
				{
					if(GUI.Button(new Rect(Screen.width * 0.5f - (80*guiScaleX),(Screen.height*0.2f)+(22f*guiScaleX),160f*guiScaleX,60f*guiScaleX),gameControler.languageData["newCarreer"],menuStyle))
					{
						checkValue = true;
						buttonOkSound.Play();
					}

					// Because && short-circuits, the continue button is drawn only when a fixtures
					// file exists, which createRounds writes for a new career.
					if(System.IO.File.Exists(filePathRound) && GUI.Button(new Rect(Screen.width * 0.5f - (80*guiScaleX),(Screen.height*0.5f)+(56f*guiScaleX),160f*guiScaleX,60f*guiScaleX),gameControler.languageData["continue"],menuStyle))
					{
						gameControler.isOnePlayerGame = true;
						checkValue = false;
						loadTeamDataFromXml("playerLeague");
						activeScreen = menuScreens.showCarrierTableMenu;

						buttonOkSound.Play();
					}

					if (GUI.Button(new Rect(Screen.width*0.5f - (350 * guiScaleX),Screen.height * 0.5f + (140 * guiScaleY),160 * guiScaleX,60 * guiScaleY),backButton,GUIStyle.none))
					{
						activeScreen = menuScreens.mainMenu;
						buttonBackSound.Play();
					}
				}
			break;

			case menuScreens.newCarrierMenu:
				GUI.Label(new Rect(Screen.width * 0.5f - (150 * guiScaleX),Screen.height * 0.2f - (30 * guiScaleX),300 * guiScaleX,60 * guiScaleX),gameControler.languageData["enterName"],menuStyle);

				// Team, player and keeper names are limited to 25 characters, and the token to 3.
				newPlayerTeamName = GUI.TextField(new Rect(Screen.width * 0.5f - (100 * guiScaleX),Screen.height * 0.5f - (80 * guiScaleX),200 * guiScaleX,30 * guiScaleX),newPlayerTeamName,25,menuStyle);
				newPlayerPlayerName = GUI.TextField(new Rect(Screen.width * 0.5f - (100 * guiScaleX),Screen.height * 0.5f - (20 * guiScaleX),200 * guiScaleX,30 * guiScaleX),newPlayerPlayerName,25,menuStyle);
				newPlayerKeeperName = GUI.TextField(new Rect(Screen.width * 0.5f - (100 * guiScaleX),Screen.height * 0.5f + (40 * guiScaleX),200 * guiScaleX,30 * guiScaleX),newPlayerKeeperName,25,menuStyle);
				newPlayerToken = GUI.TextField(new Rect(Screen.width * 0.5f - (100 * guiScaleX),Screen.height * 0.5f + (100 * guiScaleX),200 * guiScaleX,30 * guiScaleX),newPlayerToken,3,menuStyle);

				if(GUI.Button(new Rect(Screen.width * 0.5f + (295 * guiScaleX),Screen.height * 0.9f - (37 * guiScaleX),160 * guiScaleX,60 * guiScaleX),OKbutton,GUIStyle.none))
				{
					activeScreen = menuScreens.carrierTrikotMenu;
					buttonOkSound.Play();
				}
				
				if (GUI.Button(new Rect(Screen.width*0.5f - (350 * guiScaleX),Screen.height * 0.5f + (140 * guiScaleY),160 * guiScaleX,60 * guiScaleY),backButton,GUIStyle.none))
				{
					activeScreen = menuScreens.carrierMainMenu;
					buttonBackSound.Play();
				}
			break;

			case menuScreens.carrierTrikotMenu:
				GUI.Label(new Rect(410 * guiScaleX,(Screen.height*0.2f)-(60*guiScaleX),300 * guiScaleX,60 * guiScaleX),gameControler.languageData["createTrikot"],menuStyle);

				dontShowBox = true;
				GUI.Box(new Rect(0f,0f,0f,0f),"",backGroundBox);

				playerMesh.transform.localPosition = new Vector3(-0.29f,-0.2065763f,0.649116f);
				// Each slider spans 0 to 332, the range that getColorFromSlider maps onto a hue
				// wheel followed by white and a fade to black.
				colorSlider[0] = GUI.HorizontalSlider(new Rect(400*guiScaleX,140*guiScaleY,332*guiScaleX,25*guiScaleY),colorSlider[0],0f,332f);
				colorSlider[1] = GUI.HorizontalSlider(new Rect(400*guiScaleX,190*guiScaleY,332*guiScaleX,25*guiScaleY),colorSlider[1],0f,332f);
				colorSlider[2] = GUI.HorizontalSlider(new Rect(400*guiScaleX,240*guiScaleY,332*guiScaleX,25*guiScaleY),colorSlider[2],0f,332f);
				colorSlider[3] = GUI.HorizontalSlider(new Rect(400*guiScaleX,290*guiScaleY,332*guiScaleX,25*guiScaleY),colorSlider[3],0f,332f);

				// A new Color array starts with all channels at 0. Only r, g and b are set here,
				// so alpha stays 0; saveColorCode ignores alpha and setColor sets it to 1 when
				// reading the code back.
				Color[] newColorSlider = new Color[4];

				newColorSlider[0].r = getColorFromSlider(colorSlider[0],"r");
				newColorSlider[0].g = getColorFromSlider(colorSlider[0],"g");
				newColorSlider[0].b = getColorFromSlider(colorSlider[0],"b");

				newColorSlider[1].r = getColorFromSlider(colorSlider[1],"r");
				newColorSlider[1].g = getColorFromSlider(colorSlider[1],"g");
				newColorSlider[1].b = getColorFromSlider(colorSlider[1],"b");

				newColorSlider[2].r = getColorFromSlider(colorSlider[2],"r");
				newColorSlider[2].g = getColorFromSlider(colorSlider[2],"g");
				newColorSlider[2].b = getColorFromSlider(colorSlider[2],"b");

				newColorSlider[3].r = getColorFromSlider(colorSlider[3],"r");
				newColorSlider[3].g = getColorFromSlider(colorSlider[3],"g");
				newColorSlider[3].b = getColorFromSlider(colorSlider[3],"b");

				playerMesh.transform.Find ("Player/shortsLeft").renderer.material.SetColor ("_Color4",newColorSlider[3]);
				playerMesh.transform.Find ("Player/shortsLeft").renderer.material.SetColor ("_Color3",newColorSlider[2]);
				playerMesh.transform.Find ("Player/shortsLeft").renderer.material.SetColor ("_Color2",newColorSlider[1]);
				playerMesh.transform.Find ("Player/shortsLeft").renderer.material.SetColor ("_Color1",newColorSlider[0]);
				playerMesh.transform.Find ("Player/legLeft").renderer.material.SetColor ("_Color4",newColorSlider[3]);
				playerMesh.transform.Find ("Player/legLeft").renderer.material.SetColor ("_Color3",newColorSlider[2]);
				playerMesh.transform.Find ("Player/legLeft").renderer.material.SetColor ("_Color2",newColorSlider[1]);
				playerMesh.transform.Find ("Player/legLeft").renderer.material.SetColor ("_Color1",newColorSlider[0]);

				playerMesh.transform.Find ("Player_Leg/shortsRight").renderer.material.SetColor ("_Color4",newColorSlider[3]);
				playerMesh.transform.Find ("Player_Leg/shortsRight").renderer.material.SetColor ("_Color3",newColorSlider[2]);
				playerMesh.transform.Find ("Player_Leg/shortsRight").renderer.material.SetColor ("_Color2",newColorSlider[1]);
				playerMesh.transform.Find ("Player_Leg/shortsRight").renderer.material.SetColor ("_Color1",newColorSlider[0]);

				playerMesh.transform.Find ("Player_Leg/legRight").renderer.material.SetColor ("_Color4",newColorSlider[3]);
				playerMesh.transform.Find ("Player_Leg/legRight").renderer.material.SetColor ("_Color3",newColorSlider[2]);
				playerMesh.transform.Find ("Player_Leg/legRight").renderer.material.SetColor ("_Color2",newColorSlider[1]);
				playerMesh.transform.Find ("Player_Leg/legRight").renderer.material.SetColor ("_Color1",newColorSlider[0]);

				playerMesh.transform.Find ("Player/shirt").renderer.material.SetColor ("_Color4",newColorSlider[3]);
				playerMesh.transform.Find ("Player/shirt").renderer.material.SetColor ("_Color3",newColorSlider[2]);
				playerMesh.transform.Find ("Player/shirt").renderer.material.SetColor ("_Color2",newColorSlider[1]);
				playerMesh.transform.Find ("Player/shirt").renderer.material.SetColor ("_Color1",newColorSlider[0]);

				if(GUI.Button(new Rect(Screen.width * 0.5f + (295 * guiScaleX),Screen.height * 0.9f - (37 * guiScaleX),160 * guiScaleX,60 * guiScaleX),OKbutton,GUIStyle.none))
				{
					playerMesh.transform.localPosition = new Vector3(0f,5f,0f);
					// Converts the four slider colours into the colour-code text stored in the new
					// career's team.
					newPlayerColorCode = saveColorCode(ref newColorSlider);
					activeScreen = menuScreens.carrierCountryMenu;
					buttonOkSound.Play();
				}
				
				if (GUI.Button(new Rect(Screen.width*0.5f - (350 * guiScaleX),Screen.height * 0.5f + (140 * guiScaleY),160 * guiScaleX,60 * guiScaleY),backButton,GUIStyle.none))
				{
					playerMesh.transform.localPosition = new Vector3(0f,5f,0f);
					activeScreen = menuScreens.newCarrierMenu;
					buttonBackSound.Play();
				}
			break;

			case menuScreens.carrierCountryMenu:
			
				// Each country button rebuilds the league file from that country's section of the
				// language file. resetTeamDataXml reloads the teams, which sets numberOfTeams, so
				// createRounds must be called after it.
				if(GUI.Button(new Rect(Screen.width * 0.5f - (305f * guiScaleX),Screen.height/2-(207*guiScaleX),273*guiScaleX,200*guiScaleX),germanButton,GUIStyle.none))
				{
					resetTeamDataXml(newPlayerTeamName,newPlayerPlayerName,newPlayerKeeperName,newPlayerColorCode,newPlayerToken,"german");
					createRounds(numberOfTeams);
					activeScreen = menuScreens.showCarrierTableMenu;
					buttonOkSound.Play();
				}
				
				if(GUI.Button(new Rect(Screen.width * 0.5f + (52f * guiScaleX),Screen.height/2-(207*guiScaleX),273*guiScaleX,200*guiScaleX),englishButton,GUIStyle.none))
				{
					resetTeamDataXml(newPlayerTeamName,newPlayerPlayerName,newPlayerKeeperName,newPlayerColorCode,newPlayerToken,"english");
					createRounds(numberOfTeams);
					activeScreen = menuScreens.showCarrierTableMenu;
					buttonOkSound.Play();
				}
				
				if(GUI.Button(new Rect(Screen.width * 0.5f - (305f * guiScaleX),Screen.height/2+(8*guiScaleX),259*guiScaleX,188*guiScaleX),spanishButton,GUIStyle.none))
				{
					resetTeamDataXml(newPlayerTeamName,newPlayerPlayerName,newPlayerKeeperName,newPlayerColorCode,newPlayerToken,"spanish");
					createRounds(numberOfTeams);
					activeScreen = menuScreens.showCarrierTableMenu;
					buttonOkSound.Play();
				}
				
				if(GUI.Button(new Rect(Screen.width * 0.5f + (55f * guiScaleX),Screen.height/2+(8*guiScaleX),259*guiScaleX,188*guiScaleX),italianButton,GUIStyle.none))
				{
					resetTeamDataXml(newPlayerTeamName,newPlayerPlayerName,newPlayerKeeperName,newPlayerColorCode,newPlayerToken,"italian");
					createRounds(numberOfTeams);
					activeScreen = menuScreens.showCarrierTableMenu;
					buttonOkSound.Play();
				}

				if(GUI.Button(new Rect(Screen.width*0.5f - (350 * guiScaleX),Screen.height * 0.5f + (140 * guiScaleY),160 * guiScaleX,60 * guiScaleY),backButton,GUIStyle.none))
				{
					activeScreen = menuScreens.carrierTrikotMenu;
					buttonBackSound.Play();
				}
			break;
			
			case menuScreens.showCarrierTableMenu:
				dontShowBox = true;
				GUI.Box(new Rect(Screen.width/2 - (374 * guiScaleX),Screen.height/2-(213*guiScaleY),751*guiScaleX,370*guiScaleY),string.Empty,backGroundBox);


				// One-time setup per visit, guarded by checkValue: sort the table, reset the match
				// length to 6 minutes, decide whether the season is over, and choose the defence
				// timer and stadium.
				if(!checkValue)
				{
					sortTeamList();
					checkValue = true;
					gameTime = 6f;
					gameControler.gameTime = gameTime;

					// Example: with 10 teams the season ends after 2 × 10 − 2 = 18 matchdays.
					if(gamesPlayed == (numberOfTeams*2)-2)
					{
						leagueEnded = true;
					}else
					{
						leagueEnded = false;
					}

					if(numberOfTeams == 14)
					{
						gameControler.maxDefenseTimer = 2f;
					}
					else
					{
						gameControler.maxDefenseTimer = 4f;
					}

					// activeLeague is the 1-based league type here: 1 plays in gameStadionC, 2 in
					// B and 3 in A.
					switch(activeLeague)
					{
						case 1:
							activeStadion = "gameStadionC";
						break;

						case 2:
							activeStadion = "gameStadionB";
						break;

						case 3:
							activeStadion = "gameStadionA";
						break;
					}
				}

				int startAt = 0;
				int endAt = teams.Length;

				// A 10-team table is split into two pages of 5, and a 14-team table into two pages
				// of 7. Both arrows simply toggle the page.
				if(numberOfTeams == 10 && teams.Length > 5)
				{

					if(isPageOne)
					{
						endAt = 5;
					}else
					{
						startAt = 5;
					}

					if (GUI.Button(new Rect(Screen.width*0.5f-(89*guiScaleX),Screen.height/2 + (157 * guiScaleY),160 * guiScaleX,60 * guiScaleY),pfeilLinks,GUIStyle.none))
					{
						isPageOne = !isPageOne;
					}

					if (GUI.Button(new Rect(Screen.width*0.5f+(40 * guiScaleX),Screen.height/2 + (157 * guiScaleY),160 * guiScaleX,60 * guiScaleY),pfeilRechts,GUIStyle.none))
					{
						isPageOne = !isPageOne;
					}
				}

				if(numberOfTeams == 14 && teams.Length > 7)
				{
					if(isPageOne)
					{
						endAt = 7;
					}else
					{
						startAt = 7;
					}

					if (GUI.Button(new Rect(Screen.width*0.5f-(89*guiScaleX),Screen.height/2 + (157 * guiScaleY),160 * guiScaleX,60 * guiScaleY),pfeilLinks,GUIStyle.none))
					{
						isPageOne = !isPageOne;
					}
					
					if (GUI.Button(new Rect(Screen.width*0.5f+(40 * guiScaleX),Screen.height/2 + (157 * guiScaleY),160 * guiScaleX,60 * guiScaleY),pfeilRechts,GUIStyle.none))
					{
						isPageOne = !isPageOne;
					}
				}



				// Row height is 71% of the screen height shared among the visible rows. Example:
				// 450 pixels high with 5 rows gives 319.5 / 5 = 63.9 per row.
				float changePosition = ((Screen.height-(Screen.height*0.29f))/(endAt-startAt));
				int count = 0;
				GUI.Label(new Rect(Screen.width * 0.5f - (300*guiScaleX),Screen.height*0.05f+(0*guiScaleY),130 * guiScaleX,35*guiScaleY),gameControler.languageData["rank"],leaderBoardStyle);
				GUI.Label(new Rect(Screen.width * 0.5f - (200*guiScaleX),Screen.height*0.05f+(0*guiScaleY),250 * guiScaleX,35*guiScaleY),"Team:",leaderBoardStyle);
				GUI.Label(new Rect(Screen.width * 0.5f - (20*guiScaleX),Screen.height*0.05f+(0*guiScaleY),75 * guiScaleX,35*guiScaleY),gameControler.languageData["score"],leaderBoardStyle);
				GUI.Label(new Rect(Screen.width * 0.5f + (125*guiScaleX),Screen.height*0.05f+(0*guiScaleY),75 * guiScaleX,35*guiScaleY),gameControler.languageData["games"],leaderBoardStyle);
				GUI.Label(new Rect(Screen.width * 0.5f + (215*guiScaleX),Screen.height*0.05f+(0*guiScaleY),125 * guiScaleX,35*guiScaleY),gameControler.languageData["goalDifference"],leaderBoardStyle);

				// The rank shown is the position in the sorted array plus one. The last label's
				// count++ advances the row only after the row's six labels are drawn.
				for(int i = startAt; i < endAt; i++)
				{
					GUI.Label(new Rect(Screen.width*0.5f - (300*guiScaleX),Screen.height*0.15f + (changePosition*count),130 * guiScaleX,changePosition*guiScaleY),(i+1).ToString(),leaderBoardStyle);
					GUI.Label(new Rect(Screen.width*0.5f - (200*guiScaleX),Screen.height*0.15f + (changePosition*count),250 * guiScaleX,changePosition*guiScaleY),teams[i].teamName,leaderBoardStyle);
					GUI.Label(new Rect(Screen.width*0.5f - (20*guiScaleX),Screen.height*0.15f + (changePosition*count),75 * guiScaleX,changePosition*guiScaleY),teams[i].score.ToString(),leaderBoardStyle);
					// Every row shows the same games count, the current gamesPlayed, and the
					// goal-difference area shows goals scored and goals conceded in two columns.
					GUI.Label(new Rect(Screen.width*0.5f + (125*guiScaleX),Screen.height*0.15f + (changePosition*count),75 * guiScaleX,changePosition*guiScaleY),gamesPlayed.ToString(),leaderBoardStyle);
					GUI.Label(new Rect(Screen.width*0.5f + (215*guiScaleX),Screen.height*0.15f + (changePosition*count),75 * guiScaleX,changePosition*guiScaleY),teams[i].goalsShot.ToString(),leaderBoardStyle);
					GUI.Label(new Rect(Screen.width*0.5f + (265*guiScaleX),Screen.height*0.15f + (changePosition*count++),75 * guiScaleX,changePosition*guiScaleY),teams[i].goalsReceived.ToString(),leaderBoardStyle);
				}

				if (GUI.Button(new Rect(Screen.width * 0.5f - (350 * guiScaleX),Screen.height * 0.5f + (160 * guiScaleY),160 * guiScaleX, 60 * guiScaleY),backButton,GUIStyle.none))
				{
					activeScreen = menuScreens.mainMenu;
					checkValue = false;
					buttonBackSound.Play();
				}

				if(!leagueEnded)
				{
					// Mid-season, OK sets up the human team's next fixture; at season end it runs
					// promotion and relegation instead.
					if(GUI.Button(new Rect(Screen.width * 0.5f + (295 * guiScaleX),Screen.height * 0.5f + (160 * guiScaleY),160 * guiScaleX,60 * guiScaleY),OKbutton,GUIStyle.none))
					{
						getNextMatch();
						activeScreen = menuScreens.nextMatchMenu;
						buttonOkSound.Play();
					}
				}
				else
				{
					if(GUI.Button(new Rect(Screen.width * 0.5f + (295 * guiScaleX),Screen.height * 0.5f + (160 * guiScaleY),160 * guiScaleX,60 * guiScaleY),OKbutton,GUIStyle.none))
					{
						createNewLeagues();
						activeScreen = menuScreens.newLeagueMenu;
						buttonOkSound.Play();
					}
				}
			break;

			case menuScreens.nextMatchMenu:
				GUI.Label(new Rect(Screen.width*0.5f-(318*guiScaleX),Screen.height/2 + (-160*guiScaleY),226*guiScaleX,99*guiScaleY),gameControler.languageData["homeTeam"],menuStyle);
				GUI.Label(new Rect(Screen.width*0.5f+(85*guiScaleX),Screen.height/2 + (-160*guiScaleY),226*guiScaleX,99*guiScaleY),gameControler.languageData["awayTeam"],menuStyle);

				// Even matchdays list player 2 as the home team, matching the activePlayer value
				// of 1 that getNextMatch sets for even counts.
				if(gamesPlayed % 2 == 0)
				{
					GUI.Label(new Rect(Screen.width*0.5f-(319*guiScaleX),Screen.height/2 + (-41*guiScaleY),226*guiScaleX,99*guiScaleY),gameControler.player2.teamName,menuStyle);
					GUI.Label(new Rect(Screen.width*0.5f+(84*guiScaleX),Screen.height/2 + (-41*guiScaleY),226*guiScaleX,99*guiScaleY),gameControler.player1.teamName,menuStyle);
				}
				else
				{
					GUI.Label(new Rect(Screen.width*0.5f-(319*guiScaleX),Screen.height/2 + (-41*guiScaleY),226*guiScaleX,99*guiScaleY),gameControler.player1.teamName,menuStyle);
					GUI.Label(new Rect(Screen.width*0.5f+(84*guiScaleX),Screen.height/2 + (-41*guiScaleY),226*guiScaleX,99*guiScaleY),gameControler.player2.teamName,menuStyle);
				}

				if (GUI.Button(new Rect(Screen.width * 0.5f + (295 * guiScaleX),Screen.height * 0.5f + (160 * guiScaleY),160 * guiScaleX,60 * guiScaleY),OKbutton,GUIStyle.none))
				{
					Application.LoadLevel ("loadingScreen");
					buttonOkSound.Play();
				}
				
				if (GUI.Button(new Rect(Screen.width * 0.5f - (350 * guiScaleX),Screen.height * 0.5f + (160 * guiScaleY),160 * guiScaleX,60 * guiScaleY),backButton,GUIStyle.none))
				{
					activeScreen = menuScreens.showCarrierTableMenu;
					checkValue = false;
					buttonBackSound.Play();
				}
			break;

			case menuScreens.newLeagueMenu:
				dontShowBox = true;
				GUI.Box(new Rect(Screen.width/2 - (374 * guiScaleX),Screen.height/2-(213*guiScaleY),751*guiScaleX,370*guiScaleY),string.Empty,backGroundBox);

				// createNewLeagues leaves a result text whose last character picks the trophy: "1"
				// gold, "2" silver, "3" bronze. Any other ending shows no trophy.
				if(messageString.Substring(messageString.Length-1,1) == "3")
				{
					GUI.Label(new Rect(20f*guiScaleX,50f*guiScaleY,350f*guiScaleX,350f*guiScaleY),trophyBronze,GUIStyle.none);
				}

				if(messageString.Substring(messageString.Length-1,1) == "2")
				{
					GUI.Label(new Rect(20f*guiScaleX,50f*guiScaleY,350f*guiScaleX,350f*guiScaleY),trophSilber,GUIStyle.none);
				}

				if(messageString.Substring(messageString.Length-1,1) == "1")
				{
					GUI.Label(new Rect(20f*guiScaleX,50f*guiScaleY,350f*guiScaleX,350f*guiScaleY),trophyGold,GUIStyle.none);
				}

				// Shows the result text without its last character.
				GUI.Label(new Rect((Screen.width-100)*0.5f*guiScaleX,Screen.height*0.3f,400*guiScaleX,200*guiScaleY),messageString.Substring(0,messageString.Length-1),GUIStyle.none);

				if(GUI.Button(new Rect(Screen.width*0.5f - (200 * guiScaleX),Screen.height*0.925f - 30,160 * guiScaleX, 60 * guiScaleY),OKbutton,GUIStyle.none))
				{
					// Clearing checkValue makes the table screen rerun its setup for the new
					// season.
					messageString = string.Empty;
					particleEffect.SetActiveRecursively(false);
					activeScreen = menuScreens.showCarrierTableMenu;
					checkValue = false;
					buttonOkSound.Play();
				}
			break;

			case menuScreens.selectLanguageMenuStart:
				galbeZoPlane.renderer.enabled = false;

				if(GUI.Button(new Rect(Screen.width * 0.5f - (128*guiScaleX),Screen.height * 0.5f-(147*guiScaleY),267 * guiScaleX,120 * guiScaleY),englishButton,GUIStyle.none))
				{
					// First-run language choice: saves the options, which also reloads the
					// language strings, then goes to the download screen. checkValue stays true so
					// that the tutorial is switched on when loading finishes.
					gameControler.language = "english";
					writeGameOptionsToXml(gameControler.language,gameControler.volume);
					activeScreen = menuScreens.loadFromServer;
					checkValue = true;
					buttonOkSound.Play();
				}
				
				if(GUI.Button(new Rect(Screen.width * 0.5f - (129*guiScaleX),Screen.height * 0.5f+(31*guiScaleY),267 * guiScaleX,120 * guiScaleY),germanButton,GUIStyle.none))
				{
					gameControler.language = "german";
					writeGameOptionsToXml(gameControler.language,gameControler.volume);
					activeScreen = menuScreens.loadFromServer;
					checkValue = true;
					buttonOkSound.Play();
				}
			break;

			case menuScreens.selectLanguageMenu:
				// The language choice from the options menu saves the options and reloads the
				// strings; the new texts appear on the next OnGUI call.
				if(GUI.Button(new Rect(Screen.width * 0.5f - (128*guiScaleX),Screen.height * 0.5f-(147*guiScaleY),267 * guiScaleX,120 * guiScaleY),englishButton,GUIStyle.none))
				{
					gameControler.language = "english";
					activeScreen = menuScreens.optionsMenu;
					writeGameOptionsToXml(gameControler.language,gameControler.volume);
					buttonOkSound.Play();
					particleEffect.SetActiveRecursively(false);
				}
				
				if(GUI.Button(new Rect(Screen.width * 0.5f - (129*guiScaleX),Screen.height * 0.5f+(31*guiScaleY),267 * guiScaleX,120 * guiScaleY),germanButton,GUIStyle.none))
				{
					gameControler.language = "german";
					activeScreen = menuScreens.optionsMenu;
					writeGameOptionsToXml(gameControler.language,gameControler.volume);
					buttonOkSound.Play();
					particleEffect.SetActiveRecursively(false);
				}

				if(GUI.Button(new Rect(Screen.width * 0.5f - (350 * guiScaleX),Screen.height * 0.5f + (140 * guiScaleY),160 * guiScaleX,60 * guiScaleY),backButton,GUIStyle.none))
				{
					activeScreen = menuScreens.optionsMenu;
					buttonBackSound.Play();
					particleEffect.SetActiveRecursively(false);
				}
			break;
        }

		oldMousePosition = Input.mousePosition;

		// Called after the switch so the achievement banner is drawn over whichever screen is
		// showing.
		showAchievementMessage();
	}

	/// <summary>
	/// Raised by AssetStorage when its download completes. It hides the loading plane, detaches
	/// itself, and sets the tutorial mode from the first-run flag.
	/// </summary>
	void OnLoadingFinished(object sender, EventArgs e)
	{
		galbeZoPlane.renderer.enabled = false;
		AssetStorage.Instance.LoadingFinished -= OnLoadingFinished;
		loadingFinished = true;
		if(checkValue)
		{
			gameControler.tutorialMode = true;

		}else
		{
			gameControler.tutorialMode = false;
		}
	}



	/// <summary>
	/// Maps a slider position to one channel. Positions up to 288 form a hue wheel in 48-unit
	/// segments; from 288 to 300 every channel is 1 (white), and above 300 every channel fades
	/// linearly to 0 at 332 (black). Examples: 72 gives r 0.5, g 0, b 1; 120 gives r 0, g 0.5, b 1;
	/// 316 gives 0.5 on all channels. The comparisons are strict, so a position exactly on a
	/// segment edge drops to a later branch.
	/// </summary>
	private float getColorFromSlider(float sliderValue,string colorAttribute)
	{
		if(sliderValue > 288 && sliderValue <= 300)
		{
			return 1f;
		}
		else if(sliderValue > 300)
		{
			return 1f -((sliderValue -300)/32);
		}
		else
		{
			if(colorAttribute == "r")
			{
				// Red is full below 48 and above 240, falls over 48–96, is 0 in the middle, and
				// rises again over 192–240.
				if(sliderValue <48 || sliderValue > 240)
				{
					return 1f;
				}
				else if(48 < sliderValue && sliderValue < 96)
				{
					return 1 - ((sliderValue - 48)/48);
				}
				else if(192 < sliderValue && sliderValue < 240)
				{
					return ((sliderValue - 192)/48);
				}
				else
				{
					return 0;
				}
			}
			else if(colorAttribute == "b")
			{
				// Blue rises over 0–48, is full over 48–144, and falls over 144–192.
				if(sliderValue > 48 && sliderValue < 144)
				{
					return 1f;
				}
				else if(0 < sliderValue && sliderValue < 48)
				{
					return (sliderValue / 48);
				}
				else if(144 < sliderValue && sliderValue < 192)
				{
					return 1f - ((sliderValue-144)/48);
				}
				else
				{
					return 0;
				}
			}
			else if(colorAttribute == "g")
			{
				// Green rises over 96–144, is full over 144–240, and falls over 240–288.
				if(sliderValue > 144 && sliderValue < 240)
				{
					return 1f;
				}
				else if(96 < sliderValue && sliderValue < 144)
				{
					return ((sliderValue - 96) /48);
				}
				else if(240 < sliderValue && sliderValue < 288)
				{
					return 1f - ((sliderValue-240)/48);
				}
				else
				{
					return 0;
				}
			}
			else
			{
				// An attribute name other than "r", "g" or "b" yields 0.
				return 0;
			}
		}
	}

	/// <summary>
	/// Parses a colour code into four opaque colours. The text must contain at least four "_"
	/// groups of three "-" separated numbers, or an index exception is thrown. float.Parse uses the
	/// current culture, as does the ToString in saveColorCode. Example: "1-1-1_1-1-1_1-1-1_1-1-1"
	/// gives four white colours.
	/// </summary>
	private Color[] setColor(string newColor)
	{
		Color[] newColors = new Color[4];
		string[] allColors = newColor.Split('_');

		for(int i = 0; i < 4; i++)
		{
			string[] singleColor = allColors[i].Split ('-');

			newColors[i].r = float.Parse(singleColor[0]);
			newColors[i].g = float.Parse(singleColor[1]);
			newColors[i].b = float.Parse(singleColor[2]);
			newColors[i].a = 1;
		}

		return newColors;

	}


	/// <summary>
	/// Loads teams from the league file in two passes: first it counts the teams in the matching
	/// leagues to size the array, then it fills the array in document order. "playerLeague" matches
	/// the league flagged playerInLeague, "all" matches every league, and any other value is
	/// compared with the type attribute text.
	/// </summary>
	private void loadTeamDataFromXml(string selectedLeague)
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		xmlDocument.Load(filePath);

		XmlNodeList gamesPlayedNodeList = xmlDocument.GetElementsByTagName("leagues");

		// If several leagues elements exist, the last one's gamesPlayed wins.
		foreach (XmlNode node in gamesPlayedNodeList)
		{
			gamesPlayed = int.Parse(node.Attributes["gamesPlayed"].Value);
		}

		int counter = 0;
		XmlNodeList leagueNodeList = xmlDocument.GetElementsByTagName("league");
		foreach (XmlNode node in leagueNodeList)
		{
			if((selectedLeague == "playerLeague" && node.Attributes["playerInLeague"].Value == "true") || (selectedLeague == "all" || selectedLeague == node.Attributes["type"].Value))
			{
				XmlNodeList playerXmlNodeList = node.ChildNodes;
				counter += playerXmlNodeList.Count;
			}
		}

		teams = new playerData[counter];

		counter = 0;
		foreach (XmlNode node in leagueNodeList)
		{
			XmlNodeList playerXmlNodeList = node.ChildNodes;

			// numberOfTeams and activeLeague come from the flagged league whatever filter is used,
			// so an "all" load still reports the career league.
			if (node.Attributes["playerInLeague"].Value == "true")
			{
				numberOfTeams = int.Parse(node.Attributes["numberOfTeams"].Value);
				activeLeague = int.Parse(node.Attributes["type"].Value);
			}

			if((selectedLeague == "playerLeague" && node.Attributes["playerInLeague"].Value == "true") || (selectedLeague == "all" || selectedLeague == node.Attributes["type"].Value))
			{
				foreach (XmlNode teamNode in playerXmlNodeList)
				{
					XmlNodeList playerChildList = teamNode.ChildNodes;
				
					foreach(XmlNode xmlNode in playerChildList)
					{
						// Tabs are stripped because the writers in this class indent with tab
						// characters.
						string innerText = xmlNode.InnerText.Replace("\t", string.Empty);
					
						if(xmlNode.Name == "number")
						{
							teams[counter].number = int.Parse(innerText);
							}
						if(xmlNode.Name == "teamName")
						{
							teams[counter].teamName = innerText;
							}
						if(xmlNode.Name == "playerAI")
						{
							teams[counter].playerAi = int.Parse(innerText);
							}
						if(xmlNode.Name == "keeperAI")
						{
							teams[counter].keeperAi = int.Parse(innerText);
							}
						if(xmlNode.Name == "score")
						{
							teams[counter].score= int.Parse(innerText);
							}
						if(xmlNode.Name == "playerName")
						{
							teams[counter].playerName = innerText;
							}
						if(xmlNode.Name == "keeperName")
						{
							teams[counter].keeperName = innerText;
							}
						if(xmlNode.Name == "goalsShot")
						{
							teams[counter].goalsShot = int.Parse(innerText);
							}
						if(xmlNode.Name == "goalsReceived")
						{
							teams[counter].goalsReceived = int.Parse(innerText);
							}
						if(xmlNode.Name == "colorCode")
						{
							teams[counter].colorCode = innerText;
							}
						if(xmlNode.Name == "token")
						{
							teams[counter].token = innerText;
						}							
					}
					counter++;
				}			
			}
		}
	}
	
	/// <summary>
	/// Copies the chosen team into the player 1 or player 2 slot, then sets the AI strengths by
	/// mode. In single player, player 1 is human (both AI values 0), and player 2 keeps its own
	/// playerAi, or 3 if that is 0. In two player, both sides get playerAi 0 and keep their
	/// keeperAi.
	/// </summary>
	private void saveChosenTeams(bool isPlayerOne)
	{
		if(isPlayerOne)
		{
			gameControler.player1 = teams[activeTeam];
		}else
		{
			gameControler.player2 = teams[activeTeam];
		}

		if(gameControler.isOnePlayerGame && isPlayerOne)
		{
			gameControler.player1.teamName = teams[activeTeam].teamName;
			gameControler.player1.playerAi = 0;
			gameControler.player1.keeperAi = 0;
		}
		
		if(gameControler.isOnePlayerGame && !isPlayerOne)
		{
			gameControler.player2.teamName = teams[activeTeam].teamName;
			if(teams[activeTeam].playerAi == 0)
			{
				gameControler.player2.playerAi = 3;
			}
			else
			{
				gameControler.player2.playerAi = teams[activeTeam].playerAi;
			}
			gameControler.player2.keeperAi = teams[activeTeam].keeperAi;
		}
		
		if(!gameControler.isOnePlayerGame && isPlayerOne)
		{
			gameControler.player1.teamName = teams[activeTeam].teamName;
			gameControler.player1.playerAi = 0;
			gameControler.player1.keeperAi = teams[activeTeam].keeperAi;
		}
		
		if(!gameControler.isOnePlayerGame && !isPlayerOne)
		{
			gameControler.player2.teamName = teams[activeTeam].teamName;
			gameControler.player2.playerAi = 0;
			gameControler.player2.keeperAi = teams[activeTeam].keeperAi;
		}

		// Counts at most one completed pick: 0 becomes 1, and later calls leave it at 1.
		if(teamsSelected == 0)
		{
			teamsSelected++;
		}
	}

	/// <summary>
	/// Starts a new career. The chosen country's block in the language file supplies the three
	/// leagues; their teams are gathered by originLeague, and the league file is then rewritten
	/// with zeroed statistics. The entered names, colours and token replace those of the team whose
	/// playerAi is 0.
	/// </summary>
	void resetTeamDataXml(string playerTeamName,string playerPlayerName,string playerKeeperName,string playerColorCode,string playerToken,string country)
	{
		XmlDocument xmlDocument2 = new XmlDocument();
		xmlDocument2.XmlResolver = null;
		xmlDocument2.Load(filePathLanguage);

		XmlNodeList leagueNodeList2 = xmlDocument2.GetElementsByTagName(country);
		// One array per league type (1–3 become indices 0–2), each sized by that league's
		// numberOfTeams. teamIndex holds the next free slot in each.
		playerData[][] play = new playerData[3][];
		int[] teamIndex = new int[3];
		
		foreach (XmlNode node in leagueNodeList2)
		{
			XmlNodeList childList = node.ChildNodes;
			foreach(XmlNode xmlNode in childList)
			{
				if(xmlNode.Name == "leagues")
				{
					XmlNodeList xmlNodeList = xmlNode.ChildNodes;
					foreach(XmlNode xmlNode2 in xmlNodeList)
					{
						play[int.Parse(xmlNode2.Attributes["type"].Value) - 1] = new playerData[int.Parse(xmlNode2.Attributes["numberOfTeams"].Value)];
					}
					
					foreach(XmlNode xmlNode2 in xmlNodeList)
					{
						XmlNodeList playerXmlNodeList = xmlNode2.ChildNodes;
						foreach(XmlNode node2 in playerXmlNodeList)
						{
					
							XmlNodeList childList3 = node2.ChildNodes;
							// The target array is chosen by the team's originLeague attribute
							// rather than by the league element containing it.
							int leagueType = int.Parse (node2.Attributes["originLeague"].Value) -1;
							
							play[leagueType][teamIndex[leagueType]].originLeague = leagueType + 1;
							foreach(XmlNode xmlNode3 in childList3)
							{
								string innerText = xmlNode3.InnerText.Replace("\t", string.Empty);
								
								if(xmlNode3.Name == "number")
								{
									play[leagueType][teamIndex[leagueType]].number = int.Parse(innerText);
								}
								if(xmlNode3.Name == "teamName")
								{
									play[leagueType][teamIndex[leagueType]].teamName = innerText;
								}
								if(xmlNode3.Name == "playerAI")
								{
									play[leagueType][teamIndex[leagueType]].playerAi = int.Parse(innerText);
								}
								if(xmlNode3.Name == "keeperAI")
								{
									play[leagueType][teamIndex[leagueType]].keeperAi = int.Parse(innerText);
								}
								if(xmlNode3.Name == "score")
								{
									play[leagueType][teamIndex[leagueType]].score= int.Parse(innerText);
								}
								if(xmlNode3.Name == "playerName")
								{
									play[leagueType][teamIndex[leagueType]].playerName = innerText;
								}
								if(xmlNode3.Name == "keeperName")
								{
									play[leagueType][teamIndex[leagueType]].keeperName = innerText;
								}
								if(xmlNode3.Name == "goalsShot")
								{
									play[leagueType][teamIndex[leagueType]].goalsShot = int.Parse(innerText);
								}
								if(xmlNode3.Name == "goalsReceived")
								{
									play[leagueType][teamIndex[leagueType]].goalsReceived = int.Parse(innerText);
								}
								if(xmlNode3.Name == "colorCode")
								{
									play[leagueType][teamIndex[leagueType]].colorCode = innerText;
								}
								if(xmlNode3.Name == "token")
								{
									play[leagueType][teamIndex[leagueType]].token = innerText;
								}
							}
							teamIndex[leagueType]++;
						}
					}
				}
			}
		}
		
		try
		{
			XmlWriterSettings xmlSettings = new XmlWriterSettings(); 
			
			xmlSettings.Indent = true;
			xmlSettings.IndentChars = "\t";
			xmlSettings.OmitXmlDeclaration = true;
		
			// XmlWriter.Create replaces the existing league file. Only IOException is caught, and
			// the teams are reloaded afterwards in either case.
			XmlWriter xmlWriter = XmlWriter.Create(filePath,xmlSettings);
			
			// OmitXmlDeclaration is set, and the declaration is written explicitly as a processing
			// instruction instead.
			string text = "version=\"1.0\" encoding=\"utf-8\"";
			
			xmlWriter.WriteProcessingInstruction("xml",text);
			xmlWriter.WriteStartElement("leagues");
			
			xmlWriter.WriteAttributeString("gamesPlayed","0");
			
			for(int x = 0; x < play.Length; x++)
			{
				xmlWriter.WriteStartElement("league");
				
				xmlWriter.WriteAttributeString("type",(x+1).ToString());
				
				int z = 0;
				// A new career places the human in league type 3. Its AI teams are numbered from 1
				// because the human team is number 0, while the other leagues number their teams
				// from 0.
				if(x == 2)
				{
					xmlWriter.WriteAttributeString("playerInLeague","true");
					z = 1;
				}else
				{
					xmlWriter.WriteAttributeString("playerInLeague","false");
				}
				
				xmlWriter.WriteAttributeString("numberOfTeams",play[x].Length.ToString());
				
				for(int y = 0;y < play[x].Length;y++ )
				{
					xmlWriter.WriteStartElement("team");
					xmlWriter.WriteAttributeString("originLeague",play[x][y].originLeague.ToString());
					if(play[x][y].playerAi == 0)
					{
						xmlWriter.WriteAttributeString("status","player");
						xmlWriter.WriteElementString("number","0");
						xmlWriter.WriteElementString("teamName",playerTeamName);
					}else
					{
						xmlWriter.WriteAttributeString("status","ai");	
						xmlWriter.WriteElementString("number",z.ToString());
						xmlWriter.WriteElementString("teamName",play[x][y].teamName);	
						z++;
					}
					xmlWriter.WriteElementString("playerAI",play[x][y].playerAi.ToString());
					xmlWriter.WriteElementString("keeperAI",play[x][y].keeperAi.ToString());

					xmlWriter.WriteElementString("score","0");

					if(play[x][y].playerAi == 0)
					{
						xmlWriter.WriteElementString("playerName",playerPlayerName);
						xmlWriter.WriteElementString("keeperName",playerKeeperName);
					}else
					{
						xmlWriter.WriteElementString("playerName",play[x][y].playerName);
						xmlWriter.WriteElementString("keeperName",play[x][y].keeperName);
					}

					xmlWriter.WriteElementString("goalsShot","0");
					xmlWriter.WriteElementString("goalsReceived","0");
					if(play[x][y].playerAi == 0)
					{
						xmlWriter.WriteElementString("colorCode",playerColorCode);
						xmlWriter.WriteElementString("token",playerToken);
					}else
					{
						xmlWriter.WriteElementString("colorCode",play[x][y].colorCode);
						xmlWriter.WriteElementString("token",play[x][y].token);
					}

					xmlWriter.WriteEndElement();
				}
				xmlWriter.WriteEndElement();
			}
			
			xmlWriter.WriteEndElement();
			
			xmlWriter.Flush();
			xmlWriter.Close();
		}
		catch(System.IO.IOException ex)
		{
			print("Exception: " + ex.ToString());
		}

		// Refreshes teams, numberOfTeams and activeLeague from the file just written.
		loadTeamDataFromXml ("playerLeague");
	}

	/// <summary>
	/// Ranks the table. A bubble sort orders a copy ascending by points, then goal difference, then
	/// goals scored, and the result is copied back reversed so the leader is at index 0. The passes
	/// stop early once one makes no swap. Example: A on 5 points and B on 7 end up as B, A. teams
	/// must not be empty, because index 0 is read at the end.
	/// </summary>
	private void sortTeamList()
	{
		playerData[] newTeamList = new playerData[teams.Length];

		for(int i = 0; i < teams.Length; i++)
		{
			newTeamList[i] = teams[i];
		}

		bool swap = true;
		int count = -1;

		while(swap && (count = count+1) < teams.Length)
		{
			swap = false;
			
			for(int i = 0; i < teams.Length-1; i++)
			{
				if(newTeamList[i].score > newTeamList[i+1].score)
				{
					playerData temp = newTeamList[i];
					
					newTeamList[i] = newTeamList[i+1];
					newTeamList[i+1] = temp;
					swap = true;
				}
				
				// With equal points, the team with the larger goal difference moves later; with an
				// equal difference as well, the one with more goals scored moves later.
				if(newTeamList[i].score == newTeamList[i+1].score)
				{
					if((newTeamList[i].goalsShot - newTeamList[i].goalsReceived) > (newTeamList[i+1].goalsShot - newTeamList[i+1].goalsReceived))
					{
						playerData temp = newTeamList[i];
						newTeamList[i] = newTeamList[i+1];
						newTeamList[i+1] = temp;
						swap = true;
					}
					
					if((newTeamList[i].goalsShot - newTeamList[i].goalsReceived) == (newTeamList[i+1].goalsShot - newTeamList[i+1].goalsReceived) && newTeamList[i].goalsShot > newTeamList[i+1].goalsShot)
					{
						playerData temp = newTeamList[i];
						
						newTeamList[i] = newTeamList[i+1];
						newTeamList[i+1] = temp;

						swap = true;
					}	
				}
			}	
		}

		for(int i = 0; i < teams.Length; i++)
		{
			teams[i] = newTeamList[teams.Length-i-1];
		}
		// A playerAi of 0 identifies the human team.
		playerIsFirst = teams[0].playerAi == 0;
	}

	/// <summary>
	/// Writes a round-robin fixture list using the circle method. Team numberOfTeams−1 stays fixed
	/// and meets team i−1 in round i, while the others pair off around it, giving numberOfTeams−1
	/// rounds of numberOfTeams/2 matches. Example with 4 teams: round 1 is 0–3 and 1–2, round 2 is
	/// 1–3 and 2–0, round 3 is 2–3 and 0–1, covering all six pairings once. The team values are
	/// playerData.number.
	/// </summary>
	private void createRounds(int numberOfTeams)
	{
		try
		{
			XmlWriterSettings xmlSettings = new XmlWriterSettings(); 
			
			xmlSettings.Indent = true;
			xmlSettings.IndentChars = "\t";
			xmlSettings.OmitXmlDeclaration = true;
			
			XmlWriter xmlWriter = XmlWriter.Create(filePathRound,xmlSettings);
			
			string text = "version=\"1.0\" encoding=\"utf-8\"";
			
			xmlWriter.WriteProcessingInstruction("xml",text);
			xmlWriter.WriteStartElement("rounds");
			
			bool[] spiele = new bool[numberOfTeams];

			for(int i = 1; i < numberOfTeams; i++)
			{
				xmlWriter.WriteStartElement("round");
				xmlWriter.WriteAttributeString("number",i.ToString());

				xmlWriter.WriteStartElement("match");
				xmlWriter.WriteAttributeString("teamOne",(i-1).ToString());
				xmlWriter.WriteAttributeString("teamTwo",(numberOfTeams-1).ToString());
				xmlWriter.WriteEndElement();

				for(int j = 1; j <= (numberOfTeams/2)-1; j++)
				{	
					xmlWriter.WriteStartElement("match");
					// n is the partner j steps ahead in the rotation. When i+j equals
					// numberOfTeams−1 the modulo yields −1, which is shifted to numberOfTeams−2.
					int n = ((i+j) % (numberOfTeams - 1)) - 1;
					if(i+j == numberOfTeams - 1)
					{
						n += numberOfTeams - 1;
					}

					// z is the partner j steps behind, wrapped into the range 0 to
					// numberOfTeams−2. When i equals j it is set directly to numberOfTeams−2.
					int z = 0;
					if((i-j) < 0)
					{
						z = ((i-j+numberOfTeams-1) % (numberOfTeams - 1)) - 1;
					}
					else if ((i-j) > 0)
					{
						z = ((i-j)%(numberOfTeams - 1)) - 1;
					}
					else
					{
						z = numberOfTeams - 2;
					}


					xmlWriter.WriteAttributeString("teamOne",n.ToString());
					xmlWriter.WriteAttributeString("teamTwo",z.ToString());
					xmlWriter.WriteEndElement();
				}
				xmlWriter.WriteEndElement();

			
			}
			xmlWriter.WriteEndElement();
			
			xmlWriter.Flush();
			xmlWriter.Close();
		}
		catch(System.IO.IOException ex)
		{
			print("Exception: " + ex.ToString());
		}
	}

	/// <summary>
	/// Finds the human team's next fixture and loads both sides into the gameControler player
	/// slots. Only the match containing team number 0 is used.
	/// </summary>
	private void getNextMatch()
	{
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		xmlDocument.Load(filePathRound);

		XmlNodeList leagueNodeList = xmlDocument.GetElementsByTagName("round");

		teamsSelected = 0;

		int matchNumber = gamesPlayed+1;

		// The round numbers repeat for the second half of the season. Example with 10 teams: after
		// 9 matchdays, 9+1 = 10 wraps to round 1.
		if(matchNumber >= numberOfTeams)
		{
			matchNumber -= (numberOfTeams-1);
		}

		foreach (XmlNode node in leagueNodeList)
		{
			if(int.Parse(node.Attributes["number"].Value) == matchNumber)
			{
				XmlNodeList childList = node.ChildNodes;
				foreach(XmlNode node2 in childList)
				{
					int i = 0;
					bool check = false;
					if(node2.Attributes["teamOne"].Value == "0" || node2.Attributes["teamTwo"].Value == "0")
					{
						// Scans the first numberOfTeams entries for the two participants. The
						// first one found raises teamsSelected to 1, and finding the second sets
						// check and ends the scan. Passing isHuman puts the human team in player 1
						// and the opponent in player 2, whichever order they are found in.
						for(;!check && i < numberOfTeams ; i++)
						{
							if(int.Parse(node2.Attributes["teamOne"].Value) == teams[i].number || int.Parse(node2.Attributes["teamTwo"].Value) == teams[i].number)
							{
								if(teamsSelected == 1)
								{
									check = true;
								}
								bool isHuman;

								if(teams[i].playerAi == 0)
								{
									isHuman = true;
								}
								else
								{
									isHuman = false;
								}

								activeTeam = i;
								saveChosenTeams(isHuman);
								activeTeam = 0;
							}
						}
					}
				}
			}	
		}

		// Even matchdays give player 1 the first turn and odd ones player 2, matching the
		// home/away display on nextMatchMenu.
		if(gamesPlayed % 2 == 0)
		{
			gameControler.activePlayer = 1;
			gameControler.defensePlayer = 1;
		}else
		{
			gameControler.activePlayer = 2;
			gameControler.defensePlayer = 2;
		}
	}

	/// <summary>
	/// Scores the matchday just played and advances the season. The human match takes its result
	/// from gameControler.score, with score[0] belonging to team 0; every other match in that round
	/// is simulated. Points and goals are then added to the league file, and the teams are
	/// reloaded.
	/// </summary>
	void calculateScore()
	{
		gamesPlayed++;

		int[] newPlayerScores = new int[teams.Length];
		int[] newPlayerGoalsShot = new int[teams.Length];
		int[] newPlayerGoalsReceived = new int[teams.Length];
		
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		xmlDocument.Load(filePathRound);

		XmlNodeList leagueNodeList = xmlDocument.GetElementsByTagName("round");

		teamsSelected = 0;

		// gamesPlayed has already been incremented, so the same wrap as in getNextMatch finds the
		// round that was just played.
		int matchNumber = gamesPlayed;
		
		if(matchNumber >= numberOfTeams)
		{
			matchNumber -= (numberOfTeams-1);
		}
		
		foreach (XmlNode node in leagueNodeList)
		{
			if(int.Parse(node.Attributes["number"].Value) == matchNumber)
			{
				XmlNodeList childList = node.ChildNodes;
				foreach(XmlNode node2 in childList)
				{
					playerData teamA = new playerData();
					playerData teamB = new playerData();
					int scoreA = 0;
					int scoreB = 0;
					int tackeln = 0;

					foreach(playerData pl in teams)
					{
						if(pl.number == int.Parse(node2.Attributes["teamOne"].Value))
						{
							teamA = pl;
						}
						if(pl.number == int.Parse(node2.Attributes["teamTwo"].Value))
						{
							teamB = pl;
						}
					}

					print("A: " + teamA.teamName + " - B: " + teamB.teamName);

					if(node2.Attributes["teamOne"].Value == "0" || node2.Attributes["teamTwo"].Value == "0")
					{
						if(node2.Attributes["teamOne"].Value == "0")
						{
							scoreA = gameControler.score[0];
							scoreB = gameControler.score[1];
						}else
						{
							scoreA = gameControler.score[1];
							scoreB = gameControler.score[0];
						}
					}
					else
					{
						// Simulated strength is playerAi + keeperAi + Random.Range(0,3); the
						// integer overload excludes its maximum, so the random bonus is 0, 1 or 2.
						scoreA = teamA.playerAi + teamA.keeperAi + UnityEngine.Random.Range(0,3);
						scoreB = teamB.playerAi + teamB.keeperAi + UnityEngine.Random.Range(0,3);
					}

					// A win earns 3 points and a draw 1. tackeln is the lower of the two strengths
					// (or the shared value in a draw).
					if(scoreA == scoreB)
					{
						newPlayerScores[teamA.number] = 1;
						newPlayerScores[teamB.number] = 1;
						tackeln = scoreA;
					}
					else if (scoreA > scoreB)
					{
						newPlayerScores[teamA.number] = 3;
						newPlayerScores[teamB.number] = 0;
						tackeln = scoreB;
					}
					else
					{
						newPlayerScores[teamA.number] = 0;
						newPlayerScores[teamB.number] = 3;
						tackeln = scoreA;
					}

					// Simulated matches turn strengths into a scoreline by subtracting tackeln −
					// zufall, where zufall is 0 or 1. Example: 7 against 5 with zufall 1 subtracts
					// 4 from both, giving 3:1.
					if(node2.Attributes["teamOne"].Value != "0" && node2.Attributes["teamTwo"].Value != "0")
					{
						int zufall = UnityEngine.Random.Range(0,2);
						scoreA -= tackeln - zufall;
						scoreB -= tackeln - zufall;
					}

					// These arrays are indexed by team number, so the numbers in the player's
					// league must be below teams.Length.
					newPlayerGoalsShot[teamA.number] = scoreA;
					newPlayerGoalsReceived[teamA.number] = scoreB;
					newPlayerGoalsShot[teamB.number] = scoreB;
					newPlayerGoalsReceived[teamB.number] = scoreA;
					

				}
			}	
		}

		// The match score is cleared once it has been used.
		gameControler.score[0] = 0;
		gameControler.score[1] = 0;

		xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		xmlDocument.Load(filePath);

		XmlNodeList leagueNodeList2 = xmlDocument.GetElementsByTagName("league");
		playerData[][] play = new playerData[3][];
		int[] teamIndex = new int[3];
		
		// Sizes an array for each league type from its numberOfTeams; teams are then stored by the
		// league that contains them, in document order.
		foreach (XmlNode node in leagueNodeList2)
		{
			play[int.Parse(node.Attributes["type"].Value) - 1] = new playerData[int.Parse(node.Attributes["numberOfTeams"].Value)];
			if(node.Attributes["playerInLeague"].Value == "true")
			{
				activeLeague = int.Parse(node.Attributes["type"].Value) -1;
			}
		}

		int playerLeague = 0;
		
		foreach (XmlNode node in leagueNodeList2)
		{	
			XmlNodeList playerXmlNodeList = node.ChildNodes;
			int leagueTypeHelp = int.Parse(node.Attributes["type"].Value) - 1;

			if (node.Attributes["playerInLeague"].Value == "true")
			{
				playerLeague = leagueTypeHelp;
			}
			
			foreach (XmlNode teamNode in playerXmlNodeList)
			{
				XmlNodeList playerChildList = teamNode.ChildNodes;
				int leagueType = int.Parse (teamNode.Attributes["originLeague"].Value) -1;
				play[leagueTypeHelp][teamIndex[leagueTypeHelp]].originLeague = leagueType + 1;
				
				foreach(XmlNode xmlNode in playerChildList)
				{
					string innerText = xmlNode.InnerText.Replace("\t", string.Empty);
					
					if(xmlNode.Name == "number")
					{
						play[leagueTypeHelp][teamIndex[leagueTypeHelp]].number = int.Parse(innerText);
					}
					if(xmlNode.Name == "teamName")
					{
						play[leagueTypeHelp][teamIndex[leagueTypeHelp]].teamName = innerText;
					}
					if(xmlNode.Name == "playerAI")
					{
						play[leagueTypeHelp][teamIndex[leagueTypeHelp]].playerAi = int.Parse(innerText);
					}
					if(xmlNode.Name == "keeperAI")
					{
						play[leagueTypeHelp][teamIndex[leagueTypeHelp]].keeperAi = int.Parse(innerText);
					}
					if(xmlNode.Name == "score")
					{
						play[leagueTypeHelp][teamIndex[leagueTypeHelp]].score= int.Parse(innerText);
					}
					if(xmlNode.Name == "playerName")
					{
						play[leagueTypeHelp][teamIndex[leagueTypeHelp]].playerName = innerText;
					}
					if(xmlNode.Name == "keeperName")
					{
						play[leagueTypeHelp][teamIndex[leagueTypeHelp]].keeperName = innerText;
					}
					if(xmlNode.Name == "goalsShot")
					{
						play[leagueTypeHelp][teamIndex[leagueTypeHelp]].goalsShot = int.Parse(innerText);
					}
					if(xmlNode.Name == "goalsReceived")
					{
						play[leagueTypeHelp][teamIndex[leagueTypeHelp]].goalsReceived = int.Parse(innerText);
					}
					if(xmlNode.Name == "colorCode")
					{
						play[leagueTypeHelp][teamIndex[leagueTypeHelp]].colorCode = innerText;
					}
					if(xmlNode.Name == "token")
					{
						play[leagueTypeHelp][teamIndex[leagueTypeHelp]].token = innerText;
					}
				}
				teamIndex[leagueTypeHelp]++;
			}

		}
		try
		{
			XmlWriterSettings xmlSettings = new XmlWriterSettings(); 
			
			xmlSettings.Indent = true;
			xmlSettings.IndentChars = "\t";
			xmlSettings.OmitXmlDeclaration = true;
			
			XmlWriter xmlWriter = XmlWriter.Create(filePath,xmlSettings);
			
			string text = "version=\"1.0\" encoding=\"utf-8\"";
			
			xmlWriter.WriteProcessingInstruction("xml",text);
			xmlWriter.WriteStartElement("leagues");
			
			xmlWriter.WriteAttributeString("gamesPlayed",gamesPlayed.ToString());
			
			for(int x = 0; x < play.Length; x++)
			{
				xmlWriter.WriteStartElement("league");
				
				xmlWriter.WriteAttributeString("type",(x+1).ToString());
				
				int z = 0;
				// The playerInLeague flag is written back unchanged, and the file's number values
				// are kept.
				if(x == playerLeague)
				{
					xmlWriter.WriteAttributeString("playerInLeague","true");
					z = 1;
				}else
				{
					xmlWriter.WriteAttributeString("playerInLeague","false");
				}
				
				xmlWriter.WriteAttributeString("numberOfTeams",play[x].Length.ToString());
				
				for(int y = 0;y < play[x].Length;y++ )
				{
					xmlWriter.WriteStartElement("team");
					xmlWriter.WriteAttributeString("originLeague",play[x][y].originLeague.ToString());
					if(play[x][y].playerAi == 0)
					{
						xmlWriter.WriteAttributeString("status","player");
					}else
					{
						xmlWriter.WriteAttributeString("status","ai");	
						z++;
					}
					
					xmlWriter.WriteElementString("number",play[x][y].number.ToString());
					xmlWriter.WriteElementString("teamName",play[x][y].teamName);
					xmlWriter.WriteElementString("playerAI",play[x][y].playerAi.ToString());
					xmlWriter.WriteElementString("keeperAI",play[x][y].keeperAi.ToString());

					// The player's league gets the computed points. Other leagues are simulated
					// loosely, with 0–2 random points per team per matchday.
					if(x == playerLeague)
					{
						play[x][y].score += newPlayerScores[play[x][y].number];
					}else
					{
						play[x][y].score += UnityEngine.Random.Range(0,3);
					}

					xmlWriter.WriteElementString("score",play[x][y].score.ToString());
					xmlWriter.WriteElementString("playerName",play[x][y].playerName);
					xmlWriter.WriteElementString("keeperName",play[x][y].keeperName);

					// Likewise, goals in other leagues grow by 0–2 scored and 0–2 conceded at
					// random.
					if(x == playerLeague)
					{
						play[x][y].goalsShot += newPlayerGoalsShot[play[x][y].number];
						play[x][y].goalsReceived += newPlayerGoalsReceived[play[x][y].number];
					}else
					{
						play[x][y].goalsShot += UnityEngine.Random.Range(0,3);
						play[x][y].goalsReceived += UnityEngine.Random.Range(0,3);
					}

					xmlWriter.WriteElementString("goalsShot",play[x][y].goalsShot.ToString());
					xmlWriter.WriteElementString("goalsReceived",play[x][y].goalsReceived.ToString());
					xmlWriter.WriteElementString("colorCode",play[x][y].colorCode);
					xmlWriter.WriteElementString("token",play[x][y].token);
					
					xmlWriter.WriteEndElement();
				}
				xmlWriter.WriteEndElement();
			}
			
			xmlWriter.WriteEndElement();
			
			xmlWriter.Flush();
			xmlWriter.Close();
		}
		catch(System.IO.IOException ex)
		{
			print("Exception: " + ex.ToString());
		}

		
		loadTeamDataFromXml("playerLeague");
	}
	
	/// <summary>
	/// Ends a season with promotion and relegation. The three lowest teams of league 1 swap with
	/// the three highest of league 2, and league 2's three lowest swap with league 3's three
	/// highest. The leagues are then rewritten with statistics reset, the teams reloaded, and new
	/// fixtures created. Teams are placed in the arrays by their number, so numbers must lie within
	/// each league's size.
	/// </summary>
	void createNewLeagues()
	{
		leagueEnded = false;
		gamesPlayed = 0;
		XmlDocument xmlDocument = new XmlDocument();
		xmlDocument.XmlResolver = null;
		xmlDocument.Load(filePath);

		XmlNodeList leagueNodeList = xmlDocument.GetElementsByTagName("league");
		playerData[][] play = new playerData[3][];
		
		foreach (XmlNode node in leagueNodeList)
		{
				play[int.Parse(node.Attributes["type"].Value) - 1] = new playerData[int.Parse(node.Attributes["numberOfTeams"].Value)];
		}

		// This local shadows the activeLeague field; the field is refreshed by the reload at the
		// end.
		int activeLeague = 0;
		
		foreach (XmlNode node in leagueNodeList)
		{
			XmlNodeList playerXmlNodeList = node.ChildNodes;
			int leagueTypeHelp = int.Parse(node.Attributes["type"].Value) - 1;

			if (node.Attributes["playerInLeague"].Value == "true")
			{
				activeLeague = leagueTypeHelp;
			}
			
			foreach (XmlNode teamNode in playerXmlNodeList)
			{
				XmlNodeList playerChildList = teamNode.ChildNodes;
				int leagueType = int.Parse (teamNode.Attributes["originLeague"].Value) -1;
				int playerNumber = 0;

				foreach(XmlNode xmlNode in playerChildList)
				{
					if(xmlNode.Name == "number")
					{
						string innerText = xmlNode.InnerText.Replace("\t", string.Empty);
						playerNumber = int.Parse(innerText);
					}
				}

				play[leagueTypeHelp][playerNumber].originLeague = leagueType + 1;

				foreach(XmlNode xmlNode in playerChildList)
				{
					string innerText = xmlNode.InnerText.Replace("\t", string.Empty);
					
					if(xmlNode.Name == "number")
					{
						play[leagueTypeHelp][playerNumber].number = playerNumber;
					}
					if(xmlNode.Name == "teamName")
					{
						play[leagueTypeHelp][playerNumber].teamName = innerText;
					}
					if(xmlNode.Name == "playerAI")
					{
						play[leagueTypeHelp][playerNumber].playerAi = int.Parse(innerText);
					}
					if(xmlNode.Name == "keeperAI")
					{
						play[leagueTypeHelp][playerNumber].keeperAi = int.Parse(innerText);
					}
					if(xmlNode.Name == "score")
					{
						play[leagueTypeHelp][playerNumber].score= int.Parse(innerText);
					}
					if(xmlNode.Name == "playerName")
					{
						play[leagueTypeHelp][playerNumber].playerName = innerText;
					}
					if(xmlNode.Name == "keeperName")
					{
						play[leagueTypeHelp][playerNumber].keeperName = innerText;
					}
					if(xmlNode.Name == "colorCode")
					{
						play[leagueTypeHelp][playerNumber].colorCode = innerText;
					}
					if(xmlNode.Name == "token")
					{
						play[leagueTypeHelp][playerNumber].token = innerText;
					}
				}
			}
		}

		playerData[] leagueUp2 = new playerData[3];
		playerData[] leagueDown2 = new playerData[3];
		playerData[] leagueUp1 = new playerData[3];
		playerData[] leagueDown1 = new playerData[3];
		
		// The sentinel scores make the first candidate beat an empty slot: 1000 for lowest-team
		// searches and −1 for highest-team searches.
		for(int i = 0; i < 3; i++)
		{
			leagueUp2[i].score = 1000;
			leagueDown2[i].score = -1;
			leagueUp1[i].score = 1000;
			leagueDown1[i].score = -1;
		}

		for(int i = 0; i < 3; i++)
		{
			for(int j = 0; j < play[i].Length; j++)
			{
				bool isSet = false; 

				switch(i)
				{
					// Keeps league 1's three lowest teams. Slot 2 holds the most extreme; a
					// candidate that beats a slot shifts that slot's team down toward slot 0, the
					// least extreme of the three.
					case 0:
						isSet = checkScoreForNewLeague(false,play[i][j],leagueUp2[0]);
						if(isSet)
						{
							leagueUp2[0] = play[i][j];
							isSet = checkScoreForNewLeague(false,play[i][j],leagueUp2[1]);
							if(isSet)
							{
								leagueUp2[0] = leagueUp2[1];
								leagueUp2[1] = play[i][j];
								isSet = checkScoreForNewLeague(false,play[i][j],leagueUp2[2]);
								if(isSet)
								{
									leagueUp2[1] = leagueUp2[2];
									leagueUp2[2] = play[i][j];
								}
							}
						} 
					break;

					// League 2 feeds both lists: its three highest go to leagueDown2, its three
					// lowest to leagueUp1.
					case 1:
						isSet = checkScoreForNewLeague(true,play[i][j],leagueDown2[0]);
						if(isSet)
						{
							leagueDown2[0] = play[i][j];
							isSet = checkScoreForNewLeague(true,play[i][j],leagueDown2[1]);
							if(isSet)
							{
								leagueDown2[0] = leagueDown2[1];
								leagueDown2[1] = play[i][j];
								isSet = checkScoreForNewLeague(true,play[i][j],leagueDown2[2]);
								if(isSet)
								{
									leagueDown2[1] = leagueDown2[2];
									leagueDown2[2] = play[i][j];
								}
							}
						} 

						isSet = checkScoreForNewLeague(false,play[i][j],leagueUp1[0]);
						if(isSet)
						{
							leagueUp1[0] = play[i][j];
							isSet = checkScoreForNewLeague(false,play[i][j],leagueUp1[1]);
							if(isSet)
							{
								leagueUp1[0] = leagueUp1[1];
								leagueUp1[1] = play[i][j];
								isSet = checkScoreForNewLeague(false,play[i][j],leagueUp1[2]);
								if(isSet)
								{
									leagueUp1[1] = leagueUp1[2];
									leagueUp1[2] = play[i][j];
								}
							}
						} 
					break;

					// League 3 supplies its three highest teams in leagueDown1.
					case 2:
						isSet = checkScoreForNewLeague(true,play[i][j],leagueDown1[0]);
						if(isSet)
						{
							leagueDown1[0] = play[i][j];
							isSet = checkScoreForNewLeague(true,play[i][j],leagueDown1[1]);
							if(isSet)
							{
								leagueDown1[0] = leagueDown1[1];
								leagueDown1[1] = play[i][j];
								isSet = checkScoreForNewLeague(true,play[i][j],leagueDown1[2]);
								if(isSet)
								{
									leagueDown1[1] = leagueDown1[2];
									leagueDown1[2] = play[i][j];
								}
							}
						} 
					break;
				}
			}
		}

		messageString = gameControler.languageData["gleicheLiga"];

		// The title is awarded when the human is in league type 1 (index 0), finished first, and
		// has not yet won it. The achievement is saved at once.
		if(activeLeague == 0 && playerIsFirst && !achievements["reachTitle"])
		{
			achievements["reachTitle"] = true;
			achievementString += gameControler.languageData["reachTitle"];
			achievementCounter = 10f;
			messageString = gameControler.languageData["champion"];
			particleEffect.SetActiveRecursively(true);
			writeGameOptionsToXml(gameControler.language,gameControler.volume);
		}

		// Each promoted team takes the array slot of a relegated team and vice versa. A human team
		// among the movers replaces the default result text with the promotion or relegation
		// message and records its new league.
		play[0][leagueUp2[0].number] = leagueDown2[0];
		if(leagueDown2[0].playerAi == 0)
		{
			activeLeague = 0;
			messageString = gameControler.languageData["ligaHoch"];
			particleEffect.SetActiveRecursively(true);
		}
		play[0][leagueUp2[1].number] = leagueDown2[1];
		if(leagueDown2[1].playerAi == 0)
		{
			activeLeague = 0;
			messageString = gameControler.languageData["ligaHoch"];
			particleEffect.SetActiveRecursively(true);
		}
		play[0][leagueUp2[2].number] = leagueDown2[2];
		if(leagueDown2[2].playerAi == 0)
		{
			activeLeague = 0;
			messageString = gameControler.languageData["ligaHoch"];
			particleEffect.SetActiveRecursively(true);
		}

		play[1][leagueDown2[0].number] = leagueUp2[0];
		if(leagueUp2[0].playerAi == 0)
		{
			activeLeague = 1;
			messageString = gameControler.languageData["ligaRunter"];
		}
		play[1][leagueDown2[1].number] = leagueUp2[1];
		if(leagueUp2[1].playerAi == 0)
		{
			activeLeague = 1;
			messageString = gameControler.languageData["ligaRunter"];
		}		
		play[1][leagueDown2[2].number] = leagueUp2[2];
		if(leagueUp2[2].playerAi == 0)
		{
			activeLeague = 1;
			messageString = gameControler.languageData["ligaRunter"];
		}

		play[1][leagueUp1[0].number] = leagueDown1[0];
		if(leagueDown1[0].playerAi == 0)
		{
			activeLeague = 1;
			messageString = gameControler.languageData["ligaHoch"];
			particleEffect.SetActiveRecursively(true);
		}
		play[1][leagueUp1[1].number] = leagueDown1[1];
		if(leagueDown1[1].playerAi == 0)
		{
			activeLeague = 1;
			messageString = gameControler.languageData["ligaHoch"];
			particleEffect.SetActiveRecursively(true);
		}		
		play[1][leagueUp1[2].number] = leagueDown1[2];
		if(leagueDown1[2].playerAi == 0)
		{
			activeLeague = 1;
			messageString = gameControler.languageData["ligaHoch"];
			particleEffect.SetActiveRecursively(true);
		}
		
		play[2][leagueDown1[0].number] = leagueUp1[0];
		if(leagueUp1[0].playerAi == 0)
		{
			activeLeague = 2;
			messageString = gameControler.languageData["ligaRunter"];
		}
		play[2][leagueDown1[1].number] = leagueUp1[1];
		if(leagueUp1[1].playerAi == 0)
		{
			activeLeague = 2;
			messageString = gameControler.languageData["ligaRunter"];
		}		
		play[2][leagueDown1[2].number] = leagueUp1[2];
		if(leagueUp1[2].playerAi == 0)
		{
			activeLeague = 2;
			messageString = gameControler.languageData["ligaRunter"];
		}

		try
		{
			XmlWriterSettings xmlSettings = new XmlWriterSettings(); 
			
			xmlSettings.Indent = true;
			xmlSettings.IndentChars = "\t";
			xmlSettings.OmitXmlDeclaration = true;
			
			XmlWriter xmlWriter = XmlWriter.Create(filePath,xmlSettings);
			
			string text = "version=\"1.0\" encoding=\"utf-8\"";
			
			xmlWriter.WriteProcessingInstruction("xml",text);
			xmlWriter.WriteStartElement("leagues");
			
			xmlWriter.WriteAttributeString("gamesPlayed","0");
			
			for(int x = 0; x < play.Length; x++)
			{
				xmlWriter.WriteStartElement("league");
				
				xmlWriter.WriteAttributeString("type",(x+1).ToString());
				
				int y = 0;
				
				// In the human's new league, AI teams are renumbered from 1 and the human is
				// numbered 0; other leagues start at 0. Points and goals are reset to 0.
				if(x == activeLeague)
				{
					xmlWriter.WriteAttributeString("playerInLeague","true");
					y = 1;
				}else
				{
					xmlWriter.WriteAttributeString("playerInLeague","false");
				}
				
				xmlWriter.WriteAttributeString("numberOfTeams",play[x].Length.ToString());
				
				for(int z = 0; z < play[x].Length;z++ )
				{
					xmlWriter.WriteStartElement("team");
					xmlWriter.WriteAttributeString("originLeague",play[x][z].originLeague.ToString());
					if(play[x][z].playerAi == 0)
					{
						xmlWriter.WriteAttributeString("status","player");
						xmlWriter.WriteElementString("number","0");
					}else
					{
						xmlWriter.WriteAttributeString("status","ai");	
						xmlWriter.WriteElementString("number",y.ToString());
						y++;
					}

					xmlWriter.WriteElementString("teamName",play[x][z].teamName);
					xmlWriter.WriteElementString("playerAI",play[x][z].playerAi.ToString());
					xmlWriter.WriteElementString("keeperAI",play[x][z].keeperAi.ToString());
					xmlWriter.WriteElementString("score","0");
					xmlWriter.WriteElementString("playerName",play[x][z].playerName);
					xmlWriter.WriteElementString("keeperName",play[x][z].keeperName);
					xmlWriter.WriteElementString("goalsShot","0");
					xmlWriter.WriteElementString("goalsReceived","0");
					xmlWriter.WriteElementString("colorCode",play[x][z].colorCode);
					xmlWriter.WriteElementString("token",play[x][z].token);

					xmlWriter.WriteEndElement();
				}
				xmlWriter.WriteEndElement();
			}
			
			xmlWriter.WriteEndElement();
			
			xmlWriter.Flush();
			xmlWriter.Close();
		}
		catch(System.IO.IOException ex)
		{
			print("Exception: " + ex.ToString());
		}

		// The reload sets numberOfTeams for the new league before createRounds uses it.
		loadTeamDataFromXml("playerLeague");
		createRounds(numberOfTeams);
	}

	/// <summary>
	/// Writes the text to the given path, creating or overwriting the file.
	/// </summary>
	private void writeNewXmlDocument(string fileLocation, string innerText)
	{
		TextWriter tw = new StreamWriter(fileLocation);
		tw.Write(innerText);
		tw.Flush();
		tw.Close();
	}

	/// <summary>
	/// Compares a team with one already in a slot. With upToNextLeague true it returns true when
	/// the team ranks higher (more points, then better goal difference, then more goals); with
	/// false it returns true when the team ranks lower. A full tie returns false, so the earlier
	/// team keeps the slot. Example: equal points, differences +3 and +1 with true returns true.
	/// </summary>
	private bool checkScoreForNewLeague(bool upToNextLeague, playerData currentPlayer, playerData listPlayer)
	{
		if(upToNextLeague)
		{
			if(currentPlayer.score > listPlayer.score)
			{
				return true;
			}
			else if(currentPlayer.score == listPlayer.score)
			{
				if((currentPlayer.goalsShot - currentPlayer.goalsReceived) > (listPlayer.goalsShot - listPlayer.goalsReceived))
				{
					return true;
				}
				else if ((currentPlayer.goalsShot - currentPlayer.goalsReceived) == (listPlayer.goalsShot - listPlayer.goalsReceived) && currentPlayer.goalsShot > listPlayer.goalsShot)
				{
					return true;
				}
			}
		}
		else
		{
			if(currentPlayer.score < listPlayer.score)
			{
				return true;
			}
			else if(currentPlayer.score == listPlayer.score)
			{
				if((currentPlayer.goalsShot - currentPlayer.goalsReceived) < (listPlayer.goalsShot - listPlayer.goalsReceived))
				{
					return true;
				}
				else if ((currentPlayer.goalsShot - currentPlayer.goalsReceived) == (listPlayer.goalsShot - listPlayer.goalsReceived) && currentPlayer.goalsShot < listPlayer.goalsShot)
				{
					return true;
				}
			}
		}
		return false;
	}

	/// <summary>
	/// Rewrites the options file with language, volume, tutorial mode and the five achievements,
	/// then updates gameControler and reloads the language strings. Writing therefore also applies
	/// a language change.
	/// </summary>
	private void writeGameOptionsToXml(string newLanguage, int newVolume)
	{
		try
		{
			XmlWriterSettings xmlSettings = new XmlWriterSettings(); 
			
			xmlSettings.Indent = true;
			xmlSettings.IndentChars = "\t";
			xmlSettings.OmitXmlDeclaration = true;
			
			XmlWriter xmlWriter = XmlWriter.Create(filePathGameOptions,xmlSettings);
			
			string text = "version=\"1.0\" encoding=\"utf-8\"";
			
			xmlWriter.WriteProcessingInstruction("xml",text);
			xmlWriter.WriteStartElement("gameOptions");
			
			xmlWriter.WriteElementString("language",newLanguage);
			xmlWriter.WriteElementString("soundVolume",newVolume.ToString());
			xmlWriter.WriteElementString("tutorialmode",gameControler.tutorialMode.ToString());
			xmlWriter.WriteStartElement("achievements");
			// bool.ToString writes "True"/"False", which bool.Parse in readGameOptions accepts.
			xmlWriter.WriteElementString("reachSecondLeague",achievements["reachSecondLeague"].ToString());
			xmlWriter.WriteElementString("reachFirstLeague",achievements["reachFirstLeague"].ToString());
			xmlWriter.WriteElementString("reachTitle",achievements["reachTitle"].ToString());
			xmlWriter.WriteElementString("winGameToZero",achievements["winGameToZero"].ToString());
			xmlWriter.WriteElementString("shootTenGoals",achievements["shootTenGoals"].ToString());
			xmlWriter.WriteEndElement();
			xmlWriter.WriteEndElement();

			xmlWriter.Flush();
			xmlWriter.Close();
		}
		catch(System.IO.IOException ex)
		{
			print("Exception: " + ex.ToString());
		}

		gameControler.language = newLanguage;
		gameControler.volume = newVolume;
		readLanguageData(newLanguage);
	}

	/// <summary>
	/// Reads language, volume, tutorial mode and achievements from the options file. The
	/// achievements are rebuilt from the element names, so a duplicate name throws in Add. Only
	/// IOException is caught, so a malformed value still throws.
	/// </summary>
	private void readGameOptions()
	{
		try
		{
			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(filePathGameOptions);
			
			XmlNodeList gameOptionsNodeList = xmlDocument.GetElementsByTagName("gameOptions");
			
			foreach (XmlNode node in gameOptionsNodeList)
			{
				XmlNodeList childList = node.ChildNodes;

				foreach(XmlNode childNode in childList)
				{
					string innerText = childNode.InnerText.Replace("\t", string.Empty);

					if (childNode.Name == "language")
					{
						gameControler.language = innerText;
					}

					if(childNode.Name == "soundVolume")
					{
						gameControler.volume = int.Parse(innerText);
					}

					if(childNode.Name == "tutorialmode")
					{
						gameControler.tutorialMode = bool.Parse(innerText);
					}

					if(childNode.Name == "achievements")
					{
						achievements.Clear();
						XmlNodeList achievementsNodeList = childNode.ChildNodes;

						foreach(XmlNode childNode2 in achievementsNodeList)
						{
							achievements.Add(childNode2.Name,bool.Parse(childNode2.InnerText));
						}
					}
				}
			}
		}
		catch (System.IO.IOException ex)
		{
			print("Exception: " + ex.ToString());
		}
	}

	/// <summary>
	/// Replaces languageData with the children of the language's menu element, keyed by element
	/// name. A duplicate key throws in Add, and the dictionary is cleared before loading.
	/// </summary>
	private void readLanguageData(string language)
	{
		try
		{
			gameControler.languageData.Clear();

			XmlDocument xmlDocument = new XmlDocument();
			xmlDocument.XmlResolver = null;
			xmlDocument.Load(filePathLanguage);
			
			XmlNodeList gameOptionsNodeList = xmlDocument.GetElementsByTagName(language);
			
			foreach (XmlNode node in gameOptionsNodeList)
			{
				XmlNodeList childList = node.ChildNodes;
				
				foreach(XmlNode childNode in childList)
				{
					if(childNode.Name == "menu")
					{
						XmlNodeList menuList = childNode.ChildNodes;

						foreach(XmlNode childNode2 in menuList)
						{
							string innerText = childNode2.InnerText.Replace("\t", string.Empty);
							
							gameControler.languageData.Add(childNode2.Name,innerText);
						}
					}
				}
			}
		}
		catch (System.IO.IOException ex)
		{
			print("Exception: " + ex.ToString());
		}
	}

	/// <summary>
	/// Unlocks the league achievements from activeLeague (1-based: 2 is the second league, 1 the
	/// first) and the match achievements from the last gameControler.score, where score[0] is the
	/// human side. A win without conceding, or ten goals, qualifies. New unlocks are appended to
	/// the banner text and start its 10-second display.
	/// </summary>
	private void checkAchievements()
	{
		bool writeToXml = false;

		if(!achievements["reachSecondLeague"] && activeLeague == 2)
		{
			achievements["reachSecondLeague"] = true;
			writeToXml = true;
			achievementString = achievementString + "\n- " + gameControler.languageData["achSecondLeague"];
		}

		if(!achievements["reachFirstLeague"] && activeLeague == 1)
		{
			achievements["reachFirstLeague"] = true;
			writeToXml = true;
			achievementString = achievementString + "\n- " + gameControler.languageData["achFirstLeague"];
		}

		if(!achievements["winGameToZero"] && gameControler.score[0] > 0 && gameControler.score[1] == 0)
		{
			achievements["winGameToZero"] = true;
			writeToXml = true;
			achievementString = achievementString + "\n- " + gameControler.languageData["achZero"];
		}

		if(!achievements["shootTenGoals"] && gameControler.score[0] >= 10)
		{
			achievements["shootTenGoals"] = true;
			writeToXml = true;
			achievementString = achievementString + "\n- " + gameControler.languageData["achTenGoals"];
		}

		if(writeToXml)
		{
			achievementCounter = 10f;
		}

		// The options file is written on every call, whether or not anything changed.
		writeGameOptionsToXml(gameControler.language,gameControler.volume);

	}


	/// <summary>
	/// Animates the banner from achievementCounter: while it falls from 10 to 8 the banner rises
	/// 0→100 design units, it holds at 100 until 2, and it drops back to 0 in the last 2. Example:
	/// a counter of 9 places it 50 units above the bottom. Once the counter expires, the text
	/// resets to the localized header.
	/// </summary>
	private void showAchievementMessage()
	{
		if(achievementCounter > 0f)
		{
			float startHeight = 0f;
				
			if(achievementCounter > 8f)
			{
				startHeight = (10f - achievementCounter)*50f;
			}
			else if(achievementCounter > 2f)
			{
				startHeight = 100f;
			}
			else
			{
				startHeight = achievementCounter * 50f;
			}
				
			achievementCounter -= Time.deltaTime;
			
			GUI.Box(new Rect(Screen.width/2 - (375f*guiScaleX),Screen.height-(startHeight*guiScaleY),750f*guiScaleX,100f*guiScaleY),achievementString,menuStyle);
		}
		else
		{
			achievementString = gameControler.languageData["achievementMain"]+"\n";
		}
	}

	/// <summary>
	/// Builds a colour code from four colours in r-g-b order, with "_" between colours. Each
	/// channel's text is cut to its first five characters. Example: 0.3333333 becomes "0.333", and
	/// 1 stays "1".
	/// </summary>
	private string saveColorCode(ref Color[] playerColor)
	{
		string colorCode = string.Empty;
		string channelValue = string.Empty;

		for(int i = 0; i < 4;i++)
		{
			channelValue = playerColor[i].r.ToString();
			colorCode += (channelValue.Length > 5 ? channelValue.Substring(0,5) + "-" : channelValue.Substring(0,channelValue.Length) + "-");
			channelValue = playerColor[i].g.ToString();
			colorCode += (channelValue.Length > 5 ? channelValue.Substring(0,5) + "-" : channelValue.Substring(0,channelValue.Length) + "-");
			channelValue = playerColor[i].b.ToString();
			colorCode += (channelValue.Length > 5 ? channelValue.Substring(0,5) + "-" : channelValue.Substring(0,channelValue.Length));
			
			if(i < 3)
			{
				colorCode += "_";
			}
		}

		return colorCode;
	}

	// Update is called once per frame
	void Update () 
	{
		print(Application.temporaryCachePath);

		// Recomputed every frame so a resized window or rotated screen rescales the layout.
		guiScaleX = Screen.width / 800f;
		guiScaleY = Screen.height / 450f;

		if(gameControler.soundActive)
		{
			AudioListener.pause = false;
		}

		if(!gameControler.soundActive)
		{
			AudioListener.pause = true;
		}

		// Above 1000 pixels wide, fixed large fonts are used. Otherwise the index is Round(6 ×
		// guiScaleX): 800 pixels gives 6 (size18), and 480 pixels gives 3.6, which rounds to 4
		// (size16).
		if(Screen.width > 1000)
		{
			fontWithoutBackground.font = size32;
			menuStyle.font = size32;
			logoStyle.font = size32;
			leaderBoardStyle.font = size18;
		} else
		{
			fontWithoutBackground.font = fonts[(int)Mathf.Round(6*guiScaleX)];
			menuStyle.font = fonts[(int)Mathf.Round(6*guiScaleX)];
			logoStyle.font = fonts[(int)Mathf.Round(6*guiScaleX)];
			leaderBoardStyle.font = fonts[(int)Mathf.Round(6*guiScaleX)];
		}
	}
}
