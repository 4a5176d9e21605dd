/*
 * Records a miss once per stage when the ball crosses this area moving along forward and no
 * outcome is recorded yet. It tells ball physics and starts the miss indicator at the contact
 * point.
 */
using UnityEngine;
using Base;

public class MissedPhantomArea : MonoBehaviour
{
    public void OnMyTriggerEnter (Collider other, RaycastHit hit)
    {
        if (Vector3.Dot (BallPhysics.Instance.Velocity, transform.forward) < 0f)
            return;

        if (GameManager.Instance.HitGoalMissedPrecisionAreaAlreadyForThisStage)
            return;

        if (GameManager.Instance.EnteredToGoalAlreadyForThisStage || GameManager.Instance.MissedAlreadyForThisStage)
            return;

        BallPhysics.Instance.MissedTheGoal ();
        GameManager.Instance.MissedAlreadyForThisStage = true;

        InGamePanels.Instance.StartGoalOrMissIndicatorAnimation (hit.point, false);
    }
}
