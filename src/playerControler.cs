/*
 * Drives one of the two match players. At start it recolors the model from the player's color
 * code. Each frame it pins the player's height, sets up cameras and starting spots after the ball
 * lands, and turns mouse drags into moves and turns around the ball; for AI levels above zero the
 * AI routines do this instead. Both players share turn state through gameControler flags
 * (activePlayer, defensePlayer, defensePlayerIsSet, offensePlayerIsSet and the camera flags), and
 * setCamera places the defender before the attacker. Countdown timers hand the turn over when they
 * run out, and a flagged animation pauses play, swaps in an animated copy of the player and fades
 * the screen through OnGUI.
 */
using UnityEngine;

public class playerControler : playerControllerAI
{
    /// <summary>
    /// Countdown images that OnGUI draws for the whole seconds left; the offense countdown reuses
    /// these same textures.
    /// </summary>
    public Texture defenseTimer0Sec;
    public Texture defenseTimer1Sec;
    public Texture defenseTimer2Sec;
    public Texture defenseTimer3Sec;
    public Texture defenseTimer4Sec;
    /// <summary>
    /// Length of the current animation, saved in startAnimation so OnGUI can tell how far the
    /// fade-in has gone.
    /// </summary>
    private float maxAnimationTimer;
    public float x;
    public float y;
    public float xScale;
    public float yScale;
    /// <summary>
    /// Ratio of the current screen to an 800 by 450 layout, refreshed in every Update. At 1600 by
    /// 900 both values are 2, so a countdown box is drawn 206 by 146 pixels.
    /// </summary>
    private float guiScaleX;
    private float guiScaleY;

    /// <summary>
    /// Looks up child transforms and cameras by fixed hierarchy paths, so renaming any of those
    /// children breaks startup. The AI level and color code come from the player entry on
    /// gameControler that matches playerNumber.
    /// </summary>
    void Start()
    {
        transformSpin = transform.Find("playerCollider").transform.Find("spinPosition").transform;
        playerCameraOffense = transform.Find("playerCameraOffense").camera;
        playerCameraDefense = transform.Find("playerCameraDefense").camera;

        // Player 1 is the left-side player. This flag picks which penalty box the defense rules
        // keep this player out of.
        playerIsOnLeftSide = (playerNumber == 1);

        if (playerNumber == 1)
        {
            AiLevel = gameControler.player1.playerAi;
        }
        else
        {
            AiLevel = gameControler.player2.playerAi;
        }

        // Parses the four colors once; startAnimation repeats the same parse for the animated
        // copy.
        Color[] tempColors;
        if (playerNumber == 1)
        {
            tempColors = setColor(gameControler.player1.colorCode);
        }
        else
        {
            tempColors = setColor(gameControler.player2.colorCode);
        }

        // Each body part gets the four colors in its _Color1 to _Color4 shader slots.
        // renderer.material gives the renderer its own material instance, so these changes stay on
        // this player.
        transform.Find("playerCollider/Player/Player/shortsLeft").renderer.material.SetColor("_Color4", tempColors[3]);
        transform.Find("playerCollider/Player/Player/shortsLeft").renderer.material.SetColor("_Color3", tempColors[2]);
        transform.Find("playerCollider/Player/Player/shortsLeft").renderer.material.SetColor("_Color2", tempColors[1]);
        transform.Find("playerCollider/Player/Player/shortsLeft").renderer.material.SetColor("_Color1", tempColors[0]);

        transform.Find("playerCollider/Player/Player/legLeft").renderer.material.SetColor("_Color4", tempColors[3]);
        transform.Find("playerCollider/Player/Player/legLeft").renderer.material.SetColor("_Color3", tempColors[2]);
        transform.Find("playerCollider/Player/Player/legLeft").renderer.material.SetColor("_Color2", tempColors[1]);
        transform.Find("playerCollider/Player/Player/legLeft").renderer.material.SetColor("_Color1", tempColors[0]);

        transform.Find("playerCollider/Player/LegPivot/Player_Leg/shortsRight").renderer.material.SetColor("_Color4", tempColors[3]);
        transform.Find("playerCollider/Player/LegPivot/Player_Leg/shortsRight").renderer.material.SetColor("_Color3", tempColors[2]);
        transform.Find("playerCollider/Player/LegPivot/Player_Leg/shortsRight").renderer.material.SetColor("_Color2", tempColors[1]);
        transform.Find("playerCollider/Player/LegPivot/Player_Leg/shortsRight").renderer.material.SetColor("_Color1", tempColors[0]);

        transform.Find("playerCollider/Player/LegPivot/Player_Leg/legRight").renderer.material.SetColor("_Color4", tempColors[3]);
        transform.Find("playerCollider/Player/LegPivot/Player_Leg/legRight").renderer.material.SetColor("_Color3", tempColors[2]);
        transform.Find("playerCollider/Player/LegPivot/Player_Leg/legRight").renderer.material.SetColor("_Color2", tempColors[1]);
        transform.Find("playerCollider/Player/LegPivot/Player_Leg/legRight").renderer.material.SetColor("_Color1", tempColors[0]);

        transform.Find("playerCollider/Player/Player/shirt").renderer.material.SetColor("_Color4", tempColors[3]);
        transform.Find("playerCollider/Player/Player/shirt").renderer.material.SetColor("_Color3", tempColors[2]);
        transform.Find("playerCollider/Player/Player/shirt").renderer.material.SetColor("_Color2", tempColors[1]);
        transform.Find("playerCollider/Player/Player/shirt").renderer.material.SetColor("_Color1", tempColors[0]);

        // The animation prefab is recolored through sharedMaterials, which edits the material
        // assets themselves rather than per-object copies. Only slots 1, 4 and 6 of the hips
        // renderer are changed.
        animationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[1].SetColor("_Color4", tempColors[3]);
        animationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[1].SetColor("_Color3", tempColors[2]);
        animationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[1].SetColor("_Color2", tempColors[1]);
        animationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[1].SetColor("_Color1", tempColors[0]);

        animationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[4].SetColor("_Color4", tempColors[3]);
        animationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[4].SetColor("_Color3", tempColors[2]);
        animationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[4].SetColor("_Color2", tempColors[1]);
        animationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[4].SetColor("_Color1", tempColors[0]);

        animationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[6].SetColor("_Color4", tempColors[3]);
        animationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[6].SetColor("_Color3", tempColors[2]);
        animationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[6].SetColor("_Color2", tempColors[1]);
        animationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[6].SetColor("_Color1", tempColors[0]);

        // Runs last, so the spin point is placed only after transformSpin has been found.
        initializePlayer();
    }

    /// <summary>
    /// Per-frame driver. Only the player whose number equals activePlayer reads the mouse or runs
    /// AI. The other player still pins its height, may run setCamera, aims its defense camera and
    /// runs its own animation countdown.
    /// </summary>
    void Update()
    {
        guiScaleX = Screen.width / 800.0f;  //Gui scale works proportional to 800 x 450 screen size
        guiScaleY = Screen.height / 450.0f;

        // Play logic runs when unpaused, or while paused if the attacker has not yet clicked to
        // start (offensePlayerGetsSet false), or in tutorial mode. The animation block below runs
        // in every case.
        if (!gameControler.gamePaused || (gameControler.gamePaused && !gameControler.offensePlayerGetsSet) || 
            (gameControler.gamePaused && gameControler.tutorialMode))
        {

            // Puts the body back at a fixed height every frame, whatever the drags or LookAt calls
            // did.
            if (transform.position.y != 2.442235f)
            {
                transform.position = new Vector3(transform.position.x, 2.442235f, transform.position.z);
            }
            // Each player keeps calling setCamera until cameraIsSet turns true. Before the
            // defender is set, the attacker's call leaves its cameras alone until the defender's
            // call has set defenseCameraIsSet.
            if(!gameControler.cameraIsSet && !gameControler.gamePaused)
            {
                setCamera();
                setArrowAndSpinPosition();
            }
            if (playerNumber == gameControler.activePlayer)
            {           
                // AI level 0 means mouse control.
                if (AiLevel == 0)
                {
                    updateMovement();
                    setArrowAndSpinPosition();                    
                    // Storing the mouse position after the drag makes each drag step use only this
                    // frame's mouse movement.
                    oldMousePosition = Input.mousePosition;
                }
                //AI  player control
                else if(!gameControler.gamePaused)
                {
                    // AI moves happen only while unpaused, and only under the same phase
                    // conditions that updateMovement uses for human input.
                    if(gameControler.defensePlayer != playerNumber && gameControler.defensePlayerIsSet && !gameControler.offensePlayerIsSet)
                    {
                        dragMoveOffenseAI();
                        
                    }
                    else if(gameControler.defensePlayer == playerNumber && !gameControler.defensePlayerIsSet && !gameControler.offensePlayerIsSet)
                    {
                        dragMoveDefenseAI();
                    }
                }
                // Runs after the move, so the player faces the ball at the end of each frame. The
                // drag code relies on this for its local forward axis.
                rotatePlayerToBall();
            }
            // The defense camera is aimed at the player every frame, for both players.
            transform.Find("playerCameraDefense").transform.LookAt(transform);
            
        }
        // playAnimation holds one flag per player, indexed by playerNumber minus 1. The first
        // frame with the flag set starts the animation, and later frames count it down.
        if(gameControler.playAnimation[playerNumber - 1])
        {
            if(!animationInitialized)
            {
                startAnimation();
            }
            else
            {
                // Once the countdown reaches zero or below, endAnimation clears both players'
                // flags.
                animationTimer = animationTimer - Time.deltaTime;
                if(animationTimer <= 0)
                {
                    endAnimation();
                }
            }
        }        
    }

    /// <summary>
    /// Resets per-turn state: no grab, body rotation straight, spin point on the ball, a full
    /// defense timer and a 25 s offense timer. setCamera calls this after placing the player, so
    /// each new turn starts with fresh timers.
    /// </summary>
    private void initializePlayer()
    {
        isGrabbed = playerDataBase.grabState.none;
        oldMousePosition = Vector3.zero;
        transform.Find("playerCollider").transform.localRotation = Quaternion.identity;
        transformSpin.position = gameBall.transform.position;
        defenseTimer = maxDefenseTimer;
        offenseTimer = 25.0f;
        defenseTimerActivated = false;
        lastFramePos = transform.position;
        animationInitialized = false;
        calculatedFinalPosition = false;
    }

    /// <summary>
    /// Parses a color code made of four r-g-b groups separated by underscores, each channel a
    /// float, with alpha forced to 1. For example, "1-0-0_0-1-0_0-0-1_1-1-1" gives red, green, blue
    /// and white. Fewer than four groups or three channels throws an index error, a non-number
    /// throws from float.Parse, and groups after the fourth are ignored.
    /// </summary>
    private Color[] setColor(string newColor)
    {
        Color[] newColors = new Color[4];       

        string[] allColors = newColor.Split('_');

        for (int i = 0; i < 4; i++)
        {
            string[] singleColor = allColors[i].Split('-');
            newColors[i].r = float.Parse(singleColor[0]);
            newColors[i].g = float.Parse(singleColor[1]);
            newColors[i].b = float.Parse(singleColor[2]);
            newColors[i].a = 1.0f;
        }

        return newColors;
    }

    /// <summary>
    /// Pauses the game and replaces the visible player with a recolored animated copy. The copy's
    /// camera is turned on, both player cameras and the shadow projector are turned off, and every
    /// renderer under Player is hidden. endAnimation destroys the copy and restores the shadow, the
    /// renderers and, through setCamera, the cameras.
    /// </summary>
    private void startAnimation()
    {
        animationInitialized = true;
        gameControler.gamePaused = true;
        // The animation runs 0.1 s shorter than gameControler.animationTimer. Its length is also
        // saved in maxAnimationTimer for the fade in OnGUI.
        animationTimer = gameControler.animationTimer - 0.1f;
        maxAnimationTimer = animationTimer;

        Color[] tempColors;
        if (playerNumber == 1)
        {
            tempColors = setColor(gameControler.player1.colorCode);
        }
        else
        {
            tempColors = setColor(gameControler.player2.colorCode);
        }

        // The copy is spawned at the player's current position and rotation and kept in
        // loadedAnimationAsset, so endAnimation can destroy it.
        loadedAnimationAsset = Instantiate(animationAsset, transform.position, transform.rotation) as GameObject;

        loadedAnimationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[1].SetColor("_Color4", tempColors[3]);
        loadedAnimationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[1].SetColor("_Color3", tempColors[2]);
        loadedAnimationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[1].SetColor("_Color2", tempColors[1]);
        loadedAnimationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[1].SetColor("_Color1", tempColors[0]);

        loadedAnimationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[4].SetColor("_Color4", tempColors[3]);
        loadedAnimationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[4].SetColor("_Color3", tempColors[2]);
        loadedAnimationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[4].SetColor("_Color2", tempColors[1]);
        loadedAnimationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[4].SetColor("_Color1", tempColors[0]);

        loadedAnimationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[6].SetColor("_Color4", tempColors[3]);
        loadedAnimationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[6].SetColor("_Color3", tempColors[2]);
        loadedAnimationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[6].SetColor("_Color2", tempColors[1]);
        loadedAnimationAsset.transform.Find("Armature_Player/hips").renderer.sharedMaterials[6].SetColor("_Color1", tempColors[0]);

        loadedAnimationAsset.animation.Play("Player_Animation01_Miro");

        loadedAnimationAsset.transform.Find("Armature_Player/animationCamera").camera.enabled = true;
        transform.Find("playerCollider/playerShadow").GetComponent<Projector>().enabled = false;
        playerCameraOffense.enabled = false;
        playerCameraDefense.enabled = false;

        // Only renderers are hidden; the player object and its colliders stay active.
        setRenderer(transform.Find("playerCollider/Player").transform, false);
    }

    /// <summary>
    /// Restores play. The ball is put at x 0, z 0 and height 0.7, cameras and positions are reset
    /// through setCamera, and both players' animation flags are cleared, so a flag set for either
    /// player ends here.
    /// </summary>
    private void endAnimation()
    {
        gameBall.transform.position = new Vector3(0,0.7f,0);
        setCamera();
        // This comes after setCamera, so the game leaves the animation unpaused even in the
        // two-player case where setCamera pauses it.
        gameControler.gamePaused = false;
        gameControler.playAnimation[0] = false;
        gameControler.playAnimation[1] = false;

        Destroy(loadedAnimationAsset);

        animationInitialized = false;
        transform.Find("playerCollider/playerShadow").GetComponent<Projector>().enabled = true;

        setRenderer(transform.Find("playerCollider/Player").transform, true);
    }

    /// <summary>
    /// Walks the whole subtree below parentObject depth first and sets enabled on every renderer it
    /// finds. The parent's own renderer is not touched.
    /// </summary>
    private void setRenderer(Transform parentObject, bool activate)
    {
        foreach (Transform child in parentObject)
        {
            if (child.renderer != null)
            {
                child.renderer.enabled = activate;
            }        
            if(child.GetChildCount() > 0)
            {
                setRenderer(child, activate);
            }
        }
    }

    /// <summary>
    /// Mouse input for the active human player, and the branch taken depends on the phase. The
    /// attacker moves or turns while the defender is set and the attacker is not, and the defender
    /// moves before either one is set. Each branch also runs a countdown that ends the turn once it
    /// drops below zero.
    /// </summary>
    private void updateMovement()
    {
        // While offensePlayerGetsSet is false, any mouse press unpauses the game. This is how a
        // two-player turn paused by setCamera gets started.
        if (Input.GetMouseButton(0) && !gameControler.offensePlayerGetsSet)
        {
            gameControler.gamePaused = false;
            gameControler.offensePlayerGetsSet = true;
        }

        // Only a press that begins with nothing grabbed can pick a stick.
        if (Input.GetMouseButtonDown(0) && isGrabbed == playerDataBase.grabState.none)
        {
            grab();
        }

        if(gameControler.defensePlayer != playerNumber && gameControler.defensePlayerIsSet && !gameControler.offensePlayerIsSet)   
        {
            if(!gameControler.gamePaused)      
            {
                // The offense timer counts down only while unpaused.
                offenseTimer -= Time.deltaTime;
            } 
            // Running out of offense time counts as a foul. The ball is flipped 180 degrees about
            // its own x axis, all phase and camera flags are cleared so setCamera runs again, and
            // shotOnGoalIsAllowed goes up by one. The turn then goes to the player picked below,
            // who becomes both the active player and the defense player.
            if(offenseTimer < 0)
            {
                gameBall.transform.Rotate(new Vector3(180,0,0),Space.Self);
                offenseTimer = 25.0f;
                gameControler.cameraIsSet = false;
                gameControler.defenseCameraIsSet = false;
                gameControler.offenseCameraIsSet = false;
                gameControler.offensePlayerIsSet = false;
                gameControler.defensePlayerIsSet = false;
                gameControler.shotOnGoalIsAllowed++;

                // Picks player 2 if the ball's "white" child is above its "black" child;
                // otherwise, including equal heights, it picks player 1.
                int playerWhoShouldBeActive = (gameBall.transform.Find("white").transform.position.y > gameBall.transform.Find("black").transform.position.y) ? 2 : 1;
                gameControler.activePlayer = playerWhoShouldBeActive;
                gameControler.defensePlayer = playerWhoShouldBeActive;

                gameControler.messageString = "Foul";
                gameControler.messageCounter = 10;
            }

            // Holding the button keeps dragging with whatever grab picked on the press.
            if (Input.GetMouseButton(0))
            {
                if(isGrabbed == playerDataBase.grabState.move)
                {
                    dragMoveOffense();
                }
                else if(isGrabbed == playerDataBase.grabState.rotate)
                {
                    dragRotate();
                }
            }
        }
        else if(gameControler.defensePlayer == playerNumber && !gameControler.defensePlayerIsSet && !gameControler.offensePlayerIsSet)
        {
            // The defense timer runs only after the defender has grabbed a stick (grab sets
            // defenseTimerActivated), and defensePlayerGetsSet mirrors whether it is running.
            if (defenseTimerActivated)
            {
                defenseTimer -= Time.deltaTime;
                gameControler.defensePlayerGetsSet = true;
            }
            else
            {
                gameControler.defensePlayerGetsSet = false;
            }
            // The defender can only move, not rotate.
            if (Input.GetMouseButton(0) && isGrabbed == playerDataBase.grabState.move)
            {
                dragMoveDefense();
            }

            // When time runs out, the defender is fixed in place, the turn passes to the other
            // player and the camera flags are cleared, so both players' setCamera calls run again
            // for the offense phase.
            if (defenseTimer < 0)
            {
                gameControler.defensePlayerIsSet = true;
                defenseTimer = maxDefenseTimer;
                defenseTimerActivated = false;
                gameControler.activePlayer = (playerNumber == 1) ? 2 : 1;
                gameControler.cameraIsSet = false;
                gameControler.defenseCameraIsSet = false;
                gameControler.offenseCameraIsSet = false;

            }
        }
        // Releasing the button drops the grab, whichever branch ran.
        if(Input.GetMouseButtonUp(0))
        {
            isGrabbed = playerDataBase.grabState.none;        
        }
    }

    /// <summary>
    /// Casts a ray from the mouse through this player's camera: the defense camera when it is the
    /// defender, otherwise the offense camera. It grabs a stick only if the ray hits one first.
    /// </summary>
    private void grab()
    {
        Ray ray;
        if(playerNumber != gameControler.defensePlayer)
        {
            ray = playerCameraOffense.ScreenPointToRay(Input.mousePosition);
        }
        else
        {
            ray = playerCameraDefense.ScreenPointToRay(Input.mousePosition);
        }

        RaycastHit hit;
        
        if(Physics.Raycast(ray, out hit))
        {
            // Only objects tagged moveStick or rotateStick count. Anything else the ray hits first
            // blocks the grab.
            if ((hit.transform.tag == "moveStick" && isGrabbed == playerDataBase.grabState.none) || (hit.transform.tag == "rotateStick" && isGrabbed == playerDataBase.grabState.none))
            {       
                // The stick's grandparent must carry a playerControler, and that player must be
                // the active one, so each stick has to sit two levels below its player object.
                if (hit.transform.parent.parent.GetComponent<playerControler>().playerNumber == gameControler.activePlayer)
                {
                    if (hit.transform.tag == "moveStick")
                    {
                        isGrabbed = playerDataBase.grabState.move;
                    }
                    else
                    {
                        isGrabbed = playerDataBase.grabState.rotate;
                    }

                    // A defender's grab starts the defense countdown in updateMovement.
                    if (playerNumber == gameControler.defensePlayer)
                    {
                        defenseTimerActivated = true;
                    }
                }
                // Set even when the stick belongs to the other player, so the next drag step
                // starts from this press.
                oldMousePosition = Input.mousePosition;
            }      
        }
    }

    /// <summary>
    /// Moves the attacker around the ball while keeping its flat distance to the ball between
    /// minDistanceFromBall and maxDistanceFromBall.
    /// </summary>
    private void dragMoveOffense()
    {
        if (isGrabbed == playerDataBase.grabState.move && oldMousePosition != Input.mousePosition)
        {
            // Horizontal mouse movement moves the player along its local x and vertical movement
            // along local z, both scaled by moveSpeed / 3 and frame time. With moveSpeed 3, a
            // 60-pixel move in a 0.02 s frame gives 1.2 units.
            transform.Translate((Input.mousePosition.x - oldMousePosition.x) * Time.deltaTime * (moveSpeed/3.0f), 0, (Input.mousePosition.y - oldMousePosition.y) * Time.deltaTime * (moveSpeed/3.0f));
            // Distance is measured in the x-z plane, so height differences are ignored.
            float distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(gameBall.transform.position.x, gameBall.transform.position.z));

            // The correction runs along local z, which rotatePlayerToBall pointed at the ball last
            // frame, so it closes the gap roughly toward the ball. For example, a max of 10 at
            // distance 12 moves the player forward 2.
            if(distance > maxDistanceFromBall)
            {
                transform.Translate(0, 0, distance - maxDistanceFromBall);
            }
            // For example, a min of 3 at distance 2 moves the player back 1.
            if(distance < minDistanceFromBall)
            {
                transform.Translate(0, 0, -(minDistanceFromBall - distance));
            }
        }     
    }

    /// <summary>
    /// Moves the defender faster than the attacker, then applies limits in order. These are the
    /// field edges, the penalty box on the player's own side, the minimum distance to the ball, and
    /// finally a fallback to lastFramePos. lastFramePos is updated after every drag step.
    /// </summary>
    private void dragMoveDefense()
    {
        if (isGrabbed == playerDataBase.grabState.move && oldMousePosition != Input.mousePosition)
        {
            // The start position is kept to detect steps that cross a box corner.
            Vector3 positionBeforeMove = transform.position;
            bool keptOutOfBox = false;

            // Vertical mouse movement is scaled more than horizontal movement: moveSpeed × 8
            // against × 6.
            transform.Translate((Input.mousePosition.x - oldMousePosition.x) * Time.deltaTime * (moveSpeed * 6.0f), 0, (Input.mousePosition.y - oldMousePosition.y) * Time.deltaTime * (moveSpeed * 8.0f));

            // Clamps the player to the field rectangle, ±fieldLength on world x and ±fieldWidth on
            // world z, by shifting it back onto the edge in world space.
            if (transform.position.x < -fieldLength)
            {
                transform.Translate(-(transform.position.x + fieldLength), 0, 0, Space.World);
            }
            if (transform.position.x > fieldLength)
            {
                transform.Translate(-(transform.position.x - fieldLength), 0, 0, Space.World);
            }
            if (transform.position.z < -fieldWidth)
            {
                transform.Translate(0, 0, -(transform.position.z + fieldWidth), Space.World);
            }
            if (transform.position.z > fieldWidth)
            {
                transform.Translate(0, 0, -(transform.position.z - fieldWidth), Space.World);
            }

            // Distances to the box edges for the push-out below. mDist is the distance to the +z
            // edge and pDist to the −z edge; nDist and pDistX are how far the player is past the
            // inner x edge on the negative and positive sides.
            float mDistToPenaltyZ = penaltyBoxZ - transform.position.z;
            float pDistToPenaltyZ = penaltyBoxZ + transform.position.z;
            float nDistToPenaltyX = -transform.position.x - penaltyBoxX;
            float pDistToPenaltyX = transform.position.x - penaltyBoxX;

            // A box is the region with |x| > penaltyBoxX and |z| < penaltyBoxZ, one at each end of
            // the field. A player is pushed out only of the box on its own side: negative x for
            // the left-side player, positive x for the other.
            if (transform.position.x < -penaltyBoxX || transform.position.x > penaltyBoxX)
            {
                if (transform.position.z < penaltyBoxZ)
                {
                    if (transform.position.z > -penaltyBoxZ)
                    {
                        if (playerIsOnLeftSide)
                        {
                            if (transform.position.x < -penaltyBoxX)
                            {
                                // The player leaves across whichever edge is nearest. With
                                // penaltyBoxX 30 and penaltyBoxZ 20, a player at (−33, 15) has
                                // nDist 3, mDist 5 and pDist 35, so x is set to −30; at (−40, 18),
                                // mDist 2 is smallest and z goes to 20. On an exact tie, no strict
                                // comparison holds and the player stays where it is.
                                if (nDistToPenaltyX < mDistToPenaltyZ && nDistToPenaltyX < pDistToPenaltyZ)
                                {
                                    transform.Translate(-(transform.position.x + penaltyBoxX), 0, 0, Space.World);
                                }
                                if(mDistToPenaltyZ < nDistToPenaltyX && mDistToPenaltyZ < pDistToPenaltyZ)
                                {
                                    transform.Translate(0, 0, -(transform.position.z - penaltyBoxZ), Space.World);
                                }
                                if(pDistToPenaltyZ < nDistToPenaltyX && pDistToPenaltyZ < mDistToPenaltyZ)
                                {
                                    transform.Translate(0, 0, -(transform.position.z + penaltyBoxZ), Space.World);
                                }
                                // Marks the box rule as applied, which skips the ball-distance
                                // rule below for this frame.
                                keptOutOfBox = true;
                            }
                        }
                        // Mirror of the left-side case, for the box at positive x.
                        if (!playerIsOnLeftSide)
                        {
                            if (transform.position.x > penaltyBoxX)
                            {
                                if (pDistToPenaltyX < mDistToPenaltyZ && pDistToPenaltyX < pDistToPenaltyZ)
                                {
                                    transform.Translate(-(transform.position.x - penaltyBoxX), 0, 0, Space.World);
                                }
                                if (mDistToPenaltyZ < pDistToPenaltyX && mDistToPenaltyZ < pDistToPenaltyZ)
                                {
                                    transform.Translate(0, 0, -(transform.position.z - penaltyBoxZ), Space.World);
                                }
                                if (pDistToPenaltyZ < pDistToPenaltyX && pDistToPenaltyZ < mDistToPenaltyZ)
                                {
                                    transform.Translate(0, 0, -(transform.position.z + penaltyBoxZ), Space.World);
                                }
                                keptOutOfBox = true;
                            }
                        }
                    }
                }
            }

            // Ball distance is taken after the field and box corrections.
            float distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(gameBall.transform.position.x, gameBall.transform.position.z));  

            // If the player is too close to the ball, it steps back along local z by the
            // shortfall. For example, a minimum of 5 at distance 3 gives a step of −2.
            if (distance < minDistanceFromBallDefense && !keptOutOfBox)
            {
                float distanceCorrection = -(minDistanceFromBallDefense - distance);
                transform.Translate(0, 0, distanceCorrection);

                // These checks catch a step back that lands inside the box, that jumps between the
                // middle and a corner region, or that began exactly on a box line.
                bool endsInBox = ((transform.position.x < -penaltyBoxX || transform.position.x > penaltyBoxX) &&
                                transform.position.z < penaltyBoxZ && transform.position.z > -penaltyBoxZ);

                bool fromMiddleToCorner = (positionBeforeMove.x < penaltyBoxX && positionBeforeMove.x > -penaltyBoxX && positionBeforeMove.z < penaltyBoxZ && positionBeforeMove.z > -penaltyBoxZ &&
                                (transform.position.x > penaltyBoxX || transform.position.x < -penaltyBoxX) &&
                                (transform.position.z > penaltyBoxZ || transform.position.z < -penaltyBoxZ));

                bool fromCornerToMiddle = (positionBeforeMove.x > penaltyBoxX || positionBeforeMove.x < -penaltyBoxX) && (positionBeforeMove.z > penaltyBoxZ || positionBeforeMove.z < -penaltyBoxZ) &&
                                transform.position.x < penaltyBoxX &&
                                transform.position.x > -penaltyBoxX && transform.position.z < penaltyBoxZ && positionBeforeMove.z > -penaltyBoxZ;

                bool startedOnBoxLine = (positionBeforeMove.x == penaltyBoxX || positionBeforeMove.x == -penaltyBoxX || positionBeforeMove.z == penaltyBoxZ || positionBeforeMove.z == -penaltyBoxZ);

                // In those cases the step back is undone and the player is pushed out of its own
                // box instead. The edge distances are taken from the position before the step is
                // undone.
                if (endsInBox || fromMiddleToCorner || fromCornerToMiddle || startedOnBoxLine)
                {
                    mDistToPenaltyZ = penaltyBoxZ - transform.position.z;
                    pDistToPenaltyZ = penaltyBoxZ + transform.position.z;
                    nDistToPenaltyX = -transform.position.x - penaltyBoxX;
                    pDistToPenaltyX = transform.position.x - penaltyBoxX;
                    if (playerIsOnLeftSide)
                    {
                        if (transform.position.x < -penaltyBoxX || startedOnBoxLine)
                        {
                            transform.Translate(0, 0, -distanceCorrection);
                            if (nDistToPenaltyX < mDistToPenaltyZ && nDistToPenaltyX < pDistToPenaltyZ)
                            {
                                transform.Translate(-(transform.position.x + penaltyBoxX), 0, 0, Space.World);
                            }
                            if (mDistToPenaltyZ < nDistToPenaltyX && mDistToPenaltyZ < pDistToPenaltyZ)
                            {
                                transform.Translate(0, 0, -(transform.position.z - penaltyBoxZ), Space.World);
                            }
                            if (pDistToPenaltyZ < nDistToPenaltyX && pDistToPenaltyZ < mDistToPenaltyZ)
                            {
                                transform.Translate(0, 0, -(transform.position.z + penaltyBoxZ), Space.World);
                            }
                        }
                    }
                    // The right-side case uses its own rule. Inside the box's z range it snaps x
                    // to penaltyBoxX, otherwise it snaps to the nearer z edge, and at the end it
                    // raises x to penaltyBoxX if x lies below it.
                    if (!playerIsOnLeftSide)
                    {
                        if (transform.position.x > penaltyBoxX || startedOnBoxLine)
                        {
                            transform.Translate(0, 0, -distanceCorrection);
                            if(transform.position.z > -penaltyBoxZ && transform.position.z < penaltyBoxZ)
                            {
                                transform.Translate(-(transform.position.x - penaltyBoxX), 0, 0, Space.World);
                            }
                            else if(mDistToPenaltyZ < pDistToPenaltyZ)
                            {
                                transform.Translate(0, 0, -(transform.position.z - penaltyBoxZ), Space.World);
                            }
                            else if(pDistToPenaltyZ < mDistToPenaltyZ)
                            {
                                transform.Translate(0, 0, -(transform.position.z + penaltyBoxZ), Space.World);
                            }
                            if (transform.position.x < penaltyBoxX)
                            {
                                transform.Translate(-(transform.position.x - penaltyBoxX), 0, 0, Space.World);
                            }                           
                        }
                    }
                }

                // If these corrections pushed the player off the field, it returns to the last
                // accepted position instead of being clamped.
                if (transform.position.x < -fieldLength)
                {
                    transform.position = lastFramePos;
                }
                if (transform.position.x > fieldLength)
                {
                    transform.position = lastFramePos;
                }
                if (transform.position.z < -fieldWidth)
                {
                    transform.position = lastFramePos;
                }
                if (transform.position.z > fieldWidth)
                {
                    transform.position = lastFramePos;
                }
            }
            lastFramePos = transform.position;
        } 
    }

    /// <summary>
    /// Turns the body (playerCollider) about y by the horizontal mouse movement, then limits the
    /// turn to ±maxRotationArroundOwnAxis. localEulerAngles.y reads from 0 to 360. Angles above the
    /// limit and below 180 are rotated back to the limit, and angles above 180 but below 360 minus
    /// the limit are rotated up to that value.
    /// </summary>
    private void dragRotate()
    {
        if (isGrabbed == playerDataBase.grabState.rotate && oldMousePosition != Input.mousePosition)
        {
            transform.Find("playerCollider").transform.Rotate(0, (Input.mousePosition.x - oldMousePosition.x) * Time.deltaTime * -rotateSpeed, 0);

            if(transform.Find("playerCollider").transform.localEulerAngles.y > maxRotationArroundOwnAxis)
            {
                if (transform.Find("playerCollider").transform.localEulerAngles.y < 180)
                {
                    transform.Find("playerCollider").transform.Rotate(Vector3.up, maxRotationArroundOwnAxis - transform.Find("playerCollider").transform.localEulerAngles.y);
                }
            }
            // Example with a limit of 40: an angle of 55 is turned by −15 to 40, and an angle of
            // 300 is turned by 20 to 320.
            if(transform.Find("playerCollider").transform.localEulerAngles.y < (360 - maxRotationArroundOwnAxis))
            {
                if (transform.Find("playerCollider").transform.localEulerAngles.y > 180)
                {
                    transform.Find("playerCollider").transform.Rotate(Vector3.up, (360 - maxRotationArroundOwnAxis) - transform.Find("playerCollider").transform.localEulerAngles.y);
                }
            }
        }
        
    }

    /// <summary>
    /// Places the spin point beside the ball. It starts on the ball and is shifted along its own
    /// local x by the body's signed turn angle × 0.015 × the player's flat distance to the ball.
    /// </summary>
    private void setArrowAndSpinPosition()
    {
        float distance = Vector2.Distance(new Vector2(transform.position.x, transform.position.z), new Vector2(gameBall.transform.position.x, gameBall.transform.position.z));
        // Angles above 300 are made negative, so 330 becomes −30, and left and right turns shift
        // to opposite sides. A 20 degree turn at distance 10 gives a shift of 3 units.
        float helpRotation = (transform.Find("playerCollider").transform.localEulerAngles.y > 300) ? (-360.0f + transform.Find("playerCollider").transform.localEulerAngles.y) : (transform.Find("playerCollider").transform.localEulerAngles.y);
        transformSpin.position = gameBall.transform.position;        
        transformSpin.Translate(helpRotation * 0.015f * distance, 0, 0);
    }

    /// <summary>
    /// Looks at the ball at the player's own height, so the player turns only about the vertical
    /// axis.
    /// </summary>
    private void rotatePlayerToBall()
    {
        transform.LookAt(new Vector3(gameBall.transform.position.x, transform.position.y, gameBall.transform.position.z));
    }

    /// <summary>
    /// Starts a new turn for this player by choosing its camera, enabling or disabling its body
    /// collider, and placing it. Before the defender is set, the defender gets the defense camera
    /// and is placed first, and the attacker follows only once defenseCameraIsSet is true. After
    /// the defender is set, the defender turns both cameras off once offenseCameraIsSet is true,
    /// and every other call takes the offense branch.
    /// </summary>
    private void setCamera()
    {
        // The stadium camera from toggleCamera is switched off on every call.
        transform.GetComponent<toggleCamera>().stadionCamera.enabled = false;
        if (!gameControler.defensePlayerIsSet)
        {
            // The defender's body collider is enabled, while the attacker's is disabled in the
            // branches below.
            if (playerNumber == gameControler.defensePlayer)
            {                
                playerCameraOffense.enabled = false;
                playerCameraDefense.enabled = true;
                gameControler.defenseCameraIsSet = true;
                gameControler.gameAdCamera = playerCameraDefense;
                transform.Find("playerCollider/Player/Player").collider.enabled = true;
                setPositionAfterBallLandedDefense();
            }
            else if (gameControler.defenseCameraIsSet)
            {
                playerCameraOffense.enabled = false;
                playerCameraDefense.enabled = false;
                gameControler.offenseCameraIsSet = true;
                transform.Find("playerCollider/Player/Player").collider.enabled = false;
                setPositionAfterBallLandedOffense();
            }
        }
        else
        {
            if (playerNumber == gameControler.defensePlayer && gameControler.offenseCameraIsSet)
            {
                playerCameraOffense.enabled = false;
                playerCameraDefense.enabled = false;
                gameControler.defenseCameraIsSet = true;
                transform.Find("playerCollider/Player/Player").collider.enabled = true;
            }
            else
            {                
                // An AI attacker with humanKeeperEnabled gets no camera of its own.
                if(AiLevel > 0 && gameControler.humanKeeperEnabled)
                {
                    playerCameraOffense.enabled = false;
                }
                else
                {
                    playerCameraOffense.enabled = true;
                    // In a two-player game, play pauses here until the next mouse press in
                    // updateMovement unpauses it.
                    if(!gameControler.isOnePlayerGame)
                    {
                        gameControler.gamePaused = true;
                        gameControler.offensePlayerGetsSet = false;
                    }
                }
                playerCameraDefense.enabled = false;
                gameControler.offenseCameraIsSet = true;
                gameControler.gameAdCamera = playerCameraOffense;
                transform.Find("playerCollider/Player/Player").collider.enabled = false;
                setPositionAfterBallLandedOffense();
            }
        }
        // Called after placing the player, so timers and the grab are reset and the spin point
        // moves onto the ball at the new position.
        initializePlayer();
        isGrabbed = playerDataBase.grabState.none;

        // cameraIsSet becomes true only once both flags are set, which stops Update from calling
        // this again.
        if (gameControler.offenseCameraIsSet && gameControler.defenseCameraIsSet)
        {
            gameControler.cameraIsSet = true;
        }
        gameControler.renderGoals = true;
    }
    private void checkGoalInView()
    {
    }

    /// <summary>
    /// Puts the attacker on the ball's spot and faces the goal at x = ±goalPositionX, negative when
    /// player 1 defends. It then steps 4.5 units back from that goal and turns to the ball, so the
    /// attacker stands behind the ball on the line from the goal through it.
    /// </summary>
    private void setPositionAfterBallLandedOffense()
    {
        transform.position = new Vector3(gameBall.transform.position.x,transform.position.y,gameBall.transform.position.z);

        float goalPosition = (gameControler.defensePlayer == 1) ? goalPositionX * -1.0f : goalPositionX;

        transform.LookAt(new Vector3(goalPosition, transform.position.y, 0));
        transform.Translate(0,0,-4.5f);
        rotatePlayerToBall();
        transform.Find("playerCollider").transform.localRotation = Quaternion.identity;
    }

    private void setPositionAfterBallLandedDefense()
    {
        bool keeperIsInPenaltyBox = false;
        // If the ball lies in this defender's own box, the defense turn is skipped. The defender
        // is set at once, the turn passes on, and the defender is parked at x 15 on the left side
        // or −15 on the right side, at z 0.
        if (gameBall.transform.position.x < -penaltyBoxX || gameBall.transform.position.x > penaltyBoxX)
        {
            if (gameBall.transform.position.z < penaltyBoxZ)
            {
                if (gameBall.transform.position.z > -penaltyBoxZ)
                {
                    if (playerIsOnLeftSide)
                    {
                        if (gameBall.transform.position.x < -penaltyBoxX)
                        {
                            gameControler.defensePlayerIsSet = true;
                            defenseTimer = maxDefenseTimer;
                            defenseTimerActivated = false;
                            gameControler.activePlayer = (playerNumber == 1) ? 2 : 1;
                            gameControler.cameraIsSet = false;
                            gameControler.offenseCameraIsSet = false;
                            gameControler.defenseCameraIsSet = false;
                            transform.position = new Vector3(15f, transform.position.y, 0);
                            rotatePlayerToBall();
                            keeperIsInPenaltyBox = true;
                        }
                    }
                    if (!playerIsOnLeftSide)
                    {
                        if (gameBall.transform.position.x > penaltyBoxX)
                        {
                            gameControler.defensePlayerIsSet = true;
                            defenseTimer = maxDefenseTimer;
                            defenseTimerActivated = false;
                            gameControler.activePlayer = (playerNumber == 1) ? 2 : 1;
                            gameControler.cameraIsSet = false;
                            gameControler.offenseCameraIsSet = false;
                            gameControler.defenseCameraIsSet = false;
                            transform.position = new Vector3(-15f, transform.position.y, 0);
                            rotatePlayerToBall();
                            keeperIsInPenaltyBox = true;
                        }
                    }
                }
            }
        }
        // Otherwise the defender starts from the ball's spot facing the goal. It moves up to 20
        // units to either side and 30 to 40 units toward the goal at random, then faces the ball.
        if (!keeperIsInPenaltyBox)
        {
            transform.position = new Vector3(gameBall.transform.position.x, transform.position.y, gameBall.transform.position.z);

            float goalPosition = (gameControler.defensePlayer == 1) ? goalPositionX * -1.0f : goalPositionX;
            float randomFactor1 = Random.Range(-20.0f, 20.0f);
            float randomFactor2 = Random.Range(0.0f, 10.0f);
            transform.LookAt(new Vector3(goalPosition, transform.position.y, 0));
            transform.Translate(randomFactor1, 0, 30 + randomFactor2);

            rotatePlayerToBall();

            // The same nearest-edge push-out as in dragMoveDefense keeps the starting spot out of
            // the player's own box. A clamp to the field follows, and no ball-distance rule is
            // applied here.
            float mDistToPenaltyZ = penaltyBoxZ - transform.position.z;
            float pDistToPenaltyZ = penaltyBoxZ + transform.position.z;
            float nDistToPenaltyX = -transform.position.x - penaltyBoxX;
            float pDistToPenaltyX = transform.position.x - penaltyBoxX;

            if (transform.position.x < -penaltyBoxX || transform.position.x > penaltyBoxX)
            {
                if (transform.position.z < penaltyBoxZ)
                {
                    if (transform.position.z > -penaltyBoxZ)
                    {
                        if (playerIsOnLeftSide)
                        {
                            if (transform.position.x < -penaltyBoxX)
                            {
                                if (nDistToPenaltyX < mDistToPenaltyZ && nDistToPenaltyX < pDistToPenaltyZ)
                                {
                                    transform.Translate(-(transform.position.x + penaltyBoxX), 0, 0, Space.World);
                                }
                                if (mDistToPenaltyZ < nDistToPenaltyX && mDistToPenaltyZ < pDistToPenaltyZ)
                                {
                                    transform.Translate(0, 0, -(transform.position.z - penaltyBoxZ), Space.World);
                                }
                                if (pDistToPenaltyZ < nDistToPenaltyX && pDistToPenaltyZ < mDistToPenaltyZ)
                                {
                                    transform.Translate(0, 0, -(transform.position.z + penaltyBoxZ), Space.World);
                                }
                            }
                        }
                        if (!playerIsOnLeftSide)
                        {
                            if (transform.position.x > penaltyBoxX)
                            {
                                if (pDistToPenaltyX < mDistToPenaltyZ && pDistToPenaltyX < pDistToPenaltyZ)
                                {
                                    transform.Translate(-(transform.position.x - penaltyBoxX), 0, 0, Space.World);
                                }
                                if (mDistToPenaltyZ < pDistToPenaltyX && mDistToPenaltyZ < pDistToPenaltyZ)
                                {
                                    transform.Translate(0, 0, -(transform.position.z - penaltyBoxZ), Space.World);
                                }
                                if (pDistToPenaltyZ < pDistToPenaltyX && pDistToPenaltyZ < mDistToPenaltyZ)
                                {
                                    transform.Translate(0, 0, -(transform.position.z + penaltyBoxZ), Space.World);
                                }
                            }
                        }
                    }
                }
            }
            if(transform.position.x < -fieldLength)
            {
                transform.Translate(-(transform.position.x + fieldLength), 0, 0, Space.World);
            }
            if(transform.position.x > fieldLength)
            {
                transform.Translate(-(transform.position.x - fieldLength), 0, 0, Space.World);
            }
            if(transform.position.z < -fieldWidth)
            {
                transform.Translate(0, 0, -(transform.position.z + fieldWidth), Space.World);
            }
            if(transform.position.z > fieldWidth)
            {
                transform.Translate(0, 0, -(transform.position.z - fieldWidth), Space.World);
            }
        }
        // The body is straightened last, after all the LookAt calls on the parent.
        transform.Find("playerCollider").transform.localRotation = Quaternion.identity;
    }

    /// <summary>
    /// Draws the active player's turn countdown near the screen center and, during an animation, a
    /// black full-screen fade. Countdowns are hidden while paused, before gameAdCamera is set, and
    /// while it is the camera named "stadionCamera".
    /// </summary>
    private void OnGUI()
    {
        if (playerNumber == gameControler.activePlayer && !gameControler.defensePlayerIsSet && !gameControler.gamePaused &&
            gameControler.gameAdCamera != null && gameControler.gameAdCamera.name != "stadionCamera")
        {
            // Images are stacked: each lower threshold draws over the one before it, so at 1.5 s
            // the 3 image is drawn with the 2 image on top. The defense countdown starts 56
            // reference pixels right of center.
            if (defenseTimer > 3)
            {
                GUI.Box(new Rect(Screen.width / 2 + 56 * guiScaleX, Screen.height / 2 - 57 * guiScaleY, 103 * guiScaleX, 73 * guiScaleY), defenseTimer4Sec, GUIStyle.none);
            }
            if (defenseTimer < 3)
            {
                GUI.Box(new Rect(Screen.width / 2 + 56 * guiScaleX, Screen.height / 2 - 57 * guiScaleY, 103 * guiScaleX, 73 * guiScaleY), defenseTimer3Sec, GUIStyle.none);
            }
            if (defenseTimer < 2)
            {
                GUI.Box(new Rect(Screen.width / 2 + 56 * guiScaleX, Screen.height / 2 - 57 * guiScaleY, 103 * guiScaleX, 73 * guiScaleY), defenseTimer2Sec, GUIStyle.none);
            }
            if (defenseTimer < 1)
            {
                GUI.Box(new Rect(Screen.width / 2 + 56 * guiScaleX, Screen.height / 2 - 57 * guiScaleY, 103 * guiScaleX, 73 * guiScaleY), defenseTimer1Sec, GUIStyle.none);
            }
            if (defenseTimer < 0)
            {
                GUI.Box(new Rect(Screen.width / 2 + 56 * guiScaleX, Screen.height / 2 - 57 * guiScaleY, 103 * guiScaleX, 73 * guiScaleY), defenseTimer0Sec, GUIStyle.none);
            }
        }
        // The offense countdown shows only in its last 4 seconds. It starts 64 reference pixels
        // left of center and uses the same textures.
        if (playerNumber == gameControler.activePlayer && gameControler.defensePlayerIsSet && !gameControler.gamePaused &&
            gameControler.gameAdCamera != null && gameControler.gameAdCamera.name != "stadionCamera" && offenseTimer < 4.0f)
        {
            if (offenseTimer > 3)
            {
                GUI.Box(new Rect(Screen.width / 2 - 64 * guiScaleX, Screen.height / 2 - 57 * guiScaleY, 103 * guiScaleX, 73 * guiScaleY), defenseTimer4Sec, GUIStyle.none);
            }
            if (offenseTimer < 3)
            {
                GUI.Box(new Rect(Screen.width / 2 - 64 * guiScaleX, Screen.height / 2 - 57 * guiScaleY, 103 * guiScaleX, 73 * guiScaleY), defenseTimer3Sec, GUIStyle.none);
            }
            if (offenseTimer < 2)
            {
                GUI.Box(new Rect(Screen.width / 2 - 64 * guiScaleX, Screen.height / 2 - 57 * guiScaleY, 103 * guiScaleX, 73 * guiScaleY), defenseTimer2Sec, GUIStyle.none);
            }
            if (offenseTimer < 1)
            {
                GUI.Box(new Rect(Screen.width / 2 - 64 * guiScaleX, Screen.height / 2 - 57 * guiScaleY, 103 * guiScaleX, 73 * guiScaleY), defenseTimer1Sec, GUIStyle.none);
            }
            if (offenseTimer < 0)
            {
                GUI.Box(new Rect(Screen.width / 2 - 64 * guiScaleX, Screen.height / 2 - 57 * guiScaleY, 103 * guiScaleX, 73 * guiScaleY), defenseTimer0Sec, GUIStyle.none);
            }
        }

        // Fade overlay for the animation: alpha goes from 1 to 0 over the first half second and
        // from 0 to 1 over the last half second, and is clear in between. With maxAnimationTimer
        // 2.9, alpha is 0.6 at 2.7 s left and again at 0.2 s left.
        if(animationTimer > 0.0f)
        {
            Color oldColor = GUI.backgroundColor;                                  //Save the Colors and depth in a new variable
            int oldDepth = GUI.depth;

            if (animationTimer > (maxAnimationTimer - 0.5f))
            {
                GUI.backgroundColor = new Color(0, 0, 0, (1.0f - (maxAnimationTimer - animationTimer) * 2.0f));
            }
            else if (animationTimer <= 0.5f)
            {
                GUI.backgroundColor = new Color(0, 0, 0, 1.0f - animationTimer * 2.0f);
            }
            else
            {
                GUI.backgroundColor = new Color(0, 0, 0, 0);
            }
            GUI.depth = 0;
            // The box is drawn twice, so the two translucent layers stack into a darker overlay.
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);
            GUI.Box(new Rect(0, 0, Screen.width, Screen.height), string.Empty);

            GUI.backgroundColor = oldColor;                                     //Restore the Colors and depth
            GUI.depth = oldDepth;
        }
    }
}
