/*
 * While the ball is in flight, each physics step casts a ray from the ball along its velocity
 * against every collider under this object. The ray is as long as the distance the ball will
 * travel in that step. On contact, the velocity is reflected about the struck collider's up axis,
 * and swerve and trail are removed. The first bounce in a stage is scaled to a quarter; later ones
 * keep full strength until Reset clears the flag.
 */
using UnityEngine;
using System.Collections.Generic;

public class BillboardsCollision : Base.SingletonBehaviour<BillboardsCollision>
{
    /// <summary>
    /// Restitution: the velocity component along the collider's up axis is reversed and scaled by
    /// 0.8.
    /// </summary>
    public const float REFLECT_VELOCITY_COEFFICIENT = 0.8f;
    public const float REFLECT_STRENGTH_COEFFICIENT = 0.25f;

    List<Collider> collidersOnBones = new List<Collider>();

    public bool AlreadyCollidedAtThisStage { get; protected set; }

    protected override void OnInit()
    {
        Collider[] colliders = GetComponentsInChildren<Collider> ();
        foreach (Collider col in colliders)
        {
            collidersOnBones.Add (col);
        }

        AlreadyCollidedAtThisStage = false;
    }

    public void Reset()
    {
        AlreadyCollidedAtThisStage = false;
    }

    void FixedUpdate ()
    {
        if (!BallPhysics.Instance.IsInFlight)
            return;

        // The length is velocity times the fixed step, so only contacts the ball reaches before
        // the next step count.
        float rayLength = (BallPhysics.Instance.Velocity * Time.fixedDeltaTime).magnitude;
        Ray ray = new Ray (BallPhysics.Instance.transform.position, BallPhysics.Instance.Velocity.normalized);

        bool doesActuallyHit = false;
        Vector3 hitPoint = Vector3.zero;
        Collider theColliderThatIsHit = null;
        CheckForBoneCapsuleCollisions (BallPhysics.Instance.collider, ray, rayLength, out doesActuallyHit, out hitPoint, out theColliderThatIsHit);

        if (doesActuallyHit)
        {
            // Example: velocity (0,0,10), up (0,0,-1) gives dot -10, then (0,0,10) +
            // (-1.8)(-10)(0,0,-1) = (0,0,-8). On a first bounce this is scaled by 0.25 to
            // (0,0,-2).
            float reflectStrengthCoefficient = AlreadyCollidedAtThisStage ? 1f : REFLECT_STRENGTH_COEFFICIENT;
            BallPhysics.Instance.Velocity = reflectStrengthCoefficient * (BallPhysics.Instance.Velocity + (-(1f + REFLECT_VELOCITY_COEFFICIENT) * Vector3.Dot(BallPhysics.Instance.Velocity, theColliderThatIsHit.transform.up) * theColliderThatIsHit.transform.up));
            BallPhysics.Instance.Swerve = 0f; // no swerve afterwards
            BallPhysics.Instance.EnableBallTrail (false);
            // Same timer value the other colliders use with the comment "preventing down
            // acceleration".
            BallPhysics.Instance.TimePassedAfterShot = BallPhysics.DOWN_ACCELERATION_TIME_LIMIT;
            AlreadyCollidedAtThisStage = true;
        }
    }

    /// <summary>
    /// Every collider is tested and each hit overwrites the last, so the reported collider and
    /// point come from the last one in list order that the ray meets, not the nearest. The other
    /// parameter is not used.
    /// </summary>
    public void CheckForBoneCapsuleCollisions (Collider other, Ray ray, float rayLength, out bool doesActuallyHit, out Vector3 hitPoint, out Collider theColliderThatIsHit)
    {
        theColliderThatIsHit = null;
        hitPoint = Vector3.zero;
        doesActuallyHit = false;

        RaycastHit raycastHit;
        foreach (Collider col in collidersOnBones)
        {
            if (col.Raycast (ray, out raycastHit, rayLength))
            {
                theColliderThatIsHit = col;
                doesActuallyHit = true;
                hitPoint = raycastHit.point;
            }
        }
    }
}
