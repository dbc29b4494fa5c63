/*
 * Runs the power slider and the kick. A press inside a screen strip grabs the slider, and dragging
 * moves buttonPositionY within 11–225. Once the slider passes shootLineY, a 0.1 s timer lets
 * getShootPower lock the power and set isShooting, and the next Update calls shoot(0). The
 * computer player calls shoot directly with a nonzero value. shoot applies force, torque and spin
 * to the ball, resets all slider state, and updates the shared gameControler counters. rotateLeg
 * runs every frame: when the slider is not grabbed, the leg angle drives the slider; when it is
 * grabbed, the slider drives the leg.
 */
using UnityEngine;

public class playerShoot : MonoBehaviour {

	public float shootForce = 2.0f;
	public float shootForceY = 8.0f;
	public Transform gameBall;
	public Transform goalkeeper;
	public Texture2D buttonTexture;
	public float PosNippelKopfY = 330f;
	public float PosNippelKopfX; // HORIZONTAL
	public Texture2D buttonBoxTexture;
	public Texture2D lineTexture;
	public float x;

	public AudioSource shootWeakSound;
	public AudioSource shootMediumSound;
	public AudioSource shootHardSound;

	private Camera playerCameraOffense;
	private int playerNumber;
	private GUIStyle buttonGuiStyle;
	private Vector3 oldMousePosition;
	private float buttonPositionY;
	private float localHeight = 100;
	private float GuiScaleX;
	private float GuiScaleY;
	private float shootPower;
	private float powerTimer;
	private bool isShooting = false;
	private bool timerActivated = false;
	private bool isGrabbed = false;
	private float timer;
	private Transform leg;
	private float rotator;
	private float oldButtonPosition;
	private float shootLineY;
	private GameObject floor;
	// Use this for initialization
	void Start () {
		PosNippelKopfX = 140;
		playerCameraOffense = transform.Find("playerCameraOffense").camera;
		playerNumber = transform.GetComponent<playerControler>().playerNumber;
		leg = transform.Find("playerCollider/Player/LegPivot");
		buttonGuiStyle = GUIStyle.none;
		oldMousePosition = Vector3.zero;
		// The slider rests at 110 and the shoot threshold at 160. When the slider is not grabbed,
		// rotateLeg overwrites both values every frame.
		buttonPositionY = 10 + localHeight;
		// GUI coordinates are laid out for an 800×480 screen and scaled to the actual size.
		GuiScaleX = Screen.width / 800.0f;
		GuiScaleY = Screen.height / 480.0f;
		shootPower = 0;
		powerTimer = 0.1f;
		shootLineY = 60 + localHeight;
		isShooting = false;
		timerActivated = false;
		isGrabbed = false;
		floor = GameObject.FindGameObjectWithTag("floor");
	}
	
	// Update is called once per frame
	void Update () {
		// The leg update runs before input handling, so drag sees the slider value set this frame.
		rotateLeg();
		// Manage sound pausing
		if (gameControler.soundActive == true)
			AudioListener.pause = false;
		if (gameControler.soundActive == false)
			AudioListener.pause = true;

		// Ringsystem offense
		if (gameControler.gamePaused == false || (gameControler.gamePaused == true && gameControler.tutorialMode == true)) {
			if (playerNumber == gameControler.activePlayer) {
				if (Input.GetMouseButtonDown (0)) {
				if ((gameControler.gamePaused == true) && (gameControler.tutorialMode == true)  || (gameControler.gamePaused == false || (gameControler.gamePaused == true && gameControler.offensePlayerGetsSet == false))) {
	                    if (playerCameraOffense.enabled == true && gameBall.transform.GetComponent<ballControler> ().isFlying == false && playerNumber == gameControler.activePlayer && playerNumber != gameControler.defensePlayer) {
	                        // This is the grab zone. On an 800×480 screen it spans x 670–750 and y
	                        // 80–400.
	                        if (Input.mousePosition.x > Screen.width / 2 + 270 * GuiScaleX && Input.mousePosition.x < Screen.width / 2 + 350 * GuiScaleX && Input.mousePosition.y > 80 * GuiScaleY && Input.mousePosition.y < Screen.height - 80 * GuiScaleY) {
	                            isGrabbed = true;
	                            oldMousePosition = Input.mousePosition;
	                            oldButtonPosition = buttonPositionY;
	                        }
					}
				}
			}
		
			// The slider is processed only while the playerControler grab state is none.
			if (transform.GetComponent<playerControler> ().isGrabbed == playerDataBase.grabState.none) {
				// Move the ring
				if (Input.GetMouseButton (0))
					if (isGrabbed == true)
						drag ();

				// count down the timer to shoot smoothly 
				if (timerActivated == true) {
					getShootPower ();
				}

				// rotate leg and shoot the ball smoothly 
				if (isShooting == true) {
					shoot (0);
				}
			}

			if (Input.GetMouseButtonUp (0)) {
				isGrabbed = false;
			}
			} else {
				isGrabbed = false;
			}
		}

		// These are stored after processing, so the next frame's drag measures only the movement
		// since this frame.
		oldMousePosition  = Input.mousePosition;
		oldButtonPosition = buttonPositionY;
	}

	void OnGUI() {
		if (gameControler.backToMenu == false) {
			if ((gameControler.gamePaused == true) && (gameControler.tutorialMode == true) || (gameControler.gamePaused == false || (gameControler.gamePaused == true && gameControler.offensePlayerGetsSet == false))) {
				if (playerCameraOffense.enabled == true && gameBall.transform.GetComponent<ballControler> ().isFlying == false && playerNumber == gameControler.activePlayer && playerNumber != gameControler.defensePlayer) {
					// Subtracting a negated value adds it, so the left edge sits 140 scaled units
					// right of centre. buttonPositionY shifts the box vertically.
					GUI.Box (new Rect (Screen.width / 2 - -PosNippelKopfX * GuiScaleX, Screen.height / 2 - (PosNippelKopfY - localHeight) * GuiScaleY + buttonPositionY * GuiScaleY, 294 * GuiScaleX, 801 * GuiScaleY), buttonTexture, buttonGuiStyle);
					GUI.Box (new Rect (625 * GuiScaleX, 231 * GuiScaleY, 139 * GuiScaleX, 384 * GuiScaleY), buttonBoxTexture, GUIStyle.none);
				}
			}
		}
    }

	private void drag() {
		// Mouse y grows upward, so dragging down increases buttonPositionY. The value is then
		// clamped to 11–225.
		if (isGrabbed && oldMousePosition != Input.mousePosition) {
			
			// set position and rotation
			buttonPositionY += oldMousePosition.y - Input.mousePosition.y;


			// set max
			if(buttonPositionY < 11)
				buttonPositionY = 11;
			if(buttonPositionY > 225)
				buttonPositionY = 225;

			// start timer
			if (gameControler.gamePaused == false && buttonPositionY > shootLineY) {
				// The shot timer starts only when the game is unpaused and the slider is past
				// shootLineY.
				timerActivated = true;
			}
		}
    }

	// Manage the power the player has given the ball
	private void getShootPower() {
		powerTimer -= Time.deltaTime;
		// timer counter to make shoot frame smoother
		if (powerTimer <= 0) {
			// Power has a floor of 50; above that it equals the slider position, up to 225.
			shootPower = buttonPositionY < 50 ? 50 : buttonPositionY;
			// when time is up reset isGrabbed to false, reset timer, time it taks for releasing the ball after shoot setting and set isShooting to true
			isShooting = true;
			isGrabbed = false;
			timerActivated = false;
			buttonPositionY = 10 + localHeight;
			oldButtonPosition = 10 + localHeight;
			shootLineY = 60 + localHeight;
			powerTimer = 0.1f;
		}
	}

	// Manage shooting the ball and make it bounce on level borders
	public void shoot(float powerValue) {
		Handheld.Vibrate ();

		// trigger for the goalkeeper to generate his random values
		goalkeeper.GetComponent<goalKeeperScript> ().readyToGenerateRandomValues = true;
		goalkeeper.GetComponent<goalKeeperScript> ().startTimer = true;

		// shoot value set
		float power = powerValue;
		// A powerValue of 0 marks a human shot, which uses the power stored by getShootPower.
		if (powerValue == 0)
						power = shootPower;

		if (power < 120) {
						shootWeakSound.Play ();
				} else if (power >= 120 && power < 180) {
						shootMediumSound.Play ();
				} else {
						shootHardSound.Play ();
				}

		// calculate into which direction the ball should go
		float calculatedShootForceX = gameBall.transform.position.x - transform.position.x;
		float calculatedShootForceZ = gameBall.transform.position.z - transform.position.z;
		// rotation of player
		float yRot = transform.Find ("playerCollider").transform.localEulerAngles.y > 300f ? -360f + transform.Find ("playerCollider").transform.localEulerAngles.y : transform.Find ("playerCollider").transform.localEulerAngles.y;

		// calculate shoot force with rotation left right
		float distanceFromBall = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), 
		                                                     new Vector2(gameBall.transform.position.x, gameBall.transform.position.z));
		// Lift falls with distance: with shootForceY 8, a distance of 2 gives 8 × power. Angles
		// above 300 are first turned negative, so 352 becomes -8.
		float calculatedForceInX = power * calculatedShootForceX * shootForce;
		float calculatedForceInY = power * (2/distanceFromBall * shootForceY);
		float calculatedForceInZ = power * calculatedShootForceZ * shootForce;

		// calculate spin
		float spinX = gameBall.transform.position.x - transform.Find("playerCollider").transform.Find("spinPosition").transform.position.x;
		float spinZ = gameBall.transform.position.z - transform.Find("playerCollider").transform.Find("spinPosition").transform.position.z;
		gameBall.rigidbody.AddForce(calculatedForceInX, calculatedForceInY, calculatedForceInZ);
		// Torque comes from the shot power and the player's turn angle. The ball's spin vector
		// is the offset of spinPosition from the ball, times 4.
		gameBall.rigidbody.AddTorque(power*calculatedShootForceZ/10, yRot*-2, power*calculatedShootForceX/-10);
		gameBall.transform.GetComponent<ballControler>().spinForce = new Vector3(spinX * 4, 0, spinZ * 4);
		gameBall.transform.GetComponent<ballControler>().spinPower = power;

		gameBall.transform.GetComponent<ballControler>().isFlying = true;
		
		// manage the shooting reset
		buttonPositionY = 10 + localHeight;
		// These resets put the slider back to its rest state whether the shot came from a human or
		// the computer.
		oldButtonPosition = 10 + localHeight;
		shootPower = 0;
		rotator = 0;
		powerTimer = 0.1f;
		shootLineY = 60 + localHeight;
		isShooting = false;
		timerActivated = false;
		isGrabbed = false;

		// for animation
		transform.GetComponent<playerControler>().offenseTimer = 25f;
		gameControler.animationTimer = transform.GetComponent<playerControler>().animationAsset.animation["Player_Animation01_Altaro"].clip.length;


		gameControler.lastPlayerWhoTouchedTheBall = playerNumber;
		gameControler.offensePlayerIsSet = true;
		gameControler.renderGoals = true;
		// The computer player reads this counter to choose how it aims.
		gameControler.shotOnGoalIsAllowed += 1; // for the planning of the kickbitch
	}

	/// <summary>
	/// Skipped entirely for the defending player.
	/// </summary>
	public void rotateLeg() {
		if(playerNumber != gameControler.defensePlayer) {
			if(isGrabbed == false) {
				// START DEPENG ON DISTANCE TO BALL
				float distanceFromTheBall = Vector3.Distance(new Vector3(transform.position.x, 0, transform.position.z), new Vector3(gameBall.transform.position.x, 0, gameBall.transform.position.z));
				// Out of reach, the leg relaxes to 0 and the threshold becomes 70. Within 5 units
				// the threshold follows the leg target: at distance 3 the target is -30, so the
				// threshold is 45.
				if(distanceFromTheBall <= 5) {
					if(distanceFromTheBall < 0.0f) distanceFromTheBall = 0.0f;
					rotator = Mathf.Lerp(rotator, -75+distanceFromTheBall*15, Time.deltaTime * 8);
					shootLineY = (-75+distanceFromTheBall*15) / 2 + 60;
				} else {
					rotator = Mathf.Lerp(rotator, 0, Time.deltaTime * 8);
					shootLineY = 70;
				}
				// END DEPENG ON DISTANCE TO BALL

				buttonPositionY = rotator + 60;
			} else {
				// While the slider is grabbed, the leg follows it. Because of the cap of 30, any
				// slider value above 90 holds the leg at 30.
				rotator = Mathf.Lerp(rotator, buttonPositionY - 60, Time.deltaTime * 8);
			}

			// sets rotation max to 30 degrees
			if(rotator > 30) {
				rotator = 30;
			}
			
			leg.transform.localEulerAngles = new Vector3(0, -90, rotator);
		}
	}
}
