using UnityEngine;

public class goalKeeperControls : MonoBehaviour
{
    //this script is enabled if one player game
    //cpu = not user controlled model of the keeper with ai script

    public bool isCPU; //cpu =player 2
    public Camera keeperControlCamera;

    public GUITexture moveButton;
    public GUITexture rotateButton;

    public bool isPlayer1;
    public bool isPlayer2;
    public Transform gameBall;
    private float distanceToBall;

    public GameObject transparentWall; //backup transparent wall for the goal

    public Texture2D button;

    private Vector2 tempTouch;
    private float moveFactorPlus;
    private float moveFactorMinus;
    private float newPosition;
    private Transform keeperCollider;
    private Transform keeperMesh;//goalkeeper mesh
    private float GuiScaleX;
    private float GuiScaleY;
    private Vector3 dir;
    private float displayedJumpAngle;
    public Quaternion rotation;
    private Touch touch;
    private string stringTest;

    private string dummyWord;
    private int dumyInt;

    private bool isGrabbed1;
    private bool isGrabbed2;

    private float buttonPosition;
    private float oldButton1Position;
    private float oldButton2Position;

    private Vector3 oldMousePosition;
    private bool readyToReset;

    private Vector2[] totalTouches;
    private int i;
    private Rect rect1;
    private Rect rect2;
    private bool touchGrabbed;
    private bool keeperInactive;
    public Transform ball1;
    public Transform ball2;

    private Vector2[] touchesPositionDelta;
    private Vector2[] touchesPosition;
    private float speed;
    private float rotateSpeed;
    private float publicDistance;

    private float maxPosition;
    private float minPosition;
    private float jumpAngle;
    private float touchMoveZaxis;

    private Vector2 oldFinger1Position;
    private Vector2 oldFinger2Position;

    private Vector3 startPosition;
    private Vector3 startPositionButton1;
    private Vector3 startPositionButton2;
    private bool cameraIsSet;
    private Ray ray;
    private RaycastHit hit;


    private GameObject floor;
    private Vector3 kameraStartPosition;
    private Quaternion kameraStartRotation;

    public GameObject stadionCheck;
    private float maxDistance;
    public Quaternion startrotation;



    void Start()   //included because it needs to be reset after game has been reloaded
    {
        startPosition = transform.position;
        startrotation = transform.rotation;

        if (!gameControler.isOnePlayerGame)//if there are two players
        {
            moveButton.enabled = false;
            rotateButton.enabled = false;	//no control buttons for the goalkeeper
            gameObject.GetComponent<goalKeeperScript>().enabled = true;//enable cpu   
            gameObject.GetComponent<goalKeeperScript>().isPlayerControled = false;
            enabled = false;
        }

        if (gameControler.activeStadion == 1 || stadionCheck.transform.tag == "stadion1")//if stadium 1 big one
        {
            maxDistance = 25;
        }
        if (gameControler.activeStadion == 2 || stadionCheck.transform.tag == "stadion2")
        {
            maxDistance = 15;
        }
        if (gameControler.activeStadion == 3 || stadionCheck.transform.tag == "stadion3")
        {
            maxDistance = 15;
        }

        kameraStartPosition = keeperControlCamera.transform.position; //kameraStartPosition is the position for the standing camera
        kameraStartRotation = keeperControlCamera.transform.rotation;		//rotation the players camera for control
		
		maxPosition=ball1.transform.position.y+1.5f;
		minPosition=ball1.transform.position.y-1.5f;
		startPositionButton1=ball1.transform.position;	//spawning position of the buttons
		startPositionButton2=ball2.transform.position;
		
		jumpAngle=0;
		
		touchesPositionDelta=new Vector2[3];	//new vector2 field with three entries
		touchesPosition=new Vector2[3];
		
		dummyWord="bla";
		rect1=new Rect (100,100,200,200);	//rect for the buttons(2 of them) with 200*200px Dimension
		rect2=new Rect (250,100,200,200);

        if (isCPU)	//player2 if alone
        {
            enabled = false;	//disable this script
            keeperControlCamera.enabled = false;	//disable the camera by this script (part of one players)
        }

        GuiScaleX = Screen.width / 600f;	//one resolution in portrait mode
        GuiScaleY = Screen.height / 280f;	//one resolutions in landscape mode (trade of between those)

        transform.rotation = Quaternion.identity;	//has no rotation (straight neutral position)
        dir = Vector3.zero;	//direction is zero
        keeperCollider = transform.Find("GoalkeeperCollider");	//has a own collider
        keeperMesh = transform.Find("GoalkeeperCollider/pivotObject/Cube");	//also has a own mesh (called cube because initially it had one)


        keeperInactive = true;	//doesn't play the game

        gameControler.humanKeeperEnabled = !isCPU;	//set humanKeeperEnabled means if it is a player or the ai

        keeperControlCamera.enabled = false;	//camera and buttons are disabled and get renabled when its the players turn (keeperinactive=false)
        moveButton.enabled = false;
        rotateButton.enabled = false;

        stringTest = "  ";
        floor = GameObject.FindGameObjectWithTag("floor");
    }




    // Update is called once per frame
    void Update()
    {
        if (floor.GetComponent<mainGUI>().halfTime && gameControler.gamePaused && !gameControler.tutorialMode) //if halftime== true and game is paused
        {
            moveButton.enabled = false;
            rotateButton.enabled = false;
        }

        if (gameControler.backToMenu)//when back to menu the buttons are hidden
        {
            moveButton.enabled = false;
            rotateButton.enabled = false;
        }



        if (!gameControler.gamePaused)
        {
            int playerThatIsPlaying = isPlayer1 ? 1 : 2;	//if there are two player use this int to player

            if (gameControler.defensePlayerIsSet && gameControler.defensePlayer == playerThatIsPlaying)
            {
                keeperInactive = false;	//activates keeper script below if player is active
            }
            else
            {
                keeperInactive = true;	//user doesnt controls keeper and the game plays on without him being disturbed
            }



            keeperCollider.transform.LookAt(new Vector3(-244, 0.5f, 0));   //the lower the 0.5f the shorter the player is when viewing
            //from the neutral position (so he jumps lower) in the other hand jumpAngle in the function below nullen the x-rotation. so now, if we are at 85 or higher
            // the top arm is moved backward. the most sidewards position is 70 so the bottom arm is moved 15 up. unitl the floor is reached. then the keeper turns 90deg with transform.LookAt



            //jumpAngle is used for the jump. if it passes the edge values it will reset the values to these edges
            if (jumpAngle > 85f)
            {
                jumpAngle = 85f;
            }
            if (jumpAngle < -85f)
            {
                jumpAngle = -85f;  //last position before turn
            }
            //may you wonder why 85 and not 90? if he is straight up (90) and you go against the tunring-is-not-finished upknock, he breaks his arm with his own hangs
            //over and over. the value 85 shortens the arm and he only gets pushed to the oop of the goal



            if (!keeperInactive)	//keeper can only go so far as the squre field in front of the goal
            {
                //initial messages for keeper
                if (gameControler.messageString != "Ecke" || !gameControler.inKeeperControlMode)
                    //makes messages appear and it moves the camera so that it doesnt show the corner messages
                {
                    keeperControlCamera.transform.rotation = kameraStartRotation;
                    keeperControlCamera.transform.position = Vector3.Lerp(keeperControlCamera.transform.position, new Vector3(kameraStartPosition.x, kameraStartPosition.y, 0), Time.deltaTime * 10);
                }



                gameControler.inKeeperControlMode = true;//user has has control


                if (!keeperControlCamera.enabled)
                {
                    keeperControlCamera.enabled = true;	//camera of the player is activated
                }


                if (floor.GetComponent<mainGUI>().activateKeeper)
                {
                    TouchManager();	//touch keeper movement controls
                }


                RestrainKeeperPosition();//restrains him to a certain position (rectangular field before the goal)

                if (gameControler.gamePaused && !gameControler.tutorialMode)	// in the main menu and halftime this disables GUI
                {

                    moveButton.enabled = false;
                    rotateButton.enabled = false;
                }
                else
                {
                    moveButton.enabled = true;
                    rotateButton.enabled = true;
                }



            }
            else
            {
                cameraIsSet = false;  //keeper is reset						
                gameControler.inKeeperControlMode = false;	//control mode is back to false (GUI is in player control)

                if (keeperControlCamera.enabled)
                {
                    keeperControlCamera.enabled = false;
                }

                moveButton.enabled = false;	//buttons at the bottom are deactivated
                rotateButton.enabled = false;

                transparentWall.renderer.enabled = true;//shows the transparent wall
            }

        }

        if (transform.position.y > 10 ||
			Mathf.Abs(transform.position.x) > 300 || Mathf.Abs(transform.position.z) > 100)
        {
            transform.position = startPosition;	//reset function for the keepers position and rotation 
            transform.rotation = startrotation;
        }

    }

    // unused by new GUI
    void OnGUI()
    {
    }

    void RestrainKeeperPosition()
    {

        float keeperDistance = 8.2f;
        float playerDistance = Vector3.Distance(keeperMesh.transform.position, new Vector3(-244, 0, 0));   //keepermesh center z axis can't pass the posts
        publicDistance = playerDistance;


        // this is x axis cap (far & near)

        if (playerDistance > maxDistance)
        {
            transform.Translate(new Vector3(-playerDistance + maxDistance, 0, 0));
        }

        else // if closer
        {
            transform.Translate(new Vector3(-playerDistance + maxDistance, 0, 0));
        }



        // these are the z axis cap
        if (transform.position.z > keeperDistance)
        {
            transform.Translate(0, 0, -transform.position.z + keeperDistance);
            moveFactorPlus = 0;
            moveFactorMinus = 0;
            touchMoveZaxis = 0;
        }


        if (transform.position.z < -keeperDistance)
        {
            transform.Translate(0, 0, -transform.position.z - keeperDistance);
            moveFactorMinus = 0;
            moveFactorPlus = 0;
            touchMoveZaxis = 0;
        }

    }







    void TouchManager()
    {
        speed = 0.06f;
        rotateSpeed = 8.5f;	//has to be so high becaue of the screen size resolution.
        if (Input.touchCount == 2)
        {
            speed = 0.03f;	//for controlls with two--
            rotateSpeed *= 0.5f;	 // fingers.
        }

        //----> Touch raytrace start

        int touchesToRead = Mathf.Min(Input.touchCount, touchesPosition.Length);
        for (int i = 0; i < touchesToRead; i++)	// the touches arrays only have room for 3 entries
        {
            touchesPosition[i] = Input.GetTouch(i).position;		//get position and deltaposition of the current touches
            touchesPositionDelta[i] = Input.GetTouch(i).deltaPosition;


            if (moveButton.HitTest(touchesPosition[0]))
            {
                stringTest = "HIT";
            }


            if (touchesPosition[0].x > Screen.width / 3.2f && touchesPosition[0].x < Screen.width / 1.4f// if touch is on left arm area (1st touch) and left of the right arms area)
                && moveButton.HitTest(touchesPosition[0]))
            {
                moveButton.transform.position = Vector2.Lerp(moveButton.transform.position,
                new Vector2(touchesPosition[0].x / Screen.width, moveButton.transform.position.y), Time.deltaTime * 10);
                //makes the display button move to the touch in the same animation as the player					
                ray = keeperControlCamera.ScreenPointToRay(Input.touches[0].position);//raytrace to the floor... 

                if (Physics.Raycast(ray, out hit, 100f))
                {
                    stringTest = "HIT";
                    transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x,
                    transform.position.y, hit.point.z), Time.deltaTime * 15);//where the ray hit the floor->move to raycast position
                }

            }

            if (rotateButton.HitTest(touchesPosition[1]))// right arm control
            {
                rotateButton.transform.position = Vector2.Lerp(rotateButton.transform.position,
                new Vector2(rotateButton.transform.position.x, touchesPosition[1].y / Screen.height), Time.deltaTime * 10);

                if (Input.touchCount == 2 && touchesPosition[1].x > Screen.width / 1.4f)	// < so only the 2nd finger thet is minimum two times from the screenend
                {																				// to the left has control. difference of 1/3
                    jumpAngle += touchesPositionDelta[1].y * rotateSpeed;
                }
            }

            if (touchesPosition[0].x > Screen.width / 1.4f && rotateButton.HitTest(touchesPosition[0]))	//raytrace and hittest on the buttons
            {
                rotateButton.transform.position = Vector2.Lerp(rotateButton.transform.position,
                new Vector2(rotateButton.transform.position.x, touchesPosition[0].y / Screen.height), Time.deltaTime * 10);
                //makes the display button move with the touch in the same animation as the player		
                jumpAngle += touchesPositionDelta[0].y * rotateSpeed; // adds up the deltaY to push the "jumpAngle" up or down (player jumps)
            }



            //SECOND FINGER 
            if (moveButton.HitTest(touchesPosition[1]) && Input.touchCount == 2)	// the if statements	
                if (touchesPosition[1].x > Screen.width / 3.2f && touchesPosition[1].x < Screen.width / 1.4f)	// are the same as in the first finger touch
                {
                    moveButton.transform.position = Vector2.Lerp(moveButton.transform.position,
                         new Vector2(touchesPosition[1].x / Screen.width, moveButton.transform.position.y), Time.deltaTime * 10);

                    ray = keeperControlCamera.ScreenPointToRay(Input.touches[1].position);
                    if (Physics.Raycast(ray, out hit, 100f))
                    {
                        stringTest = "HIT";
                        transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x,
                         transform.position.y, hit.point.z), Time.deltaTime * 10);
                        //moves the lerp function (if hit.point=3 then it slowly lerps to 3)
                    }
                }
        }
        //---> Touch raytrace end



        if (Input.touchCount == 0)	// jump is reduced back to neutral
        {
            jumpAngle = Mathf.Lerp(jumpAngle, 0, Time.deltaTime * 5);	//lerp from jumpAngle for the duration of the 1 frame
            if (Mathf.Abs(jumpAngle) < 0.2f)
            {
                jumpAngle = 0;
            }
            rotateButton.transform.position = Vector2.Lerp(rotateButton.transform.position,
            new Vector2(rotateButton.transform.position.x, 0.5f), Time.deltaTime * 5);
        }


        if (Input.touchCount == 1 && touchesPosition[0].x < Screen.width / 1.4f)
        {
            touchesPosition[1] = new Vector2(350, 0);	//in going from 2 to 1 finger the old second touch is cleared
            jumpAngle = Mathf.Lerp(jumpAngle, 0, Time.deltaTime * 5);	//and the keeper goes back to neutral
            rotateButton.transform.position = Vector2.Lerp(rotateButton.transform.position,
            new Vector2(rotateButton.transform.position.x, 0.5f), Time.deltaTime * 5);
        }

        displayedJumpAngle = jumpAngle;	//for display
        if (jumpAngle > 85f)	//setting this to 90 explodes the model
        {
            jumpAngle = 85f;
        }
        if (jumpAngle < -85)
        {
            jumpAngle = -85f;
        }

        keeperCollider.transform.Rotate(0, 0, jumpAngle, Space.Self);//up or down jump
        //relatively to the rotation formulas it changes the rotation for the box collider and the mesh with it
    }
}
