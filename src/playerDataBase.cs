/*
 * Holds the settings and state that the player scripts share: Inspector-tuned speeds and
 * distances, field dimensions for positioning, and protected per-turn state. Subclasses read and
 * write these fields directly.
 */
using UnityEngine;

public class playerDataBase : MonoBehaviour {
	// SET THIS IF MORE OR LESS PLAYERS EXIST
	public int playerNumber = 1;
	// SET THIS IF MORE OR LESS PLAYERS EXIST

	// Speed consatnts for defensing and player distance
	public float moveSpeed = 0.4f;
	public float minDistanceFromBall = 1.2f;
	public float maxDistanceFromBall = 2.2f;
	/// <summary>
	/// The defense spot is pushed along its facing whenever it ends up closer than this to the
	/// ball.
	/// </summary>
	public float minDistanceFromBallDefense = 10; // starting distance

	// Shooting 
	public float rotateSpeed = 4.0f;
	public float maxRotationArroundOwnAxis = 20.0f;
	public float goalPositionX = 47.0f;

	public Transform gameBall; // for defense calculations

	public float maxDefenseTimer = 4.0f; // seconds for the defense player to move to his position
	/// <summary>
	/// Both field values are half-extents: the AI targets z = ±fieldWidth and x = ±fieldLength.
	/// </summary>
	public float fieldWidth = 24.0f; // calculating z for defense
	public float fieldLength = 45.0f; // calculating x for defense
	/// <summary>
	/// Also half-extents: defense spots are clamped to the lines x = ±penaltyBoxX or z =
	/// ±penaltyBoxZ.
	/// </summary>
	public float penaltyBoxX = 27.5f; // allowed x-z area for defense players calculating no shoot ingame
	public float penaltyBoxZ = 17.5f;

	// Grabstate for ingame calculations. Will be on when the player presses on the move field
	public enum grabState { none=0, move=1, rotate=2};
	public grabState isGrabbed = grabState.none;

	public GameObject animationAsset;
	public float animationTimer = 0.0f;
	public float offenseTimer = 0.0f;

	protected Transform transformSpin;

	// DragMovement variables
	protected Vector3 oldMousePosition = Vector3.zero;

	protected Camera playerCameraOffense;
	protected Camera playerCameraDefense;

	/// <summary>
	/// The AI defense step runs this down and refills it from maxDefenseTimer when it expires.
	/// </summary>
	protected float defenseTimer = 0.0f;
	protected bool defenseTimerActivated = false;

	protected Vector3 lastFramePos = Vector3.zero;

	protected bool playerIsOnLeftSide = false;

	protected bool animationInitialized = false;

	protected GameObject loadedAnimationAsset;
}
