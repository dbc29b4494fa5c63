/*
 * Drives a computer-controlled player through offense and defense turns. Each turn works out a
 * target spot once: it briefly moves the transform onto the ball, aims with LookAt, steps along
 * the facing with Translate, stores the result in desiredPosition, then puts the transform back so
 * the player glides there over later frames. On offense a countdown ends in playerShoot.shoot with
 * a random value. On defense a countdown hands the turn to the other player.
 * calculatedFinalPosition is the shared latch between these steps: while it is false the next
 * frame recomputes the target, and each countdown sets it back to false when it expires.
 */
using UnityEngine;

public class playerControllerAI : playerDataBase {

	private float rotator;
	private Vector3 desiredPosition = Vector3.zero;
	protected bool calculatedFinalPosition = false;
	public int AiLevel = 1;
	private float maxOffenseTimerAi = 5f;
	private float offenseTimerAi = 5f;

	/// <summary>
	/// Per-frame offense step. Slerp with deltaTime covers only a fraction of the remaining gap
	/// each frame, so the player eases toward desiredPosition and may still be moving when the
	/// timer fires.
	/// </summary>
	protected void dragMoveOffenseAI() {
		if (calculatedFinalPosition == false) {
			calculatePositionOffense();
		}

		offenseTimerAi -= Time.deltaTime;
		// start rotation leg animation
		rotateLeg ();
		transform.position = Vector3.Slerp(transform.position, desiredPosition, Time.deltaTime);
		if (offenseTimerAi < 0) {
			float yRotationForShooting = 0;
			// reset rotation somehow
			transform.Find("playerCollider/Player/LegPivot").transform.localEulerAngles = new Vector3(0, -90, 0);

			if(gameControler.shotOnGoalIsAllowed > 0) {
				// Corner test for a right-side player: the ball must be within 10 units of the end
				// x = -fieldLength and within 10 units of either side edge. With the defaults 45
				// and 24 that means x < -35 and |z| > 14.
				if(playerIsOnLeftSide == false) {
					// ANGLE IN THE CORNER
					if(gameBall.transform.position.x < -fieldLength + 10 &&
					   (gameBall.transform.position.z > fieldWidth - 10 || gameBall.transform.position.z < -fieldWidth + 10)) {
						yRotationForShooting = Random.Range(80f, 120f);
					}
					// NORMAL
					else {
						yRotationForShooting = Random.Range(190f, 250f);
					}
				} 
				else { 
					if(gameBall.transform.position.x > fieldLength - 10 &&
					   (gameBall.transform.position.z > fieldWidth - 10 || gameBall.transform.position.z < -fieldWidth + 10)) {
						yRotationForShooting = Random.Range(80f, 120f);
					}
					else {
						yRotationForShooting = Random.Range(190f, 250f);
					}
				}
			}
			else {
				// While shotOnGoalIsAllowed is still 0 the value always comes from 80–120;
				// playerShoot.shoot raises that counter by one on every kick.
				yRotationForShooting = Random.Range(80f, 120f);
			}

			// shoot uses this argument as its power. Values below 120 play the weak sound, and the
			// 190–250 range plays the hard one.
			GetComponent<playerShoot>().shoot(yRotationForShooting);

			// The bounds mix int and float, so the float overload is used and the next wait is 2
			// to 5 seconds.
			offenseTimerAi = Random.Range(2, maxOffenseTimerAi);
			// Pinning the target to the current spot stops the drift until the latch reset on the
			// next line triggers a fresh target.
			desiredPosition = transform.position;
			calculatedFinalPosition = false;
		}
	}

	/// <summary>
	/// Per-frame defense step. It uses the inherited defenseTimer, which is refilled from
	/// maxDefenseTimer when it expires, and moves with Lerp instead of the Slerp used on offense.
	/// </summary>
	protected void dragMoveDefenseAI() {
		defenseTimer -= Time.deltaTime;

		if (calculatedFinalPosition == false) {
			calculatePositionDefense();
		}

		transform.position = Vector3.Lerp(transform.position, desiredPosition, Time.deltaTime);

		if (defenseTimer < 0) {
			gameControler.defensePlayerIsSet = true;
			
			defenseTimer = maxDefenseTimer;
			defenseTimerActivated = false;

			// The turn passes between players 1 and 2; any playerNumber other than 1 makes player
			// 1 active.
			gameControler.activePlayer = playerNumber == 1 ? 2 : 1;

			gameControler.cameraIsSet = false;
			gameControler.defenseCameraIsSet = false;
			gameControler.offenseCameraIsSet = false;
			calculatedFinalPosition = false;
		}
	}

	/// <summary>
	/// Has two modes. When shotOnGoalIsAllowed &gt; 0, it aims at the far end x = ±fieldLength with
	/// z chosen around three lanes, and the spread narrows as AiLevel rises. Otherwise it jumps to
	/// line positioning further down. Both modes end with the player standing behind the ball on
	/// the aiming line.
	/// </summary>
	private void calculatePositionOffense() {

		// corner positioning
		if (gameControler.shotOnGoalIsAllowed > 0) {
			Vector3 aimPoint;
			Vector3 startPosition = transform.position;
			float aimX;
			float aimZ;
			// The aim point lies at the end opposite the player's own side: right-side players aim
			// at -fieldLength, left-side players at +fieldLength.
			if(playerIsOnLeftSide == false)
				aimX = -fieldLength;
			else
				aimX = fieldLength;
			aimZ = 0;
			if(playerIsOnLeftSide == false) {
				// ANGLE IN THE CORNER
				if(gameBall.transform.position.x < -fieldLength + 10 &&
				   (gameBall.transform.position.z > fieldWidth - 10 || gameBall.transform.position.z < -fieldWidth + 10)) {
					// In the corner case the aim moves 10 units back into the field (-45 becomes
					// -35). The normal case pushes it 5 units beyond the end instead (-45 becomes
					// -50).
					aimX += 10;
				}
				// NORMAL
				else {
					aimX -= 5;
				}
			} 
			else { 
				if(gameBall.transform.position.x > fieldLength - 10 &&
				   (gameBall.transform.position.z > fieldWidth - 10 || gameBall.transform.position.z < -fieldWidth + 10)) {
					aimX -= 10;
				}
				else {
					aimX += 5;
				}
			}
			
			// Lane centres in z: middle, -9 and +9.
			float[] laneZ = new float[3];
			laneZ[0] = 0;
			laneZ[1] = -9;
			laneZ[2] = 9;
			
			int lane = 0;
			
			// Level 1 takes any z in -4..4. Levels 3–5 pick a lane uniformly, with spreads of ±1,
			// ±0.5 and 0. Any AiLevel outside 1–5 leaves z at 0 and the lane at 0.
			switch(AiLevel) {
			case 1:
				aimZ = Random.Range(-4f, 4f);
				break;
			case 2:
				// The int overload returns 0..14. Values 0–6 (7 of 15) pick the middle lane, 7–10
				// pick -9, and 11–14 pick +9.
				int randInt = Random.Range(0, 15);
				if(randInt < 7) lane = 0;
				if(randInt > 6 && randInt < 11) lane = 1;
				if(randInt > 10) lane = 2;
				aimZ = Random.Range(laneZ[lane]-2, laneZ[lane]+2);
				break;
			case 3:
				lane = Random.Range(0, 3);
				aimZ = Random.Range(laneZ[lane]-1, laneZ[lane]+1);
				break;
			case 4:
				lane = Random.Range(0, 3);
				aimZ = Random.Range(laneZ[lane]-0.5f, laneZ[lane]+0.5f);
				break;
			case 5:
				lane = Random.Range(0, 3);
				// Equal bounds make Range return that bound, so level 5 hits the lane centre
				// exactly.
				aimZ = Random.Range(laneZ[lane], laneZ[lane]);
				break;
			}

			aimPoint = new Vector3(aimX, transform.position.y, aimZ);
			// The player jumps onto the ball and faces the aim point, then steps back along local
			// z. It ends 3.4 units (levels below 4) or 4.3 units behind the ball, on the line from
			// the aim point through the ball.
			transform.position = new Vector3(gameBall.transform.position.x, transform.position.y, gameBall.transform.position.z);
			transform.LookAt(aimPoint);
			
			if(AiLevel < 4) {
				transform.Translate(0, 0, -3.4f);}
			else {
				transform.Translate(0, 0, -4.3f);
			}

			// raycast player
			float distance = 0;
			Vector3 forward = transform.TransformDirection(Vector3.forward);
			RaycastHit hit;
			// The ray runs from the chosen spot along its facing, through the ball. Hitting an
			// object tagged playerCollider triggers a level-dependent change of the spot.
			if (Physics.Raycast (transform.position, forward, out hit)) {
				if(hit.transform.tag == "playerCollider") {
					switch(AiLevel) {
					case 2:
						// Example: with fieldLength 45 and a hit at 48 units, distance = 18/90 =
						// 0.2, so the player moves 0.3 units toward the ball. A hit at 75 gives no
						// move, and farther hits move the player back.
						distance = (hit.distance-30)/(fieldLength * 2);
						transform.Translate(0, 0, 0.5f - distance);
						break;
					case 3:
						// Levels 3–5 swap lanes here: lane 1 (-9) becomes lane 2 (+9), and lanes 0
						// and 2 both become lane 1. Then they re-aim from the ball. Level 3 still
						// applies the distance from the first ray.
						if(lane == 1) {
							lane = 2;}
						else { 
							lane = 1;
						}
						aimZ = Random.Range(laneZ[lane]-1, laneZ[lane]+1);
						
						aimPoint = new Vector3(aimX, transform.position.y, aimZ);
						transform.position = new Vector3(gameBall.transform.position.x, transform.position.y, gameBall.transform.position.z);
						transform.LookAt(aimPoint);

						transform.Translate(0, 0, -3.4f);
						
						distance = (hit.distance-30)/(fieldLength * 2);
						transform.Translate(0, 0, 0.5f - distance);
						break;
					case 4:
						if(lane == 1) {
							lane = 2;}
						else { 
							lane = 1;
						}

						aimZ = Random.Range(laneZ[lane]-0.5f, laneZ[lane]+0.5f);
						
						aimPoint = new Vector3(aimX, transform.position.y, aimZ);
						transform.position = new Vector3(gameBall.transform.position.x, transform.position.y, gameBall.transform.position.z);
						transform.LookAt(aimPoint);
						
						transform.Translate(0, 0, -4.3f);
						
						// Levels 4 and 5 also turn the child playerCollider by a random int angle
						// (-8..7 or -15..14 degrees). playerShoot.shoot reads that angle for
						// torque.
						transform.Find("playerCollider").transform.localRotation = Quaternion.Euler(new Vector3(0f, Random.Range(-8, 8), 0f));
						break;
					case 5:
						if(lane == 1) {
							lane = 2;
							}
						else { 
							lane = 1;
						}
						
						aimZ = Random.Range(laneZ[lane]-0.5f, laneZ[lane]+0.5f);
						
						aimPoint = new Vector3(aimX, transform.position.y, aimZ);
						transform.position = new Vector3(gameBall.transform.position.x, transform.position.y, gameBall.transform.position.z);
						transform.LookAt(aimPoint);
						
						transform.Translate(0, 0, -4.3f);
						
						transform.Find("playerCollider").transform.localRotation = Quaternion.Euler(new Vector3(0f, Random.Range(-15, 15), 0f));
						break;
					}
				}
			}

			// The computed spot is kept as the target, and the real position is restored before
			// anything is rendered.
			desiredPosition = transform.position;
			transform.position = startPosition;
			
			calculatedFinalPosition = true;
			return;
		}

		// line positioning
		Vector3 aimPoint2;
		// Line positioning aims at a side edge z = ±fieldWidth at the far end. The spread grows
		// with AiLevel, from ±0.75 to ±8. With fieldWidth 24, level 5 picks z in 16..32 or
		// -32..-16.
		Vector3 startPosition2 = transform.position;
		float aimX2;
		float aimZ2 = 0;
		if(playerIsOnLeftSide == false)
			aimX2 = -fieldLength;
		else
			aimX2 = fieldLength;
 
		float[] zPositions = new float[2];
		zPositions[0] = fieldWidth;
		zPositions[1] = -fieldWidth;
		
		int side = 0;
		
		switch(AiLevel) {
		case 1:
			side = Random.Range(0, 2);
			aimZ2 = Random.Range(zPositions[side] - 0.75f, zPositions[side] + 0.75f);
			break;
		case 2:
			side = Random.Range(0, 2);
			aimZ2 = Random.Range(zPositions[side] - 2, zPositions[side] + 2);
			break;
		case 3:
			side = Random.Range(0, 2);
			aimZ2 = Random.Range(zPositions[side] - 4, zPositions[side] + 4);
			break;
		case 4:
			side = Random.Range(0, 2);
			aimZ2 = Random.Range(zPositions[side] - 6, zPositions[side] + 6);
			break;
		case 5:
			side = Random.Range(0, 2);
			aimZ2 = Random.Range(zPositions[side] - 8, zPositions[side] + 8);
			break;
		}
		
		aimPoint2 = new Vector3(aimX2, transform.position.y, aimZ2);
		transform.position = new Vector3(gameBall.transform.position.x, transform.position.y, gameBall.transform.position.z);
		transform.LookAt(aimPoint2);
		
		if(AiLevel < 4) {
			transform.Translate(0, 0, -3.4f);}
		else {
			transform.Translate(0, 0, -4.3f);
		}
		
		desiredPosition = transform.position;
		transform.position = startPosition2;
		
		calculatedFinalPosition = true;
	}
	
	/// <summary>
	/// Aims from the ball toward the player's own end (the opposite of the offense target) and goes
	/// 30 units that way. It then adds a random sideways offset and extra depth, both narrower at
	/// higher levels, and finally clamps the spot against the penalty box edges.
	/// </summary>
	private void calculatePositionDefense() {
		// This is set on every recompute, before the spot is known.
		gameControler.defensePlayerGetsSet = true;
		
		Vector3 startPosition = transform.position;
		float aimX;
		if(playerIsOnLeftSide == false)
			aimX = fieldLength;
		else
			aimX = -fieldLength;
		
		Vector3 aimPoint = new Vector3(aimX, transform.position.y, 0);
		transform.position = new Vector3(gameBall.transform.position.x, transform.position.y, gameBall.transform.position.z);
		transform.LookAt(aimPoint);

		transform.Translate(0, 0, 30);
		
		float borderX = 0;
		float borderZ = 0;
		switch(AiLevel) {
		case 1:
			borderX = Random.Range(-10f, 10f);
			// Int bounds here give 5..24 and 5..19 at levels 1 and 2. The other levels use float
			// ranges.
			borderZ = Random.Range(5, 25);
			break;
		case 2:
			borderX = Random.Range(-8f, 8f);
			borderZ = Random.Range(5, 20);
			break;
		case 3:
			borderX = Random.Range(-6f, 6f);
			borderZ = Random.Range(5f, 15f);
			break;
		case 4:
			borderX = Random.Range(-4f, 4f);
			borderZ = Random.Range(5f, 10f);
			break;
		case 5:
			borderX = Random.Range(-2f, 2f);
			borderZ = Random.Range(5f, 7f);
			break;
		}
		transform.Translate(borderX, 0, borderZ);
		
		float distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(gameBall.transform.position.x, gameBall.transform.position.z));
		// When the spot is within minDistanceFromBallDefense of the ball, the shortfall is applied
		// as a local -z step. For example, 10 - 7 gives a step of -3.
		if(distance < minDistanceFromBallDefense) {
			transform.Translate(0, 0, -(minDistanceFromBallDefense - distance));
		}
		
		// These are distances from the spot to the box edges in z and to the x edge.
		float differenceFromUpperBorder = penaltyBoxZ - transform.position.z;
		float differenceFromBottomBorder = penaltyBoxZ + transform.position.z;
		float differenceFromNegLeftBorder = -transform.position.x - penaltyBoxX;
		float differenceFromPosLeftBorder = transform.position.x - penaltyBoxX;
		// z and x
		if(transform.position.x < -penaltyBoxX || transform.position.x > penaltyBoxX) {
			// Adjustments happen only when x is outside ±penaltyBoxX while z is inside
			// ±penaltyBoxZ, and only at the player's own end. The spot then moves to whichever
			// edge is nearest. Equal distances match none of the strict tests and leave it
			// unchanged.
			if(transform.position.z < penaltyBoxZ) {
				if(transform.position.z > -penaltyBoxZ) {
					// outside the box at left goal
					if(playerIsOnLeftSide == true) {
						if(transform.position.x < -penaltyBoxX) {
							if(differenceFromNegLeftBorder < differenceFromUpperBorder &&
							   differenceFromNegLeftBorder < differenceFromBottomBorder) {
								// Example: x = -30, z = 5 gives distances 2.5 (x edge), 12.5
								// (upper) and 22.5 (lower). The x edge wins, and the spot moves
								// 2.5 to x = -27.5.
								transform.Translate(-(transform.position.x + penaltyBoxX), 0, 0, Space.World);
							}
							if(differenceFromUpperBorder < differenceFromNegLeftBorder &&
							   differenceFromUpperBorder < differenceFromBottomBorder) {
								transform.Translate(0, 0, -(transform.position.z - penaltyBoxZ), Space.World);
							}
							if(differenceFromBottomBorder < differenceFromNegLeftBorder &&
							   differenceFromBottomBorder < differenceFromUpperBorder) {
								transform.Translate(0, 0, -(transform.position.z + penaltyBoxZ), Space.World);
							}
						}
					}
					// outside the box at right goal 
					else {
						if(transform.position.x > penaltyBoxX) {
							if(differenceFromPosLeftBorder < differenceFromUpperBorder &&
							   differenceFromPosLeftBorder < differenceFromBottomBorder) {
								transform.Translate(-(transform.position.x - penaltyBoxX), 0, 0, Space.World);
							}
							if(differenceFromUpperBorder < differenceFromPosLeftBorder &&
							   differenceFromUpperBorder < differenceFromBottomBorder) {
								transform.Translate(0, 0, -(transform.position.z - penaltyBoxZ), Space.World);
							}
							if(differenceFromBottomBorder < differenceFromPosLeftBorder &&
							   differenceFromBottomBorder < differenceFromUpperBorder) {
								transform.Translate(0, 0, -(transform.position.z + penaltyBoxZ), Space.World);
							}
						}
					}
				}
			}
		}
		
		desiredPosition = transform.position;
		transform.position = startPosition;
		
		calculatedFinalPosition = true;

		return;
	}

	/// <summary>
	/// Animates the leg only while this player is active and not defending.
	/// </summary>
	public void rotateLeg() {
		if(playerNumber != gameControler.defensePlayer && playerNumber == gameControler.activePlayer) {
			// START DEPENG ON DISTANCE TO BALL
			if(offenseTimerAi > 0.2f) {
				// The target angle is -75 + 15·distance within 5 units. For example, at distance 2
				// it is -45, and at 5 it is 0.
				float distanceFromTheBall = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(gameBall.transform.position.x, gameBall.transform.position.z));
				if(distanceFromTheBall <= 5) {
					rotator = Mathf.Lerp(rotator, -75+distanceFromTheBall*15, Time.deltaTime * 8);
				} else {
					rotator = Mathf.Lerp(rotator, 0, Time.deltaTime * 8);
				}
			}
			// AIMING
			else {
				// In the last 0.2 s before the shot the leg swings to 15, or to 25 once
				// shotOnGoalIsAllowed exceeds 1.
				if(gameControler.shotOnGoalIsAllowed >1)  {
					rotator = Mathf.Lerp(rotator, 25, Time.deltaTime * 12);
				}
				else {
					rotator = Mathf.Lerp(rotator, 15, Time.deltaTime * 10);
				}
			}

			// sets rotation max to 30 degrees
			if(rotator > 30) {
				// Only the upper bound is clamped; negative angles pass through unchanged.
				rotator = 30;
			}
			
			transform.Find("playerCollider/Player/LegPivot").transform.localEulerAngles = new Vector3(0, -90, rotator);
		}
	}
}
