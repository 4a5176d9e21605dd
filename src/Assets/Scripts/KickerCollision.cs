/*
 * Reflects the ball off the kicker's plane when it approaches against colliderNormal, keeping a
 * tenth of its speed.
 */
using UnityEngine;

public class KickerCollision : Base.SingletonBehaviour<KickerCollision>
{
    public Vector3 colliderNormal;

    public void OnMyTriggerEnter (Collider other, RaycastHit hit)
    {
        float approachDot = Vector3.Dot (BallPhysics.Instance.Velocity, colliderNormal);

        // A positive dot means the ball is moving away along the normal, so it is ignored.
        if (approachDot > 0f)
            return;

        Debug.LogWarning ("OnMyTriggerEnter");
        DeflectBall (other, colliderNormal*-1f);
    }

    public void DeflectBall (Collider other, Vector3 normal)
    {
        Vector3 velocity = BallPhysics.Instance.Velocity;
        // Standard reflection v - 2(v·n)n; with n (0,0,1) and v (0,0,-10), the result is (0,0,10),
        // then scaled to (0,0,1).
        velocity -= normal * (2f * Vector3.Dot (velocity, normal));
        velocity *= 0.1f;
        BallPhysics.Instance.Velocity = velocity;
    }


}
