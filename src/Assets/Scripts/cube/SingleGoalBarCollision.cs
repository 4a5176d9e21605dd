/*
 * Reacts when the ball singleton hits this object. It reflects and damps the ball's velocity along
 * the contact normal and clears its swerve. If the ball now moves back toward the camera and no
 * goal, miss or precision-area result is recorded for the stage, it reports a post deflection to
 * the active game mode.
 */
using UnityEngine;
using Base;

public class SingleGoalBarCollision : MonoBehaviour
{
    public const float REFLECT_VELOCITY_COEFFICIENT = 0.5f;

    private void OnCollisionEnter(Collision collisionInfo)
    {
        if (collisionInfo.collider.transform != BallPhysics.Instance.transform)
        {
            return;
        }

        Vector3 normalVector = Vector3.zero;

        foreach (ContactPoint contactPoint in collisionInfo.contacts)
        {
            normalVector = contactPoint.normal;
        }
        normalVector.Normalize();

        // Reverses the normal part of the velocity and halves it, leaving the tangential part
        // unchanged; a normal speed of 10 becomes 10 − 1.5·10 = −5.
        BallPhysics.Instance.Velocity += (-1f - REFLECT_VELOCITY_COEFFICIENT) * (Vector3.Dot(BallPhysics.Instance.Velocity, normalVector) * normalVector);
        BallPhysics.Instance.Swerve = 0f;

        Vector3 horizontalForward = new Vector3(CameraAnimation.Instance.transform.forward.x, 0f, CameraAnimation.Instance.transform.forward.z);
        if (Vector3.Dot(BallPhysics.Instance.Velocity, horizontalForward) < 0f)
        {
            bool isNecessityMet = !GameManager.Instance.HitGoalMissedPrecisionAreaAlreadyForThisStage
                && !GameManager.Instance.EnteredToGoalAlreadyForThisStage
                && !GameManager.Instance.MissedAlreadyForThisStage;
            if (isNecessityMet == false)
            {
                return;
            }

            GameManager.Instance.ActiveGameMode.BallDeflectedBackAtPost();
        }
    }
}
