/*
 * Plays the keeper's dive animation when the keeper crosses z = ±6.3. Which clip plays depends on
 * the side and on isPlayer1/isPlayer2. rotate acts as a latch: it re-arms only when the keeper is
 * back between ±3 and ±6.3, so each crossing triggers once. After a dive, once the ball is slow,
 * the object waits 0.8 s and then eases back to its start rotation. Nothing happens unless
 * canRotate is true.
 */
using UnityEngine;

public class rotateScript : MonoBehaviour {
	// ROTATION FOR THE GLOCKE
	public Transform gameBall;
	public Transform keeper;
	private float distance;
	private Quaternion startRotation;
	private bool rotate = false;
	private float timer;
	private bool timerStart = false;
	public bool atStartotation = false;
	public Animation goalkeeperAnimation;
	private float rotationTimer;
	public bool canRotate = false;
	private float rotateBorder = 0;
	private Quaternion playerRotationRight;

	// Use this for initialization
	void Start () {
		startRotation = transform.rotation;
		rotate = true;
		timer = 0.8f;
	}
	
	// Update is called once per frame
	void LateUpdate () {
		if(canRotate == true) {
			// The gap between 3 and 6.3 gives hysteresis, so a keeper hovering near 6.3 does not
			// retrigger the animation.
			if (keeper.position.z > 6.3f && rotate == true) {
				if(keeper.GetComponent<goalKeeperScript>().isPlayer1 == true) {
					animation.Play ("GoalkeeperRight");
					timerStart = true;
				}
				if(keeper.GetComponent<goalKeeperScript>().isPlayer2 == true) {
					animation.Play ("GoalkeeperLeft");
					timerStart = true;
				}
				rotate = false;
				
			}
			
			if(keeper.position.z < 6.3f) {
				if(keeper.position.z > 3f) {
					rotate = true;
				}
			}
			
			if (keeper.position.z < -6.3f && rotate == true) {
				// rotation back
				Quaternion.Lerp(transform.rotation, playerRotationRight, Time.deltaTime * 10);
				if(keeper.GetComponent<goalKeeperScript>().isPlayer1 == true) {
					animation.Play ("GoalkeeperLeft");
					timerStart = true;
				}
				if(keeper.GetComponent<goalKeeperScript>().isPlayer2 == true) {
					animation.Play ("GoalkeeperRight");
					timerStart = true;
				}
				rotate = false;
			}
			
			if(keeper.position.z > -6.3f) {
				if(keeper.position.z < -3f) {
					rotate = true;
				}
			}
			// if he stops rotate smoothly back after time
			if (gameBall.rigidbody.velocity.x <= 0.1f && gameBall.rigidbody.velocity.y <= 0.1f && gameBall.rigidbody.velocity.z <= 0.1f && timerStart == true) {
				// Each velocity component is tested as ≤ 0.1 on its own, so negative components
				// also count as slow. The sequence is 0.8 s of waiting, then 0.5 s of easing, then
				// a reset.
				timer -= Time.deltaTime;
				if(timer <= 0) {
					transform.rotation = Quaternion.Lerp(transform.rotation, startRotation, Time.deltaTime * 4);
				}
				
				if(timer <= -0.5) {
					timerStart = false;
					timer = 0.8f;
				}
			}
			
			if(rotate == true) {
				// While armed, the object keeps easing toward the start rotation and
				// GoalkeeperLeft is rewound.
				transform.rotation = Quaternion.Lerp(transform.rotation, startRotation, Time.deltaTime * 6);
				animation.Rewind("GoalkeeperLeft");
				timerStart = false;
			}
		}
	}
	
	/// <summary>
	/// Each call makes one easing step of the same kind, so it must be called every frame to
	/// converge.
	/// </summary>
	public void RotateBack() {
		transform.rotation = Quaternion.Lerp(transform.rotation, startRotation, Time.deltaTime * 6);
	}
}
