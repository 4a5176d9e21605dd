using UnityEngine;
using Base;

/// <summary>
/// Base game mode class for each Game mode.
/// </summary>
public abstract class GameMode
{
    /// <summary>
    /// The minimum default range.
    /// </summary>
    public const float MIN_DEFAULT_RANGE = 15f;

    /// <summary>
    /// The max default range.
    /// </summary>
    public const float MAX_DEFAULT_RANGE = 45f;

    /// <summary>
    /// The distance increment default range.
    /// </summary>
    public const float DISTANCE_INCREMENT_DEFAULT_RANGE = 0f;

    /// <summary>
    /// The distance increment default interval.
    /// </summary>
    public const int DISTANCE_INCREMENT_DEFAULT_INTERVAL = 5;

    /// <summary>
    /// The angle limit.
    /// </summary>
    public const float ANGLE_LIMIT = 30f;

    /// <summary>
    /// Gets a value indicating whether this instance is online.
    /// </summary>
    /// <value><c>true</c> if this instance is online; otherwise, <c>false</c>.</value>
    public virtual bool IsOnline
    {
        get
        {
            // Modes are offline unless they override this.
            return false;
        }
    }

    /// <summary>
    /// Gets the minimum range.
    /// </summary>
    /// <value>The minimum range.</value>
    public virtual float MinRange
    {
        get
        {
            return MIN_DEFAULT_RANGE;
        }
    }

    /// <summary>
    /// Gets the max range.
    /// </summary>
    /// <value>The max range.</value>
    public virtual float MaxRange
    {
        get
        {
            return MAX_DEFAULT_RANGE;
        }
    }

    /// <summary>
    /// Gets the angle limit.
    /// </summary>
    /// <value>The angle limit.</value>
    public virtual float AngleLimit
    {
        get
        {
            return ANGLE_LIMIT;
        }
        // The base setter discards the value. A mode that needs a settable limit must override
        // both the getter and the setter.
        protected set
        {
        }
    }

    /// <summary>
    /// Gets the distance increment.
    /// </summary>
    /// <value>The distance increment.</value>
    public virtual float DistanceIncrement 
    { 
        get 
        { 
            return DISTANCE_INCREMENT_DEFAULT_RANGE; 
        } 
    }

    /// <summary>
    /// Gets the distance increment interval.
    /// </summary>
    /// <value>The distance increment interval.</value>
    public virtual float DistanceIncrementInterval
    {
        get
        {
            return DISTANCE_INCREMENT_DEFAULT_INTERVAL; 
        }
    }

    /// <summary>
    /// Initializes the game.
    /// </summary>
    public virtual  void  InitializeGame()
    {
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    public virtual void Update( )
    {
    }

    /// <summary>
    /// Draws the in game GUI.
    /// </summary>
    public virtual void DrawInGameGUI()
    {
    }

    /// <summary>
    /// Entereds the goal.
    /// </summary>
    /// <param name="hitPoint">Hit point.</param>
    public virtual void EnteredTheGoal(Vector3 hitPoint )
    {
    }

    /// <summary>
    /// Missed the goal.
    /// </summary>
    public virtual void MissedTheGoal()
    {
    }

    /// <summary>
    /// Saveds the by the keeper.
    /// </summary>
    public virtual void SavedByTheKeeper()
    {
    }

    /// <summary>
    /// Balls the deflected back at post.
    /// </summary>
    public virtual void BallDeflectedBackAtPost()
    {
    }

    /// <summary>
    /// Checks the level status.
    /// </summary>
    public virtual void CheckLevelStatus()
    {
    }

    /// <summary>
    /// Levels the completed.
    /// </summary>
    public virtual void LevelCompleted()
    {
    }

    /// <summary>
    /// Games the over.
    /// </summary>
    public virtual void GameOver()
    {
    }

    /// <summary>
    /// Resets the data.
    /// </summary>
    public virtual void ResetData()
    {
        // The kick strength and angle map is rebuilt from the current CameraDistance. Overrides
        // call this last, and the distance must already be set for the new level.
        BallPathPrecalculator.CalculateAndUpdateKickStrengthAngleMapForGivenDistance(SingletonBehaviour<GameManager>.Instance.CameraDistance);
    }

    /// <summary>
    /// Generates the game.
    /// </summary>
    /// <param name="difficultyLevel">Difficulty level.</param>
    public virtual void GenerateGame( int difficultyLevel )
    {
    }

    /// <summary>
    /// Checks for collisions.
    /// </summary>
    /// <param name="ray">Ray.</param>
    /// <param name="rayLength">Ray length.</param>
    public virtual void  CheckForCollisions( Ray ray , float rayLength )
    {
    }

    /// <summary>
    /// Shot failed.
    /// </summary>
    protected virtual  void ShotFailed()
    {
    }

    /// <summary>
    /// Things to do are performed here instead of BallPhysics class.
    /// </summary>
    /// <param name="kickStrength">Kick strength.</param>
    /// <param name="direction">Direction.</param>
    /// <param name="originalDirection">Original direction.</param>
    /// <param name="isKickToBeCanceled">Is kick to be canceled.</param>
    public virtual void FireBallToDirectionKINEMATIC(float kickStrength, Vector3 direction, Vector3 originalDirection, ref bool isKickToBeCanceled)
    {
        // Counted before any other step, for every kick that reaches this method.
        SingletonBehaviour<GameManager>.Instance.NumberOfKicks++;
        // Only the upper bound is clamped. A strength below START_KICK_STRENGTH gives a negative
        // fraction and an angle below the goal-line angle.
        kickStrength = (kickStrength > 1.0f) ? 1.0f : kickStrength;
        // compute kick angle using kick strength.
        float useAngleZeroToOne = (kickStrength - InputTrajectory.START_KICK_STRENGTH) / (InputTrajectory.END_KICK_STRENGTH - InputTrajectory.START_KICK_STRENGTH);
        // Linear interpolation: a fraction of 0 aims at the goal-line angle, 1 at the top-bar
        // angle, and 0.5 halfway between them.
        float angleDegree = BallPathPrecalculator.GOAL_LINE_ANGLE_FOR_CURRENT_DISTANCE + (useAngleZeroToOne * (BallPathPrecalculator.TOP_BAR_ANGLE_FOR_CURRENT_DISTANCE - BallPathPrecalculator.GOAL_LINE_ANGLE_FOR_CURRENT_DISTANCE));
        float angleRadian = angleDegree * Mathf.Deg2Rad;

        float kickRange = (SingletonBehaviour<BallKickGroupPoint>.Instance.KickRange - this.MinRange) / this.MaxRange;
        kickRange = kickRange > 1.0f ? 1.0f : kickRange;

        // The height is dropped so the elevation comes only from the computed angle.
        Vector3 zenithHorizontalDirection = new Vector3(direction.x, 0, direction.z).normalized;
        Vector3 verticalComponent = Vector3.up * Mathf.Tan(angleRadian);
        // A unit horizontal vector plus tan(angle) upward, once normalized, rises at exactly that
        // angle. At 45 degrees, tan is 1 and the direction is an equal mix.
        Vector3 resultantDirection = (zenithHorizontalDirection + verticalComponent).normalized;
        // Speed is always BASE_VELOCITY_FOR_DISTANCE; kick strength changes only the elevation.
        SingletonBehaviour<BallPhysics>.Instance.Velocity = resultantDirection.normalized * BallPathPrecalculator.BASE_VELOCITY_FOR_DISTANCE;
    }

    /// <summary>
    /// The online turn-based hooks below do nothing unless a mode overrides them.
    /// </summary>
    public virtual void InitializeOnlineTurnBasedGame()
    {
    }

    /// <summary>
    /// Sends the turn based multiplayer data.
    /// </summary>
    /// <param name="messageType">Message type.</param>
    public virtual void SendTurnBasedMultiplayerData(int messageType)
    {
    }

    /// <summary>
    /// Modifies the ball trajectory due to recieved turn based multiplayer data.
    /// </summary>
    public virtual void ModifyBallTrajectoryDueToRecievedTurnBasedMultiplayerData()
    {
    }

    /// <summary>
    /// Stores the momentary ball data at input end.
    /// </summary>
    /// <param name="currentBallPosition">Current ball position.</param>
    /// <param name="ballVelocity">Ball velocity.</param>
    /// <param name="lastSwerve">Last swerve.</param>
    public virtual void StoreMomentaryBallDataAtInputEnd( Vector3 currentBallPosition, Vector3 ballVelocity , float lastSwerve)
    {
    }

    /// <summary>
    /// Handles the turnbased data recieved from other player.
    /// </summary>
    /// <param name="data">Data.</param>
    public virtual void HandleTurnbasedDataRecievedFromOtherPlayer(string data)
    {
    }
}
