using UnityEngine;

public class cameraSmoothFollow : MonoBehaviour {

	public Transform staticCameraPosition;	//where the camera is placed to be static
	public Transform gameBall;				//the ball

	private Vector3 resetPosition;//where the camera is placed to be able to move

	public float cameraSpeed=1; // speed where the camera changes its placement to the new player (when possession changes)
	public bool offenseCamera=true;//is this the offense camera?
	
	void Start () {
		resetPosition=staticCameraPosition.position;	//sets the restposition to the staticcamera placement
		transform.position=staticCameraPosition.position;	//and the camera to this place
		//setting the camera view on the so set peopel position
		if(offenseCamera)
		{
			transform.LookAt(transform.parent.transform.position + new Vector3(0,0,2));
		}
		else
		{
			transform.LookAt(transform.parent.transform );
		}	
	}
	void LateUpdate () {

		transform.position=resetPosition;	//so that the moving platform doesnt have any effect on the camera
		
		if(offenseCamera)
		{
			transform.position=Vector3.Slerp(transform.position,staticCameraPosition.position,Time.deltaTime * (cameraSpeed*2));  
			//sets the camera to its new position with a certain speed (long pass, ...)
			
			//first if clause is if the y the ball is ABOVE the lookatobject, if so the camera tries to look where the ball is
			//if the ball flies too low, the else clause get executed and the camera stays were it is
			if(gameBall.transform.position.y - 5 > transform.parent.Find("cameraData").Find("staticCameraLookAtOffense").transform.position.y) 
			{
				transform.LookAt(new Vector3(transform.parent.Find("cameraData").Find("staticCameraLookAtOffense").transform.position.x,
					gameBall.transform.position.y - 5,  //this is the part were the camera should look
					transform.parent.Find("cameraData").Find("staticCameraLookAtOffense").transform.position.z));
				
			}
			else //if the ball is otherwise too low, the camera stays its placement
			{
				transform.LookAt(transform.parent.Find("cameraData").Find("staticCameraLookAtOffense").transform);	
			}
	
		}
		else	//this is the goalkeeper camera
		{
			transform.position=Vector3.Slerp(transform.position,staticCameraPosition.position,Time.deltaTime * (cameraSpeed*2.5f));	//sets the camera 	
			//to its new position with a certain speed (long pass, ...)
			transform.LookAt(transform.parent.transform );	//makes the camera look to the defense player
		}	
		resetPosition=transform.position;	//remembers the position for the next frame
		//the resetPosition is not directly the new position, so there is a smoothing delay/effect 

	}
}
