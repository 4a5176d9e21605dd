/*
 * Singleton that holds a kicker at an early frame of the kick clip. When the kick is played, it
 * raises KickBallEngagedHandler once as the clip passes the contact moment.
 */
using UnityEngine;
using Base;

public class PlayKickerAnimation : SingletonBehaviour<PlayKickerAnimation> {

    #region Configuration

    public const string KICK_ANIMATION = "kick";
    public const float ANIMATION_NORMALIZED_START_POSE_TIME = 0.15f;

    #endregion

    #region Events

    public event AnimationKickBallEngaged KickBallEngagedHandler;

    #endregion

    #region Fields

    /// <summary>
    /// Set once the event fires, and reset by each idle or kick call so the next kick can raise it
    /// again.
    /// </summary>
    bool alreadyKickedTheBall;
    AnimationState kickState;

    #endregion

    #region Methods

    protected override void OnInit () {
        kickState = animation[KICK_ANIMATION];
        SwitchToIdlePose();
        alreadyKickedTheBall = false;
    }

    public void SwitchToIdlePose() {
        alreadyKickedTheBall = false;
        kickState.normalizedTime = ANIMATION_NORMALIZED_START_POSE_TIME;
        kickState.speed = 0;
        animation.Play (KICK_ANIMATION);
    }

    public void PlayKickAnimation() {
        alreadyKickedTheBall = false;
        kickState.normalizedTime = ANIMATION_NORMALIZED_START_POSE_TIME;
        kickState.speed = 1.0f;
        animation.Play (KICK_ANIMATION);
    }

    void Update() {
        // After hitting the ball.
        if (kickState.normalizedTime > ANIMATION_NORMALIZED_START_POSE_TIME + 0.11f && !alreadyKickedTheBall) {
            alreadyKickedTheBall = true;

            if (KickBallEngagedHandler != null) {
                KickBallEngagedHandler.Invoke(null);
            }
        }
    }

    #endregion
}
