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
        Vector3 temp = BallPhysics.Instance.Velocity;
        temp *= -0.5f;
        temp.y = BallPhysics.Instance.Velocity.y;
        BallPhysics.Instance.Velocity = temp.magnitude * transform.forward;
        BallPhysics.Instance.Swerve = 0f; // no swerve afterwards
        BallPhysics.Instance.TimePassedAfterShot = 2.2f; // preventing down acceleration
        GoalKeeperBehaviour.Instance.PreventKeeperDoingAnything ();
        BallPhysics.Instance.EnableBallTrail (false);
        AudioManager.Instance.PlayAudioClip ("HitDefense");
    }
}
