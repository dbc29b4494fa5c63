using UnityEngine;

/**
 * goal score check: sits on the trigger of a goal
 * 
 * when the ball enters the goal after the opening passes (shotOnGoalIsAllowed > 1) the player who attacks
 * this goal scores. player 1 defends the goal at negative x, the goals don't turn with the stadium
 * 
 * */
public class goalScoreCheck : MonoBehaviour {

	void OnTriggerEnter (Collider otherObject) {
		if(otherObject.transform.tag == "ball" && gameControler.shotOnGoalIsAllowed > 1)
		{
			int scorer = (transform.position.x < 0) ? 2 : 1;
			gameControler.score[scorer - 1]++;
			gameControler.lastPlayerWhoMadeAGoal = scorer;
			gameControler.messageString = "Tor";
			gameControler.messageCounter = 10;
			gameControler.playAnimation[scorer - 1] = true;
			gameControler.shotOnGoalIsAllowed = 0;
		}
	}
}
