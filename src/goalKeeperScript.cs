/*
 * Runs a computer-controlled goalkeeper. Start picks a distance limit from the active stadium,
 * caches child transforms and the start pose, sets facing and difficulty level, then loads that
 * level's tuning. Each unpaused frame, Update counts down the reaction timer, moves the keeper
 * toward the ball's z, limits its distance from its goal point and its z range, pulls it back to
 * the start when the ball slows along x, and turns the collider toward the goal point. stopKeeper,
 * goalKeeperSpeed and canRotate are shared between these steps, so their call order decides which
 * value the next frame sees.
 */
using UnityEngine;

public class goalKeeperScript : MonoBehaviour {

	public bool isPlayer1, isPlayer2;
	public bool isPlayerControled;
	public bool canRotate; 
	Vector3 startPosition = Vector3.zero;
	float playerLookAt;
	Transform keeperCollider;
	Transform keeperMesh;
	float distance;
	float reaction;
	public bool readyToGenerateRandomValues;
	float goalKeeperRandomOffset;
	float goalKeeperSpeed;
	float reactionTimer;
	float goalKeeperOffsetMin, goalKeeperOffsetMax;
	public bool startTimer;
	bool keeperInactive;
	bool stopKeeper;
	float maxPositionLevel;
	public int level;
	bool readToBeSet;
	public Transform gameBall;
	float goalKeeperSpeedMin,goalKeeperSpeedMax;
	float maxDistance;
	float prevSpeed;
	float goalKeeperReactionTimeMin, goalKeeperReactionTimeMax;
	float resetValue;
	float maxPositionZ;
	float tempgoalkeeperspeed;
	public GameObject stadionCheck;
	public Quaternion startrotation;

	int randomNumber;
	float distanceToBall;
	// Use this for initialization
	void Start () {
		// The three checks are independent, so a later match overwrites an earlier one; if none
		// match, maxDistance stays 0.
		if(gameControler.activeStadion ==1|| stadionCheck.transform.tag=="stadion1")
			maxDistance =25f;
		if (gameControler.activeStadion ==2|| stadionCheck.transform.tag=="stadion2")
			maxDistance =13.8f;
		if(gameControler.activeStadion ==3|| stadionCheck.transform.tag=="stadion3")
			maxDistance =15f;

		// keeperCollider is turned by lookAtfunction, and keeperMesh's position feeds the distance
		// check in RestrainKeeperPosition.
		keeperCollider = transform.FindChild ("GoalkeeperCollider");
		keeperMesh = transform.Find ("GoalkeeperCollider/pivotObject/keeper2");
		startPosition = transform.position;
		startrotation = transform.rotation;
		
		if(isPlayer1){
			playerLookAt = -50.34f;
			// In a one-player game the player-1 keeper is human-controlled, so the script disables
			// itself and Update stops running for it.
			if(gameControler.isOnePlayerGame){
				isPlayerControled = true;
				level=0;
				enabled=false;
			}else{
				isPlayerControled = false;
				level = gameControler.player1.keeperAi;
			}
		}
		if(isPlayer2){
			playerLookAt = 50.34f;
			isPlayerControled = false;
			level = gameControler.player2.keeperAi;
		}
		
		// setKIvalues must follow the level assignment; level 0 or any value outside 1–5 leaves
		// all tuning at 0. The timer then starts at the level's reaction, e.g. 0.08 s for level 3.
		setKIvalues ();
		reactionTimer = reaction;
	}
	
	// Update is called once per frame
	void Update () {
		if(!gameControler.gamePaused){
			canRotate =false;
			if(readyToGenerateRandomValues){
				reactionTimer -=Time.deltaTime;
				stopKeeper=false;
			}
			PositionGoalkeeper();
			RestrainKeeperPosition();
			ResetGoalkeeper();
			lookAtfunction();
		}
		// This bounds check runs even while paused: a keeper above y 10, beyond |x| 300 or beyond
		// |z| 100 snaps back to its start pose.
		if(transform.position.y>10 ||
		  Mathf.Abs(transform.position.x)>300 ||Mathf.Abs(transform.position.z)>100){
			transform.position=startPosition;
			transform.rotation =startrotation;
		}
		// Computed at the end of the frame, so PositionGoalkeeper reads the previous frame's
		// distance.
		distanceToBall =Vector3.Distance(transform.position,gameBall.transform.position);
	}

	/**
	 *This is for positioning the goalkeeper based on the ball position constantly,
	 *but with a timer for a slow reaction 
	 */
	void PositionGoalkeeper(){
		// Integer result 0–9; only 8 and 9 pass the 7.5 test below, so the pivot may rotate on
		// about one frame in five.
		randomNumber =Random.Range(0,10);
		if(!stopKeeper){		
		// The keeper reacts only while the ball's |x| is smaller than its own and the ball is
		// within 200 units.
		if(Mathf.Abs(gameBall.transform.position.x)< Mathf.Abs(transform.position.x) && distanceToBall<200){
			
			if(randomNumber>7.5f){
				transform.Find ("GoalkeeperCollider/pivotObject").GetComponent<rotateScript>().canRotate=true;
			}else{
				transform.Find ("GoalkeeperCollider/pivotObject").GetComponent<rotateScript>().canRotate=false;
			}
			
			distance =Vector3.Distance(transform.position,gameBall.position);
		
		// The timer only counts down while readyToGenerateRandomValues is set, so movement waits
		// for that flag, the delay and an active keeper.
		if(reactionTimer <=0 && !keeperInactive){
			
			
				// The target keeps x at 33 and y unchanged and follows ball z plus the offset; at
				// 60 fps with speed 8 the keeper closes about 0.13 of the gap per frame.
				transform.position =Vector3.Lerp(transform.position,new Vector3(33,transform.position.y,gameBall.transform.position.z+goalKeeperRandomOffset),Time.deltaTime*goalKeeperSpeed);
		
			
			readyToGenerateRandomValues=false;
			
			// A ball almost stopped along x rearms the reaction delay.
			if(Mathf.Abs(gameBall.rigidbody.velocity.x)<0.1f){
				reactionTimer =reaction;
			}
		}
		}}
		// The keeper stays inactive until a defense player is set, then wakes when its own side
		// defends or the ball's x speed exceeds 0.5.
		if(!gameControler.defensePlayerIsSet)
			keeperInactive = true;
		
		if(gameControler.defensePlayerIsSet && isPlayer1 && gameControler.defensePlayer==1)
			keeperInactive=false;
			
		if(gameControler.defensePlayerIsSet && isPlayer2 && gameControler.defensePlayer==2)
			keeperInactive=false;
			
			
		if(Mathf.Abs(gameBall.rigidbody.velocity.x)>0.5f)
			keeperInactive=false;
	}
	
	void RestrainKeeperPosition(){
		
		maxPositionZ = maxPositionLevel;
		
		if(isPlayer2)
			distance =Vector3.Distance(keeperMesh.position,new Vector3(244,0,0));
		if(isPlayer1)
			distance =Vector3.Distance(keeperMesh.position,new Vector3(-244,0,0));
	
		// Shifts the keeper along its local x by maxDistance minus distance, e.g. a distance of 27
		// with limit 25 moves it by -2.
		if(distance>maxDistance)
			transform.Translate(new Vector3( - distance +maxDistance,0,0));
		else
			transform.Translate(new Vector3( - distance+maxDistance,0,0));
		
		
		// Past the z limit the keeper is stopped, its speed zeroed and canRotate set;
		// tempgoalkeeperspeed restores the speed otherwise. For player 2, z 8 with limit 7
		// translates by 1 on local z; player 1's checks use the negated amount.
		if(transform.position.z>maxPositionZ && isPlayer2){
			stopKeeper=true;
			transform.Translate(0,0,transform.position.z -maxPositionZ);
			goalKeeperSpeed=0;
			canRotate=true;	
		}
		else{
			goalKeeperSpeed=tempgoalkeeperspeed;	
			stopKeeper=false;	
		}
		if(transform.position.z<-maxPositionZ && isPlayer2){
			stopKeeper=true;
			transform.Translate(0,0,transform.position.z +maxPositionZ);
			canRotate=true;
			goalKeeperSpeed=0;
		}	
		else{
			goalKeeperSpeed=tempgoalkeeperspeed;	 
			stopKeeper=false;
		}

		if(transform.position.z>maxPositionZ && isPlayer1){
			stopKeeper=true;
			transform.Translate(0,0,-transform.position.z +maxPositionZ);
			canRotate=true;	
			goalKeeperSpeed=0;
		}
		else{
			goalKeeperSpeed=tempgoalkeeperspeed;	
			stopKeeper=false;	
		}
		if(transform.position.z<-maxPositionZ && isPlayer1){	
			stopKeeper=true;
			transform.Translate(0,0,-transform.position.z -maxPositionZ);
			canRotate=true;
			goalKeeperSpeed=0;

		}	
		else{
			goalKeeperSpeed=tempgoalkeeperspeed;		
			stopKeeper=false;
		}
	}
	
	
	void ResetGoalkeeper(){
		// Below an x speed of 0.5 the keeper eases back to its start at a fraction of deltaTime*2
		// per frame, and once its rounded x equals the start's, the pivot rotates back.
		if(Mathf.Abs(gameBall.rigidbody.velocity.x) < 0.5f){
			stopKeeper=true;
			canRotate=false;
			
			transform.position =Vector3.Lerp(transform.position,startPosition,Time.deltaTime*2);
			
			if(Mathf.Round(transform.position.x)==Mathf.Round(startPosition.x)){
				transform.Find ("GoalkeeperCollider/pivotObject").GetComponent<rotateScript>().RotateBack();
			}
		}
	}
	
	void GenerateRandomValues(){
		// Draws offset, speed and reaction from the min/max ranges and restarts the timer with the
		// new delay.
		goalKeeperRandomOffset =Random.Range(goalKeeperOffsetMin,goalKeeperOffsetMax);
		goalKeeperSpeed = Random.Range(goalKeeperSpeedMin,goalKeeperSpeedMax);
		prevSpeed = goalKeeperSpeed;
		reaction =Random.Range(goalKeeperReactionTimeMin,goalKeeperReactionTimeMax);
		reactionTimer = reaction;
		
		readyToGenerateRandomValues =false;
	}

	void setKIvalues(){

		// Across levels 1–5 the z limit grows or holds (6.4 to 9), offset and delay shrink to 0
		// and speed rises from 5 to 18; tempgoalkeeperspeed keeps the speed that
		// RestrainKeeperPosition restores after zeroing it.
		if(level==1){
			//katastrofal
			maxPositionLevel=6.4f;	
			goalKeeperRandomOffset =3.5f;
			reaction =0.2f;
			goalKeeperSpeed =5;
			tempgoalkeeperspeed=5;
		}
		if(level==2){
			//anfängliche Liga
			maxPositionLevel=6.7f;
			goalKeeperRandomOffset =2.8f;
			reaction =0.1f;
			goalKeeperSpeed=6;
			tempgoalkeeperspeed=6;
		}
		if(level==3){
			//mittlere Liga
			maxPositionLevel=7;
			goalKeeperRandomOffset =1.5f;
			reaction =0.08f;
			goalKeeperSpeed =8;
			tempgoalkeeperspeed=8;
		}
		if(level==4){
			//Bundesliga
			maxPositionLevel=9f;
			goalKeeperRandomOffset =0.9f;
			reaction =0.05f;
			goalKeeperSpeed =9;
			tempgoalkeeperspeed=9;
		}
		if(level==5){
			//Weltmeister
			maxPositionLevel=9f;
			goalKeeperRandomOffset =0f;
			reaction =0;
			goalKeeperSpeed =18;
			tempgoalkeeperspeed=18;
		}
	}

	void lookAtfunction(){
		
		// Each frame the collider faces the goal point on its own side at height 0.5.
		if(isPlayer2)
			keeperCollider.transform.LookAt(new Vector3(244,0.5f,0));	
				
		if(isPlayer1)
			keeperCollider.transform.LookAt(new Vector3(-244,0.5f,0));	
	}
}
