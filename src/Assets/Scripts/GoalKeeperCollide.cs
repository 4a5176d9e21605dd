/*
 * Casts a ray along the ball's velocity against the keeper's body colliders each time
 * CheckCollisions runs, and reacts at most once per stage until Reset. A contact while the ball
 * moves against the keeper's forward axis, with no goal, miss or precision-miss recorded for the
 * stage, counts as a save: indicator, sound and game-mode callback. Any contact then damps and
 * reverses the ball. A second collider group reports, through AnimationDeciderColliderName, the
 * name of the first of its colliders the ray meets.
 */
using UnityEngine;
using System.Collections.Generic;
using Base;

public class GoalKeeperCollide : MonoBehaviour
{
    public const string LOW_SIDE_COLLIDER_NAME = "LowSidesCollider";
    public const string MID_SIDE_COLLIDER_NAME = "MidSidesCollider";
    public const string HIGH_SIDE_COLLIDER_NAME = "HighSidesCollider";
    public const string MIDDLE_LOW_COLLIDER_NAME = "MiddleLowCollider";
    public const string MIDDLE_MID_COLLIDER_NAME = "MiddleMidCollider";
    public const string MIDDLE_TOP_COLLIDER_NAME = "MiddleTopCollider";
    public const string LOW_FAR_SIDE_COLLIDER_NAME = "LowFarSidesCollider";

    public string AnimationDeciderColliderName { get; protected set; }
    public bool AlreadyCollidedAtThisStage { get; protected set; }

    public GameObject rootNode;
    public GameObject animationDeciderColliderGroup;

    List<Collider> collidersOnBones = new List<Collider>();
    List<Collider> animationDeciderColliders = new List<Collider>();

    /// <summary>
    /// Both lists are built here, so calls made before Start find no colliders.
    /// </summary>
    void Start()
    {
        Collider[] colliders = rootNode.GetComponentsInChildren<Collider> ();
        foreach (Collider col in colliders)
        {
            collidersOnBones.Add (col);
        }

        colliders = animationDeciderColliderGroup.GetComponentsInChildren<Collider> ();
        foreach (Collider col in colliders)
        {
            animationDeciderColliders.Add (col);
        }

        AlreadyCollidedAtThisStage = false;
    }

    public void Reset()
    {
        AlreadyCollidedAtThisStage = false;
    }

    public void CheckCollisions (out bool doesActuallyHit)
    {
        doesActuallyHit = false;

        // Returns with no hit while the component is disabled.
        if (!enabled)
            return;

        if (!BallPhysics.Instance.IsInFlight)
            return;

        if (AlreadyCollidedAtThisStage)
            return;

        // The ray covers the distance the ball moves in one fixed step.
        float rayLength = (BallPhysics.Instance.Velocity * Time.fixedDeltaTime).magnitude;
        Ray ray = new Ray (BallPhysics.Instance.transform.position, BallPhysics.Instance.Velocity.normalized);

        Vector3 hitPoint = Vector3.zero;
        CheckForBoneCapsuleCollisions (BallPhysics.Instance.collider, ray, rayLength, out doesActuallyHit, out hitPoint);

        if (doesActuallyHit)
        {
            // The save path needs the ball heading against forward and no stage outcome yet;
            // otherwise the ball is still deflected below, but no save is scored.
            if (Vector3.Dot(BallPhysics.Instance.Velocity , transform.forward) < 0f && !GameManager.Instance.EnteredToGoalAlreadyForThisStage && !GameManager.Instance.MissedAlreadyForThisStage && !GameManager.Instance.HitGoalMissedPrecisionAreaAlreadyForThisStage)
            {
                InGamePanels.Instance.StartGoalOrMissIndicatorAnimation (hitPoint, false);
                AudioManager.Instance.PlayRandomSaveSound ();
                GameManager.Instance.ActiveGameMode.SavedByTheKeeper ();
            }

            Vector3 velocity = BallPhysics.Instance.Velocity;
            // Example: (10, 5, -20) becomes (-1.5, 1.5, 3); horizontal motion reverses at 15%, and
            // vertical keeps its sign at 30%.
            velocity = new Vector3 (-velocity.x * 0.15f, velocity.y * 0.3f, -velocity.z * 0.15f);
            BallPhysics.Instance.Velocity = velocity;
            BallPhysics.Instance.TimePassedAfterShot = BallPhysics.DOWN_ACCELERATION_TIME_LIMIT; // preventing down acceleration
            BallPhysics.Instance.EnableBallTrail (false);
            // Blocks further checks in this stage until Reset.
            AlreadyCollidedAtThisStage = true;
        }
    }

    /// <summary>
    /// Any collider hit sets the flag; hitPoint comes from the last hit collider in list order. The
    /// other parameter is unused.
    /// </summary>
    public void CheckForBoneCapsuleCollisions (Collider other, Ray ray, float rayLength, out bool doesActuallyHit, out Vector3 hitPoint)
    {
        hitPoint = Vector3.zero;
        doesActuallyHit = false;

        RaycastHit hit;
        foreach (Collider col in collidersOnBones)
        {
            if (col.Raycast (ray, out hit, rayLength))
            {
                doesActuallyHit = true;
                hitPoint = hit.point;
            }
        }
    }

    /// <summary>
    /// The first collider in list order wins; the name is null when the ray meets none.
    /// </summary>
    public void UpdateAnimationDeciderColliderName (Ray ray, float rayLength)
    {
        RaycastHit hit;
        foreach (Collider col in animationDeciderColliders)
        {
            if (col.Raycast (ray, out hit, rayLength))
            {
                AnimationDeciderColliderName = col.name;
                return;
            }
        }

        AnimationDeciderColliderName = null;
    }
}
