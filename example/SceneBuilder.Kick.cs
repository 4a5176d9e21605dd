/*
 * Builds the kick side of the scene: empty folder objects, a kick spot carrying the main camera
 * and a box kicker, the ball with its glow, and the input rig with the trail camera, swipe trail,
 * grass, mouse input and the tutorial trail template. BuildKickGroupAndBall returns the ball's
 * BallPhysics, and BuildInput needs that ball's GameObject, so the ball must be built first. Each
 * object is wired to the components that use it by assigning their fields here.
 */
using UnityEngine;

public static partial class SceneBuilder
{
	#region Kick spot and ball

	// The folders the generators put their objects in.
	static void BuildFolders()
	{
		Create("Targets", null);
		Create("Cards", null);
		Create("Defenses", null);
		Create("ExtraBallCircles", null);
		Create("BonusCircles", null);
	}

	// The kick spot with the camera and the kicker under it, and the ball.
	static BallPhysics BuildKickGroupAndBall()
	{
		// Parenting the camera and kicker to this spot means that turning it, as
		// BallKickGroupPoint.LookAtGoal does, turns them too.
		GameObject group = Create("BallKickGroupPoint", null, new Vector3(0f, GROUND_Y, GOAL_Z - 20f));
		group.AddComponent<BallKickGroupPoint>();

		GameObject mainCamera = Create("Main Camera", group.transform, new Vector3(0f, 1.8f, -4f));
		mainCamera.transform.localRotation = Quaternion.Euler(6f, 0f, 0f);
		mainCamera.AddComponent<Camera>().fieldOfView = 50f;
		mainCamera.AddComponent<CameraAnimation>();

		// Behind the ball and to its left, a right-footed kicker.
		GameObject kicker = Create("Kicker", group.transform, new Vector3(-0.6f, 0f, -0.9f));
		AddBox(kicker, new Vector3(0f, 0.9f, 0f), new Vector3(0.5f, 1.8f, 0.4f));
		AddRenderer(kicker, Material("Kicker", Color.blue));
		kicker.AddComponent<Animation>().AddClip(Clip(PlayKickerAnimation.KICK_ANIMATION, 1.2f), PlayKickerAnimation.KICK_ANIMATION);
		kicker.AddComponent<PlayKickerAnimation>();
		kicker.AddComponent<KickerCollision>().colliderNormal = Vector3.forward;

		// The ball stays at the root, so turning or moving the spot does not carry it; its x and z
		// match the spot's, so it lies where BallKickGroupPoint.BallPosition and
		// BallPhysics.SetBallSpawnPoint put it.
		GameObject ball = Create("Ball", null, new Vector3(0f, BallKickGroupPoint.BALL_RESTING_HEIGHT, GOAL_Z - 20f));
		ball.AddComponent<SphereCollider>().radius = BALL_RADIUS;
		AddRenderer(ball, Material("Ball", Color.white));
		AddRenderer<TrailRenderer>(ball, Material("BallTrail", Color.white));
		// With a Rigidbody, the engine loop sweeps each fixed step's move against colliders whose
		// objects have an enabled OnCollisionEnter behaviour, and stops the ball at the first one
		// struck.
		ball.AddComponent<Rigidbody>();
		BallPhysics ballPhysics = ball.AddComponent<BallPhysics>();

		GameObject glow = Create("BallGlow", ball.transform);
		glow.transform.localScale = Vector3.one * 0.6f;
		glow.layer = 1;
		AddRenderer(glow, Material("BallGlow", Color.yellow));
		// BallPhysics.IsBallGlowing forwards to this component, so that setter cannot work until
		// this assignment is made.
		ballPhysics.ballGlow = glow.AddComponent<RotatingBillboardPlane>();

		return ballPhysics;
	}

	#endregion

	#region Input

	static void BuildInput(GameObject ball)
	{
		// The trail's own camera, far below the field, with the plane the swipe is projected on.
		GameObject trailCamera = Create("TrailCamera", null, new Vector3(0f, -1000f, 0f));
		trailCamera.AddComponent<Camera>().fieldOfView = 60f;
		GameObject projectionPlane = Create("ProjectionPlane", trailCamera.transform, new Vector3(0f, 0f, 12.24f));
		projectionPlane.transform.localScale = new Vector3(4.4f, 2.58f, 1f);

		// Starts at the trail camera's position, far from the field, like the projection plane.
		GameObject inputTrailGO = Create("InputTrail", null, trailCamera.transform.position);
		InputTrail inputTrail = inputTrailGO.AddComponent<InputTrail>();
		AddRenderer<TrailRenderer>(inputTrailGO, Material("InputTrail", Color.white));
		AddRenderer<LineRenderer>(inputTrailGO, Material("InputLine", Color.white));
		inputTrail.cameraForTrailInput = trailCamera;
		inputTrail.directionCylinder = Create("DirectionCylinder", inputTrailGO.transform);
		AddRenderer(inputTrail.directionCylinder, Material("DirectionCylinder", Color.blue));
		inputTrail.directionCylinderUpper = Create("DirectionCylinderUpper", inputTrailGO.transform);
		AddRenderer(inputTrail.directionCylinderUpper, Material("DirectionCylinderUpper", Color.blue));

		GameObject stadTerrain = Create("StadTerrain", null, new Vector3(0f, GROUND_Y, 40f));
		stadTerrain.transform.localScale = new Vector3(120f, 1f, 160f);
		AddRenderer(stadTerrain, Material("Grass", Color.green));

		MouseInputs mouseInputs = Create("MouseInputs", null).AddComponent<MouseInputs>();
		mouseInputs.inputTrailGO = inputTrailGO;
		mouseInputs.ballGO = ball;
		mouseInputs.KickZoneRectangle = new Rect(0f, 0f, 600f, 300f);
		mouseInputs.stadTerrain = stadTerrain;

		// The tutorial's trail is drawn in the trail camera's space.
		ManageTutorialTrail manageTutorialTrail = Create("TutorialTrails", null).AddComponent<ManageTutorialTrail>();
		manageTutorialTrail.tutorialTrailRenderer = BuildTutorialTrailPrefab();
	}

	/// <summary>
	/// Engine.MakePrefab marks this object as a prefab, so it and its children get no Awake or
	/// other messages from the engine loop. It is a template that Object.Instantiate can copy into
	/// the scene.
	/// </summary>
	static GameObject BuildTutorialTrailPrefab()
	{
		GameObject go = Create("TutorialTrail", null);
		AddRenderer<TrailRenderer>(go, Material("TutorialTrail", Color.yellow));
		go.AddComponent<AnimateTutorialTrail>();
		Engine.MakePrefab(go);
		return go;
	}

	#endregion
}
