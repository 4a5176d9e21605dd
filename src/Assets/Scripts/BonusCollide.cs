/*
 * Moves a bonus target around inside the goal area bounds. When a ray contact lands within its
 * radius, it plays a one-second fade. FixedUpdate either patrols or animates, never both in the
 * same step. When the fade ends the object is deactivated or made opaque again, depending on
 * IsToBeDisabledAfterAnimation. Alpha writes the same color to header2X, so both objects fade
 * together.
 */
using UnityEngine;
using Base;

public class BonusCollide : MonoBehaviour
{
    public const float HIT_ANIMATION_TIME_LIMIT = 1f;

    public AnimationCurve animationCurve;
    public GameObject header2X;

    bool isHitAnimationStarted;
    float hitAnimationTimer;
    Vector3 initialScale;

    public bool IsToBeDisabledAfterAnimation { get; set; }
    public int TargetIndex { get; set; }
    public int Points { get; set; }
    public int PointsForBullseye { get; set; }
    public int SecondsToAdd { get; set; }
    public int SecondsToAddForBullseye { get; set; }
    public Vector3 initialPatrolDirection { get; set; }
    public float patrolSpeed { get; set; }

    /// <summary>
    /// The setter copies this renderer's whole color, RGB included, onto header2X, not only the
    /// alpha.
    /// </summary>
    float Alpha
    {
        get
        {
            return renderer.material.color.a;
        }
        set
        {
            Color color = renderer.material.color;
            color.a = value;
            renderer.material.color = color;

            header2X.renderer.material.color = color;
        }
    }

    void Start()
    {
        initialScale = transform.localScale;
        isHitAnimationStarted = false;
        hitAnimationTimer = 0f;
    }

    void FixedUpdate ()
    {
        if (isHitAnimationStarted)
        {
            hitAnimationTimer += Time.deltaTime;
            DoingHitAnimation();

            if (hitAnimationTimer > HIT_ANIMATION_TIME_LIMIT)
            {
                isHitAnimationStarted = false;
                HitAnimationEnded ();
            }
        }
        else
        {
            Patrol();
        }
    }

    /// <summary>
    /// The radius is taken as the local x scale. The target moves first and is then checked, so it
    /// can step past an edge once before its direction flips.
    /// </summary>
    void Patrol()
    {
        float ballRadius = 1f * transform.localScale.x;

        transform.position = transform.position + initialPatrolDirection*patrolSpeed;

        // Min and Max make the bounds independent of which corner leftTop and rightBottom actually
        // hold.
        float xMin = Mathf.Min (Singleton<GoalArea>.Instance.leftTop.x, Singleton<GoalArea>.Instance.rightBottom.x);
        float xMax = Mathf.Max (Singleton<GoalArea>.Instance.leftTop.x, Singleton<GoalArea>.Instance.rightBottom.x);
        float yMin = Mathf.Min (Singleton<GoalArea>.Instance.leftTop.y, Singleton<GoalArea>.Instance.rightBottom.y);
        float yMax = Mathf.Max (Singleton<GoalArea>.Instance.leftTop.y, Singleton<GoalArea>.Instance.rightBottom.y);

        float multiplierForX = 1f;
        // Example: radius 1, xMax 10 and position x 9.5 give 10.5 > 10, so the x direction is
        // reversed for the next step.
        if (transform.position.x - ballRadius < xMin || transform.position.x + ballRadius > xMax)
        {
            multiplierForX = -1f;
        }

        float multiplierForY = 1f;
        if (transform.position.y - ballRadius < yMin || transform.position.y + ballRadius > yMax)
        {
            multiplierForY = -1f;
        }

        // Only the offending axes flip; z is carried over unchanged.
        initialPatrolDirection = new Vector3 (initialPatrolDirection.x*multiplierForX, initialPatrolDirection.y*multiplierForY, initialPatrolDirection.z);
    }

    void DoingHitAnimation2()
    {
    }

    void DoingHitAnimation()
    {
        float t = hitAnimationTimer / HIT_ANIMATION_TIME_LIMIT;

        // Alpha falls linearly from 1 to 0; at 0.25 s it is 0.75.
        Alpha = 1f - t;
    }

    void HitAnimationEnded ()
    {
        isHitAnimationStarted = false;
        hitAnimationTimer = 0f;
        // Restores the scale captured in Start.
        transform.localScale = initialScale;

        if (IsToBeDisabledAfterAnimation)
            gameObject.active = false;
        else
            Alpha = 1f;
    }

    /// <summary>
    /// A contact counts only if it lies within 5% beyond the radius from the centre. With scale 2,
    /// distance 2.08 gives 1.04 and counts, while 2.2 gives 1.1 and does not. The other parameter
    /// is unused, and the collider stays enabled after a hit.
    /// </summary>
    public void OnMyTriggerEnter (Collider other, RaycastHit hit, out bool doesActuallyHit)
    {
        doesActuallyHit = false;

        float ballRadius = 1f * transform.localScale.x;
        float distance = (hit.point - transform.position).magnitude;
        float percentage = distance / ballRadius;

        if (percentage < 1.05f)
        {
            doesActuallyHit = true;
            isHitAnimationStarted = true;
        }
        else
        {
            doesActuallyHit = false;
        }
    }
}
