/*
 * Runs an open-ended free-kick mode with no clock, lives or score multiplier. Each shot is judged
 * by CheckLevelStatus: a goal jumps to a random level between 0 and 50 and resets the ball, while
 * a miss goes to ShotFailed, which this class does not override. GenerateGame derives the defender
 * count from the level, then lets GameManager set the distance, angle and kick point before the
 * defenders and keeper are placed. Goal, miss and save reactions subscribe GUIAnimationEnded,
 * which removes itself on the next animation end.
 */
using UnityEngine;
using Base;

/// <summary>
/// The game mode class for the free kick mode
/// </summary>
public class FreeKickMode : GameMode
{
    /// <summary>
    /// Range constraints for the free kick mode
    /// </summary>
    public const float MIN_RANGE_FOR_FREE_KICK_MODE = 15f;

    /// <summary>
    /// Returned by MaxRange, and so used by the base kick code.
    /// </summary>
    public const float MAX_RANGE_FOR_FREE_KICK_MODE = 45f;

    /// <summary>
    /// Returned by DistanceIncrement.
    /// </summary>
    public const float DISTANCE_INCREMENT_RANGE = 3f;

	public FreeKickMode () {
	}

    public override float DistanceIncrement
    {
        get
        {
            return DISTANCE_INCREMENT_RANGE;
        }
    }

    public override float MinRange
    {
        get
        {
            return MIN_RANGE_FOR_FREE_KICK_MODE;
        }
    }

    public override float MaxRange
    {
        get
        {
            return  MAX_RANGE_FOR_FREE_KICK_MODE;
        }
    }

    /// <summary>
    /// Starts with no defenders; GenerateGame sets the count for each level.
    /// </summary>
    public override void InitializeGame()
    {
        SingletonBehaviour<GameManager>.Instance.IsGameOver = false;
        SingletonBehaviour<DefenseGenerator>.Instance.NumberOfDefenses = 0;
    }

    /// <summary>
    /// Counts the goal and subscribes the handler that detaches after the goal animation ends.
    /// </summary>
    public override void EnteredTheGoal( Vector3 hitPoint )
    {
        SingletonBehaviour<GameManager>.Instance.NumberOfGoals++;
        SingletonBehaviour<InGamePanels>.Instance.StartGoalAnimation();
        SingletonBehaviour<InGamePanels>.Instance.GUIAnimationEnded +=  GUIAnimationEnded;
        SingletonBehaviour<SpectatorsBehaviours>.Instance.AnimationPace = SpectatorsBehaviours.SpectatorAnimationPace.FAST;
        SingletonBehaviour<AudioManager>.Instance.PlayBackgroundAudioClip("GoalCheer");
        SingletonBehaviour<InGamePanels>.Instance.StartGoalOrMissIndicatorAnimation( hitPoint , true );
    }

    public override void MissedTheGoal()
    {
        SingletonBehaviour<InGamePanels>.Instance.StartMissAnimation();
        SingletonBehaviour<InGamePanels>.Instance.GUIAnimationEnded += GUIAnimationEnded;
        SingletonBehaviour<AudioManager>.Instance.PlayBackgroundAudioClip("MissBoo");
    }

    public override void SavedByTheKeeper()
    {
        SingletonBehaviour<InGamePanels>.Instance.StartSavedAnimation();
        SingletonBehaviour<InGamePanels>.Instance.GUIAnimationEnded += GUIAnimationEnded;
        SingletonBehaviour<AudioManager>.Instance.PlayBackgroundAudioClip("MissBoo");
    }

    /// <summary>
    /// Unlike a miss or a save, a post deflection plays the miss animation without subscribing the
    /// animation-end handler.
    /// </summary>
    public override void BallDeflectedBackAtPost()
    {
        SingletonBehaviour<InGamePanels>.Instance.StartMissAnimation();
        SingletonBehaviour<AudioManager>.Instance.PlayBackgroundAudioClip("MissBoo");
    }

    public override  void Update()
    {
    }

    public override  void DrawInGameGUI()
    {
        SingletonBehaviour<InGamePanels>.Instance.DrawTotalGoalsInFreekickMode();
        SingletonBehaviour<InGamePanels>.Instance.DrawNumberOfKicksInFreekickMode();
        SingletonBehaviour<InGamePanels>.Instance.DrawDistance();
    }

    /// <summary>
    /// ShotFailed here is the base version, which does nothing, so only a goal triggers a new
    /// level.
    /// </summary>
    public override void CheckLevelStatus()
    {
        if( SingletonBehaviour<BallPhysics>.Instance.DoesEnterTheGoal  )
        {
            LevelCompleted();
        }
        else
        {
            ShotFailed();
        }
    }

    /// <summary>
    /// The cast truncates, e.g. Random.value 0.37 gives 18.5 and so level 18; the ball is reset
    /// after the new level is generated.
    /// </summary>
    public override  void LevelCompleted()
    {
        Random.seed = (int)System.DateTime.Now.Ticks;
        var randomCounter = Random.value * 50f;
        // now the random counter is between 0 and 50f
        SingletonBehaviour<GameManager>.Instance.GenerateLevel((int)randomCounter);
        SingletonBehaviour<BallPhysics>.Instance.ResetBallposition();
    }

    public override void GameOver()
    {
        SingletonBehaviour<GameManager>.Instance.IsGameOver = true;
        SingletonBehaviour<InGamePanels>.Instance.StartGameOverAnimation();
        SingletonBehaviour<InGamePanels>.Instance.GUIAnimationEnded += GUIAnimationEnded;
    }

    /// <summary>
    /// Only detaches itself, so each subscription handles exactly one animation end.
    /// </summary>
    public void GUIAnimationEnded( System.Object sender, AnimationType animationType)
    {
        SingletonBehaviour<InGamePanels>.Instance.GUIAnimationEnded -= GUIAnimationEnded;
    }

    public override void FireBallToDirectionKINEMATIC(float kickStrength, Vector3 direction, Vector3 originalDirection, ref bool isKickToBeCanceled)
    {
        base.FireBallToDirectionKINEMATIC(kickStrength, direction, originalDirection , ref isKickToBeCanceled);
    }

    public override void ResetData()
    {
        SingletonBehaviour<DefenseGenerator>.Instance.SwitchAllPlayersToIdlePose();
        SingletonBehaviour<GoalKeeperBehaviour>.Instance.ResetAnimationState();
        base.ResetData();
    }

    public override void GenerateGame( int difficultyLevel )
    {
        // DistanceIncrementInterval is the base 5, so this is level / 10 rounded down, e.g. level
        // 23 gives 2 defenders, levels 0 to 9 give none and 49 gives 4.
        float numberOfDefenses = Mathf.Floor(difficultyLevel / (DistanceIncrementInterval * 2));
        SingletonBehaviour<DefenseGenerator>.Instance.NumberOfDefenses = ( int ) numberOfDefenses;
        SingletonBehaviour<GameManager>.Instance.SetCameraDistance(difficultyLevel);
        SingletonBehaviour<GameManager>.Instance.SetKickAngle(difficultyLevel);
        SingletonBehaviour<GameManager>.Instance.SetKickPoint();
        // Defenders are generated before the keeper, whose placement depends on them.
        SingletonBehaviour<DefenseGenerator>.Instance.GenerateDefenseForBeatTheKeeperGame(difficultyLevel);
        SingletonBehaviour<GoalKeeperPlacer>.Instance.PlaceGoalKeeperDueToDefenses(difficultyLevel);

    }
}
