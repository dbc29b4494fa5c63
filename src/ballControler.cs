using UnityEngine;

public class ballControler : MonoBehaviour
{
	public GameObject pathObject;
	public bool pathRenderer=true;
	public bool isFlying;
	public float spinPower;
	public Vector3 spinForce = Vector3.zero;
	private float pathTimer=0.2f;	//timer between pathrenderer objects
	private float minVelocity = 0.05f; //see checkside() for explanation
	private float minPositionY = 0.9662f;
	private int upperSide = 1; //see checkside() for explanation


	// Update is called once per frame
	void Update ()
	{
		if(pathRenderer && spinPower!=0)
		{
			pathTimer -= Time.deltaTime;
			if(pathTimer<=0)
			{
				Instantiate(pathObject,transform.position,Quaternion.identity);	//spawns a path marker
				pathTimer=0.2f;	//resets the timer until the pathrenderer object is repeated
			}
		}
		if(!gameControler.gamePaused)
		{
			checkSide();	//see function checkSide for an explanation
		}
		
		if(transform.position.y<-10)
		{
			transform.position = new Vector3(transform.position.x, 4, transform.position.z); //resets balls position
		}
		
		if(transform.position.z>500 || transform.position.z<-500 || transform.position.x>500 || transform.position.x<-500)
		{
			transform.position = new Vector3(0,5,0);	//resets balls position
		}
		
	}
	
	
	void OnCollisionEnter(Collision otherObject)	//remembers which player touched the ball last
	{
		if(otherObject.transform.tag=="playerCollider")
		{
			int playerNumber = otherObject.transform.parent.parent.parent.transform.GetComponent<playerControler>().playerNumber; // number of the player whose figure touched the ball
			gameControler.lastPlayerWhoTouchedTheBall = playerNumber;
		}
		if(otherObject.transform.tag=="goalKeeper")
		{
			bool keeperIsPlayer1 = otherObject.transform.parent.parent.parent.transform.GetComponent<goalKeeperScript>().isPlayer1; // keeper of player 1 or player 2
			gameControler.lastPlayerWhoTouchedTheBall = keeperIsPlayer1 ? 1 : 2;
		}
	}
	void OnCollisionStay(Collision otherObject)	//called while the ball keeps touching something
	{
		
		if(otherObject.transform.tag=="floor")
		{
			rigidbody.AddForce(spinForce*(spinPower*0.4f));	//applies the spin
			spinPower/=1.1f;	//slows down the spin
		}
		else
		{
			spinPower/=4;	//hitting other objects than the floor destroys the rotation
		}
		
		if(otherObject.transform.tag=="floor")
		{
			if( rigidbody.velocity.x < minVelocity && rigidbody.velocity.x > -minVelocity)	//if balls velocity = 0 and is flying
			{
				if(rigidbody.velocity.z < minVelocity && rigidbody.velocity.z > -minVelocity && isFlying)	
				{
					if(rigidbody.angularVelocity.x < minVelocity && rigidbody.angularVelocity.x > -minVelocity)	//if the rotation is 0 
					{
						if(rigidbody.angularVelocity.y < minVelocity && rigidbody.angularVelocity.y > -minVelocity)
						{
							if(rigidbody.angularVelocity.z < minVelocity && rigidbody.angularVelocity.z > -minVelocity && !gameControler.hitOutCollider) //only if the ball isnt out
							{
								ballHasLanded();	//reset ball
							}
						}
					
					}
				}	
			}
		}
	}
	
	void checkSide()
	{
		if(!isFlying)	//execute if the ball doens't fly
		{
			if( rigidbody.velocity.x < minVelocity && rigidbody.velocity.x > -minVelocity)	//if balls velocity = 0
			{																				//minVelocity so the ball dont need to stop, but be close to stopping
				if(rigidbody.velocity.z < minVelocity && rigidbody.velocity.z > -minVelocity)
				{
					if(rigidbody.angularVelocity.x < minVelocity && rigidbody.angularVelocity.x > -minVelocity)	//if the rotation is 0
					{
						if(rigidbody.angularVelocity.y < minVelocity && rigidbody.angularVelocity.y > -minVelocity)
						{
							if(rigidbody.angularVelocity.z < minVelocity && rigidbody.angularVelocity.z > -minVelocity)
							{
								//checks which side of the ball is up (black or white) the object (black and white are collider boxes) that has a larger y is the upper side (position wise)
								int playerWhoShouldBeActive = transform.Find("white").transform.position.y > transform.Find("black").transform.position.y ? 2 : 1;
								/* this is needed because after the ball stops rolling, it snaps 90deg sideways sometimes.
								 * it doesnt matter, what side is lower, the important part is that the side changed */
								if(upperSide != playerWhoShouldBeActive)
								{
									ballHasLanded();	//resets the ball
								}
							}
						}
					}
				}
			}
		}
	}
	
	
	
	
	public void ballHasLanded()
	{
		isFlying = false;
		spinPower=0;	//sets spinpower to zero, so pathrenderer stops spawning
		spinForce = Vector3.zero;
		
		rigidbody.velocity=new Vector3 (0,0,0);	//set velocity to zero
		rigidbody.angularVelocity=new Vector3 (0,0,0);	//set rotation to zero
		transform.position = new Vector3(transform.position.x,minPositionY,transform.position.z);	//sets the ball on the hight of the playing field
		
		//set player active
		int playerWhoShouldBeActive = transform.Find("white").transform.position.y > transform.Find("black").transform.position.y ? 2 : 1;
		upperSide = playerWhoShouldBeActive; 
		gameControler.activePlayer = playerWhoShouldBeActive;
		
		gameControler.cameraIsSet = false;			//cameraData script sets the camera in place
		gameControler.offenseCameraIsSet=false;
		gameControler.defenseCameraIsSet=false;
		
		gameControler.defensePlayer = playerWhoShouldBeActive;
		
		gameControler.offensePlayerIsSet=false;	//now the model making him bigger/small knows he has to change size
		gameControler.defensePlayerIsSet=false;	
		
		
	}
}
