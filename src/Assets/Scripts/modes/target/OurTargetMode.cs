/*
 * Runs a timed single-player target mode in which Update counts TimeLeft down each frame and ends
 * the game at zero. During a shot, CheckForCollisions records the target circles the ray passes
 * through. EnteredTheGoal turns them into points, bonus seconds and a streak count, and
 * CheckLevelStatus advances to the next level only when the ball entered the goal through a
 * target. The static GenerateTargetPatrolMapDueToDifficulty picks the design rule for a difficulty
 * and stores its distance values on the active mode, and SetCameraDistanceByTheEndOfEachRuleChange
 * reads those values.
 */
using UnityEngine;
using System.Collections.Generic;
using Base;

// :::::::TARGET MODE:::::::
// In this mode there are some different target circles
// that are created on each level along the way.
// We should aim and score a target every time.
// When we get more points, and keeps getting points on each consecutive shoot,
// we get an awesome celebration after 3 in a row.
// Each shooted points adds us to play time.
// ::::::::::::::::::::::::
public class OurTargetMode : GameMode
{
/// <summary>
/// The ball's absolute swerve must exceed this for a shot to earn curve points.
/// </summary>
public const float MINIMUM_SWERVE_FOR_BONUS = 0.17f;

public const float MIN_RANGE_FOR_TARGET_MODE = 15;
public const float MAX_RANGE_FOR_TARGET_MODE = 35;
/// <summary>
/// Starting value of angleLimit, which is public and can also be set through AngleLimit.
/// </summary>
public const float ANGLE_LIMIT = 30;

	/// <summary>
	/// -1 means there is no design minimum, and MinRange then falls back to 15.
	/// </summary>
	private float minRange = -1;
	private float baseDistance;
	private float distanceIncrement;
	private float distanceRandomization;
	private int targetsHit;
	private int bullseyesMade;
	/// <summary>
	/// Seconds added over the game; GamePlayTime reports them on top of 60.
	/// </summary>
	private float totalAddedTime;
	/// <summary>
	/// Length of the current run of scoring shots; a goal with no points or a miss resets it.
	/// </summary>
	private int consequentSuccessfulShots;
	private int maxConsequentSuccessfulShots;
	/// <summary>
	/// Set by EnteredTheGoal when any target was hit on this shot, and read by CheckLevelStatus.
	/// </summary>
	private bool doesHitTarget;
	public float angleLimit = ANGLE_LIMIT;
	/// <summary>
	/// Ray hit position of the last target hit, used to place the points display.
	/// </summary>
	private Vector3 hitpoint;
	
	private TargetModeDesignData targetModeDesignData;
	public RulesForTargetMode[] recurringLastRules;
	/// <summary>
	/// Set by GenerateTargetPatrolMapDueToDifficulty when the difficulty is the end level of its
	/// rule.
	/// </summary>
	private bool lastLevelOfCurrentRule;
	private List<TargetCollide> hitTargetCircles = new List<TargetCollide> ();
	
	
//##################
	public OurTargetMode (TargetModeDesignData designData)
	{
		targetModeDesignData = designData;
		if (targetModeDesignData != null) {		
			minRange = targetModeDesignData.minRange;
			// Keeps the last three rules, or the whole list when it has three or fewer; with seven
			// rules this gives rules 4 to 6.
			List<RulesForTargetMode> recurringLastRulesList = (targetModeDesignData.targetModeRuleList.Count <= 3) ? targetModeDesignData.targetModeRuleList : targetModeDesignData.targetModeRuleList.GetRange (targetModeDesignData.targetModeRuleList.Count - 3, 3);
			recurringLastRules = recurringLastRulesList.ToArray ();
		}
	}

//########################
//%%%%%%%%%%%%%%%%%%%%%%%%
	public override float DistanceIncrement {
		get { return distanceIncrement; }
	}
	public override float MinRange {
		get {
			if (minRange > 0) {
				return minRange;
			} else {
				return MIN_RANGE_FOR_TARGET_MODE;
			}
		}
	}
	public override float MaxRange {
		get { return MAX_RANGE_FOR_TARGET_MODE; }
	}
	public override float AngleLimit {
		get { return angleLimit; }
		protected set { angleLimit = value; }
	}

	public int TargetsHit {
		get { return targetsHit; }
	}
	public int BullseyesMade {
		get { return bullseyesMade; }
	}
	public float GamePlayTime {
		// Example: 7 added seconds give 67.
		get { return 60 + totalAddedTime; }
	}

	public int MaxConsequentSuccessfulShots {
		get { return maxConsequentSuccessfulShots; }
	}

	//##################
	// To be executed in beginning of the game	
	public override void InitializeGame ()
	{
		SingletonBehaviour<GameManager>.Instance.IsGameOver = false;
		targetsHit = 0;
		bullseyesMade = 0;
		totalAddedTime = 0;
		lastLevelOfCurrentRule = false;
		//--------------------
		baseDistance = MinRange;	
		//--------------------
		consequentSuccessfulShots = 0;
		maxConsequentSuccessfulShots = 0;
	}

	//##################
	// Scenario Methods Of Ball Hit Events
	public override void EnteredTheGoal (Vector3 hitPoint)
	{
		if (SingletonBehaviour<GameManager>.Instance.IsGameOver)
			return;

		int scoreScale = 1;
		int pointsToBeAdded = 0;
		int timeToBeAdded = 0;
		bool isItBullseye = false;
		TargetCollide addPointsTarget = null;
		int maxCurvePoints = 0;
	
		doesHitTarget = false;
		// Sums points and seconds over every target hit on this shot; the last target drives the
		// points display, and only the largest CurvePoints value is kept.
		foreach (TargetCollide targetCollideCircle in hitTargetCircles) {
			doesHitTarget = true;
			addPointsTarget = targetCollideCircle;
			//---------------
			pointsToBeAdded += targetCollideCircle.Points;
			timeToBeAdded += targetCollideCircle.SecondsToAdd;
			targetsHit++;
			if (targetCollideCircle.IsItBullseye) {
				isItBullseye = true;
				bullseyesMade++;
			}
			if (maxCurvePoints < targetCollideCircle.CurvePoints)
				maxCurvePoints = targetCollideCircle.CurvePoints;
		}
	
		//--------------------
	
		if (pointsToBeAdded != 0) {
		
			Debug.LogWarning (SingletonBehaviour<BallPhysics>.Instance.Swerve+"---");		
			// if there is swerve, add the curve points
			if (Mathf.Abs (SingletonBehaviour<BallPhysics>.Instance.Swerve) > MINIMUM_SWERVE_FOR_BONUS) {
				pointsToBeAdded += maxCurvePoints;
			}
			// Add the scale
			pointsToBeAdded *= scoreScale;
		
			SingletonBehaviour<GameManager>.Instance.TotalPoints += pointsToBeAdded;
			
		
			SingletonBehaviour<InGamePanels>.Instance.StartPointDisplayAnimation (addPointsTarget, hitpoint, pointsToBeAdded, isItBullseye);
			//--------------------
			//Combo Animation after 3 consecutive shots
			consequentSuccessfulShots++;
			if (consequentSuccessfulShots > maxConsequentSuccessfulShots)
				maxConsequentSuccessfulShots = consequentSuccessfulShots;
		
			SingletonBehaviour<SpectatorsBehaviours>.Instance.AnimationPace = SpectatorsBehaviours.SpectatorAnimationPace.FAST;
		
			// The third scoring shot in a row starts the combo, adds 3 seconds and sets the ball
			// glowing, and each later shot in the run adds 1 second. Example: a fourth scoring
			// shot on a target worth 2 seconds adds 3 seconds in total.
			if (consequentSuccessfulShots == 3) {
				SingletonBehaviour<InGamePanels>.Instance.StartComboAnimation ();
				timeToBeAdded += 3;
				// The fire on the ball will be started in only one time
				SingletonBehaviour<BallPhysics>.Instance.IsBallGlowing = true;
			} else if (consequentSuccessfulShots > 3) {
				timeToBeAdded++;
			}
			//--------------------
			SingletonBehaviour<GameManager>.Instance.MaxCameraDistance = SingletonBehaviour<GameManager>.Instance.CameraDistance;
		} else {
			// A goal that scored no points, including one through a target worth zero points,
			// breaks the streak and stops the glow.
			consequentSuccessfulShots = 0;
			SingletonBehaviour<BallPhysics>.Instance.IsBallGlowing = false;
			
			SingletonBehaviour<InGamePanels>.Instance.StartGoalOrMissIndicatorAnimation (hitPoint, false);
		}
		//--------------------
		totalAddedTime += timeToBeAdded;
		// The seconds go both to the running clock and to the total that GamePlayTime reports.
		SingletonBehaviour<GameManager>.Instance.TimeLeft += timeToBeAdded;
		//--------------------
		if (isItBullseye) {
			SingletonBehaviour<InGamePanels>.Instance.StartBullseyeAnimation ();
		} else {
			Debug.LogWarning ("SUCCESSFULLY COMPLETED LEVEL!!!!!!!!!!!!!");
		}
		//--------------------
		if (timeToBeAdded != 0) {
			// The bonus time animation plays only when seconds were actually added.
			SingletonBehaviour<InGamePanels>.Instance.StartBonusTimeAnimation (timeToBeAdded);
		}
	}//EnteredTheGoal

	public override void MissedTheGoal ()
	{
		SingletonBehaviour<BallPhysics>.Instance.IsBallGlowing = false;
	}

	// Made by update in all kinds of gamemodes
	public override void Update ()
	{
		if (SingletonBehaviour<GameManager>.Instance.IsGamePaused) {
			return;
		}
	
		if (SingletonBehaviour<GameManager>.Instance.IsGameOver) {
			return;
		}
	
		// Counts down by frame time and clamps at zero, so the test below fires once the clock
		// reaches zero. GameOver sets IsGameOver, so later frames return early.
		SingletonBehaviour<GameManager>.Instance.TimeLeft -= Time.deltaTime;
		SingletonBehaviour<GameManager>.Instance.TimeLeft = (SingletonBehaviour<GameManager>.Instance.TimeLeft < 0) ? 0 : SingletonBehaviour<GameManager>.Instance.TimeLeft;
	
		if (SingletonBehaviour<GameManager>.Instance.TimeLeft < 0.0001f) {
			GameOver ();
		}
	}


	//##################
	// Some decisions are made here in the game
	public override void DrawInGameGUI ()
	{
		//Time Left
		SingletonBehaviour<InGamePanels>.Instance.DrawRemainingTimeInTargetMode ();
		//--------------------
		SingletonBehaviour<InGamePanels>.Instance.DrawTotalPointsInTargetMode ();
	
		SingletonBehaviour<InGamePanels>.Instance.DrawDistance ();
		SingletonBehaviour<InGamePanels>.Instance.DrawStage ();
	}
	
	// Made all the tasks to be done in here (check player interactions with the level
	// And to decide at the end of the level whether level completed or failed
	public override void CheckLevelStatus ()
	{
		//==========================
		if (SingletonBehaviour<BallPhysics>.Instance.DoesEnterTheGoal) {
			// A goal without a target neither advances nor fails the level, and the streak is left
			// as EnteredTheGoal set it; a shot that missed the goal counts as failed.
			if (doesHitTarget) {
				LevelCompleted ();
			}
		} else {
			ShotFailed ();
		}
		//==========================	
	}
	//LevelCompleted and GameOver
	public override void LevelCompleted ()
	{
		// Cleared so that the next level needs a new target hit.
		doesHitTarget = false;
		SingletonBehaviour<GameManager>.Instance.GameDifficultyLevel++;
		SingletonBehaviour<GameManager>.Instance.GenerateLevel (SingletonBehaviour<GameManager>.Instance.GameDifficultyLevel);
	}
	
	public override void GameOver ()
	{
		SingletonBehaviour<GameManager>.Instance.IsGameOver = true;
		SingletonBehaviour<InGamePanels>.Instance.StartGameOverAnimation ();
		SingletonBehaviour<InGamePanels>.Instance.GUIAnimationEnded += GUIAnimationEnded;
		
		// The final TotalPoints are submitted to the target mode's high score list.
		HighScoreData.UpdateHighScoreList (GameManager.GameType.THE_TARGET_MODE, SingletonBehaviour<GameManager>.Instance.TotalPoints);
	}
	public void GUIAnimationEnded (object sender, AnimationType animationType)
	{
		// Only the game-over animation opens the target game-over menu; every call removes the
		// handler, so each subscription handles one animation end.
		if (animationType == AnimationType.GameoverAnimation) {
			SingletonBehaviour<GameMenuPanels>.Instance.MenuToChange = GameMenuPanels.MenuMode.GameOverForTarget;
			SingletonBehaviour<GameManager>.Instance.IsInMenuMode = true;
		}
		SingletonBehaviour<InGamePanels>.Instance.GUIAnimationEnded -= GUIAnimationEnded;
	}
	
	protected override void ShotFailed ()
	{
		consequentSuccessfulShots = 0;
		SingletonBehaviour<BallPhysics>.Instance.IsBallGlowing = false;
		Debug.LogWarning ("LEVEL FAILED!!!!!!!!");
	}

//---------------------
	public override void ResetData ()
	{
		// Empties the hit list so each shot starts without earlier targets.
		hitTargetCircles.Clear ();
		base.ResetData ();
	}

	//---------------------
	public override void GenerateGame (int difficultyLevel)
	{
		//----------------		
		SetCameraDistanceByTheEndOfEachRuleChange (difficultyLevel);
		//---------------------			
		SingletonBehaviour<GameManager>.Instance.SetKickAngle (difficultyLevel);
		SingletonBehaviour<GameManager>.Instance.SetKickPoint ();
		
		// The camera distance is computed before this call, from the rule values currently stored
		// on this mode.
		SingletonBehaviour<TargetGenerator>.Instance.GenerateTargets (difficultyLevel);
	}
	//---------------
	public void SetCameraDistanceByTheEndOfEachRuleChange (int difficultyLevel)
	{
		//----------------
		Random.seed = (int)System.DateTime.Now.Ticks;
		// Unlike the keeper mode, the increment is applied before the distance is set. Example:
		// base 15, increment 3 on the last level of a rule, randomization 2 and Random.value 0.5
		// give 19.
		float randomValue = Random.value * distanceRandomization;
		if (lastLevelOfCurrentRule) {	
			baseDistance += DistanceIncrement;
		}
		SingletonBehaviour<GameManager>.Instance.CameraDistance = baseDistance + randomValue;
	}

	//---------------
	public void SetCameraDistanceByEachLevel (int difficultyLevel)
	{
		// Example: DistanceIncrementInterval 5 and level 12 give 2 steps; MinRange 15 and an
		// increment of 3 then give 21, capped at MaxRange 35.
		float stepCount = Mathf.Floor (difficultyLevel / DistanceIncrementInterval);
		float distance = MinRange + stepCount * DistanceIncrement;
		distance = (distance > MaxRange) ? MaxRange : distance;
		//---
		Random.seed = (int)System.DateTime.Now.Ticks;
		// Adds up to plus or minus 10 percent, because (1 - 2r) spans -1 to 1, so 21 becomes
		// anything from 18.9 to 23.1; only the upper cap is applied again.
		distance += (1.0f - Random.value * 2) * (distance * .1f);
		distance = (distance > MaxRange) ? MaxRange : distance;
		SingletonBehaviour<GameManager>.Instance.CameraDistance = distance;
	}

	//##################
	public override void CheckForCollisions (Ray ray, float rayLength)
	{
		CheckTargetCollisions (ray, rayLength);
	}
	//#############	
	//Check collisions of each targets
	private void CheckTargetCollisions (Ray ray, float rayLength)
	{
		List<TargetCollide> generatedTargets = SingletonBehaviour<TargetGenerator>.Instance.GeneratedTargets;
		foreach (TargetCollide targetCollide in generatedTargets) {
			RaycastHit rayIntersectionHitInfo;
			// The ray is tested only against each target's collider, up to rayLength;
			// OnMyTriggerEnter reports through its out parameter whether it is a hit.
			if (targetCollide.collider.Raycast (ray, out rayIntersectionHitInfo, rayLength)) {
				bool hit = false;
				targetCollide.OnMyTriggerEnter (ray,
					SingletonBehaviour<BallPhysics>.Instance.collider,
					rayIntersectionHitInfo, out hit);
				if (hit) {
					// Each hit overwrites the stored point, so the last target hit in this loop
					// positions the display.
					hitpoint = rayIntersectionHitInfo.point;
					hitTargetCircles.Add (targetCollide);
					targetCollide.IsToBeDisabledAfterAnimation = true;
				}
			}
		}
	}

	//-------------------
	private bool AreAllTargetsHit ()
	{
		// Finds the scene object named Targets and returns true when every TargetCollide under it
		// is flagged for disabling; with none under it, it returns true.
		GameObject targets = GameObject.Find ("Targets");
		foreach (TargetCollide target in targets.transform.GetComponentsInChildren<TargetCollide>()) {
			if (!target.IsToBeDisabledAfterAnimation) {
				return false;
			}
		}
		return true;
	}
	//-------------------
	public static void GenerateTargetPatrolMapDueToDifficulty (int difficultyLevel, ref Dictionary<int,float> targetPatrolMap, ref Dictionary<int,float> targetFadeMap)
	{

		// Although static, it works on the active game mode, cast to OurTargetMode, and writes
		// that mode's distance fields and lastLevelOfCurrentRule.
		OurTargetMode currentGame = (OurTargetMode)SingletonBehaviour<GameManager>.Instance.ActiveGameMode;
		currentGame.lastLevelOfCurrentRule = false;
		// Without design data, both maps are left as passed in.
		if (currentGame.targetModeDesignData == null) {
			return;
		}
		bool found = false;
		foreach (RulesForTargetMode rule in currentGame.targetModeDesignData.targetModeRuleList) {
			if (rule.levels.IsInLevel (difficultyLevel)) {
				// The rule's maps are copied into new dictionaries, so changes the caller makes to
				// them do not alter the rule.
				targetPatrolMap = new Dictionary<int, float> (rule.patrolMap);
				targetFadeMap = new Dictionary<int, float> (rule.fadeMap);
				currentGame.distanceIncrement = rule.distanceIncrement;
				currentGame.distanceRandomization = rule.distanceRandomization;
				found = true;
				if (rule.levels.EndLevel == difficultyLevel) {
					currentGame.lastLevelOfCurrentRule = true;
				}
				break;
			}
		}

		//--------------------
		if (!found) {
			// Return a random rule from the last 3		
			Random.seed = (int)System.DateTime.Now.Ticks;
			// Random.value may be 1, so the length is reduced slightly before truncating, which
			// keeps the index from 0 to 2 with three rules. Because no rule matched,
			// lastLevelOfCurrentRule stays false and baseDistance stops growing.
			int randomRule = (int)( Random.value * (currentGame.recurringLastRules.Length - 1e-5f) );			
			
			RulesForTargetMode rule = currentGame.recurringLastRules [randomRule];
			targetPatrolMap = new Dictionary<int, float> (rule.patrolMap);
			targetFadeMap = new Dictionary<int, float> (rule.fadeMap);
			currentGame.distanceIncrement = rule.distanceIncrement;
			currentGame.distanceRandomization = rule.distanceRandomization;	
		}	
	}
	
}
