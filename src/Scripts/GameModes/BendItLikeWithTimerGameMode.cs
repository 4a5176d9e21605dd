/*
 * Runs a timed target-shooting mode in which a clock, starting at 60 seconds in GamePlayTime's
 * terms, counts down in Update, and hitting targets adds points and seconds. During a shot,
 * CheckForCollisions records the bonus circles and targets that the ball's ray segments pass
 * through. EnteredTheGoal then turns those records into score and extra time, doubling both when
 * exactly one bonus circle was crossed. CheckLevelStatus moves to the next level only when the
 * ball entered the goal and hit a target. GenerateGame applies the design rule for the level
 * before it sets the camera distance, because that distance uses the rule's randomization and
 * increment.
 */
using UnityEngine;
using Base;
using System.Collections.Generic;

/// <summary>
/// The game mode class for the timed BendItLike target mode.
/// </summary>
public class BendItLikeWithTimerGameMode : GameMode
{
    /// <summary>
    /// Fallback for MinRange when the design data gives no positive minRange; InitializeGame also
    /// starts baseDistance from MinRange.
    /// </summary>
    public const float MIN_RANGE_FOR_BEND_IT_LIKE_MODE = 20f;

    /// <summary>
    /// Returned by MaxRange; the base kick code divides the kick range by this value.
    /// </summary>
    public const float MAX_RANGE_FOR_BEND_IT_LIKE_MODE = 45f;

    public const int MAX_NUMBER_OF_DEFENSE_PLAYERS = 5;

    public const int INTERVAL_DEFENSE_INCREASE = 10;

    public const int MAX_NUMBER_OF_LIVES = 5;

    /// <summary>
    /// This values contain only the last rules if more than 3 
    /// rules are defined in the bend_it_like.xml
    /// </summary>
    public RulesForBendItLikeMode[] recurringLastRules;

    // stores the list of bonus circles hit
    List<BonusCollide> hitBonusCircles = new List<BonusCollide>();

    // stores the list of target circles hit
    List<TargetCollide> hitTargetCircles = new List<TargetCollide>();

    // number of bonus circles hit in the game play
    private int numberOfBonusCircleHit = 0;

    // number of target circles hit in the game play
    private int numberOfTargetCircleHit = 0;

    // total time added in the game play
    private float totalAddedTime = 0;

    // stores whether the ball hits any target
    private bool doesHitTarget = false;

    // stores the design data for levels from the bend_it_like.xml
    private BendItLikeModeDesignData bendItLikeModeDesignData;

    // to find whether the current level is the last level of the rule
    private bool lastLevelOfCurrentRule = false;

    // designed min distance for bend it like mode
    private float minRange = -1f;

    /// <summary>
    /// Starts at the base ANGLE_LIMIT of 30 and is replaced by the matching rule's angleLimit in
    /// StageSettingDueToDifficulty.
    /// </summary>
    private float angleLimit = ANGLE_LIMIT;

    /// <summary>
    /// Camera distance before random variation; it is reset to MinRange by InitializeGame and grows
    /// by DistanceIncrement after the last level of each rule.
    /// </summary>
    private float baseDistance = 0f;
    
    /// <summary>
    /// Copied from the current rule; it is added to baseDistance only when a rule's final level is
    /// generated.
    /// </summary>
    private float distanceIncrement = 0f;
    
    /// <summary>
    /// Upper bound of the random extra distance for each level, e.g. 4 gives a distance between
    /// baseDistance and baseDistance + 4.
    /// </summary>
    private float distanceRandomization = 0f; 

	/// <summary>
	/// Keeps at most the last three rules for levels beyond the designed range, e.g. 5 rules give
	/// GetRange(2, 3), which holds the rules at indices 2, 3 and 4, while 2 rules are kept whole;
	/// with null data, minRange stays -1 and recurringLastRules stays null.
	/// </summary>
	public BendItLikeWithTimerGameMode(  BendItLikeModeDesignData designData ){
        bendItLikeModeDesignData = designData ;
        if( bendItLikeModeDesignData != null )
        {
            minRange = bendItLikeModeDesignData.minRange;
            List<RulesForBendItLikeMode> Last3Rules = bendItLikeModeDesignData.bendItLikeModeRuleList.Count <= 3 ?
                                                bendItLikeModeDesignData.bendItLikeModeRuleList :
                                                bendItLikeModeDesignData.bendItLikeModeRuleList.GetRange(bendItLikeModeDesignData.bendItLikeModeRuleList.Count - 3, 3);

            recurringLastRules = Last3Rules.ToArray();
        }
	}

    public override float DistanceIncrement
    {
        get
        {
            return this.distanceIncrement;
        }
    }

    public override float MinRange
    {
        get
        {
            // The -1 default, or any non-positive design value, falls back to 20.
            if (minRange > 0 )
            {
                return minRange;
            } 
            else
            {
                return MIN_RANGE_FOR_BEND_IT_LIKE_MODE;
            }
        }
    }

    public override float MaxRange
    {
        get
        {
            return MAX_RANGE_FOR_BEND_IT_LIKE_MODE;
        }
    }

    public override float AngleLimit
    {
        get
        {
            return this.angleLimit;
        }
        protected set
        {
            this.angleLimit = value;
        }
    }

    public int NumberOfBonusCircleHit
    {
        get
        {
            return this.numberOfBonusCircleHit;
        }
    }

    public int NumberOfTargetCircleHit
    {
        get
        {
            return this.numberOfTargetCircleHit;
        }
    }

    public float GamePlayTime
    {
        get
        {
            // Reports the base 60 seconds plus every second earned, e.g. 15 earned seconds give
            // 75.
            return 60f + this.totalAddedTime ;
        }
    }

    /// <summary>
    /// Resets the counters for a new run, starts with two defenders and puts the distance
    /// progression back at MinRange.
    /// </summary>
    public override void InitializeGame()
    {
        SingletonBehaviour<GameManager>.Instance.IsGameOver = false;
        SingletonBehaviour<DefenseGenerator>.Instance.NumberOfDefenses = 2;
        this.numberOfBonusCircleHit = 0;
        this.numberOfTargetCircleHit = 0;
        this.totalAddedTime = 0;
        this.baseDistance = MinRange;
    }

    public override void EnteredTheGoal( Vector3 hitPoint )
    {
        if (SingletonBehaviour<GameManager>.Instance.IsGameOver)
        {
            return;
        }

        // Only exactly one recorded bonus circle counts as a bonus shot; the list is cleared at
        // once so the next shot starts empty, while hitTargetCircles is left for ResetData to
        // clear.
        bool isFromBonusCircle = hitBonusCircles.Count == 1;
        hitBonusCircles.Clear();

        int points = 0;
        bool doesEnteredTheTargetBlock = false;
        doesHitTarget = false;
        int extraTime = 0;
        // Each recorded target adds its own points and seconds and sets doesHitTarget, which
        // CheckLevelStatus later reads to decide whether to advance.
        foreach( TargetCollide hitTargetCircle in hitTargetCircles )
        {
            doesHitTarget = true;
            SingletonBehaviour<InGamePanels>.Instance.StartPhaseInScore(hitTargetCircle.TargetIndex);
            doesEnteredTheTargetBlock = true;
            numberOfTargetCircleHit++;
            points += hitTargetCircle.Points;
            extraTime += hitTargetCircle.SecondsToAdd;
            SingletonBehaviour<SpectatorsBehaviours>.Instance.AnimationPace = SpectatorsBehaviours.SpectatorAnimationPace.FAST;
            SingletonBehaviour<GameManager>.Instance.MaxCameraDistance = SingletonBehaviour<GameManager>.Instance.CameraDistance;
        }

        // A shot that scores nothing shows the miss indicator at the goal hit point.
        if (points == 0)
        {
            SingletonBehaviour<InGamePanels>.Instance.StartGoalOrMissIndicatorAnimation(hitPoint , false );
        }

        // Doubling needs both a bonus circle and a target, e.g. a target worth 10 points and 3
        // seconds passed via a bonus circle gives 20 points and 6 seconds.
        if (isFromBonusCircle && doesEnteredTheTargetBlock)
        {
            SingletonBehaviour<InGamePanels>.Instance.StartBonusAnimation();
            numberOfBonusCircleHit++;
            points *= 2;
            extraTime *= 2;
        }

        SingletonBehaviour<GameManager>.Instance.TotalPoints += points ;
        SingletonBehaviour<GameManager>.Instance.TimeLeft += extraTime ;

        // Accumulates the (possibly doubled) extra seconds so that GamePlayTime can report the
        // full length of the run.
        totalAddedTime += extraTime; 
        if (extraTime != 0)
        {
            SingletonBehaviour<InGamePanels>.Instance.StartBonusTimeAnimation(extraTime);
        }
    }

    /// <summary>
    /// Pause and game-over checks come first, so the clock freezes and GameOver, which sets
    /// IsGameOver, is not triggered again on later frames.
    /// </summary>
    public override void Update( )
    {
        if (SingletonBehaviour<GameManager>.Instance.IsGamePaused)
        {
            return;
        }

        if (SingletonBehaviour<GameManager>.Instance.IsGameOver)
        {
            return;
        }

        SingletonBehaviour<GameManager>.Instance.TimeLeft -= Time.deltaTime ;
        // Clamps at zero so the remaining time never goes negative.
        SingletonBehaviour<GameManager>.Instance.TimeLeft = (SingletonBehaviour<GameManager>.Instance.TimeLeft < 0) ? 0f : SingletonBehaviour<GameManager>.Instance.TimeLeft;
        if(  SingletonBehaviour<GameManager>.Instance.TimeLeft < 0.0001f )
        {
            GameOver();
        }
    }

    public override void DrawInGameGUI()
    {
        SingletonBehaviour<InGamePanels>.Instance.DrawRemainingTimeInTargetMode() ;
        SingletonBehaviour<InGamePanels>.Instance.DrawTotalPointsInTargetMode();
        SingletonBehaviour<InGamePanels>.Instance.DrawDistance();
        SingletonBehaviour<InGamePanels>.Instance.DrawStage();
    }

    /// <summary>
    /// A goal without a target hit neither completes nor fails the level; only a shot that misses
    /// the goal reaches ShotFailed.
    /// </summary>
    public override void CheckLevelStatus()
    {
        if( SingletonBehaviour<BallPhysics>.Instance.DoesEnterTheGoal )
        {
            if( doesHitTarget )
            {
                LevelCompleted();
            }
        }
        else
        {
            ShotFailed();
        }
    }

    /// <summary>
    /// Clears the target flag before the next level is generated at the next difficulty.
    /// </summary>
    public override  void LevelCompleted()
    {
        this.doesHitTarget = false;
        SingletonBehaviour<GameManager>.Instance.GameDifficultyLevel++;
        SingletonBehaviour<GameManager>.Instance.GenerateLevel(SingletonBehaviour<GameManager>.Instance.GameDifficultyLevel);
    }

    /// <summary>
    /// The handler waits for the game-over animation to switch menus, and the score is written to
    /// the BEND_IT_LIKE high-score list right away.
    /// </summary>
    public override  void GameOver()
    {
        SingletonBehaviour<GameManager>.Instance.IsGameOver = true;
        SingletonBehaviour<InGamePanels>.Instance.StartGameOverAnimation();
        SingletonBehaviour<InGamePanels>.Instance.GUIAnimationEnded += GUIAnimationEnded;

        HighScoreData.UpdateHighScoreList(GameManager.GameType.BEND_IT_LIKE, SingletonBehaviour<GameManager>.Instance.TotalPoints);
    }

    /// <summary>
    /// Switches to the game-over menu only for the game-over animation, but unsubscribes after any
    /// animation end.
    /// </summary>
    public void GUIAnimationEnded( System.Object sender, AnimationType animationType)
    {
        if (animationType == AnimationType.GameoverAnimation)
        {
            SingletonBehaviour<GameMenuPanels>.Instance.MenuToChange = GameMenuPanels.MenuMode.GameOverForBendItLike;
            SingletonBehaviour<GameManager>.Instance.IsInMenuMode = true;
        }

        SingletonBehaviour<InGamePanels>.Instance.GUIAnimationEnded -= GUIAnimationEnded;
    }

    /// <summary>
    /// Ends the game only when no lives remain; otherwise it only logs.
    /// </summary>
    protected override void ShotFailed()
    {
        if (SingletonBehaviour<GameManager>.Instance.NumberOfLives == 0)
        {
            GameOver();
        }

        Debug.LogWarning("LEVEL FAILED!!!!!!!!");
    }

    /// <summary>
    /// Drops this shot's recorded circles and targets, then the base recomputes the kick strength
    /// map for the current camera distance.
    /// </summary>
    public override void ResetData()
    {
        hitBonusCircles.Clear();
        hitTargetCircles.Clear();
        SingletonBehaviour<DefenseGenerator>.Instance.SwitchAllPlayersToIdlePose();
        base.ResetData();
    }

    /// <summary>
    /// The order matters: StageSettingDueToDifficulty sets the rule values and
    /// lastLevelOfCurrentRule that the camera-distance step reads.
    /// </summary>
    public override void GenerateGame( int difficultyLevel )
    {
        // set the mode specific settings
        StageSettingDueToDifficulty(difficultyLevel);
        SingletonBehaviour<GameManager>.Instance.SetKickAngle(difficultyLevel);
        SetCameraDistanceByTheEndOfEachRuleChange(difficultyLevel);
        SingletonBehaviour<GameManager>.Instance.SetKickPoint();
        SingletonBehaviour<TargetGenerator>.Instance.GenerateTargets(difficultyLevel);
        SingletonBehaviour<DefenseGenerator>.Instance.GenerateDefenseForBendItLikeGame(difficultyLevel);
        SingletonBehaviour<BonusCircleGenerator>.Instance.GenerateBonusCirclesForDefense();
    }

    /// <summary>
    /// Sets distance = baseDistance + Random.value * distanceRandomization, e.g. 20 + 0.5 * 4 = 22;
    /// on a rule's last level baseDistance then rises, e.g. by 3 to 23, so the next level uses it.
    /// </summary>
    public void SetCameraDistanceByTheEndOfEachRuleChange(int difficultyLevel)
    {
        // Reseeds from the clock's ticks cast to int before drawing the variation.
        Random.seed = (int)System.DateTime.Now.Ticks;
        float rangeVariation = Random.value * distanceRandomization;
        SingletonBehaviour<GameManager>.Instance.CameraDistance = this.baseDistance + rangeVariation;
         if( lastLevelOfCurrentRule )
         {
            this.baseDistance += DistanceIncrement;
         }
    }

    public override void  CheckForCollisions( Ray ray , float rayLength )
    {
        CheckBonusCirclesCollisions(ray , rayLength);
        CheckTargetCollisions(ray , rayLength);
    }

    /// <summary>
    /// Casts the ray against each generated bonus circle's collider up to rayLength; the circle's
    /// OnMyTriggerEnter decides through its out flag whether the hit is recorded.
    /// </summary>
    private void CheckBonusCirclesCollisions( Ray ray , float rayLength )
    {
        List<BonusCollide> currentCircles = SingletonBehaviour<BonusCircleGenerator>.Instance.GeneratedBonusCircles;
        RaycastHit raycastHitInfo;
        foreach( BonusCollide currentCircle in currentCircles )
        {
            if (currentCircle.collider.Raycast(ray, out raycastHitInfo, rayLength))
            {
                bool isBonusCollide = false;
                currentCircle.OnMyTriggerEnter(SingletonBehaviour<BallPhysics>.Instance.collider , raycastHitInfo, out isBonusCollide);
                if (isBonusCollide)
                {
                    hitBonusCircles.Add(currentCircle);
                }
            }
        }
    }

    /// <summary>
    /// Looks up the object named "Targets" on each call and tests every TargetCollide below it;
    /// recorded targets are flagged to be disabled after their animation.
    /// </summary>
    private void CheckTargetCollisions(Ray ray, float rayLength)
    {
        GameObject currentTargets = GameObject.Find("Targets");
        var allTargets = currentTargets.transform.GetComponentsInChildren<TargetCollide>();
        RaycastHit raycastHitInfo;
        foreach (TargetCollide target in allTargets)
        {
            if (target.collider.Raycast(ray, out raycastHitInfo, rayLength))
            {
                bool isTargetCollide = false;
                target.OnMyTriggerEnter( ray ,SingletonBehaviour<BallPhysics>.Instance.collider, raycastHitInfo, out isTargetCollide);
                if (isTargetCollide )
                {
                    hitTargetCircles.Add(target);
                    target.IsToBeDisabledAfterAnimation = true;
                }
            }
        }
    }

    /// <summary>
    /// The first rule whose level range contains the difficulty wins; lastLevelOfCurrentRule is
    /// reset first, so it stays false on the fallback path and when there is no design data.
    /// </summary>
    public void StageSettingDueToDifficulty( int difficultyLevel)
    {
        this.lastLevelOfCurrentRule = false;
        if ( bendItLikeModeDesignData == null )
        {
            return ;
        }

        bool isFromDesignData = false;
        foreach( RulesForBendItLikeMode rule in bendItLikeModeDesignData.bendItLikeModeRuleList )
        {
            if( rule.levels.IsInLevel( difficultyLevel ) )
            {
                this.distanceIncrement = rule.distanceIncrement;
                this.distanceRandomization = rule.distanceRandomization;
                this.angleLimit = rule.angleLimit;
                SingletonBehaviour<DefenseGenerator>.Instance.NumberOfDefenses = rule.numberOfDefenses;
                isFromDesignData = true;
                // Marks the rule's final level so SetCameraDistanceByTheEndOfEachRuleChange raises
                // baseDistance afterwards.
                if( rule.levels.EndLevel == difficultyLevel )
                {
                    this.lastLevelOfCurrentRule = true; 
                }
                break ;
            }
         }

        // if it is out of designed levels , then
        // randomly select one value from the last 3 values
        // in the design data
        if (!isFromDesignData)
        {
            // In the fallback, lastLevelOfCurrentRule stays false, so baseDistance stops growing
            // past the designed levels.
            Random.seed = (int)System.DateTime.Now.Ticks;
            // Subtracting 0.00001 keeps the index below Length when Random.value is 1, e.g. with 3
            // rules 1 * 2.99999 truncates to 2.
            int ruleIndex = (int)(Random.value * (recurringLastRules.Length - 0.00001));
            RulesForBendItLikeMode rule = recurringLastRules[ruleIndex];
            this.distanceIncrement = rule.distanceIncrement;
            this.distanceRandomization = rule.distanceRandomization;
            this.angleLimit = rule.angleLimit;
            SingletonBehaviour<DefenseGenerator>.Instance.NumberOfDefenses = rule.numberOfDefenses;
        }
     }
}
