/*
 * Runs a timed game mode in which each scored shot raises the difficulty level and regenerates the
 * stage, while a shot that does not score is passed to ShotFailed. Stage settings come from
 * design-data rules matched by level range. Once no rule matches, one of the last three rules is
 * picked at random for each further level. GenerateGame must apply the stage rule before setting
 * the camera distance, because that step reads the randomization and last-level flag the rule
 * sets. The GUI animation handler is attached per event and detaches itself when it fires.
 */
using System.Collections.Generic;
using UnityEngine;

public class SuddenDeathMode : GameMode
{
	#region CONSTATNTS
	/// <summary>
	/// Bounds for the camera distance; MinRange falls back to the lower one unless the design data
	/// supplies a positive minimum.
	/// </summary>
	public const float MIN_RANGE_FOR_SUDDEN_DEATH_MODE	= 25.0f;
	public const float MAX_RANGE_FOR_SUDDEN_DEATH_MODE	= 45.0f;
	#endregion
	
	#region CONSTATNTS
	public const int MAX_NUMBER_OF_LIVES				= 1;
	#endregion
	
	#region Variables
	/// <summary>
	/// A value of -1 marks "not set", so MinRange returns MIN_RANGE_FOR_SUDDEN_DEATH_MODE.
	/// </summary>
	float minRange										= -1.0f;
	/// <summary>
	/// Starting camera distance for the current rule: reset to MinRange by InitializeGame and
	/// raised by DistanceIncrement after the last level of each rule.
	/// </summary>
	float baseDistance									;
	float distanceIncrement								;
	float distanceRandomization							;
	
	float angleLimit									= ANGLE_LIMIT;			// default angle limit
	
	int extraBallCirclesHit								;					// number of extra ball circles hit
	int goldenBallCirclesHit							;					// number of golden ball circles hit
	
	/// <summary>
	/// Circles hit during the current shot; EnteredTheGoal tallies them and ResetData empties the
	/// list.
	/// </summary>
	List<ExtraBallCollide> hitExtraBallCircles 			= new List<ExtraBallCollide>();
	
	SuddenDeathModeDesignData suddenDeathModeDesignData;
	public RulesForSuddenDeath[] recurringLastRules;							// the root of recurred rules
	/// <summary>
	/// True only when the level equals the end level of its matching rule, so the next camera
	/// placement raises baseDistance.
	/// </summary>
	bool lastLevelOfCurrentRule;
	#endregion

	#region Constructors
	public SuddenDeathMode(SuddenDeathModeDesignData designData)
	{
		suddenDeathModeDesignData 				= designData;
		if (suddenDeathModeDesignData != null)
		{
			minRange							= suddenDeathModeDesignData.minRange;
			// Keeps at most the last three rules, e.g. with 5 rules GetRange(2, 3) keeps indices
			// 2, 3 and 4.
			List<RulesForSuddenDeath> lastRules = suddenDeathModeDesignData.suddenDeathModeRuleList.Count <= 3 ? suddenDeathModeDesignData.suddenDeathModeRuleList : suddenDeathModeDesignData.suddenDeathModeRuleList.GetRange(suddenDeathModeDesignData.suddenDeathModeRuleList.Count-3, 3);
			recurringLastRules					= lastRules.ToArray();
		}
	}
	#endregion	
	

	#region Properties
	public override float DistanceIncrement { get { return distanceIncrement; } }
	/// <summary>
	/// Only a positive design minimum overrides the constant, so the -1 default yields 25.
	/// </summary>
	public override float MinRange { get { if (minRange > 0.0f) { return minRange; } return MIN_RANGE_FOR_SUDDEN_DEATH_MODE; } }										// Get the minimum range for the camera
	public override float MaxRange { get { return MAX_RANGE_FOR_SUDDEN_DEATH_MODE; } }												// Get the maximum range for the camera
	
	public override float AngleLimit { get { return angleLimit; } protected set { angleLimit = value; } }															// angle limit for the kick
	public int ExtraBallCirclesHit { get { return extraBallCirclesHit; } }															// get the number of extra ball circles that has been hit
	public int GoldenBallCirclesHit { get { return goldenBallCirclesHit; } }														// get the number of golden ball circles that has been hit
	#endregion
	
	#region InheritanceImplementation
	
	public override void InitializeGame()
	{
		GameManager.Instance.IsGameOver				= false;
		DefenseGenerator.Instance.NumberOfDefenses 	= 3;
		
		extraBallCirclesHit							= 0;
		goldenBallCirclesHit						= 0;
		
		// Restarts the distance progression for a new game.
		baseDistance								= MinRange;
	}
	
	public override void EnteredTheGoal(Vector3 hitPoint)
	{
		if (GameManager.Instance.IsGameOver)
			return;
		
		GameManager.Instance.NumberOfGoals++;
		
		// A circle with ExtraLifeCount 2 counts as golden and any other as extra; the counters
		// keep growing across goals until InitializeGame.
		foreach (ExtraBallCollide extraBallCircle in hitExtraBallCircles)
		{
			if (extraBallCircle.ExtraLifeCount == 2)
				goldenBallCirclesHit++;
			else
				extraBallCirclesHit++;
		}
		
		// Records the distance at which this goal was scored.
		GameManager.Instance.MaxCameraDistance			= GameManager.Instance.CameraDistance;
		
		SpectatorsBehaviours.Instance.AnimationPace		= SpectatorsBehaviours.SpectatorAnimationPace.FAST;
		
		AudioManager.Instance.PlayBackgroundAudioClip("GoalCheer");

		InGamePanels.Instance.StartGoalOrMissIndicatorAnimation(hitPoint, true);
		
		InGamePanels.Instance.StartGoalAnimation();
		// Subscribed per event; GUIAnimationEnded removes itself after it fires.
		InGamePanels.Instance.GUIAnimationEnded		+= GUIAnimationEnded;
	}
	
	public override void MissedTheGoal()
	{
		InGamePanels.Instance.StartMissAnimation();
		InGamePanels.Instance.GUIAnimationEnded		+= GUIAnimationEnded;
		
		AudioManager.Instance.PlayBackgroundAudioClip("MissBoo");
	}
	
	public override void SavedByTheKeeper()
	{
		InGamePanels.Instance.StartSavedAnimation();
		InGamePanels.Instance.GUIAnimationEnded		+= GUIAnimationEnded;
		
		AudioManager.Instance.PlayBackgroundAudioClip("MissBoo");		
	}
	
	public override void BallDeflectedBackAtPost()
	{
		InGamePanels.Instance.StartMissAnimation();
		
		AudioManager.Instance.PlayBackgroundAudioClip("MissBoo");
	}
	
	public override void Update()
	{
		if (GameManager.Instance.IsGamePaused)
			return;
		
		// Once GameOver sets IsGameOver, this guard stops it from running again on later frames.
		if (GameManager.Instance.IsGameOver)
			return;
		
		GameManager.Instance.TimeLeft -= Time.deltaTime;
		// Clamps the clock at zero so the GUI never shows a negative time.
		GameManager.Instance.TimeLeft  = (GameManager.Instance.TimeLeft < 0.0f)	?	0.0f : GameManager.Instance.TimeLeft;
		
		// A small threshold rather than an exact zero test, so the clamped value ends the game.
		if (GameManager.Instance.TimeLeft < 0.0001f)
		{
			GameOver();
		}
	}
	
	public override void DrawInGameGUI()
	{
		InGamePanels.Instance.DrawRemainingTimeInTargetMode();
		
		InGamePanels.Instance.DrawTotalGoalsInFreekickMode();
		
		InGamePanels.Instance.DrawDistance();
		
		InGamePanels.Instance.DrawStage();	
	}
	
	public override void CheckLevelStatus()
	{
		if (BallPhysics.Instance.DoesEnterTheGoal)
		{
			LevelCompleted();
		}
		else
		{
			ShotFailed();
		}
	}
	
	public override void LevelCompleted()
	{
		GameManager.Instance.GameDifficultyLevel++;
		GameManager.Instance.GenerateLevel(GameManager.Instance.GameDifficultyLevel);
	}
	
	public override void GameOver()
	{
		GameManager.Instance.IsGameOver					= true;
		InGamePanels.Instance.StartGameOverAnimation();
		InGamePanels.Instance.GUIAnimationEnded			+= GUIAnimationEnded;
		
		// The goal count is the score recorded for this mode.
		HighScoreData.UpdateHighScoreList(GameManager.GameType.SUDDEN_DEATH, GameManager.Instance.NumberOfGoals);
	}
	
	public void GUIAnimationEnded(object sender, AnimationType animationType)
	{
		if (animationType == AnimationType.GameoverAnimation)
		{
			GameMenuPanels.Instance.MenuToChange = GameMenuPanels.MenuMode.GameOverForSuddenDeath;
			GameManager.Instance.IsInMenuMode	 = true;
			
		}
		else if (animationType == AnimationType.KickedBoardsAnimation)
		{
			
		}
		
		// Detaches after any animation type, so each subscription handles one event.
		InGamePanels.Instance.GUIAnimationEnded			-= GUIAnimationEnded;
	}
	
	public override void ResetData()
	{
		// Clears the per-shot circle hits so they are not counted again on the next goal.
		hitExtraBallCircles.Clear();
		
		DefenseGenerator.Instance.SwitchAllPlayersToIdlePose();
		
		GoalKeeperBehaviour.Instance.ResetAnimationState();
		
		base.ResetData();
	}
	
	public override void CheckForCollisions(Ray ray, float rayLength)
	{
		CheckTargetCollisions(ray, rayLength);
	}
	
	private void CheckTargetCollisions(Ray ray, float rayLength)
	{
		List<ExtraBallCollide> extraBallCircles		= ExtraBallCircleGeneratorForBeatTheKeeper.Instance.GeneratedExtraBallCircles;
		
		RaycastHit hit;
		foreach (ExtraBallCollide extraBallCircle in extraBallCircles)
		{
			// A ray hit alone is not enough; OnMyTriggerEnter decides whether the circle counts as
			// hit.
			if (extraBallCircle.collider.Raycast(ray, out hit, rayLength))
			{
				bool isCircleHit = false;
				extraBallCircle.OnMyTriggerEnter(ray, BallPhysics.Instance.collider, hit, out isCircleHit);
				if (isCircleHit)
				{
					// The circle counts toward the tally only if the shot later enters the goal.
					hitExtraBallCircles.Add(extraBallCircle);
					extraBallCircle.IsToBeDisabledAfterAnimation	= true;
				}
			}
		}
	}
	
	public override void GenerateGame(int difficultyLevel)
	{		
		// Must run first: it sets distanceRandomization, angleLimit and the last-level flag that
		// the next calls use.
		StageSettingDueToDifficulty(difficultyLevel);
		
		GameManager.Instance.SetKickAngle(difficultyLevel);
		
		SetCameraDistanceByTheEndOfEachRuleChange(difficultyLevel);
		
		GameManager.Instance.SetKickPoint();
		
		DefenseGenerator.Instance.GenerateDefenseForBeatTheKeeperGame(difficultyLevel);
		
		GoalKeeperPlacer.Instance.PlaceGoalKeeperToAreaLessProtectedByDefenses(difficultyLevel);
	}
	
	public void SetCameraDistanceByTheEndOfEachRuleChange(int difficultyLevel)
	{
		// Reseeds from the clock so each placement differs.
		UnityEngine.Random.seed 					= (int)System.DateTime.Now.Ticks;
		
		// With baseDistance 25 and randomization 2, the camera lands between 25 and 27; if this is
		// the last level of the rule and the increment is 3, the next base is 28.
		float randomizer 							= UnityEngine.Random.value * distanceRandomization;
		
		GameManager.Instance.CameraDistance			= baseDistance + randomizer;
		
		if (lastLevelOfCurrentRule)
			baseDistance 							+= DistanceIncrement;
	}
	
	public void StageSettingDueToDifficulty(int difficultyLevel)
	{
		// Cleared first so a fallback rule never raises baseDistance.
		lastLevelOfCurrentRule 						= false;
		
		if (suddenDeathModeDesignData == null)
			return;
		
		bool foundRule								= false;
		
		foreach (RulesForSuddenDeath rule in suddenDeathModeDesignData.suddenDeathModeRuleList)
		{
			// The first rule whose range contains the level wins; the break stops further
			// matching.
			if (!rule.levels.IsInLevel(difficultyLevel))
				continue;
			
			distanceIncrement						= rule.distanceIncrement;
			distanceRandomization					= rule.distanceRandomization;
			
			angleLimit								= rule.angleLimit;
			DefenseGenerator.Instance.NumberOfDefenses=rule.numberOfDefenses;
			
			foundRule								= true;
			
			if (rule.levels.EndLevel == difficultyLevel)
				lastLevelOfCurrentRule				= true;
			
			break;
		}
		
		if (!foundRule)
		{
			UnityEngine.Random.seed 				= (int)System.DateTime.Now.Ticks;
			// Scaling by Length minus a tiny amount keeps the index below Length even when
			// Random.value is 1, e.g. 3 rules give at most 2.99999, which becomes 2.
			int randomIndex							= (int)(UnityEngine.Random.value * (recurringLastRules.Length-0.00001));
			
			RulesForSuddenDeath rule				= recurringLastRules[randomIndex];
			
			distanceIncrement						= rule.distanceIncrement;
			distanceRandomization					= rule.distanceRandomization;
			
			angleLimit								= rule.angleLimit;
			DefenseGenerator.Instance.NumberOfDefenses=rule.numberOfDefenses;
		}
	}	
	
	#endregion
}
