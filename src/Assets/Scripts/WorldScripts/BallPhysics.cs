/*
 * Runs one kick of the ball. FireBallToDirection turns the swipe into a world direction, lets the
 * game mode set up or cancel the kick, and plays the kicker's animation; the kicker's engage
 * event, subscribed in OnInit, starts the flight. Each FixedUpdate adds one TIME_STEP, applies
 * gravity, bounce and swerve until DOWN_ACCELERATION_TIME_LIMIT, checks the step's movement for
 * hits, then moves the ball. After SHOT_DURATION the game mode checks the level and
 * ResetBallposition readies the next kick.
 */
using UnityEngine;
using Base;

/// <summary>
/// The ball. Kicked by the swipe, it flies kinematically with the same steps as BallPathPrecalculator,
/// so that the keeper's prediction holds, and hands what it crosses to the colliding scripts.
/// </summary>
public class BallPhysics : SingletonBehaviour<BallPhysics> {

	#region Configuration

	// The swipe may point at most this far from straight up the screen (degrees).
	public const float MAX_KICK_ANGLE_FROM_VERTICAL = 60f;
	// Gravity, bounce and swerve stop after this time of flight (callers jump to it to stop them).
	public const float DOWN_ACCELERATION_TIME_LIMIT = 2.2f;
	/// <summary>
	/// Flight ends once TimePassedAfterShot passes this, whether or not the ball hit anything.
	/// </summary>
	public const float SHOT_DURATION = 3f;

	/// <summary>
	/// Negative, so that a downward speed turns upward and shrinks: vy -5 becomes 3.5.
	/// </summary>
	public const float BOUNCE_COEFFICIENT = -0.7f;
	/// <summary>
	/// A rebound slower than this is dropped: vy -2 becomes 1.4, which is under 1.5, so it is set
	/// to 0.
	/// </summary>
	public const float MIN_BOUNCE_VELOCITY = 1.5f;

	#endregion

	#region Fields

	public RotatingBillboardPlane ballGlow;
	public MissedPhantomArea[] missedPhantomAreas;
	public GoalKeeperCollide goalKeeperCollide;

	public InputTrajectory inputTrajectory;

	TrailRenderer ballTrail;
	/// <summary>
	/// Set only by SetBallSpawnPoint; until then it is the zero vector, which is where
	/// ResetBallposition would put the ball.
	/// </summary>
	Vector3 spawnPoint;
	bool isBallGlowing;
	bool isMomentaryDataStored;

	#endregion

	#region Properties

	public Vector3 Velocity { get; set; }

	public float Swerve { get; set; }

	public bool IsInputEnded { get; set; }

	public bool IsInFlight { get; protected set; }

	public float TimePassedAfterShot { get; set; }

	public bool DoesEnterTheGoal { get; protected set; }

	public bool IsBallGlowing {
		get {
			return isBallGlowing;
		}
		set {
			isBallGlowing = value;
			ballGlow.IsActive = value;
		}
	}

	#endregion

	#region Methods

	protected override void OnCreate() {
		ballTrail = GetComponent<TrailRenderer>();
	}

	/// <summary>
	/// The flight starts only through this event; without it, FireBallToDirection plays the kick
	/// but the ball never leaves.
	/// </summary>
	protected override void OnInit() {
		PlayKickerAnimation.Instance.KickBallEngagedHandler += OnKickBallEngaged;
	}

	/// <summary>
	/// Compares the cosine of the angle to vertical with cos 60° = 0.5: (1,1) gives 0.71 and passes
	/// at 45°, while (1,0.5) gives 0.45 and fails at about 63°. A zero vector normalizes to zero
	/// and fails.
	/// </summary>
	public static bool IsAngleInLimits(Vector3 direction) {
		return Vector3.Dot(direction.normalized, Vector3.up) >= Mathf.Cos(MAX_KICK_ANGLE_FROM_VERTICAL * Mathf.Deg2Rad);
	}

	public void EnableBallTrail(bool enable) {
		ballTrail.enabled = enable;
	}

	public void FireBallToDirection(Vector3 direction, float kickStrength) {
		Transform kickGroup = BallKickGroupPoint.Instance.transform;
		// Swipe x maps to the spot's right and swipe y to its forward, so a straight-up swipe
		// (0,1) points the way the spot faces.
		Vector3 worldDirection = (kickGroup.right * direction.x + kickGroup.forward * direction.y).normalized;

		bool isKickToBeCanceled = false;
		GameManager.Instance.ActiveGameMode.FireBallToDirectionKINEMATIC(kickStrength, worldDirection, direction, ref isKickToBeCanceled);
		if (isKickToBeCanceled) {
			return;
		}

		// The flight starts when the foot meets the ball.
		PlayKickerAnimation.Instance.PlayKickAnimation();
	}

	/// <summary>
	/// With no initialized input trajectory, IsInputEnded starts true, so the first fixed step
	/// stores the momentary data at once.
	/// </summary>
	void OnKickBallEngaged(System.Object sender) {
		IsInFlight = true;
		DoesEnterTheGoal = false;
		TimePassedAfterShot = 0f;
		IsInputEnded = !inputTrajectory.IsInitialized;
		isMomentaryDataStored = false;

		EnableBallTrail(true);
		AudioManager.Instance.PlayRandomKickSound();
		DefenseGenerator.Instance.PlayRandomDefenseAnimations();
		CameraAnimation.Instance.StartFallowingBall();
	}

	void FixedUpdate() {
		if (!IsInFlight) {
			return;
		}

		// Adding a fixed TIME_STEP per call, rather than Time.deltaTime, keeps the flight step for
		// step with the precalculated path the keeper plans from.
		TimePassedAfterShot += BallPathPrecalculator.TIME_STEP;
		if (TimePassedAfterShot > SHOT_DURATION) {
			IsInFlight = false;
			GameManager.Instance.ActiveGameMode.CheckLevelStatus();
			ResetBallposition();
			return;
		}

		if (IsInputEnded && !isMomentaryDataStored) {
			isMomentaryDataStored = true;
			GameManager.Instance.ActiveGameMode.StoreMomentaryBallDataAtInputEnd(transform.position, Velocity, Swerve);
			GameManager.Instance.ActiveGameMode.ModifyBallTrajectoryDueToRecievedTurnBasedMultiplayerData();
		}

		Vector3 position = transform.position;
		if (TimePassedAfterShot < DOWN_ACCELERATION_TIME_LIMIT) {
			Vector3 velocity = Velocity;
			float swerve = Swerve;
			Vector3 gravity = Physics.gravity;

			velocity += gravity * BallPathPrecalculator.TIME_STEP;
			if (velocity.y != 0 && position.y < BallKickGroupPoint.BALL_RESTING_HEIGHT && Vector3.Dot(Vector3.down, velocity) > 0) {
				velocity.y *= BOUNCE_COEFFICIENT;
				if (velocity.y < MIN_BOUNCE_VELOCITY) {
					velocity.y = 0;
				}
			}

			// The position it returns serves only as the ray's origin; the transform moves at the
			// end by Velocity times TIME_STEP. That move also happens after the time limit, when
			// Velocity no longer changes here.
			BallPathPrecalculator.CalculateBallMovementAtTimeStep(ref position, ref velocity, ref swerve, gravity, BallPathPrecalculator.TIME_STEP);

			Velocity = velocity;
			Swerve = swerve;
		}

		float rayLength = (Velocity * BallPathPrecalculator.TIME_STEP).magnitude;
		Ray ray = new Ray(position, Velocity.normalized);
		CheckCollisions(ray, rayLength);

		transform.position += Velocity * BallPathPrecalculator.TIME_STEP;
	}

	/// <summary>
	/// Each object whose collider the step's ray crosses gets its hit handler, several in one step
	/// if several are crossed; the goal area is checked last.
	/// </summary>
	void CheckCollisions(Ray ray, float rayLength) {
		RaycastHit hit;

		foreach (MissedPhantomArea missedPhantomArea in missedPhantomAreas) {
			if (missedPhantomArea.collider.Raycast(ray, out hit, rayLength)) {
				missedPhantomArea.OnMyTriggerEnter(collider, hit);
			}
		}

		foreach (GoalNetCollision goalNetCollision in GameManager.Instance.GoalNetColliders) {
			if (goalNetCollision.collider.Raycast(ray, out hit, rayLength)) {
				// The net turns the ball back from either side.
				goalNetCollision.OnMyTriggerEnter(collider, hit);
			}
		}

		if (KickerCollision.Instance.collider.Raycast(ray, out hit, rayLength)) {
			KickerCollision.Instance.OnMyTriggerEnter(collider, hit);
		}

		foreach (DefenseCollide defense in DefenseGenerator.Instance.GeneratedDefenses) {
			if (defense.collider.Raycast(ray, out hit, rayLength)) {
				defense.OnMyTriggerEnter(collider, hit);
			}
		}

		foreach (GameObject skillzone in AllSkillzoneColliders.Instance.AllSkillzones) {
			if (skillzone.collider.Raycast(ray, out hit, rayLength)) {
				AllSkillzoneColliders.Instance.HitSkillzone(skillzone);
			}
		}

		bool doesHitKeeper;
		goalKeeperCollide.CheckCollisions(out doesHitKeeper);

		// The targets, cards and circles in the goal first: a ball that goes through one on its way into the goal has hit it.
		GameManager.Instance.ActiveGameMode.CheckForCollisions(ray, rayLength);

		if (GoalPhantomArea.Instance.collider.Raycast(ray, out hit, rayLength)) {
			GoalPhantomArea.Instance.OnMyTriggerEnter(collider, hit);
		}
	}

	public void EnteredTheGoal(Vector3 hitPoint) {
		DoesEnterTheGoal = true;
		GameManager.Instance.ActiveGameMode.EnteredTheGoal(hitPoint);
	}

	public void MissedTheGoal() {
		GameManager.Instance.ActiveGameMode.MissedTheGoal();
	}

	public void SetBallSpawnPoint() {
		spawnPoint = BallKickGroupPoint.Instance.BallPosition;
		transform.position = spawnPoint;
	}

	/// <summary>
	/// Also runs at the end of each flight. It clears GameManager's per-stage flags and resets the
	/// keeper, billboards, skill zones, camera and kicker before the game mode's ResetData.
	/// </summary>
	public void ResetBallposition() {
		transform.position = spawnPoint;
		Velocity = Vector3.zero;
		Swerve = 0f;
		IsInFlight = false;
		EnableBallTrail(false);

		GameManager.Instance.EnteredToGoalAlreadyForThisStage = false;
		GameManager.Instance.MissedAlreadyForThisStage = false;
		GameManager.Instance.HitGoalMissedPrecisionAreaAlreadyForThisStage = false;

		goalKeeperCollide.Reset();
		BillboardsCollision.Instance.Reset();
		AllSkillzoneColliders.Instance.ResetSkillZoneType();
		CameraAnimation.Instance.StopFallowingBallAndResetCamera();
		PlayKickerAnimation.Instance.SwitchToIdlePose();

		GameManager.Instance.ActiveGameMode.ResetData();
	}

	#endregion
}
