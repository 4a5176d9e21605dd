/*
 * Runs the tutorial as a sequence of stages, each described by a design rule that sets its
 * message, keeper visibility, defender count, camera angle and distance. A goal advances to the
 * next stage, and a goal on stage 4 ends the tutorial and returns to the main menu after the
 * end-of-tutorial animation. A missed shot goes to the base ShotFailed, which does nothing, so the
 * stage does not change. A trail animation numbered one above the level guides each kick.
 */
using UnityEngine;
using Base;

/// <summary>
/// Contains the game mode actions for the How To Play Mode.
/// </summary>
public class HowToPlayMode : GameMode
{
    // design data for How To Play Mode
    private HowToPlayModeDesignData howToPlayModeDesignData;

    // Tutorial message for the current level
    private string stageTutorialMessage = string.Empty;

    /// <summary>
    /// Initializes a new instance of the <see cref="HowToPlayMode"/> class.
    /// </summary>
    /// <param name="designData">Design data.</param>
	public HowToPlayMode ( HowToPlayModeDesignData designData  )
    {
        // May be null, in which case GenerateGame returns before setting the kick point or placing
        // defenders and the keeper.
        howToPlayModeDesignData = designData;
	}

    /// <summary>
    /// Starts trail 1, which matches GenerateGame's kickCounter for level 0.
    /// </summary>
    public override  void InitializeGame()
    {
        SingletonBehaviour<ManageTutorialTrail>.Instance.StartTrailAnimation(1);
        Debug.LogWarning("HowToPlayMode inited");
        SingletonBehaviour<GameManager>.Instance.IsGameOver = false;
        SingletonBehaviour<DefenseGenerator>.Instance.NumberOfDefenses = 0;
    }

    public override  void EnteredTheGoal( Vector3 hitPoint)
    {
        SingletonBehaviour<GameManager>.Instance.NumberOfGoals++;
        SingletonBehaviour<InGamePanels>.Instance.StartGoalAnimation();
        SingletonBehaviour<InGamePanels>.Instance.GUIAnimationEnded += GUIAnimationEnded;
        SingletonBehaviour<SpectatorsBehaviours>.Instance.AnimationPace = SpectatorsBehaviours.SpectatorAnimationPace.FAST;
        SingletonBehaviour<AudioManager>.Instance.PlayBackgroundAudioClip("GoalCheer");
        SingletonBehaviour<InGamePanels>.Instance.StartGoalOrMissIndicatorAnimation( hitPoint , true );
    }

    public override  void MissedTheGoal()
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

    public override void BallDeflectedBackAtPost()
    {
        SingletonBehaviour<InGamePanels>.Instance.StartMissAnimation();
        SingletonBehaviour<AudioManager>.Instance.PlayBackgroundAudioClip("MissBoo");
    }

    /// <summary>
    /// Only the current stage's tutorial text is drawn.
    /// </summary>
    public override  void DrawInGameGUI()
    {
        SingletonBehaviour<InGamePanels>.Instance.DrawMessage(stageTutorialMessage);
    }

    public override void CheckLevelStatus()
    {
        if (SingletonBehaviour<BallPhysics>.Instance.DoesEnterTheGoal)
        {
            // A goal on stage 4 ends the tutorial instead of generating stage 5.
            if (SingletonBehaviour<GameManager>.Instance.GameDifficultyLevel == 4)
            {
                GameOver();
                return;
            }
            LevelCompleted();
        }
        else
        {
            ShotFailed();
        }
    }

    public override  void LevelCompleted()
    {
        SingletonBehaviour<GameManager>.Instance.GameDifficultyLevel++;
        SingletonBehaviour<GameManager>.Instance.GenerateLevel(SingletonBehaviour<GameManager>.Instance.GameDifficultyLevel);
    }

    public override void GameOver()
    {
        SingletonBehaviour<GameManager>.Instance.IsGameOver = true;
        SingletonBehaviour<InGamePanels>.Instance.StartEndOfTutorialAnimation();
        SingletonBehaviour<InGamePanels>.Instance.GUIAnimationEnded += GUIAnimationEnded;
    }

    /// <summary>
    /// Returns to the main menu only after the end-of-tutorial animation, but detaches after any
    /// animation end.
    /// </summary>
    public void GUIAnimationEnded( System.Object sender, AnimationType animationType)
    {
        if (animationType == AnimationType.EndOfTutorialAnimation)
        {
            SingletonBehaviour<GameMenuPanels>.Instance.MenuToChange = GameMenuPanels.MenuMode.Main;
            SingletonBehaviour<GameManager>.Instance.IsInMenuMode = true;
        }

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

    public override void  GenerateGame( int difficultyLevel )
    {
        // Trail number for the stage, e.g. level 2 plays trail 3.
        int kickCounter = difficultyLevel + 1;

        if (howToPlayModeDesignData == null)
        {
            return ;
        }

        // The loop does not stop at the first match, so if several rules cover a level, the last
        // one applies.
        foreach( RulesForHowToPlayMode rule in howToPlayModeDesignData.howToPlayModeRuleList )
        {
            if( rule.levels.IsInLevel( difficultyLevel ) )
            {
                this.stageTutorialMessage = rule.stageTutorialMessage;
                SingletonBehaviour<GoalKeeperActivater>.Instance.ActivateScriptsAndVisibility( rule.showGoalKeeper );
                SingletonBehaviour<DefenseGenerator>.Instance.NumberOfDefenses = rule.numberOfDefenses;
                // Converts the rule's angle to radians after offsetting it by 180 degrees, e.g. 20
                // gives 200 degrees, about 3.49 radians.
                SingletonBehaviour<GameManager>.Instance.CameraAngle = (180f + rule.angle)*Mathf.Deg2Rad;
                SingletonBehaviour<GameManager>.Instance.CameraDistance = rule.distance;
                SingletonBehaviour<ManageTutorialTrail>.Instance.StopTrailAnimation();
                SingletonBehaviour<ManageTutorialTrail>.Instance.StartTrailAnimation(kickCounter);
            }
        }
        // The kick point is set after the rule has fixed the camera angle and distance, and the
        // defenders are placed before the keeper.
        SingletonBehaviour<GameManager>.Instance.SetKickPoint();
        SingletonBehaviour<DefenseGenerator>.Instance.GenerateDefenseForBeatTheKeeperGame( difficultyLevel );
        SingletonBehaviour<GoalKeeperPlacer>.Instance.PlaceGoalKeeperDueToDefenses( difficultyLevel );
    }
}
