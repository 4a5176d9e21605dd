/*
 * Runs a mode where each kick costs a ball and goals through extra ball circles give balls back.
 * GenerateGame sets up each level from the design-data rule for that level, then places the
 * camera, kick point, defenders, keeper and circles in that order. CheckTargetCollisions records
 * the circles the ball's ray crosses, EnteredTheGoal turns them into lives, and CheckLevelStatus
 * takes the kick's ball and either ends the game or moves on a level. Lives, goals and the stage
 * live on GameManager; the mode keeps the base distance, the current rule's values and this kick's
 * circles, which ResetData clears.
 */
using UnityEngine;
using System.Collections.Generic;
using Base;

// :::::::SINGLE MODE:::::::::
// In this mode there are some different extra ball circles
// that are created in random places on each level along the way.
// Each kick costs a ball, a goal through an extra ball circle gives
// balls back, and the game is over when no ball is left.
// ::::::::::::::::::::::::
public class BeatTheKeeperMode : GameMode
{
	public const float MIN_RANGE_FOR_BEAT_THE_KEEPER_MODE = 25;
	public const float MAX_RANGE_FOR_BEAT_THE_KEEPER_MODE = 45;
	public const int MAX_NUMBER_OF_LIVES = 5;

	/// <summary>
	/// Minimum range from the design data; it is -1 until set, and any value not above zero makes
	/// MinRange fall back to 25.
	/// </summary>
	private float minRange = -1;
	/// <summary>
	/// Camera distance before randomisation; it starts at MinRange and grows by the rule's
	/// increment after each rule's last level.
	/// </summary>
	private float baseDistance;
	private float distanceIncrement;
	private float distanceRandomization;
	private float angleLimit=ANGLE_LIMIT;
	private int extraBallCirclesHit;
	private int goldenBallCirclesHit;
	/// <summary>
	/// Set when a goal's circles would push lives above the maximum; it spares the kick's ball in
	/// CheckLevelStatus and is cleared at the next goal or level.
	/// </summary>
	private bool doesHaveRemainderLife;
	private BeatTheKeeperModeDesignData beatTheKeeperModeDesignData;
	/// <summary>
	/// The last three rules of the design data, or all of them if there are three or fewer, picked
	/// from at random once the level is past every rule.
	/// </summary>
	public RulesForBeatTheKeeperMode[] recurringLastRules;
	/// <summary>
	/// True when the current level is its rule's EndLevel, so the base distance grows after this
	/// level's camera distance is set.
	/// </summary>
	private bool lastLevelOfCurrentRule;
	/// <summary>
	/// Circles the ball crossed during the current kick; CheckTargetCollisions fills it,
	/// EnteredTheGoal reads it and ResetData empties it.
	/// </summary>
	private List<ExtraBallCollide> hitExtraBallCircles = new List<ExtraBallCollide> ();
	
	//##################
	public BeatTheKeeperMode (BeatTheKeeperModeDesignData designData)
	{
		beatTheKeeperModeDesignData = designData;
		if (beatTheKeeperModeDesignData != null) {
			minRange = beatTheKeeperModeDesignData.minRange;	
			// GetRange(Count - 3, 3) takes the final three rules; for example, five rules give the
			// rules at indexes 2, 3 and 4.
			List<RulesForBeatTheKeeperMode> recurringLastRulesList = (beatTheKeeperModeDesignData.beatTheKeeperModeRuleList.Count <= 3) ? beatTheKeeperModeDesignData.beatTheKeeperModeRuleList : beatTheKeeperModeDesignData.beatTheKeeperModeRuleList.GetRange (beatTheKeeperModeDesignData.beatTheKeeperModeRuleList.Count - 3, 3);
			recurringLastRules = recurringLastRulesList.ToArray ();
		}
	}

	//########################
	public int ExtraBallCirclesHit {
		get { return extraBallCirclesHit; }
	}

	public int GoldenBallCirclesHit {
		get { return goldenBallCirclesHit; }
	}
	//%%%%%%%%%%%%%%%%%%%%%%%%
	public override float DistanceIncrement {
		get { return distanceIncrement; }
	}

	public override float MinRange {
		get {
			if (minRange > 0) {
				return minRange;
			} else {
				return MIN_RANGE_FOR_BEAT_THE_KEEPER_MODE;
			}
		}
	}
	public override float MaxRange {
		get { return MAX_RANGE_FOR_BEAT_THE_KEEPER_MODE; }
	}
	public override float AngleLimit {
		get { return angleLimit; }
		protected set { angleLimit = value; }
	}

	//################
	// To be executed in beginning of the game	
	public override void InitializeGame ()
	{
		SingletonBehaviour<GameManager>.Instance.IsGameOver = false;
		// Starting defender count; when design data is present, StageSettingDueToDifficulty
		// overwrites it from each level's rule.
		SingletonBehaviour<DefenseGenerator>.Instance.NumberOfDefenses = 3;
		extraBallCirclesHit = 0;
		goldenBallCirclesHit = 0;
		//---------------
		baseDistance = MinRange;
	}
	
	//##################
	// Scenario Methods Of Ball Hit Events
	public override void EnteredTheGoal (Vector3 hitPoint)
	{
		// A goal after game over neither counts nor gives lives.
		if (SingletonBehaviour<GameManager>.Instance.IsGameOver)
			return;
	
		SingletonBehaviour<GameManager>.Instance.NumberOfGoals++;
	
		ExtraBallCollide ballCircle = null;
		doesHaveRemainderLife = false;
		foreach (ExtraBallCollide hitCircle in hitExtraBallCircles) {
		
			ballCircle = hitCircle;
			// Lives are capped at MAX_NUMBER_OF_LIVES: 4 lives and a circle worth 2 give 5, not 6,
			// and the remainder flag then stops this kick from costing a ball.
			if (SingletonBehaviour<GameManager>.Instance.NumberOfLives + ballCircle.ExtraLifeCount > MAX_NUMBER_OF_LIVES) {
				SingletonBehaviour<GameManager>.Instance.NumberOfLives = MAX_NUMBER_OF_LIVES;
				doesHaveRemainderLife = true;
			} else {
				SingletonBehaviour<GameManager>.Instance.NumberOfLives += ballCircle.ExtraLifeCount;
			}
			// A circle worth two lives counts as golden; any other counts as an extra ball circle.
			if (hitCircle.ExtraLifeCount == 2) {
				goldenBallCirclesHit++;
			} else {
				extraBallCirclesHit++;
			}
		}
		// The distance of the scoring kick is stored as the maximum camera distance.
		SingletonBehaviour<GameManager>.Instance.MaxCameraDistance = SingletonBehaviour<GameManager>.Instance.CameraDistance;
	
		SingletonBehaviour<SpectatorsBehaviours>.Instance.AnimationPace = SpectatorsBehaviours.SpectatorAnimationPace.FAST;
	
		SingletonBehaviour<AudioManager>.Instance.PlayBackgroundAudioClip ("GoalCheer");
		SingletonBehaviour<InGamePanels>.Instance.StartGoalOrMissIndicatorAnimation (hitPoint, true);
		SingletonBehaviour<InGamePanels>.Instance.StartGoalAnimation ();
		// Each outcome subscribes the handler, and GUIAnimationEnded removes one subscription when
		// the animation ends.
		SingletonBehaviour<InGamePanels>.Instance.GUIAnimationEnded += GUIAnimationEnded;
	}
	
	public override void MissedTheGoal ()
	{
		SingletonBehaviour<InGamePanels>.Instance.StartMissAnimation ();
		SingletonBehaviour<InGamePanels>.Instance.GUIAnimationEnded += GUIAnimationEnded;
		
		SingletonBehaviour<AudioManager>.Instance.PlayBackgroundAudioClip ("MissBoo");
	}

	
	public override void SavedByTheKeeper ()
	{
		SingletonBehaviour<InGamePanels>.Instance.StartSavedAnimation ();
		
		SingletonBehaviour<InGamePanels>.Instance.GUIAnimationEnded += GUIAnimationEnded;
		
		SingletonBehaviour<AudioManager>.Instance.PlayBackgroundAudioClip ("MissBoo");
	}
	
	/// <summary>
	/// Unlike the other outcomes, no animation handler is subscribed here.
	/// </summary>
	public override void BallDeflectedBackAtPost ()
	{
		SingletonBehaviour<InGamePanels>.Instance.StartMissAnimation ();
		SingletonBehaviour<AudioManager>.Instance.PlayBackgroundAudioClip ("MissBoo");
	}

	//##################
	// Some decisions are made here in the game
	public override void DrawInGameGUI ()
	{
		SingletonBehaviour<InGamePanels>.Instance.DrawLife ();
		SingletonBehaviour<InGamePanels>.Instance.DrawTotalGoalsInFreekickMode ();
		SingletonBehaviour<InGamePanels>.Instance.DrawDistance ();
		SingletonBehaviour<InGamePanels>.Instance.DrawStage ();
	}

	// Made all the tasks to be done in here (check player interactions with the level
	// And to decide at the end of the level whether level completed or failed
	public override void CheckLevelStatus ()
	{
		// Each kick costs a ball unless the goal filled the lives with some to spare; with one
		// life left, a miss gives zero and ends the game.
		if (!doesHaveRemainderLife) {
			SingletonBehaviour<GameManager>.Instance.NumberOfLives--;
		}
		//==========================
		if (SingletonBehaviour<GameManager>.Instance.NumberOfLives == 0) {
			GameOver ();
			return;
		}
		//---------------------
		LevelCompleted ();
		//==========================
	}
	//LevelCompleted and GameOver
	public override void LevelCompleted ()
	{
		// Every kick that leaves a ball moves on to the next difficulty level, goal or not, and
		// the remainder flag is cleared for the new kick.
		doesHaveRemainderLife = false;
		SingletonBehaviour<GameManager>.Instance.GameDifficultyLevel++;
		SingletonBehaviour<GameManager>.Instance.GenerateLevel (SingletonBehaviour<GameManager>.Instance.GameDifficultyLevel);
	}
	public override void GameOver ()
	{
		SingletonBehaviour<GameManager>.Instance.IsGameOver = true;
		SingletonBehaviour<InGamePanels>.Instance.StartGameOverAnimation ();
		SingletonBehaviour<InGamePanels>.Instance.GUIAnimationEnded += GUIAnimationEnded;
		
		// The number of goals is the score kept in this mode's high score list.
		HighScoreData.UpdateHighScoreList (GameManager.GameType.BEAT_THE_KEEPER, SingletonBehaviour<GameManager>.Instance.NumberOfGoals);
	}
	public void GUIAnimationEnded (object sender, AnimationType animationType)
	{
		// Only the game-over animation turns to the menu; other animations just drop the
		// subscription.
		if (animationType == AnimationType.GameoverAnimation) {
			SingletonBehaviour<GameMenuPanels>.Instance.MenuToChange = GameMenuPanels.MenuMode.GameOverForBeatTheKeeper;
			SingletonBehaviour<GameManager>.Instance.IsInMenuMode = true;
		}
		SingletonBehaviour<InGamePanels>.Instance.GUIAnimationEnded -= GUIAnimationEnded;
	}


//---------------------
	public override void ResetData ()
	{
		hitExtraBallCircles.Clear ();
		SingletonBehaviour<DefenseGenerator>.Instance.SwitchAllPlayersToIdlePose ();
		// The keeper returns to its ready stance before the next kick, and base.ResetData runs
		// last.
		SingletonBehaviour<GoalKeeperBehaviour>.Instance.ResetAnimationState ();
		base.ResetData ();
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
		List<ExtraBallCollide> generatedExtraBallCircles = SingletonBehaviour<ExtraBallCircleGeneratorForBeatTheKeeper>.Instance.GeneratedExtraBallCircles;
		foreach (ExtraBallCollide extraBallCollide in generatedExtraBallCircles) {
			RaycastHit rayIntersectionHitInfo;
			// Only a crossing within rayLength along the ray reaches OnMyTriggerEnter, which then
			// decides whether it counts as a hit.
			if (extraBallCollide.collider.Raycast (ray, out rayIntersectionHitInfo, rayLength)) {
				bool hit = false;
				extraBallCollide.OnMyTriggerEnter (ray,
					SingletonBehaviour<BallPhysics>.Instance.collider,
					rayIntersectionHitInfo, out hit);
				if (hit) {
					hitExtraBallCircles.Add (extraBallCollide);
					// Hit circles are flagged to be disabled after their animation and recorded,
					// so EnteredTheGoal can award them if the ball goes in.
					extraBallCollide.IsToBeDisabledAfterAnimation = true;
				}
			}
		}
	}

	//---------------------
	public override void GenerateGame (int difficultyLevel)
	{
		// The rule is applied first because the camera distance reads its randomisation and
		// last-level flag, and the defender and circle counts come from it.
		StageSettingDueToDifficulty (difficultyLevel);
		SingletonBehaviour<GameManager>.Instance.SetKickAngle (difficultyLevel);
		SetCameraDistanceByTheEndOfEachRuleChange (difficultyLevel);
		SingletonBehaviour<GameManager>.Instance.SetKickPoint ();
		
		SingletonBehaviour<DefenseGenerator>.Instance.GenerateDefenseForBeatTheKeeperGame (difficultyLevel);
		
		// The keeper is placed once the defence exists, and the circle zone is then set from the
		// keeper's position.
		SingletonBehaviour<GoalKeeperPlacer>.Instance.PlaceGoalKeeperToAreaLessProtectedByDefenses (difficultyLevel);
		
		SingletonBehaviour<ExtraBallCircleGeneratorForBeatTheKeeper>.Instance.SetExtraBallCirclePopupZoneDueToKeeperPosition ();
		SingletonBehaviour<ExtraBallCircleGeneratorForBeatTheKeeper>.Instance.GenerateExtaBallCirclesForBeatTheKeeper ();
	}

	//--------------
	public void SetCameraDistanceByTheEndOfEachRuleChange (int difficultyLevel)
	{
		//----------------
		Random.seed = (int)System.DateTime.Now.Ticks;
		// Random.value lies in [0, 1], so a base of 25 with a randomisation of 4 gives a distance
		// between 25 and 29; seeding from the clock's ticks, cast to int, varies it between runs.
		float randomValue = Random.value * distanceRandomization;
		SingletonBehaviour<GameManager>.Instance.CameraDistance = baseDistance + randomValue;
		if (lastLevelOfCurrentRule) {	
			// The base grows after it is used, so the increment applies from the next rule's first
			// level: 25 plus an increment of 2 gives 27.
			baseDistance += DistanceIncrement;
		}
	}
	//---------------
	public void StageSettingDueToDifficulty (int difficultyLevel)
	{
		// Cleared first, so a level past every rule never grows the base distance.
		lastLevelOfCurrentRule = false;
		// Without design data the fields keep their defaults: no randomisation, no increment and
		// the default angle limit.
		if (beatTheKeeperModeDesignData == null) {
			return;
		}
		
		bool found = false;
		foreach (RulesForBeatTheKeeperMode rule in beatTheKeeperModeDesignData.beatTheKeeperModeRuleList) {
			// The first rule whose levels include this level wins.
			if (rule.levels.IsInLevel (difficultyLevel)) {
				distanceIncrement = rule.distanceIncrement;
				distanceRandomization = rule.distanceRandomization;
				angleLimit = rule.angleLimit;
				SingletonBehaviour<DefenseGenerator>.Instance.NumberOfDefenses = rule.numberOfDefenses;
				SingletonBehaviour<ExtraBallCircleGeneratorForBeatTheKeeper>.Instance.CountOfActiveExtraBalls = rule.countOfExtraBalls;
				SingletonBehaviour<ExtraBallCircleGeneratorForBeatTheKeeper>.Instance.CountOfActiveExtraGoldBalls = rule.countOfGoldBalls;
				found = true;
				if (rule.levels.EndLevel == difficultyLevel) {
					lastLevelOfCurrentRule = true;
				}
				break;
			}
		}
		//--------------------
		if (!found) {
			// Return a random rule from the last 3		
			Random.seed = (int)System.DateTime.Now.Ticks;
			// Random.value can be 1, so the count is shortened by 1e-5 to keep the truncated index
			// in range: with three rules, 1 gives 2.99999 and index 2.
			int randomRule = (int)( Random.value * (recurringLastRules.Length - 1e-5f) );
			
			RulesForBeatTheKeeperMode rule = recurringLastRules [randomRule];
			
			distanceIncrement = rule.distanceIncrement;
			distanceRandomization = rule.distanceRandomization;	
			angleLimit = rule.angleLimit;
			SingletonBehaviour<DefenseGenerator>.Instance.NumberOfDefenses = rule.numberOfDefenses;
			SingletonBehaviour<ExtraBallCircleGeneratorForBeatTheKeeper>.Instance.CountOfActiveExtraBalls = rule.countOfExtraBalls;
			SingletonBehaviour<ExtraBallCircleGeneratorForBeatTheKeeper>.Instance.CountOfActiveExtraGoldBalls = rule.countOfGoldBalls;						
		}
	}//StageSettingDueToDifficulty

}
