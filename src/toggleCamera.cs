/*
 * Draws a camera button for the active player that swaps between the stadium camera and that
 * player's offense or defense camera, storing the chosen one in gameControler.gameAdCamera for
 * switchGameAdCamera.
 */
using UnityEngine;

public class toggleCamera : MonoBehaviour {

	public Camera playerCameraOffense;
	public Camera playerCameraDefense;
	public Camera stadionCamera;
	
	public Texture2D cameraButton;
	private GUIStyle cameraGuiStyle;
	
	private float GuiScaleX;
	private float GuiScaleY;
	
	public float x;
	public float y;
	
	void Start () {
		cameraGuiStyle = GUIStyle.none;
		
		// These scale the button against an 800x480 layout: a 1600x960 screen gives 2 on both
		// axes.
		GuiScaleX = Screen.width/800f;
    	GuiScaleY = Screen.height/480f; 
	}
	
	void OnGUI () {
		if(transform.GetComponent<playerControler>().playerNumber == (gameControler.activePlayer)){
			
			if((gameControler.gamePaused == false) || (gameControler.gamePaused == true && gameControler.offensePlayerGetsSet == false)){
				if((gameControler.defensePlayer == 1 && gameControler.defensePlayerIsSet == false) || gameControler.defensePlayer == 2){
					
					// Places a scaled 50x50 button at Screen.width/2 + 330 and Screen.height/2 -
					// 230 units, near the top-right corner.
					if(GUI.Button(new Rect(Screen.width/2-(-330*GuiScaleX), Screen.height/2-(230*GuiScaleY), 50*GuiScaleX, 50*GuiScaleY), cameraButton, cameraGuiStyle)){
						// A click while the game is paused does nothing.
						if(gameControler.gamePaused == false){
							if(playerCameraOffense.enabled || playerCameraDefense.enabled){
							playerCameraOffense.enabled = false;
							playerCameraDefense.enabled = false;
							gameControler.gameAdCamera = stadionCamera;
							stadionCamera.enabled = true;
							}else {
								
								// The player camera to enable depends on whether this player is
								// the defense player.
								if(transform.GetComponent<playerControler>().playerNumber == gameControler.defensePlayer){
									playerCameraDefense.enabled = true;
									playerCameraOffense.enabled = false;
				                                        gameControler.gameAdCamera = playerCameraDefense;
								}else{
									playerCameraDefense.enabled = false;
									playerCameraOffense.enabled = true;
				                                        gameControler.gameAdCamera = playerCameraOffense;
								}
								
								stadionCamera.enabled = false;
							}
						}
					} 
				}
			}
		}		
	}

}
