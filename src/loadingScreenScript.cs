/*
 * Carries the stadium chosen in the main menu into the loading screen, where it may load an asset
 * bundle for it, waits at least two seconds and for loading to end, resets the shared
 * gameControler match state, then loads the stadium scene asynchronously and destroys itself.
 */
using UnityEngine;

public class loadingScreenScript : MonoBehaviour {

	private GameObject gameBall;
	private string activeStadion; 
	private bool loadingScreen;
	private bool startLoading;
	private bool loadingFinished;
	private float timer;
	// Use this for initialization
	void Start () {
		// Keeps the component across scene changes so activeStadion survives the switch from the
		// menu.
		DontDestroyOnLoad (this);
	}
	
	// Update is called once per frame
	void Update () {
		// Re-reads the selection each menu frame and clears the flags so a later visit to the
		// loading screen starts over.
		if (Application.loadedLevelName == "mainMenu") {
			activeStadion = GameObject.Find ("menu").GetComponent<menuScript> ().activeStadion;
			startLoading = false;
			loadingFinished = false;
		}
		if (Application.loadedLevelName == "loadingScreen") {
			if ( ! gameControler.isOnePlayerGame) {
				gameControler.tutorialMode = false;
			}
			// startLoading makes the bundle request happen once per visit.
			if ( ! startLoading) {
				startLoading = true;
				string assetBundleName;
				// Only stadiums B and C map to a bundle; any other name loads nothing and finishes
				// at once.
				if (activeStadion == "gameStadionB") {
					assetBundleName = "StadiumB";
				}
				else if (activeStadion == "gameStadionC") {
					assetBundleName = "StadiumC";
				}
				else {
					assetBundleName = "NONE";
				}
				if (assetBundleName != "NONE") {
					// Subscribing before the coroutine starts lets a finish event raised during it
					// reach OnAssetLoadingFinished.
					AssetStorage.Instance.LoadingAssetFinished += OnAssetLoadingFinished;
					StartCoroutine(AssetStorage.Instance.LoadAsset(assetBundleName));
				} else {
					//no bundle has been loaded; simply finish the loading
					loadingFinished = true;
				}
			}
			timer += Time.deltaTime;
			// Both conditions are needed, e.g. a bundle done after 0.5 s still waits until the
			// timer passes 2 s.
			if (timer > 2 && loadingFinished) {
				gameControler.score[0] =0;
				gameControler.score[1] =0;
				gameControler.messageString = string.Empty;
				gameControler.playAnimation[0]=false;
				gameControler.playAnimation[1]=false;
				gameControler.cameraIsSet =false;
				gameControler.defenseCameraIsSet = false;
				gameControler.offenseCameraIsSet = false;
				gameControler.defensePlayerIsSet = false;
				gameControler.offensePlayerIsSet = false;
				gameControler.offensePlayerGetsSet = true;
				gameControler.defensePlayerGetsSet = true;
				gameControler.gamePaused = true;
				gameControler.startingPlayer =1; //sole gaol to play from the left side
				gameControler.activePlayer =2;
				gameControler.defensePlayer =2;
				gameControler.hitOutCollider =false;
				gameControler.lastPlayerWhoTouchedTheBall =0;
				gameControler.lastPlayerWhoMadeAGoal =0;
				gameControler.shotOnGoalIsAllowed =0;
				gameControler.renderGoals = true;
				gameControler.humanKeeperEnabled=false;
				gameControler.backToMenu=false;
				// activeStadion doubles as the scene name to load.
				Application.LoadLevelAsync(activeStadion);
				DestroyObject(this);
			}
		}
	}
	
	private void OnAssetLoadingFinished(object sender, System.EventArgs e) {
		loadingFinished = true;
	}
}
