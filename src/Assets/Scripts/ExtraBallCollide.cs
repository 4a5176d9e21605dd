/*
 * Accepts a ray contact on an extra-ball target only from one side and within a size-based
 * tolerance. It then disables the collider and plays a one-second scale-and-fade whose curve
 * depends on ExtraLifeCount. Reset restores scale, alpha, active state and collider so the target
 * can be hit again.
 */
using UnityEngine;

public class ExtraBallCollide : MonoBehaviour
{
    public const float HIT_ANIMATION_TIME_LIMIT = 1f;

    public AnimationCurve normalHitAnimationCurve;
    public AnimationCurve bullseyeHitAnimationCurve;

    bool isHitAnimationStarted;
    float hitAnimationTimer;
    Vector3 initialScale;

    public bool IsToBeDisabledAfterAnimation { get; set; }
    public int TargetIndex { get; set; }
    public int ExtraLifeCount { get; set; }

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

        }
    }

    /// <summary>
    /// Re-enables the collider that a hit switches off.
    /// </summary>
    public void Reset()
    {
        transform.localScale = initialScale;
        isHitAnimationStarted = false;
        hitAnimationTimer = 0f;

        gameObject.active = true;
        collider.enabled = true;
        Color color = renderer.material.color;
        color.a = 1f;
        renderer.material.color = color;
    }

    void DoingHitAnimation()
    {
        float t = hitAnimationTimer / HIT_ANIMATION_TIME_LIMIT;

        // ExtraLifeCount 2 selects the bullseye curve, any other count the normal one; the curve
        // value multiplies the starting scale.
        transform.localScale = initialScale * (ExtraLifeCount == 2 ? bullseyeHitAnimationCurve.Evaluate (t) : normalHitAnimationCurve.Evaluate (t));

        Color color = renderer.material.color;
        color.a = 1f - t;
        renderer.material.color = color;
    }

    void HitAnimationEnded ()
    {
        isHitAnimationStarted = false;
        hitAnimationTimer = 0f;
        transform.localScale = initialScale;

        if (IsToBeDisabledAfterAnimation)
            gameObject.active = false;
        else
        {
            Color color = renderer.material.color;
            color.a = 1f;
            renderer.material.color = color;
        }
    }

    public void OnMyTriggerEnter (Ray ray, Collider other, RaycastHit hit, out bool doesActuallyHit)
    {
        doesActuallyHit = false;

        // Rays with a positive component along transform.right are ignored, so only approaches
        // against the right axis can hit.
        if (Vector3.Dot (ray.direction, transform.right) > 0f)
            return;

        float ballRadius = 1f * transform.localScale.x;
        float distance = (hit.point - transform.position).magnitude;
        float percentage = distance / ballRadius;
        // The tolerance shrinks as the target grows; a hit needs distance/scale below 1 +
        // ratio/scale.
        float tolerance = TargetCollide.BALL_TO_TARGET_SIZE_RATION / transform.localScale.x;

        if (percentage < 1f + tolerance)
        {
            doesActuallyHit = true;
            isHitAnimationStarted = true;
        }

        if (doesActuallyHit)
        {
            AudioManager.Instance.PlayAudioClip ("TargetHit");
            // With the collider off, no further hit registers until Reset.
            collider.enabled = false;
        }
    }

    /// <summary>
    /// Each call multiplies the current box size again, so repeated calls keep enlarging it.
    /// </summary>
    public void UpdateColliderScale ()
    {
        float tolerance = TargetCollide.BALL_TO_TARGET_SIZE_RATION / transform.localScale.x;
        BoxCollider boxCollider = (BoxCollider)collider;
        boxCollider.size = boxCollider.size * (1f + tolerance);
    }
}
