/*
 * The loading screen and the match levels gameStadionA/B/C: a plain pitch by the scripts' own
 * measures (field half-extents 45 x 24, penalty boxes 27.5 x 17.5, goals at x = -47 for player 1
 * and +47 for player 2), borders the ball bounces off, the ball, the two players with their sticks
 * and cameras, the two keepers, the match screen on the floor and the stadium cameras.
 */
using UnityEngine;

namespace Example
{
	public static partial class Levels
	{
		static partial void buildAds(GameObject stadionCamera, GameObject guiAdBanner);

		static partial void buildLoadingScreen()
		{
			make("prefBall", null, Vector3.zero);
			make("loadingScreen", null, Vector3.zero).AddComponent<loadingScreenRotator>();
		}

		static partial void buildStadium(string level)
		{
			int number = level[level.Length - 1] - 'A' + 1;
			// the stadium model: tagSet gives it its tag before the keepers read it; it turns at half time
			GameObject stadion = make("stadion", null, Vector3.zero);
			stadion.AddComponent<tagSet>().tagName = "stadion" + number;
			GameObject stadionCamera = make("stadionCamera", null, Vector3.zero);
			stadionCamera.AddComponent<Camera>();
			if (number > 1)
			{
				LOADER loader = make("LOADER", null, Vector3.zero).AddComponent<LOADER>();
				loader.PrefabName = "Stadium" + level[level.Length - 1];
				loader.errorCam = stadionCamera.camera;
			}

			GameObject floor = solid("floor", null, new Vector3(0, -0.5f, 0), new Vector3(106, 1, 54));
			floor.tag = "floor";
			// borders and goals are on layer 2 (Ignore Raycast): clicks and the computer's aim go through them
			border("border", new Vector3(0, 20, 26.5f), new Vector3(106, 40, 1));
			border("border", new Vector3(0, 20, -26.5f), new Vector3(106, 40, 1));
			for (int side = -1; side <= 1; side += 2)
			{
				// the ends beside the goal mouth (|z| < 10.5, 6 high), the wall above it and the goal's back
				border("border", new Vector3(side * 49.5f, 20, 18.75f), new Vector3(5, 40, 16.5f));
				border("border", new Vector3(side * 49.5f, 20, -18.75f), new Vector3(5, 40, 16.5f));
				border("border", new Vector3(side * 49.5f, 23, 0), new Vector3(5, 34, 21));
				border("border", new Vector3(side * 51.5f, 3, 0), new Vector3(1, 6, 21));
				// the goal: a trigger behind the line
				GameObject goal = border(side < 0 ? "goal1" : "goal2", new Vector3(side * 49.5f, 3, 0), new Vector3(3, 6, 21));
				goal.collider.isTrigger = true;
				playSoundOnCollision net = goal.AddComponent<playSoundOnCollision>();
				net.audioFile = make("goalNetSound", goal.transform, Vector3.zero).AddComponent<AudioSource>();
				net.dependingOnRules = true;
				goal.AddComponent<goalScoreCheck>();
			}

			GameObject ball = make("ball", null, new Vector3(0, 0.9662f, 0));
			ball.tag = "ball";
			ball.AddComponent<SphereCollider>().radius = 0.9662f;
			ball.AddComponent<Rigidbody>().mass = 3;
			make("white", ball.transform, new Vector3(0, 0.5f, 0));
			make("black", ball.transform, new Vector3(0, -0.5f, 0));
			ball.AddComponent<ballControler>().pathObject = Host.MakePrefab(make("pathObject", null, Vector3.zero));

			Transform keeper1 = keeper(1, number, ball, stadion);
			Transform keeper2 = keeper(2, number, ball, stadion);
			GameObject animationAsset = celebration();
			player(1, ball, keeper2, stadionCamera.camera, animationAsset);
			player(2, ball, keeper1, stadionCamera.camera, animationAsset);

			GameObject banner = make("guiAdBanner", null, new Vector3(0.5f, 0.1f, 0));
			banner.transform.localScale = new Vector3(0.6f, 0.12f, 1);
			banner.AddComponent<GUITexture>().enabled = false;
			mainGUI gui = fill(floor.AddComponent<mainGUI>());
			gui.stadion = stadion;
			gui.gameBall = ball;
			gui.stadionCamera = stadionCamera;
			gui.stadionCameraPosition = new Vector3(0, 55, -31.8f);
			gui.loadingPlane = make("loadingPlane", null, Vector3.zero).transform;
			gui.loadingPlane.gameObject.AddComponent<MeshRenderer>().enabled = false;
			gui.guiAdBanner = banner.guiTexture;
			buildAds(stadionCamera, banner);
		}

		/* A figure with its sticks (children of playerCollider, so parent.parent is the player) and its two cameras. */
		static void player(int number, GameObject ball, Transform opponentKeeper, Camera stadionCamera, GameObject animationAsset)
		{
			float side = number == 1 ? -1 : 1;
			GameObject root = make("player" + number, null, new Vector3(side * 10, 2.442235f, 0));
			root.transform.rotation = Quaternion.Euler(0, -90 * side, 0);
			Transform turning = make("playerCollider", root.transform, Vector3.zero).transform;
			make("spinPosition", turning, Vector3.zero);
			Transform figure = make("Player", turning, Vector3.zero).transform;
			GameObject body = solid("Player", figure, Vector3.zero, new Vector3(1.6f, 4.9f, 1.2f));
			body.tag = "playerCollider";
			foreach (string part in new string[] { "shortsLeft", "legLeft", "shirt" }) make(part, body.transform, Vector3.zero).AddComponent<MeshRenderer>();
			Transform leg = make("Player_Leg", make("LegPivot", figure, new Vector3(0, -1, 0)).transform, Vector3.zero).transform;
			foreach (string part in new string[] { "shortsRight", "legRight" }) make(part, leg, Vector3.zero).AddComponent<MeshRenderer>();
			make("playerShadow", turning, Vector3.zero).AddComponent<Projector>();
			solid("moveStick" + number, turning, new Vector3(-1.5f, 3.5f, 0), new Vector3(1.5f, 0.6f, 0.6f)).tag = "moveStick";
			solid("rotateStick" + number, turning, new Vector3(1.5f, 3.5f, 0), new Vector3(1.5f, 0.6f, 0.6f)).tag = "rotateStick";

			Transform data = make("cameraData", root.transform, Vector3.zero).transform;
			make("staticCameraLookAtOffense", data, new Vector3(0, -2, 6));
			Camera offense = view("playerCameraOffense", root.transform, Vector3.zero, number + 2);
			cameraSmoothFollow follow = offense.gameObject.AddComponent<cameraSmoothFollow>();
			follow.staticCameraPosition = make("staticCameraOffense", data, new Vector3(0, 6, -8)).transform;
			follow.gameBall = ball.transform;
			Camera defense = view("playerCameraDefense", root.transform, Vector3.zero, number);
			follow = defense.gameObject.AddComponent<cameraSmoothFollow>();
			follow.staticCameraPosition = make("staticCameraDefense", data, new Vector3(0, 12, -14)).transform;
			follow.gameBall = ball.transform;
			follow.offenseCamera = false;

			playerControler control = fill(root.AddComponent<playerControler>());
			control.playerNumber = number;
			control.gameBall = ball.transform;
			control.animationAsset = animationAsset;
			playerShoot shoot = fill(root.AddComponent<playerShoot>());
			shoot.gameBall = ball.transform;
			shoot.goalkeeper = opponentKeeper;
			toggleCamera toggle = fill(root.AddComponent<toggleCamera>());
			toggle.playerCameraOffense = offense;
			toggle.playerCameraDefense = defense;
			toggle.stadionCamera = stadionCamera;
		}

		/* The scorer's celebration: a template with the two clips, the 7 materials of the hips and its own camera. */
		static GameObject celebration()
		{
			GameObject asset = make("animationAsset", null, Vector3.zero);
			Animation clips = asset.AddComponent<Animation>();
			foreach (string clip in new string[] { "Player_Animation01_Miro", "Player_Animation01_Altaro" }) clips.AddClip(new AnimationClip { name = clip, length = 3 }, clip);
			Transform armature = make("Armature_Player", asset.transform, Vector3.zero).transform;
			Material[] materials = new Material[7];
			for (int i = 0; i < materials.Length; i++) materials[i] = new Material("hips" + i);
			make("hips", armature, Vector3.zero).AddComponent<MeshRenderer>().sharedMaterials = materials;
			view("animationCamera", armature, new Vector3(0, 3, -8), 7);
			return Host.MakePrefab(asset);
		}

		/*
		 * A keeper in front of his goal, turning about GoalkeeperCollider's axis to jump. The keeper scripts hold
		 * the mesh (keeper2 for the computer, Cube for the touch controls) at the stadium's maxDistance from a point
		 * at x = -244 / +244, so those two lie that far out on the axis behind the goal; the body that the ball
		 * hits is keeperBody. Keeper 2 is turned round, as the signs in goalKeeperScript want.
		 */
		static Transform keeper(int player, int stadium, GameObject ball, GameObject stadion)
		{
			float side = player == 1 ? -1 : 1;
			float scriptDistance = stadium == 1 ? 25 : stadium == 2 ? 13.8f : 15, controlsDistance = stadium == 1 ? 25 : 15;
			GameObject root = make("goalKeeper" + player, null, new Vector3(side * 46, 0.5f, 0));
			root.transform.rotation = Quaternion.Euler(0, player == 1 ? 0 : 180, 0);
			Transform turning = make("GoalkeeperCollider", root.transform, Vector3.zero).transform;
			turning.LookAt(new Vector3(side * 244, 0.5f, 0));
			GameObject pivot = make("pivotObject", turning, Vector3.zero);
			Animation dives = pivot.AddComponent<Animation>();
			foreach (string clip in new string[] { "GoalkeeperLeft", "GoalkeeperRight" }) dives.AddClip(new AnimationClip { name = clip }, clip);
			rotateScript rotate = pivot.AddComponent<rotateScript>();
			rotate.gameBall = ball.transform;
			rotate.keeper = root.transform;
			rotate.goalkeeperAnimation = dives;
			make("keeper2", pivot.transform, new Vector3(0, 0, 198 - scriptDistance));
			make("Cube", pivot.transform, new Vector3(0, 0, 198 - controlsDistance));
			solid("keeperBody", pivot.transform, new Vector3(0, 1.5f, 0), new Vector3(2.4f, 4, 1.2f)).tag = "goalKeeper";

			goalKeeperScript computer = root.AddComponent<goalKeeperScript>();
			computer.isPlayer1 = player == 1;
			computer.isPlayer2 = player == 2;
			computer.gameBall = ball.transform;
			computer.stadionCheck = stadion;
			if (player == 2) return root.transform;

			goalKeeperControls controls = fill(root.AddComponent<goalKeeperControls>());
			controls.isPlayer1 = true;
			controls.gameBall = ball.transform;
			controls.stadionCheck = stadion;
			controls.keeperControlCamera = view("keeperControlCamera", null, new Vector3(-22, 9, 0), 5);
			controls.keeperControlCamera.transform.LookAt(new Vector3(-46, 1, 0));
			controls.moveButton = pad("moveButton", new Vector3(0.5f, 0.12f, 0), new Rect(-150, -40, 300, 80));
			controls.rotateButton = pad("rotateButton", new Vector3(0.85f, 0.5f, 0), new Rect(-50, -120, 100, 240));
			controls.ball1 = controls.moveButton.transform;
			controls.ball2 = controls.rotateButton.transform;
			controls.transparentWall = make("transparentWall", null, new Vector3(-47, 3, 0));
			controls.transparentWall.AddComponent<MeshRenderer>().enabled = false;
			return root.transform;
		}

		/* An object with a box collider of the given size. */
		static GameObject solid(string name, Transform parent, Vector3 localPosition, Vector3 size)
		{
			GameObject go = make(name, parent, localPosition);
			go.AddComponent<BoxCollider>().size = size;
			return go;
		}

		/* A box that rays pass through. */
		static GameObject border(string name, Vector3 position, Vector3 size)
		{
			GameObject go = solid(name, null, position, size);
			go.layer = 2;
			return go;
		}

		/* A camera, off until a script turns it on. */
		static Camera view(string name, Transform parent, Vector3 localPosition, float depth)
		{
			Camera camera = make(name, parent, localPosition).AddComponent<Camera>();
			camera.depth = depth;
			camera.enabled = false;
			return camera;
		}

		/* A touch button: a GUI texture at a viewport point, sized by its pixel inset. */
		static GUITexture pad(string name, Vector3 viewportPoint, Rect pixelInset)
		{
			GameObject go = make(name, null, viewportPoint);
			go.transform.localScale = Vector3.zero;
			GUITexture texture = go.AddComponent<GUITexture>();
			texture.pixelInset = pixelInset;
			texture.enabled = false;
			return texture;
		}
	}
}
