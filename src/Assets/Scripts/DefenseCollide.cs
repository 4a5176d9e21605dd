/*
 * Bounces the ball off a defender along this object's forward axis, kills swerve and trail, stops
 * the keeper and plays a hit sound.
 */
using UnityEngine;
using Base;

public class DefenseCollide : MonoBehaviour
{
    void Start()
    {
    }

    void FixedUpdate ()
    {
    }

    public void OnMyTriggerEnter (Collider other, RaycastHit hit)
    {
        // Only the speed survives: (0,4,20) becomes (0,4,-10), magnitude about 10.77, and that
        // speed is then sent along transform.forward.
        Vector3 bouncedVelocity = BallPhysics.Instance.Velocity;
        bouncedVelocity *= -0.5f;
        bouncedVelocity.y = BallPhysics.Instance.Velocity.y;
        BallPhysics.Instance.Velocity = bouncedVelocity.magnitude * transform.forward;
        BallPhysics.Instance.Swerve = 0f; // no swerve afterwards
        BallPhysics.Instance.TimePassedAfterShot = BallPhysics.DOWN_ACCELERATION_TIME_LIMIT; // preventing down acceleration
        GoalKeeperBehaviour.Instance.PreventKeeperDoingAnything ();
        BallPhysics.Instance.EnableBallTrail (false);
        AudioManager.Instance.PlayAudioClip ("HitDefense");
    }
}
