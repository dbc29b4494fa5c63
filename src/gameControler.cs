using UnityEngine;
using System.Collections.Generic;

public static class gameControler
{	
	public static Camera gameAdCamera;
	
	//score
	public static int[] score = new int[2]; 
	
	//goal scored
	public static bool[] playAnimation = new bool[2];
	
	//submenu
	public static bool isfirsthalf=true; 

	public static int startingPlayer=1;
	
	public static int activePlayer=2; //active offense (with rigidbody=ball)
	
	public static int defensePlayer=2; //active defense
	
	//camera
	public static int activeStadion=0; //active stadium
	public static bool cameraIsSet=true;// is the camera is set (cameraData script deals with playing fild side checks
	public static bool offenseCameraIsSet=true;//statements for camera if playingfild next side or longpass is played
	public static bool defenseCameraIsSet=true;
	public static bool planeCheck=true;
	
	//pauses game for function method:
	public static bool gamePaused = true;
	public static bool inKeeperControlMode = false; //true while keeper box is active
	
	public static int lastPlayerWhoTouchedTheBall=0;	//in goal score check 
	public static int lastPlayerWhoMadeAGoal=0;
	public static bool hitOutCollider=false;		//ball is out = wont start the ballHasLanded()	function in ballControler.cs
	
	public static bool showLogo=true;	//on splashscreen
	
	//makes the players bigger/smaller when playerposession changes
	public static bool defensePlayerIsSet=true;
	public static bool offensePlayerIsSet=true;	
	
	public static bool renderGoals = true;	//turn goal on and off
	
	public static bool humanKeeperEnabled=false; //keeper activated
	public static int shotOnGoalIsAllowed=0;
	//message
	public static float messageCounter=0;
	public static string messageString=string.Empty;
	
	//playing modes:
	public static bool isOnePlayerGame=false;
	public static bool isLeagueGame=false;
	public static bool tutorialMode=true;	//1st try out mode

	
	public static float gameTime=0;	//timer for the game
	
	public static float animationTimer=0;
	
	public static string language="german"; //change to "english" to enable english

	//default settings
	public static int volume=100;
	public static float maxDefenseTimer=4;	//keeperValue1
	public static bool soundActive=true;	//buttons
	public static bool defensePlayerGetsSet=true;	//buttons
	public static bool offensePlayerGetsSet=true;	//buttons	
	public static bool appleVersion=false;	//toggle in app (true = for iPhone)
	
	public static bool freeVersion=true;

	public static bool backToMenu=false;

	public static menuScript.playerData player1;
	public static menuScript.playerData player2;
	
	public static Dictionary<string,string> languageData=new Dictionary<string,string>(); //uses the language_... documents in the storage
	
	
	//wake up
	static void Start () {
	score[0]=0;
	score[1]=0;
	playAnimation[0]=false;	//offense scored animation
	playAnimation[1]=false;	//defense scored a goal animation
	}
	
}
