/*
 * Runs a timed card-matching mode in which each shot that reaches the goal turns over the first
 * unturned card its ray crossed, and two consecutive cards with the same TypeIndex score a match.
 * The game manager calls CheckForCollisions while the ball flies, then EnteredTheGoal, then
 * CheckLevelStatus. The first two fill hitCards and score the turned card; the last resolves the
 * pair and advances the level once every card is matched. Update counts the clock down to game
 * over. GenerateGame picks the level's rule from the design data and sets up the camera distance,
 * kick and cards.
 */
using UnityEngine;
using Base;
using System.Collections.Generic;


public class MatchCardsGameMode : GameMode
{
    public const float MINIMUM_SWERVE_FOR_BONUS = 0.17f;
    public const float MIN_RANGE_FOR_MATCH_CARDS_MODE = 15f;
    public const float MAX_RANGE_FOR_MATCH_CARDS_MODE = 35f;
    public const float ANGLE_LIMIT = 30f;

    /// <summary>
    /// These default to -1 when no design data is given, so the properties below fall back to
    /// built-in values and the score and bonus fields stay negative.
    /// </summary>
    private float minRange = -1f;
    private int initialTime = -1;
    private int extraTimeForEachMatch = -1;
    private int pointForEachMatch = -1;
    private int pointOfThreeComplete = -1;
    private int pointOfFourComplete = -1;
    private int pointOfFiveComplete = -1;
    private int extraTimeOfThreeComplete = -1;
    private int extraTimeOfFourComplete = -1;
    private int extraTimeOfFiveComplete = -1;

    public float angleLimit = ANGLE_LIMIT;
    private float baseDistance;
    private float distanceIncrement;
    private float distanceRandomization;

    private int targetsHit;
    private float totalAddedTime;
    private int consequentSuccessfulShots = 0;


    /// <summary>
    /// Filled by CheckCardCollisions and emptied only by ResetData; EnteredTheGoal reads just its
    /// first entry.
    /// </summary>
    private List<PlaneCollide> hitCards = new List<PlaneCollide>();

    private bool doesHitTarget = false;
    private Vector3 hitpoint;

    /// <summary>
    /// The first card of the pair being built; it is null when no card is waiting for a partner.
    /// </summary>
    private PlaneCollide previousHitCard = null;
    private PlaneCollide lastHitCard = null;
    private MemoryBlocksModeDesignData memoryBlocksModeDesignData;
    public RulesForMemoryBlocks[] recurringLastRules;
    private bool lastLevelOfCurrentRule;

    public MatchCardsGameMode(MemoryBlocksModeDesignData designData)
    {
        memoryBlocksModeDesignData = designData;

        if (memoryBlocksModeDesignData!= null)
        {
            minRange = memoryBlocksModeDesignData.minRange;
            initialTime = memoryBlocksModeDesignData.initialTime;
            extraTimeForEachMatch = memoryBlocksModeDesignData.extraTimeForEachMatch;
            pointForEachMatch = memoryBlocksModeDesignData.pointForEachMatch;
            pointOfThreeComplete = memoryBlocksModeDesignData.pointOfThreeComplete;
            pointOfFourComplete = memoryBlocksModeDesignData.pointOfFourComplete;
            pointOfFiveComplete = memoryBlocksModeDesignData.pointOfFiveComplete;
            extraTimeOfThreeComplete = memoryBlocksModeDesignData.extraTimeOfThreeComplete;
            extraTimeOfFourComplete = memoryBlocksModeDesignData.extraTimeOfFourComplete;
            extraTimeOfFiveComplete = memoryBlocksModeDesignData.extraTimeOfFiveComplete;

            InGamePanels.Instance.TimeTextureMap.Add(extraTimeOfThreeComplete, InGamePanels.Instance.extraTimeOfThreeCompleteTexture);
            InGamePanels.Instance.TimeTextureMap.Add(extraTimeOfFourComplete, InGamePanels.Instance.extraTimeOfFourCompleteTexture);
            InGamePanels.Instance.TimeTextureMap.Add(extraTimeOfFiveComplete, InGamePanels.Instance.extraTimeOfFiveCompleteTexture);

            // Keeps the last three rules, or all of them when there are three or fewer; with five
            // rules, GetRange(2, 3) returns rules 2, 3 and 4. These are the rules picked from once
            // the level passes every rule's range.
            List<RulesForMemoryBlocks> lastThreeRule = (memoryBlocksModeDesignData.memoryBlocksModeRuleList.Count <= 3) ? memoryBlocksModeDesignData.memoryBlocksModeRuleList :
                memoryBlocksModeDesignData.memoryBlocksModeRuleList.GetRange(memoryBlocksModeDesignData.memoryBlocksModeRuleList.Count - 3, 3);

            recurringLastRules = lastThreeRule.ToArray();
        }
    }

    public override float DistanceIncrement
    {
        get
        {
            return distanceIncrement;
        }
    }

    public override float MinRange
    {
        get
        {
            // With no design data, minRange is -1, so the mode uses 15.
            if (minRange > 0f)
                return minRange;
            return MIN_RANGE_FOR_MATCH_CARDS_MODE;
        }
    }

    public override float MaxRange
    {
        get
        {
            return MAX_RANGE_FOR_MATCH_CARDS_MODE;
        }
    }

    public int InitialTime
    {
        get
        {
            // Falls back to 60 seconds when the design value is missing or not positive.
            if (initialTime > 0)
                return initialTime;
            return 60;
        }
    }

    public override float AngleLimit
    {
        get
        {
            return angleLimit;
        }

        protected set
        {
            angleLimit = value;
        }
    }


    public int TargetsHit
    {
        get
        {
            return targetsHit;
        }
    }


    public float GamePlayTime
    {
        get
        {
            // The starting time plus every bonus earned so far, since totalAddedTime only grows
            // within a game.
            return InitialTime + totalAddedTime;
        }
    }

    public PlaneCollide PreviousHitCard
    {
        get
        { 
            return previousHitCard;
        }
    }

    public PlaneCollide LastHitCard
    {
        get
        { 
            return lastHitCard;
        }
    }

    public override void InitializeGame()
    {
        GameManager.Instance.IsGameOver = false;
        targetsHit = 0;
        totalAddedTime = 0f;

        lastHitCard = null;
        previousHitCard = null;

        // Starts on three columns until StageSettingDueToDifficulty applies a rule's column count.
        CardGenerator.Instance.ColumnCount = 3;

        // The camera distance grows from this value in SetCameraDistanceByTheEndOfEachRuleChange.
        baseDistance = MinRange;

        GameManager.Instance.TimeLeft = InitialTime;
    }

    public override void EnteredTheGoal(Vector3 hitPoint)
    {
        if (GameManager.Instance.IsGameOver)
            return;

        int totalpoints = 0, totalTime = 0;
        doesHitTarget = false;

        // Takes only the first recorded card; the loop breaks at once and exists only to read a
        // possibly empty list.
        foreach (PlaneCollide planeCollide in hitCards)
        {
            doesHitTarget = true;
            lastHitCard = planeCollide;
            targetsHit += 1;
            break;
        }


        if (doesHitTarget)
        {
            lastHitCard.StartTurnAnimation();
            // This must run before CheckLevelStatus, because it sets IsAlreadyMatched, which
            // CheckMatchingStatus then reads through AreAllCardsMatched.
            CalculatePointAndTime(ref totalpoints, ref totalTime);

            GameManager.Instance.TotalPoints += totalpoints;
            GameManager.Instance.TimeLeft += totalTime;

            totalAddedTime += totalTime;
            // totalTime stays 0 unless this shot completed a match, so the bonus animation plays
            // only for matches.
            if (totalTime != 0)
            {
                InGamePanels.Instance.StartBonusTimeAnimation(totalTime);
            }

        }
        else
        {      
            // Moves the miss marker 0.2 units along negative z from the point the ball entered.
            InGamePanels.Instance.StartGoalOrMissIndicatorAnimation(hitPoint + Vector3.forward * -0.2f, false);
        }
    }

    private void CalculatePointAndTime(ref int totalpoints, ref int totalTime)
    {
        // A match needs both cards of the pair. When the match clears the board, the completion
        // reward for the current column count replaces the per-match reward instead of adding to
        // it. Column counts other than 3, 4 or 5 keep the per-match values.
        if (lastHitCard != null && previousHitCard != null && previousHitCard.TypeIndex == lastHitCard.TypeIndex)
        {
            totalTime = extraTimeForEachMatch;
            totalpoints = pointForEachMatch;

            previousHitCard.IsAlreadyMatched = true;
            lastHitCard.IsAlreadyMatched = true;

            if (AreAllCardsMatched())
            {
                if (CardGenerator.Instance.ColumnCount == 3)
                {
                    totalTime = extraTimeOfThreeComplete;
                    totalpoints = pointOfThreeComplete;
                }
                else if (CardGenerator.Instance.ColumnCount == 4)
                {
                    totalTime = extraTimeOfFourComplete;
                    totalpoints = pointOfFourComplete;
                }
                else if (CardGenerator.Instance.ColumnCount == 5)
                {
                    totalTime = extraTimeOfFiveComplete;
                    totalpoints = pointOfFiveComplete;
                }
            }
        }
    }


    public override void Update()
    {
        if (GameManager.Instance.IsGamePaused)
            return;

        if (GameManager.Instance.IsGameOver)
            return;

        // Clamping at zero and testing below 0.0001 end the game on the frame the time runs out.
        // Because GameOver sets IsGameOver, the early return above stops it from firing twice.
        GameManager.Instance.TimeLeft -= Time.deltaTime;

        GameManager.Instance.TimeLeft = GameManager.Instance.TimeLeft < 0f ? 0f : GameManager.Instance.TimeLeft;

        if (GameManager.Instance.TimeLeft < 0.0001f)
        {
            GameOver();
        }
    }

    public override void DrawInGameGUI()
    {
        InGamePanels.Instance.DrawRemainingTimeInTargetMode();
        InGamePanels.Instance.DrawTotalPointsInTargetMode();
        InGamePanels.Instance.DrawDistance();
        InGamePanels.Instance.DrawStage();
    }

    public override void CheckLevelStatus()
    {
        if (BallPhysics.Instance.DoesEnterTheGoal)
        {
            if (doesHitTarget)
            {
                CheckMatchingStatus();
            }
        }
        else
        {
            ShotFailed();
        }
    }

    private void CheckMatchingStatus()
    {
        if(lastHitCard != null)
        {
            if(previousHitCard != null)
            {
                // On a match, both references are cleared, so the assignment at the end leaves no
                // pending card. On a mismatch, the old card is reset and the card just hit becomes
                // the first of the next pair.
                if(previousHitCard.TypeIndex == lastHitCard.TypeIndex)
                {
                    previousHitCard.StartHitAnimation();
                    lastHitCard.StartHitAnimation();

                    // IsAlreadyMatched is already set for this pair by CalculatePointAndTime.
                    if (AreAllCardsMatched())
                    {
                        LevelCompleted();
                    }

                    previousHitCard = null;
                    lastHitCard = null;
                }
                else
                {
                    previousHitCard.Reset();
                }
            }

            previousHitCard = lastHitCard;
        }
    }

    private bool AreAllCardsMatched()
    {
        List<PlaneCollide> cards = CardGenerator.Instance.GeneratedCards;
        
        // An empty card list counts as all matched.
        foreach(PlaneCollide card in cards)
        {
            if(!card.IsAlreadyMatched)
            {
                return false;
            }
        }
        
        return true;
    }
    public override void LevelCompleted()
    {
        // Records the distance reached at this level before the next level is generated.
        GameManager.Instance.MaxCameraDistance = GameManager.Instance.CameraDistance;
        doesHitTarget = false;

        lastHitCard = null;
        previousHitCard = null;

        GameManager.Instance.GameDifficultyLevel++;

        GameManager.Instance.GenerateLevel(GameManager.Instance.GameDifficultyLevel);
    }

    public override void GameOver()
    {
        GameManager.Instance.IsGameOver = true;

        InGamePanels.Instance.StartGameOverAnimation();
        // The handler removes itself after the first animation-ended event of any type.
        InGamePanels.Instance.GUIAnimationEnded += GUIAnimationEnded;

        HighScoreData.UpdateHighScoreList(GameManager.GameType.MATCH_THE_CARDS, GameManager.Instance.TotalPoints);
    }

    public void GUIAnimationEnded(object sender, AnimationType animationType)
    {
        if (animationType == AnimationType.GameoverAnimation)
        {
            GameMenuPanels.Instance.MenuToChange = GameMenuPanels.MenuMode.GameOverForMatchTheCards;
            GameManager.Instance.IsInMenuMode = true;
        }
        InGamePanels.Instance.GUIAnimationEnded -= GUIAnimationEnded;
    }

    protected override void ShotFailed()
    {
        // Any shot that misses the goal clears the streak counter.
        consequentSuccessfulShots = 0;

        Debug.LogWarning("LEVEL FAILED!!!!!!!!");
    }

    public override void ResetData()
    {
        hitCards.Clear();
        base.ResetData();
    }

    public override void GenerateGame(int difficultyLevel)
    {
        // The stage setting must come first, because it sets the rule flag, distance randomization
        // and column count that the camera distance and card generation use.
        StageSettingDueToDifficulty(difficultyLevel);

        GameManager.Instance.SetKickAngle(difficultyLevel);
        SetCameraDistanceByTheEndOfEachRuleChange(difficultyLevel);
        GameManager.Instance.SetKickPoint();

        CardGenerator.Instance.GenerateCards();
    }

    public void SetCameraDistanceByTheEndOfEachRuleChange(int difficultyLevel)
    {
        // Reseeds Unity's generator from the clock before each draw.
        Random.seed = (int)System.DateTime.Now.Ticks;
        // Example: baseDistance 15, distanceRandomization 2 and a random value of 0.5 place the
        // camera at 16.
        float distanceVariance = Random.value * distanceRandomization;
        GameManager.Instance.CameraDistance = baseDistance + distanceVariance;
        // The increment is applied after the camera is placed, so it affects only the next level
        // and later ones. It is added once per rule, on that rule's last level.
        if(lastLevelOfCurrentRule)
        {
            baseDistance += DistanceIncrement;
        }
    }

    public override void CheckForCollisions(Ray ray, float rayLength)
    {
        CheckCardCollisions(ray, rayLength);
    }

    private void CheckCardCollisions(Ray ray, float rayLength)
    {
        List<PlaneCollide> cards = CardGenerator.Instance.GeneratedCards;

        RaycastHit hitInfo;

        foreach (PlaneCollide card in cards)
        {
            // Cards already turned are skipped, so a second shot cannot land on the same card.
            if (card.TurnedAlready)
                continue;

            if (card.collider.Raycast(ray, out hitInfo, rayLength))
            {
                hitpoint = hitInfo.point;
                hitCards.Add(card);
                // Only the first card in list order whose collider the ray crosses is recorded for
                // each call.
                break;
            }
        }
    }

    public void StageSettingDueToDifficulty(int difficultyLevel)
    {
        // The flag is cleared first, so levels outside every rule never raise baseDistance again.
        lastLevelOfCurrentRule = false;
        // With no design data, the distance, angle and column settings from earlier levels are
        // kept.
        if(memoryBlocksModeDesignData == null)
            return;
        bool ruleFound = false;
        foreach(RulesForMemoryBlocks rule in memoryBlocksModeDesignData.memoryBlocksModeRuleList)
        {
            // The first rule whose level range contains this level is used, even if later rules
            // overlap it.
            if(rule.levels.IsInLevel(difficultyLevel))
            {
                distanceIncrement = rule.distanceIncrement;
                distanceRandomization = rule.distanceRandomization;
                angleLimit = rule.angleLimit;
                CardGenerator.Instance.ColumnCount = rule.columnCount;
                ruleFound = true;
                if(rule.levels.EndLevel == difficultyLevel)
                {
                    lastLevelOfCurrentRule = true;
                }
                break;
            }
        }
        if(!ruleFound)
        {
            Random.seed = (int)System.DateTime.Now.Ticks;
            // Random.value can return 1.0, and subtracting 0.00001 keeps the truncated index in
            // range. With 3 rules, 1.0 gives 2.99999, which becomes index 2.
            int index = (int)(Random.value * (recurringLastRules.Length - 0.00001));
            RulesForMemoryBlocks rule = recurringLastRules[index];
            distanceIncrement = rule.distanceIncrement;
            distanceRandomization = rule.distanceRandomization;
            angleLimit = rule.angleLimit;
            CardGenerator.Instance.ColumnCount = rule.columnCount;        
        }
    }
}
