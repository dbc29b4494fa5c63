/*
 * Runs the in-match screen of a football game in Unity. Start places the camera, fills the font
 * table, pauses audio and loads the match clock. Update counts the clock down, picks fonts from
 * the screen size and triggers halftime and full time. OnGUI draws, in order, the score bar and
 * menu button, the pause menu, the opening ball toss and kickoff, the tutorial panels, the result
 * screens and the sliding event message. Static values on gameControler carry the state shared
 * between these steps, above all gamePaused, which works together with Time.timeScale to decide
 * whether play runs.
 */
using UnityEngine;



public class mainGUI : MonoBehaviour
{

	

public GameObject stadion;
/// <summary>
/// Rigidbody ball that is tossed before kickoff and placed back on the centre spot at each kickoff.
/// </summary>
public GameObject gameBall;
public GameObject stadionCamera;
/// <summary>
/// Its renderer is turned on when the player leaves for the main menu.
/// </summary>
public Transform loadingPlane;
public GUITexture guiAdBanner;

/// <summary>
/// The camera moves here when the toss ends and play kicks off; until then it sits at the fixed
/// higher spot set in Start.
/// </summary>
public Vector3 stadionCameraPosition;
/// <summary>
/// atmoSound loops for the whole match and drops to half volume at halftime and at full time.
/// anpfiffSound plays at each kickoff, and abpfiffSound plays when each half ends.
/// </summary>
public AudioSource atmoSound ; 
public AudioSource anpfiffSound ; 
public AudioSource abpfiffSound ; 

/// <summary>
/// Seconds of match time left. Start loads it from gameControler.gameTime minutes, so 4 gives 240.
/// Update lowers it only in unpaused play after gameControler.defensePlayerGetsSet.
/// </summary>
public float mainGameTimer = 0.0f;
/// <summary>
/// Has two uses. First it is the toss countdown: it starts at 5 and the ball is launched below 4.
/// At kickoff it becomes the full match length in seconds, so Update can find halftime at half of
/// that plus one second.
/// </summary>
private float maxGameTime = 0.0f; //spielzeit in sekunden
/// <summary>
/// True while the pause menu panel is open; the corner button opens and closes it.
/// </summary>
private bool menuMode = false;

/// <summary>
/// Update sets this at halftime and at full time, and together with isFirstHalf it picks which
/// result screen OnGUI draws.
/// </summary>
private bool halftime = false;

/// <summary>
/// Local copy of gameControler.tutorialMode, refreshed in Update. The buttons change only the
/// gameControler value, and Update compares the two to spot a switch.
/// </summary>
private bool tutorialMode = false ; 
private bool isFirstHalf = true ; 
/// <summary>
/// Stays true until the tossed ball comes to rest and play kicks off; while it is true, the names
/// of the active side are not drawn.
/// </summary>
private bool chooseStartingPlayer = true ; 

public GUIStyle tutorialStyle ; 
public GUIStyle interfaceStyle ; 

/// <summary>
/// Marks that the toss has been launched, so the upward force and the torque are applied once per
/// toss.
/// </summary>
private bool check = false ; 





public Texture torwartRotator ; 
public Texture torwartBeweger ;




/// <summary>
/// Filled in Start from the size fields below and indexed in Update by a number derived from
/// guiScaleX.
/// </summary>
private Font[] fonts ; 
public Font size12 ;
public Font size13 ;
public Font size14 ;
public Font size15 ;
public Font size16 ;
public Font size17 ;
public Font size18 ;
public Font size19 ;
public Font size20 ;
public Font size21 ;
public Font size22 ;
public Font size32 ;
public Font size25 ;

public Texture arrow ;
public Texture arrowFlipped ;
public Texture standardBox ;

public Texture tutorialAusAnButton ;

public Texture soundAn ; 
public Texture soundAus ;

	public Texture2D cornerKick;
	public Texture2D kickOff;
	public Texture2D goal;
	public Texture2D goalKick;
	public Texture2D halfTime;
	public Texture2D timeOut;
public Texture2D timeOver;
/// <summary>
/// Each flag records that one of the four tutorial hints was dismissed. Showing any hint clears the
/// other three, so each hint can appear again when its situation comes back.
/// </summary>
private bool clickedOk1 = false ; 
private bool clickedOk2 = false ; 
private bool clickedOk3 = false ; 
private bool clickedOk4 = false ; 

/// <summary>
/// While true, the shooting and keeper hints skip the automatic pause at their top, so their own
/// pages control Time.timeScale and gamePaused.
/// </summary>
private bool testException = false ; 

/// <summary>
/// Whether the three-page welcome panel is still to be shown; it is only read together with
/// tutorialMode.
/// </summary>
private bool welcome = false ; 
/// <summary>
/// Both are set by this class from tutorial progress, halftime and the second-half start. Both are
/// cleared when a half ends and set again when the second half begins.
/// </summary>
public bool activateShooting = false ; 
public bool activateKeeper = false ; 






/// <summary>
/// Ratio of the screen to the 800×480 layout that every rectangle here is written for; for example,
/// 1280×800 gives 1.6 and about 1.67. Update recomputes both every frame.
/// </summary>
private float guiScaleX ; 
private float guiScaleY ; 


/// <summary>
/// Current page of whichever tutorial hint is on screen. All hint blocks share it, so each final OK
/// sets it back to "seite1" for the next hint.
/// </summary>
private string seite  ; 
private string welcomePage = "seite1"; 


	public Font bigFont ; 
	public Font smallFont ; 








public Texture okButton ; 
		
public Texture buttonBack ; 
		
		public Texture mainScoreGui ; 
		public Texture mainMenuButtonGui ;
		public Texture2D backBox ; 


		public GUIStyle mainScoreGuiStyle ; 
		public GUIStyle gameTimeGuiStyle ; 

		

	public GUIStyle backBoxstyle ; 



/// <summary>
/// Timer text for the score bar, rebuilt by calculateDisplayTime.
/// </summary>
private string displayTimer = string.Empty; 



	void Start () {
		// The array order decides which font an index picks in Update. It follows the assignments
		// below, so index 11 holds size32 and index 12 holds size25.
		fonts = new Font[13] ; 
		fonts [0] = size12 ; 
		fonts [1] = size13 ;
		fonts [2] = size14 ;
		fonts [3] = size15 ;
		fonts [4] = size16 ;
		fonts [5] = size17 ;
		fonts [6] = size18 ;
		fonts [7] = size19 ;
		fonts [8] = size20 ;
		fonts [9] = size21 ;
		fonts [10] = size22 ;
		fonts [11] = size32 ;
		fonts [12] = size25 ;

		backBoxstyle.normal.background = backBox;

// For the toss the camera starts high and pitched 40 degrees; kickoff moves it to
// stadionCameraPosition at 60 degrees.
stadionCamera.camera.enabled = true ; 
		stadionCamera.transform.position = new Vector3(0,41,-36) ; 
		stadionCamera.transform.rotation = Quaternion.Euler(new Vector3(40,0,0));

				
		// tabletsize
		guiScaleX = Screen.width/800.0f;
		guiScaleY = Screen.height /480.0f;
		
		Screen.sleepTimeout = SleepTimeout.NeverSleep;

		mainGameTimer = gameControler.gameTime * 60.0f ; 
		// The toss countdown starts at 5, so the ball is launched after about one second of scaled
		// game time.
		maxGameTime = 5.0f ; 
		menuMode = false ; 
		
		print ("GUIScaleX" + guiScaleX) ; 
		tutorialMode = gameControler.tutorialMode ; 

		// welcome mirrors tutorialMode, so the welcome panel appears only when the match opens in
		// tutorial mode.
		if (tutorialMode) 
			welcome = true ;
		
		if (!tutorialMode) 
			welcome = false ;

		halftime = false ; 
		isFirstHalf = true ; 
		chooseStartingPlayer = true ; 

		activateKeeper = true ; 
		activateShooting = false ; 

		check = false ; 


		seite= "seite1" ; 

		atmoSound.loop  = true ; 

		// Outside tutorial mode, both controls are enabled at once. In tutorial mode, shooting
		// stays off until the shooting hint turns it on.
		if (!tutorialMode) 
		{
						activateKeeper = true ; 
			activateShooting = true ; 

				}

		if (tutorialMode) 
		{
			activateKeeper = true ; 
			activateShooting = false ; 
				}



// Both styles are replaced with GUIStyle.none, so after this only the font set here and the text
// color set in OnGUI shape them. Update then overwrites their fonts every frame.
mainScoreGuiStyle = GUIStyle.none;
mainScoreGuiStyle.font = size32 ; 
gameTimeGuiStyle = GUIStyle.none;
gameTimeGuiStyle .font = smallFont; 

// Audio starts paused. Update unpauses it on the first frame if gameControler.soundActive is true.
AudioListener.pause = true ;

welcomePage = "seite1"; 
tutorialStyle.alignment = TextAnchor.MiddleCenter ; 

// Fills displayTimer before the first OnGUI pass, so the first score bar drawn already shows the
// full clock.
calculateDisplayTime() ; 



atmoSound.Play() ; 
// The banner texture stays hidden until a result screen turns it on.
guiAdBanner.enabled = false;
		// A bottom banner is requested only in the free build, and only when
		// gameControler.appleVersion is not set.
		if (gameControler.freeVersion && !gameControler.appleVersion)
		{MoPubAndroid.createBanner ("YOUR_MOPUB_AD_UNIT_ID",MoPubAdPlacement.MOPUB_AD_PLACEMENT_BOTTOM);}
		

	}
	




	/// <summary>
	/// Draws the whole match interface on each GUI pass. Once gameControler.backToMenu is set, the
	/// check below means nothing more is drawn.
	/// </summary>
	void  OnGUI() {




		if (!gameControler.backToMenu) {


						// The free-build branch matches the else branch, except that every y
						// coordinate gets an extra 60 unscaled pixels, which moves the whole bar
						// down.
						if (gameControler.freeVersion) {

								// anchorX and anchorY place the score bar, and the token, scores,
								// colon and timer are offsets from it in 800×480 units.
								float anchorX = 35f ;
								float anchorY = 13f ;



	

								
								//####################################
								//Score
								//####################################	
								
								GUI.Box (new Rect (413f * guiScaleX, 12f * guiScaleY + 60f , 193f * guiScaleX, 43f * guiScaleY), string.Empty, backBoxstyle);
								mainScoreGuiStyle.normal.textColor = Color.black;
								
								GUI.Box (new Rect (anchorX * guiScaleX, anchorY * guiScaleY + 60f , 375f * guiScaleX, 45f * guiScaleY), mainScoreGui, mainScoreGuiStyle);
								
								
								// The player 1 token sits left of the scores and the player 2
								// token sits right of them. score[0] and score[1] are drawn either
								// side of the colon at offset 139.
								GUI.Box (new Rect (anchorX * guiScaleX + 46f * guiScaleX, anchorY * guiScaleY + 13f * guiScaleY+ 60f , 60f * guiScaleX, 40f * guiScaleY), gameControler.player1.token, mainScoreGuiStyle);
								GUI.Box (new Rect (anchorX * guiScaleX + 204f * guiScaleX, anchorY * guiScaleY + 13f * guiScaleY+ 60f , 60f * guiScaleX, 40f * guiScaleY), gameControler.player2.token, mainScoreGuiStyle);
								GUI.Box (new Rect (anchorX * guiScaleX + 118f * guiScaleX, anchorY * guiScaleY + 13f * guiScaleY+ 60f , 60f * guiScaleX, 40f * guiScaleY), gameControler.score [0].ToString (), mainScoreGuiStyle);
								GUI.Box (new Rect (anchorX * guiScaleX + 156f * guiScaleX, anchorY * guiScaleY + 13f * guiScaleY+ 60f , 60f * guiScaleX, 40f * guiScaleY), gameControler.score [1].ToString (), mainScoreGuiStyle);
								GUI.Box (new Rect (anchorX * guiScaleX + 139f * guiScaleX, anchorY * guiScaleY + 13f * guiScaleY+ 60f , 60f * guiScaleX, 40f * guiScaleY), ":", mainScoreGuiStyle);
								gameTimeGuiStyle.normal.textColor = Color.white;
								
								GUI.Box (new Rect (anchorX * guiScaleX + 288f * guiScaleX, anchorY * guiScaleY + 13f * guiScaleY+ 60f , 60f * guiScaleX, 40f * guiScaleY), displayTimer, mainScoreGuiStyle);
								
								
								
								
								// The corner button acts in one of three ways. During play it
								// pauses, freezes time and opens the menu. At halftime, with play
								// already paused, it only opens the menu. With the menu open, it
								// closes it, sets time back to 1 and resumes play unless halftime
								// holds. In any other paused state, such as the toss or a tutorial
								// hint, a press does nothing.
								if (GUI.Button (new Rect (5 * guiScaleX,5 * guiScaleY + 60f , 58 * guiScaleX, 58 * guiScaleY), mainMenuButtonGui,  mainScoreGuiStyle)) {
										if (!gameControler.gamePaused && !menuMode) {
												
												gameControler.gamePaused = true ; 
												menuMode = true ;
												
												Time.timeScale = 0.0f ; 
												
										} else if (gameControler.gamePaused && !menuMode && halftime) {
												
												menuMode = true ; 
										} else if (gameControler.gamePaused && menuMode) {
												
												// At halftime gamePaused stays true, so the result
												// screen comes back when the menu closes.
												if (!halftime) 
													gameControler.gamePaused = false ; 
												menuMode = false ; 
												Time.timeScale = 1.0f ; 
										}
								}




								// Names appear only after kickoff and outside halftime. With
								// defensePlayer 1 the player 2 names are shown; otherwise player
								// 1's are shown.
								if (!chooseStartingPlayer && !halftime) {
										
										if (gameControler.defensePlayer == 1) {
												
												GUI.Box (new Rect (425f * guiScaleX, 16f * guiScaleY + 60f, 500 * guiScaleX, 40f * guiScaleY), gameControler.player2.playerName, mainScoreGuiStyle);
												GUI.Box (new Rect (425f * guiScaleX, 36f * guiScaleY + 60f, 500 * guiScaleX, 40f * guiScaleY), gameControler.player2.keeperName, mainScoreGuiStyle);
										} else {
												
												GUI.Box (new Rect (425f * guiScaleX, 16f * guiScaleY + 60f, 500 * guiScaleX, 40f * guiScaleY), gameControler.player1.playerName, mainScoreGuiStyle);
												GUI.Box (new Rect (425f * guiScaleX, 36f * guiScaleY + 60f, 500 * guiScaleX, 40f * guiScaleY), gameControler.player1.keeperName, mainScoreGuiStyle);
										}
								}



						} else {

								float anchorX = 35f ;
								float anchorY = 13f ;




								
								//####################################
								//Score
								//####################################	
								
								GUI.Box (new Rect (413f * guiScaleX, 12f * guiScaleY , 193f * guiScaleX, 43f * guiScaleY), string.Empty, backBoxstyle);
								mainScoreGuiStyle.normal.textColor = Color.black;
								
								GUI.Box (new Rect (anchorX * guiScaleX, anchorY * guiScaleY, 375f * guiScaleX, 45f * guiScaleY), mainScoreGui, mainScoreGuiStyle);
								
								
								GUI.Box (new Rect (anchorX * guiScaleX + 46f * guiScaleX, anchorY * guiScaleY + 13f * guiScaleY, 60f * guiScaleX, 40f * guiScaleY), gameControler.player1.token, mainScoreGuiStyle);
								GUI.Box (new Rect (anchorX * guiScaleX + 204f * guiScaleX, anchorY * guiScaleY + 13f * guiScaleY, 60f * guiScaleX, 40f * guiScaleY), gameControler.player2.token, mainScoreGuiStyle);
								GUI.Box (new Rect (anchorX * guiScaleX + 118f * guiScaleX, anchorY * guiScaleY + 13f * guiScaleY, 60f * guiScaleX, 40f * guiScaleY), gameControler.score [0].ToString (), mainScoreGuiStyle);
								GUI.Box (new Rect (anchorX * guiScaleX + 156f * guiScaleX, anchorY * guiScaleY + 13f * guiScaleY, 60f * guiScaleX, 40f * guiScaleY), gameControler.score [1].ToString (), mainScoreGuiStyle);
								GUI.Box (new Rect (anchorX * guiScaleX + 139f * guiScaleX, anchorY * guiScaleY + 13f * guiScaleY, 60f * guiScaleX, 40f * guiScaleY), ":", mainScoreGuiStyle);
								gameTimeGuiStyle.normal.textColor = Color.white;
								
								GUI.Box (new Rect (anchorX * guiScaleX + 288f * guiScaleX, anchorY * guiScaleY + 13f * guiScaleY, 60f * guiScaleX, 40f * guiScaleY), displayTimer, mainScoreGuiStyle);
								
								
								
								
								// Same three-way toggle as the free-build button, at the unshifted
								// position.
								if (GUI.Button (new Rect (5 * guiScaleX,5 * guiScaleY , 58 * guiScaleX, 58 * guiScaleY), mainMenuButtonGui,  mainScoreGuiStyle)) {
										if (!gameControler.gamePaused && !menuMode) {
												
												gameControler.gamePaused = true ; 
												menuMode = true ;
												
												Time.timeScale = 0.0f ; 
												
										} else if (gameControler.gamePaused && !menuMode && halftime) {
											
											menuMode = true ; 
									}
								else if (gameControler.gamePaused && menuMode) {
												
										if (!halftime) 
													gameControler.gamePaused = false ; 
											menuMode = false ; 
											Time.timeScale = 1.0f ; 
									}
								}




								if (!chooseStartingPlayer && !halftime) {

										if (gameControler.defensePlayer == 1) {


												GUI.Box (new Rect (425f * guiScaleX, 16f * guiScaleY, 500 * guiScaleX, 40f * guiScaleY), gameControler.player2.playerName, mainScoreGuiStyle);
												GUI.Box (new Rect (425f * guiScaleX, 36f * guiScaleY, 500 * guiScaleX, 40f * guiScaleY), gameControler.player2.keeperName, mainScoreGuiStyle);

										} else {
												
												GUI.Box (new Rect (425f * guiScaleX, 16f * guiScaleY, 500 * guiScaleX, 40f * guiScaleY), gameControler.player1.playerName, mainScoreGuiStyle);
												GUI.Box (new Rect (425f * guiScaleX, 36f * guiScaleY, 500 * guiScaleX, 40f * guiScaleY), gameControler.player1.keeperName, mainScoreGuiStyle);
										}
								}



							}




						//maingui menu
						if (gameControler.gamePaused && menuMode) {
								
								//tutorial anschalten
								if (gameControler.isOnePlayerGame)
								if (GUI.Button (new Rect (Screen.width / 2 + 302  * guiScaleX, Screen.height / 2 + 148  * guiScaleY, 87  * guiScaleX, 115  * guiScaleY), tutorialAusAnButton, GUIStyle.none)) {
										
										// Only gameControler.tutorialMode is set here. Update sees
										// it differ from the local copy on its next run and then
										// resets the shooting and keeper flags for the tutorial.
										if (!tutorialMode) 	
												gameControler.tutorialMode = true;
										
										menuMode = false ; 
										gameControler.gamePaused = false ; 
										Time.timeScale = 1.0f ; 
								}
								
								//sound an schalten
								if (GUI.Button (new Rect (Screen.width / 2 -260  * guiScaleX, Screen.height / 2 - 24  * guiScaleY, 94  * guiScaleX, 107  * guiScaleY), soundAn, GUIStyle.none)) {
										
										// Update reads soundActive every frame and pauses or
										// resumes AudioListener to match. Both sound buttons also
										// close the menu and resume play.
										gameControler.soundActive = true ; 
										menuMode = false ; 
										gameControler.gamePaused = false ; 
										if (Time.timeScale < 1.0f ) 
										Time.timeScale = 1.0f ; 
								}
								
								//sound ausschalten
								if (GUI.Button (new Rect (Screen.width / 2 -375  * guiScaleX, Screen.height / 2 - 25  * guiScaleY, 94  * guiScaleX, 107  * guiScaleY), soundAus, GUIStyle.none)) {
										
										gameControler.soundActive = false ;
									menuMode = false ; 
										gameControler.gamePaused = false ; 

									if (Time.timeScale < 1.0f ) 
										Time.timeScale = 1.0f ; 
								}
								
								
								
								// Leaving mid-match first clears the score and shows the loading
								// plane. It then sets backToMenu, which makes later OnGUI passes
								// draw nothing.
								if (GUI.Button (new Rect (Screen.width / 2 -373  * guiScaleX, Screen.height / 2 + 80 * guiScaleY, 204  * guiScaleX, 49  * guiScaleY), gameControler.languageData ["mainMenu"], interfaceStyle)) {
										//reset score
										gameControler.score [0] = 0 ; 
										gameControler.score [1] = 0 ; 

										loadingPlane.renderer.enabled = true ; 
										stadionCamera.camera.enabled = true ; 
										gameControler.backToMenu = true;
						Application.LoadLevel ("mainMenu");
										gameControler.planeCheck = false ;



								}
								
								
						}
			
			//ausgewählten spieler anzeigen und anstoss
			if (gameControler.gamePaused && chooseStartingPlayer) {
				
				// The toss countdown runs only while play is paused before kickoff. It uses scaled
				// deltaTime, so it halts whenever Time.timeScale is 0.
				maxGameTime -= Time.deltaTime;
								// Below 4 the ball is launched once, with an upward force and
								// random torque around all axes. The angular speed cap is raised
								// to 360 so the spin can build; kickoff sets the cap back to 7.
								if (maxGameTime < 4.0f && !check) {
										check = true ; 
										gameBall.rigidbody.SetMaxAngularVelocity (360f);
										gameBall.rigidbody.AddForce (0, 3000, 0);
										
										gameBall.rigidbody.AddRelativeTorque (Random.Range (-180, 180), 0, 0);
										gameBall.rigidbody.AddRelativeTorque (Random.Range (-360, 360), 0, Random.Range (-360, 360));
										gameBall.rigidbody.AddRelativeTorque (0, 0, Random.Range (-180, 180));


								}
								
								
								// The countdown must be below 0, or above 6 after the reset to 10
								// further down. The nested checks then require every x and z
								// velocity component and every angular velocity component to lie
								// within ±0.05, that is, the ball lies still.
								if (maxGameTime < 0.0f || maxGameTime > 6.0f) {
										if (gameBall.rigidbody.velocity.x < 0.05f) {
												if (gameBall.rigidbody.velocity.x > -0.05f) {
														if (gameBall.rigidbody.velocity.z < 0.05f) {
																if (gameBall.rigidbody.velocity.z > -0.05f) {
																		if (gameBall.rigidbody.angularVelocity.x < 0.05f) {
																				if (gameBall.rigidbody.angularVelocity.x > -0.05f) {
																						if (gameBall.rigidbody.angularVelocity.y < 0.05f) {
																								if (gameBall.rigidbody.angularVelocity.y > -0.05f) {
																										if (gameBall.rigidbody.angularVelocity.z < 0.05f) {
																												
																												if (gameBall.rigidbody.angularVelocity.z > -0.05f) {

																														// On the first settle after the toss, the countdown
																														// jumps to 10 and check clears, so kickoff waits
																														// until the value falls below 8, about two more
																														// seconds of the ball staying still. If the ball
																														// moves before the value drops under 6, the outer
																														// test fails; once the value is below 4, the branch
																														// above launches a new toss because check is false.
																														if (check)
																														{
																																maxGameTime = 10.0f ; 
																																}
																														check = false ; 

																														if (!check)
																														if (maxGameTime < 8.0f) {
																																// Kickoff plays the whistle and sets the spin cap
																																// back to 7. It copies the match length into
																																// maxGameTime for the halftime test in Update, tells
																																// the ball it has landed, puts it on the centre spot
																																// and moves the camera to the match view.
																																anpfiffSound.Play ();
																																
																																gameBall.rigidbody.SetMaxAngularVelocity (7f);
																																maxGameTime = gameControler.gameTime * 60.0f;

																																gameBall.transform.GetComponent<ballControler>().ballHasLanded();
																																
																																
																																
																																
																																
																																gameBall.transform.position = new Vector3 (0, 0.9f, 0);
																																
																																stadionCamera.transform.position = stadionCameraPosition; 
																																
																																stadionCamera.transform.rotation = Quaternion.Euler(new Vector3(60,0,0));
																																
																																
																																
																																// The ball's facing follows the defending side:
																																// identity when player 2 defends, turned 180 degrees
																																// about x otherwise. The other player becomes
																																// startingPlayer, so defensePlayer 2 gives
																																// startingPlayer 1.
																																if (gameControler.defensePlayer == 2) {
																																		gameBall.transform.rotation = Quaternion.identity;
																																} else {
																																		gameBall.transform.rotation = Quaternion.Euler (180, 0, 0);
																																}
																													
																																
																																gameControler.gamePaused = false ; 
																																gameControler.startingPlayer = gameControler.defensePlayer == 2 ? 1 : 2;
																																chooseStartingPlayer = false ;
																																
																														}
																												}
																										}
																								}
																						}
																				}
																		}
																}
														}
												}
										}
								}
						}


						


	
						//tutorial
						//welcome
						if (welcome && tutorialMode) {
								
								// Time is frozen again on every pass while the welcome panel is
								// up; only the OK on page three sets it back to 1 and closes the
								// panel.
								Time.timeScale = 0.0f ; 
								if (welcomePage == "seite1") {
										GUI.Box (new Rect (Screen.width / 2 - 303 * guiScaleX, Screen.height / 2 - 129 * guiScaleY , 630 * guiScaleX, 247 * guiScaleY), gameControler.languageData ["welcomeText1"], tutorialStyle);
										if (GUI.Button (new Rect (Screen.width / 2 + 250 * guiScaleX, Screen.height / 2 + 50 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), okButton, GUIStyle.none)) {
												
												welcomePage = "seite2" ; 
										}
										if (GUI.Button (new Rect (Screen.width / 2 - 310 * guiScaleX, Screen.height / 2 + 50 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), buttonBack, GUIStyle.none)) {
												
												
										}
								}
								if (welcomePage == "seite2") {									
										
										GUI.Box (new Rect (Screen.width / 2 - 303 * guiScaleX, Screen.height / 2 - 129 * guiScaleY , 630 * guiScaleX, 247 * guiScaleY), gameControler.languageData ["welcomeText2"], tutorialStyle);
										if (GUI.Button (new Rect (Screen.width / 2 + 250 * guiScaleX, Screen.height / 2 + 50 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), okButton, GUIStyle.none)) {
												welcomePage = "seite3" ; 
										}
										if (GUI.Button (new Rect (Screen.width / 2 - 310 * guiScaleX, Screen.height / 2 + 50 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), buttonBack, GUIStyle.none)) {
												welcomePage = "seite1" ; 
										}
								}
								if (welcomePage == "seite3") {									
										
										GUI.Box (new Rect (Screen.width / 2 - 303 * guiScaleX, Screen.height / 2 - 129 * guiScaleY , 630 * guiScaleX, 247 * guiScaleY), gameControler.languageData ["welcomeText3"], tutorialStyle);
										if (GUI.Button (new Rect (Screen.width / 2 + 250 * guiScaleX, Screen.height / 2 + 50 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), okButton, GUIStyle.none)) {
										
												welcome = false ; 
												Time.timeScale = 1.0f ; 
										}
										if (GUI.Button (new Rect (Screen.width / 2 - 310 * guiScaleX, Screen.height / 2 + 50 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), buttonBack, GUIStyle.none)) {
												welcomePage = "seite2" ; 
										}
								}

						}
						
						
						
						// Tutorial hints wait until gameControler.cameraIsSet is true and the
						// welcome panel is closed. Four blocks follow, each chosen by shared
						// gameControler state: computer defending, user defending, user shooting
						// once the defender is set, and keeper control.
						if (tutorialMode && gameControler.cameraIsSet && !welcome) {
								//tutorial textfelder

								//computer ist verteidiger
								if (!gameControler.defensePlayerIsSet && !gameControler.inKeeperControlMode && gameControler.activePlayer == 2) { 
										// The computer-defense hint keeps shooting off. Until its
										// OK is pressed, it pauses play and freezes time on every
										// pass.
										activateShooting = false ; 
										if (!clickedOk1) {
												gameControler.gamePaused = true ; 
												Time.timeScale = 0.0f ; 
										}
										// Clearing the other flags re-arms their hints for the
										// next time their situation comes up.
										clickedOk2 = false ; 
										clickedOk3 = false ; 
										clickedOk4 = false ; 
										if (!clickedOk1) {
												if (seite == "seite1") {
					
														GUI.Box (new Rect (Screen.width / 2 - 303 * guiScaleX, Screen.height / 2 - 129 * guiScaleY , 630 * guiScaleX, 247 * guiScaleY), gameControler.languageData ["comDefense1"], tutorialStyle);
														if (GUI.Button (new Rect (Screen.width / 2 + 250 * guiScaleX, Screen.height / 2 + 50 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), okButton, GUIStyle.none)) {
														gameControler.gamePaused = false ; 
														clickedOk1 = true ; 
														seite = "seite1";
																Time.timeScale = 1.0f ; 
														}
												}
										}
								}
								
								//user ist verteidiger
								if (!gameControler.defensePlayerIsSet && !gameControler.inKeeperControlMode && gameControler.activePlayer == 1) { 
										
										// This two-page hint for the user defending holds play
										// until the OK on its second page resumes play and marks
										// the hint as seen.
										if (!clickedOk2) {
												
												gameControler.gamePaused = true ; 
												Time.timeScale = 0.0f ; 
										}
										
										
										clickedOk1 = false ; 
										clickedOk3 = false ; 
										clickedOk4 = false ; 
										if (!clickedOk2) {
												if (seite == "seite1") {
					
														GUI.Box (new Rect (Screen.width / 2 - 303 * guiScaleX, Screen.height / 2 - 129 * guiScaleY , 630 * guiScaleX, 247* guiScaleY), gameControler.languageData ["playerDefense1"], tutorialStyle);
														if (GUI.Button (new Rect (Screen.width / 2 + 250 * guiScaleX, Screen.height / 2 + 50 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), okButton, GUIStyle.none)) {
																seite = "seite2";
														}
														if (GUI.Button (new Rect (Screen.width / 2 - 310 * guiScaleX, Screen.height / 2 + 50 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), buttonBack, GUIStyle.none)) {
													
										
										}
												}
					if (seite == "seite2") {
							
							GUI.Box (new Rect (Screen.width / 2 - 303 * guiScaleX, Screen.height / 2  - 129 * guiScaleY , 630 * guiScaleX, 247* guiScaleY), gameControler.languageData ["playerDefense2"], tutorialStyle);
														if (GUI.Button (new Rect (Screen.width / 2 + 250 * guiScaleX, Screen.height / 2 + 50 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), okButton, GUIStyle.none)) {
																gameControler.gamePaused = false ; 
																clickedOk2 = true ; 
																seite = "seite1" ; 
																Time.timeScale = 1.0f ; 
										}
							if (GUI.Button (new Rect (Screen.width / 2 - 310 * guiScaleX, Screen.height / 2 + 50 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), buttonBack, GUIStyle.none)) {
								seite = "seite1" ; 	
							}
					}
						}
								}
								
								// In the shooting hint, pages 1 to 3 set testException, keep time
								// frozen and turn shooting on while the arrows point at the
								// controls. Page 4 lets time run at 1 with shooting off and play
								// paused, until its OK turns shooting on and resumes play.
								if (!gameControler.offensePlayerIsSet && gameControler.defensePlayerIsSet && !gameControler.inKeeperControlMode && gameControler.activePlayer == 1) { 
										
										// testException keeps this block from pausing again while
										// its own pages run, so the pages below decide the pause
										// state.
										if (!clickedOk3 && !testException) {
												
												gameControler.gamePaused =  true; 
												Time.timeScale = 0.0f ; 
										}
										clickedOk1 = false ; 
										clickedOk2 = false ; 
										clickedOk4 = false ; 
										if (!clickedOk3) {
												if (seite == "seite1") {
					
														GUI.Box (new Rect (Screen.width / 2 -12 * guiScaleX, Screen.height / 2 - 205 * guiScaleY , 374 * guiScaleX, 330* guiScaleY), gameControler.languageData ["playerShoots1"], tutorialStyle);
														if (GUI.Button (new Rect (Screen.width / 2 + 300 * guiScaleX, Screen.height / 2 + 50 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), okButton, GUIStyle.none)) {
																seite = "seite2";
														}
														GUI.Box (new Rect (Screen.width / 2 - 350 * guiScaleX, Screen.height / 2 - 17 * guiScaleY , 168  * guiScaleX, 202 * guiScaleY), arrow , GUIStyle.none);
														testException = true ; 
										Time.timeScale = 0.0f ; 
										activateShooting = true ; 
										if (GUI.Button (new Rect (Screen.width / 2 -30 * guiScaleX, Screen.height / 2 + 50 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), buttonBack, GUIStyle.none)) {
												
										}
												}
					if (seite == "seite2") {
							
						GUI.Box (new Rect (Screen.width / 2  - 26* guiScaleX, Screen.height / 2 - 157 * guiScaleY , 390 * guiScaleX, 274  * guiScaleY), gameControler.languageData ["playerShoots2"], tutorialStyle);
														if (GUI.Button (new Rect (Screen.width / 2 + 300 * guiScaleX, Screen.height / 2 + 50 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), okButton, GUIStyle.none)) {
																seite = "seite3" ; 
														}

										GUI.Box (new Rect (Screen.width / 2 -323 * guiScaleX, Screen.height / 2 - 143 * guiScaleY , 280.6f  * guiScaleX, 167.5f * guiScaleY), arrow , GUIStyle.none);
										testException = true ; 
										Time.timeScale = 0.0f ; 
										activateShooting = true ; 	
										gameControler.gamePaused = true ; 
										if (GUI.Button (new Rect (Screen.width / 2 -30 * guiScaleX, Screen.height / 2 + 50 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), buttonBack, GUIStyle.none)) {
												seite = "seite1";
										}
					}

										if (seite == "seite3") {
												
												GUI.Box (new Rect (Screen.width / 2 -259* guiScaleX, Screen.height / 2 - 149 * guiScaleY , 406 * guiScaleX, 328 * guiScaleY), gameControler.languageData ["playerShoots3"], tutorialStyle);
												GUI.Box (new Rect (Screen.width / 2 - 0 * guiScaleX, Screen.height / 2 - 0 * guiScaleY , 280.6f  * guiScaleX, 167.5f * guiScaleY), arrowFlipped , GUIStyle.none);
												testException = true ; 
								Time.timeScale = 0.0f ; 
								activateShooting = true ; 
								if (GUI.Button (new Rect (Screen.width / 2 + 78 * guiScaleX, Screen.height / 2 + 112 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), okButton, GUIStyle.none)) {
									seite = "seite4";
								}
								if (GUI.Button (new Rect (Screen.width / 2 - 270 * guiScaleX, Screen.height / 2 + 112 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), buttonBack, GUIStyle.none)) {
									seite = "seite2";
								}
										}
					if (seite == "seite4") {
						GUI.Box (new Rect (Screen.width / 2 -37* guiScaleX , Screen.height / 2 -173 * guiScaleY , 250 * guiScaleX, 355  * guiScaleY), gameControler.languageData ["playerShoots4"], tutorialStyle);
						testException = false ; 

						Time.timeScale = 1.0f ; 
						activateShooting = false ; 
						gameControler.gamePaused = true ; 
						if (GUI.Button (new Rect (Screen.width / 2 + 157 * guiScaleX, Screen.height / 2 + 119 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), okButton, GUIStyle.none)) {
									
										gameControler.gamePaused = false ; 
										clickedOk3 = true ; 
										seite = "seite1" ; 
										activateShooting = true ; 
										Time.timeScale = 1.0f ;
						}
						if (GUI.Button (new Rect (Screen.width / 2 - 62 * guiScaleX, Screen.height / 2 + 119 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), buttonBack, GUIStyle.none)) {
								seite = "seite3";
						}
					}
								}
								}
								
								// The keeper hint shows whenever keeper control mode is on and the
								// hint has not been dismissed. Page 3 lets time run at 1 with the
								// keeper active and testException set, so the top of this block
								// does not freeze it while the keeper is tried. Its OK unpauses
								// play and marks the hint as seen.
								if (gameControler.inKeeperControlMode) { 
										
										if (!clickedOk4 && !testException) {
												
												gameControler.gamePaused = true ; 
												Time.timeScale = 0.0f ; 
										}
										
										clickedOk1 = false ; 
										clickedOk2 = false ; 
										clickedOk3 = false ; 
										if (!clickedOk4) {
												if (seite == "seite1") {
					
														GUI.Box (new Rect (Screen.width / 2 - 303 * guiScaleX, Screen.height / 2 - 129 * guiScaleY , 630 * guiScaleX, 247* guiScaleY), gameControler.languageData ["goalKeeper1"], tutorialStyle);
														if (GUI.Button (new Rect (Screen.width / 2 + 130 * guiScaleX, Screen.height / 2 + 130 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), okButton, GUIStyle.none)) {
																seite = "seite2";
														}
														if (GUI.Button (new Rect (Screen.width / 2 - 195 * guiScaleX, Screen.height / 2 + 130 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), buttonBack, GUIStyle.none)) {
													
										}
												}
					if (seite == "seite2") {
							
						GUI.Box (new Rect (Screen.width / 2 - 303 * guiScaleX, Screen.height / 2  - 129 * guiScaleY , 630 * guiScaleX, 247* guiScaleY), gameControler.languageData ["goalKeeper2"], tutorialStyle);
														if (GUI.Button (new Rect (Screen.width / 2 + 130 * guiScaleX, Screen.height / 2 + 130 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), okButton, GUIStyle.none)) {
																seite = "seite3";
														}
														if (GUI.Button (new Rect (Screen.width / 2 - 195 * guiScaleX, Screen.height / 2 + 130 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), buttonBack, GUIStyle.none)) {
																seite = "seite1" ; 	
										}
					}
					if (seite == "seite3") {
							
										GUI.Box (new Rect (Screen.width / 2 - 335 * guiScaleX, Screen.height / 2 - 150 * guiScaleY , 200 * guiScaleX, 166.84f  * guiScaleY), gameControler.languageData["goalKeeper3"], tutorialStyle);
										
								
						testException = true ; 

						Time.timeScale = 1.0f ; 
						activateKeeper = true ;
						gameControler.gamePaused = true ; 
						if (GUI.Button (new Rect (Screen.width / 2 - 192 * guiScaleX, Screen.height / 2 + 37 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), okButton, GUIStyle.none)) {
								
										gameControler.gamePaused = false ; 
										clickedOk4 = true ; 
										gameControler.inKeeperControlMode = true ; 
										seite = "seite1" ;
									activateKeeper = true ;
									testException = false ; 

										Time.timeScale = 1.0f ; 
								gameControler.gamePaused = false ; 
						}
						if (GUI.Button (new Rect (Screen.width / 2 - 362 * guiScaleX, Screen.height / 2 + 37 * guiScaleY , 80  * guiScaleX, 80 * guiScaleY), buttonBack, GUIStyle.none)) {
								seite = "seite2";
							testException = false ; 
							Time.timeScale = 0.0f ; 
							activateKeeper = false;
							gameControler.gamePaused = false; 
						}
					}
										}
								}
				
								// The tutorial-off button sits where the menu's tutorial button
								// does and appears only in one-player games. It clears every hint
								// flag, resumes play and turns on both shooting and the keeper.
								if (tutorialMode)
				if (gameControler.isOnePlayerGame)
								if (GUI.Button (new Rect (Screen.width / 2 + 302  * guiScaleX, Screen.height / 2 + 148  * guiScaleY, 87  * guiScaleX, 115  * guiScaleY), tutorialAusAnButton, GUIStyle.none)) {
					
										gameControler.tutorialMode = false ; 
										clickedOk1 = false ; 
										clickedOk2 = false ; 
										clickedOk3 = false ; 
										clickedOk4 = false ; 
										gameControler.gamePaused = false ; 
									if (!activateShooting ) 
								activateShooting = true ; 
									if (!activateKeeper) 
										activateKeeper = true ; 
				}
								
						}
		
		
		
											
						
											
						
						
				
				
				
				// The first-half result screen shows while play is paused at halftime with the
				// menu closed. It turns on the banner in the free build and empties the event
				// message, so showMessage stops drawing it.
				if (gameControler.gamePaused && halftime && !menuMode && isFirstHalf) {
									if (gameControler.freeVersion)
									{guiAdBanner.enabled = true ; }
										gameControler.messageString = string.Empty ; 
										GUI.Box (new Rect (Screen.width / 2 - 123 * guiScaleX, Screen.height / 2 + 2 * guiScaleY , 239 * guiScaleX, 55 * guiScaleY), "SCORE", interfaceStyle);
										
										GUI.Box (new Rect (Screen.width / 2 - 120 * guiScaleX, Screen.height / 2 + 75 * guiScaleY , 100 * guiScaleX, 38 * guiScaleY), gameControler.score [0].ToString (), interfaceStyle);
										GUI.Box (new Rect (Screen.width / 2 + 13 * guiScaleX, Screen.height / 2 + 75 * guiScaleY , 100 * guiScaleX, 38 * guiScaleY), gameControler.score [1].ToString (), interfaceStyle);
										
										GUI.Box (new Rect (Screen.width / 2 - 372 * guiScaleX, Screen.height / 2 - 135 * guiScaleY , 735 * guiScaleX, 344 * guiScaleY), halfTime, GUIStyle.none);
										
										
										// Starting the second half turns the stadium 180 degrees
										// about y, puts the ball at the origin and turns both
										// controls back on. shotOnGoalIsAllowed goes back to 0.
										if (GUI.Button (new Rect (Screen.width / 2 -126 * guiScaleX, Screen.height / 2 + 132 * guiScaleY , 241 * guiScaleX, 76 * guiScaleY), gameControler.languageData ["start2ndHalf"], interfaceStyle)) {
												
												activateShooting = true ; 
												activateKeeper = true ; 
												gameControler.gamePaused = false ;
												gameControler.shotOnGoalIsAllowed = 0 ; 
												halftime = false ; 
												isFirstHalf = false ; 
				guiAdBanner.enabled = false ; 

												anpfiffSound.Play(); 
										atmoSound.volume = 1.0f ; 
												stadion.transform.rotation = Quaternion.Euler(new Vector3(0,180,0)) ; 
												gameBall.transform.position = new Vector3 (0, 0, 0);
												gameBall.transform.rotation = Quaternion.identity;
												
												
												// With the stadium turned, startingPlayer 1 gets the
												// flipped ball. This is the reverse of the first
												// kickoff, where startingPlayer 1 (defensePlayer 2)
												// got the identity rotation.
												if (gameControler.startingPlayer == 1) {
														gameBall.transform.rotation = Quaternion.Euler (180, 0, 0);
												}	
												
												
												gameBall.transform.GetComponent<ballControler>().ballHasLanded();
										}





					
								}
		
						
						
						
						
						// The full-time screen uses the same layout with timeOver. It is reached
						// when the clock runs out after the second half has started.
						if (gameControler.gamePaused && halftime && !menuMode && !isFirstHalf) {
									if (gameControler.freeVersion)
									{guiAdBanner.enabled = true ; }

										
										gameControler.messageString = string.Empty ; 
										GUI.Box (new Rect (Screen.width / 2 - 123 * guiScaleX, Screen.height / 2 + 2 * guiScaleY , 239 * guiScaleX, 55 * guiScaleY), "SCORE", interfaceStyle);
										
										GUI.Box (new Rect (Screen.width / 2 - 120 * guiScaleX, Screen.height / 2 + 75 * guiScaleY , 100 * guiScaleX, 38 * guiScaleY), gameControler.score [0].ToString (), interfaceStyle);
										GUI.Box (new Rect (Screen.width / 2 + 13 * guiScaleX, Screen.height / 2 + 75 * guiScaleY , 100 * guiScaleX, 38 * guiScaleY), gameControler.score [1].ToString (), interfaceStyle);
										
										GUI.Box (new Rect (Screen.width / 2 - 372 * guiScaleX, Screen.height / 2 - 135 * guiScaleY , 735 * guiScaleX, 344 * guiScaleY), timeOver, GUIStyle.none);
										
										
										//okay button
										if (GUI.Button (new Rect (Screen.width / 2 -126 * guiScaleX, Screen.height / 2 + 132 * guiScaleY , 241 * guiScaleX, 76 * guiScaleY), gameControler.languageData ["endGame"], interfaceStyle)) {
												// Ending clears gameControler.tutorialMode, which
												// Start reads, so the next match opens outside
												// tutorial mode. It then shows the loading plane and
												// leaves for the main menu.
												gameControler.tutorialMode = false ; 
												loadingPlane.renderer.enabled = true ; 
												stadionCamera.camera.enabled = true ; 
												gameControler.backToMenu = true;
							if (gameControler.freeVersion)
							{
													guiAdBanner.enabled = true ; 
													// With the texture's position and scale at zero,
													// pixelInset is read as screen pixels from the
													// bottom-left corner. The 240×200 banner therefore
													// sits 10 pixels in from the right edge and the top
													// edge.
													guiAdBanner.transform.position = Vector3.zero;
													guiAdBanner.transform.localScale = Vector3.zero;
													guiAdBanner.pixelInset = new Rect (Screen.width -250, Screen.height-210, 240, 200);}
												Application.LoadLevel ("mainMenu");
										}

								}


// Drawn last, so the sliding message lies over everything else.
showMessage () ; 
		}
}


	// Update is called once per frame
	void Update () {

		// Every frame, Update copies the half into gameControler.isfirsthalf, syncs tutorial mode
		// and sound, rescales fonts, runs the clock and switches the control flags.
		if (isFirstHalf) 
			gameControler.isfirsthalf = true ; 
		if (!isFirstHalf) 
			gameControler.isfirsthalf = false ; 

		// The change must be measured before the copy on the next line. It drives the flag resets
		// at the end of Update, so a tutorial switch pressed in OnGUI takes effect on Update's
		// next run.
		bool tutorialModeChanged = tutorialMode != gameControler.tutorialMode ; 
		tutorialMode = gameControler.tutorialMode ; 




print ( (int) Mathf.Round(19f*guiScaleX)-5) ; 
		// Audio follows gameControler.soundActive every frame, overriding the pause set in Start.
		if (gameControler.soundActive)
		AudioListener.pause = false ;
		if (!gameControler.soundActive)
			AudioListener.pause = true ;



		// Recomputed each frame so a change of resolution or orientation rescales the whole GUI.
		guiScaleX = Screen.width/800.0f;
		guiScaleY = Screen.height /480.0f;



		// tabletsize

		interfaceStyle.font =  fonts[Mathf.Min((int) Mathf.Round(6f*guiScaleX), fonts.Length - 1)];

		// Below 1000 pixels wide, the fonts come from the array by scale. A width of 960 gives
		// guiScaleX 1.2, so interface and tutorial text use index round(7.2) = 7, which is size19,
		// and the score bar uses index round(3.6) = 4, which is size16. At 1000 or more, every
		// style uses size32.
		if (Screen.width < 1000)
		{
			tutorialStyle.font = fonts[(int) Mathf.Round(6f*guiScaleX)];
			interfaceStyle.font =  fonts[(int) Mathf.Round(6f*guiScaleX)];

			mainScoreGuiStyle.font =  fonts[(int) Mathf.Round(3f*guiScaleX)];
			gameTimeGuiStyle.font =  fonts[(int) Mathf.Round(3f*guiScaleX)];


		}
		else 
		{	tutorialStyle.font = size32 ; 
			interfaceStyle.font = size32 ; 
			mainScoreGuiStyle.font = size32 ; 
			gameTimeGuiStyle.font = size32 ; 
				}


		// Any code that freezes time without also setting gamePaused gets time scale 1 back here
		// on the next frame.
		if (!gameControler.gamePaused)
		Time.timeScale = 1.0f ; 


			
			// While at least one whole second remains, the clock runs only in unpaused play after
			// gameControler.defensePlayerGetsSet, and the timer text is rebuilt from its new
			// value.
			if (Mathf.Floor (mainGameTimer) > 0) {
				
				if (!gameControler.gamePaused && gameControler.defensePlayerGetsSet) {
					
											mainGameTimer -= Time.deltaTime;


				//halbzeit
					
		if (mainGameTimer <= maxGameTime/2+1 && isFirstHalf) {
					// Halftime fires once the clock reaches half the match length plus one second;
					// for example, 240 seconds in total gives 121 seconds left. It plays the
					// whistle, halves the crowd volume, pauses and freezes play and turns off both
					// controls. Because it needs unpaused play and isFirstHalf, it fires once per
					// match.
					atmoSound.volume = 0.5f;
			abpfiffSound.Play();
			stadionCamera.camera.enabled = true ; 
						halftime = true ;
			gameControler.gamePaused = true ;
			activateShooting = false ; 
			activateKeeper = false ; 
			Time.timeScale = 0.0f ; 
		}
				
					
				//zeit anzeigen
				calculateDisplayTime () ; 
			}
		} else {




						// When the clock drops under one whole second, this sets the same paused
						// halftime state every frame. The whistle plays only on the first such
						// frame, since halftime is already true after that. With isFirstHalf
						// false, this state shows the full-time screen.
						if (!halftime)
						{abpfiffSound.Play();}
				atmoSound.volume = 0.5f;
						stadionCamera.camera.enabled = true ; 
						halftime = true ;
						gameControler.gamePaused = true ;
						activateShooting = false ; 
						activateKeeper = false ; 
						Time.timeScale = 0.0f ; 


				}
			
			
					
					
					//activate tutorial mode
					if (tutorialMode && tutorialModeChanged) {
									// Entering tutorial mode mid-match turns shooting off and the
									// keeper on, and leaving it turns both on. Both branches run
									// only on the frame the mode changed.
									activateShooting = false ; 
								activateKeeper = true ; 
								}
								
								if (!tutorialMode && tutorialModeChanged) {
									activateKeeper =true ; 
					activateShooting = true ; 

								}


		// Tutorial text switches between bigFont and smallFont at guiScaleX 1.3, which is any
		// width above 1040 pixels, replacing the font chosen above.
		if (guiScaleX > 1.3f) {
			tutorialStyle.font = bigFont ; 
		} else {
			tutorialStyle.font = smallFont ; 
		}

	}
	
	
	
	
	
	
	
	
	
	//#############################################
	//
	//FUNKTIONEN
	//
	//
	//#############################################
	
	
	
	
	
	
	
	
	
	
	private void calculateDisplayTime(){
		// Turns mainGameTimer into a minutes:seconds string with a leading 0. For example, 125.7
		// seconds gives 2 minutes and 125 − 120 = 5 seconds, so "02:05".
		string minutesString = string.Empty;
		string secondsString = string.Empty;
		
		float minutesFloat = Mathf.Floor (mainGameTimer / 60.0f);
		
		// The "#" format writes nothing for zero, so zero minutes and zero seconds are written out
		// directly.
		if (minutesFloat == 0) {
			minutesString = "0";	
		} else {
			minutesString = minutesFloat.ToString ("#");
		}
		
		
		
		float secondsFloat = Mathf.Floor (mainGameTimer) - (60 * Mathf.Floor (mainGameTimer / 60.0f));
		
		if (secondsFloat == 60 || secondsFloat == 0) {
			secondsString = "00";
		} else if (secondsFloat < 10) {
			secondsString = "0" + secondsFloat.ToString ("#");
		} else {
			secondsString = secondsFloat.ToString ("##");
		}
		
		displayTimer = "0" + minutesString + ":" + secondsString;
		
		
	}


	/// <summary>
	/// Slides the current event banner up from the bottom edge while gameControler.messageCounter
	/// counts down. Above 9 it rises, so at 9.5 it is (10 − 9.5) × 75 = 37.5 units up. It then
	/// holds at 75 units until the counter reaches 1 and sinks again, so at 0.5 it is back at 37.5.
	/// A string that matches none of the checks draws nothing while the counter still runs down.
	/// </summary>
	private void showMessage(){
		
		if (gameControler.messageCounter > 0 && gameControler.messageString != string.Empty && gameControler.messageString != null)
			
		{
			
			// The counter drops by scaled deltaTime, so the banner stops moving while
			// Time.timeScale is 0.
			gameControler.messageCounter -= Time.deltaTime ; 
			
			
			float startHeight = 0.0f ; 
			
			print (gameControler.messageString);
			print (gameControler.messageString == "Abtoss");
			
			if (gameControler.messageCounter > 9) {
				
				startHeight = (10 - gameControler.messageCounter) * 75; 
				
				
				
				
			} else if (gameControler.messageCounter > 1) {
				startHeight = 75 ; 
				
			} else {
				startHeight = gameControler.messageCounter *75 ; 
			}


			// Each known string selects its own texture at the same 750×75 rectangle; "Einwurf"
			// uses kickOff and "Foul" uses timeOut.
			if (gameControler.messageString == "Ecke")
				
				GUI.Box (new Rect (Screen.width / 2 - 335* guiScaleX ,   Screen.height - startHeight * guiScaleY     , 750 * guiScaleX, 75 * guiScaleY), cornerKick, GUIStyle.none);
			if (gameControler.messageString == "Einwurf")
				
				GUI.Box (new Rect (Screen.width / 2 - 335* guiScaleX ,   Screen.height - startHeight * guiScaleY     , 750 * guiScaleX, 75 * guiScaleY), kickOff, GUIStyle.none);
			
			if (gameControler.messageString == "Abstoss")
				

				GUI.Box (new Rect (Screen.width / 2 - 335* guiScaleX ,   Screen.height - startHeight * guiScaleY    , 750 * guiScaleX, 75 * guiScaleY), goalKick, GUIStyle.none);

			if (gameControler.messageString == "Tor")
				
				GUI.Box (new Rect (Screen.width / 2 - 335* guiScaleX ,   Screen.height - startHeight * guiScaleY     , 750 * guiScaleX, 75 * guiScaleY), goal, GUIStyle.none);
			
			if (gameControler.messageString == "Foul")
				
				
				GUI.Box (new Rect (Screen.width / 2 - 335* guiScaleX ,   Screen.height - startHeight * guiScaleY     , 750 * guiScaleX, 75 * guiScaleY), timeOut, GUIStyle.none);
			
		}
		
	}
}
