/*
 * Drives a target that bounces inside the goal area, can blink between full and faded alpha, and
 * decides whether a ball ray scores. Each FixedUpdate either advances the hit effect or, when no
 * effect is running, moves and fades the target, so both pause during the effect. A scoring hit
 * records the points, seconds and bullseye state of the matched ring, disables the collider and
 * starts a scale-and-fade effect. When the effect ends, the target is either deactivated or
 * returned to full alpha.
 */
using System.Collections.Generic;
using UnityEngine;
using Base;

public class TargetCollide : MonoBehaviour
{
    /// <summary>
    /// Divided by localScale.x, this widens each ring threshold in OnMyTriggerEnter and the box
    /// collider in UpdateColliderScale, and it widens them less as the target grows.
    /// </summary>
    public const float    BALL_TO_TARGET_SIZE_RATION = 0.09090909f;

    private const float FADED_ALPHA = 0.3f;

    public const float HIT_ANIMATION_TIME_LIMIT = 1f;

    public AnimationCurve normalHitAnimationCurve;
    public AnimationCurve bullseyeHitAnimationCurve;

    private bool isHitAnimationStarted;
    private float hitAnimationTimer;
    private Vector3 initialScale;

    private float currentFadeTime;
    private bool isFaded;

    /// <summary>
    /// Ring thresholds, keyed 0, 1, 2 in the order CreateInstanceAndAddToMap adds them. The map
    /// must be set before OnMyTriggerEnter runs; when it is empty, a single full-radius check is
    /// used.
    /// </summary>
    public Dictionary<int, HitSpotPointPair> HitSpotPointMap
    {
        get;
        set;
    }

    public bool IsToBeDisabledAfterAnimation
    {
        get;
        set;
    }

    public int TargetIndex { get; set; }

    public bool GrandsExtraLife { get; set; }

    public bool IsItBullseye { get; set; }

    public int Points { get; set; }

    public int CurvePoints { get; set; }

    public int SecondsToAdd { get; set; }

    public Vector3 InitialPatrolDirection { get; set; }

    public float PatrolSpeed { get; set; }

    public float FadeInterval { get; set; }

    private void Start()
    {
        initialScale = transform.localScale;
        isHitAnimationStarted = false;
        hitAnimationTimer = 0f;

        currentFadeTime = 0f;
        isFaded = false;
    }

    private void FixedUpdate()
    {
        if (isHitAnimationStarted == true)
        {
            hitAnimationTimer += Time.deltaTime;
            DoingHitAnimation();
            if (hitAnimationTimer > HIT_ANIMATION_TIME_LIMIT)
            {
                isHitAnimationStarted = false;
                HitAnimationEnded();
            }
        }
        else
        {
            Patrol();
            FadeInOut();
        }
    }
    
    private void Patrol()
    {
        float halfSizeofBall = 1f * transform.localScale.x;
        
        // Moves a fixed amount per physics step, not scaled by time, and uses localScale.x as the
        // half extent on both axes.
        transform.position += InitialPatrolDirection * PatrolSpeed;

        // Taking the min and max makes the bounds independent of which corner is higher or further
        // left.
        float minX = Mathf.Min(GoalArea.Instance.leftTop.x, GoalArea.Instance.rightBottom.x);
        float maxX = Mathf.Max(GoalArea.Instance.leftTop.x, GoalArea.Instance.rightBottom.x);
        float minY = Mathf.Min(GoalArea.Instance.leftTop.y, GoalArea.Instance.rightBottom.y);
        float maxY = Mathf.Max(GoalArea.Instance.leftTop.y, GoalArea.Instance.rightBottom.y);

        float xMultiplier = 1f;
        // Only the sign of the offending axis flips after the move, so the step that crossed the
        // edge is kept and the target heads back on the next step.
        if (transform.position.x - halfSizeofBall < minX || transform.position.x + halfSizeofBall > maxX)
        {
            xMultiplier = -1f;
        }
        
        float yMultiplier = 1f;
        if (transform.position.y - halfSizeofBall < minY || transform.position.y + halfSizeofBall > maxY)
        {
            yMultiplier = -1f;
        }

        InitialPatrolDirection = new Vector3(InitialPatrolDirection.x * xMultiplier, InitialPatrolDirection.y * yMultiplier, InitialPatrolDirection.z);
    }

    private void FadeInOut()
    {
        // A negative interval turns blinking off.
        if (FadeInterval < 0f)
        {
            return;
        }
        
        // The check runs before time is added, so with FadeInterval 2 the alpha toggles on the
        // first step after more than 2 s have built up, and then the count restarts at zero.
        if (currentFadeTime > FadeInterval)
        {
            currentFadeTime = 0f;
            isFaded = !isFaded;
            Color colorData = renderer.material.color;
            colorData.a = (isFaded == true ? FADED_ALPHA : 1f);
            renderer.material.color = colorData;
        }
        currentFadeTime += Time.deltaTime;
    }

    private void DoingHitAnimation()
    {
        float normalizedTimer = hitAnimationTimer / HIT_ANIMATION_TIME_LIMIT;
        transform.localScale = initialScale * (IsItBullseye == true ? bullseyeHitAnimationCurve.Evaluate(normalizedTimer) : normalHitAnimationCurve.Evaluate(normalizedTimer));

        Color colorData = renderer.material.color;
        colorData.a = 1f - normalizedTimer;
        renderer.material.color = colorData;
    }

    private void HitAnimationEnded()
    {
        isHitAnimationStarted = false;
        hitAnimationTimer = 0f;

        transform.localScale = initialScale;

        // The collider disabled by a hit is not re-enabled here.
        if (IsToBeDisabledAfterAnimation == true)
        {
            gameObject.active = false;
        }
        else
        {
            Color colorData = renderer.material.color;
            colorData.a = 1f;
            renderer.material.color = colorData;
        }
    }

    public void OnMyTriggerEnter(Ray ray, Collider other, RaycastHit hit, out bool doesActuallyHit)
    {
        doesActuallyHit = false;

        // Rays with any component along the target's right axis are ignored, so only one face
        // accepts hits.
        if (Vector3.Dot(ray.direction, transform.right) > 0f)
        {
            return;
        }

        // While the target is faded, a hit returns with doesActuallyHit false.
        if (isFaded == true)
        {
            return;
        }

        float circleRadius = 1f * transform.localScale.x;
        // Distance is measured in radii, with the radius taken as localScale.x; for example, a
        // point 1.5 units from the centre at scale 2 gives 0.75.
        float distanceFromCenterNormalized = (hit.point - transform.position).magnitude / circleRadius;

        float ratioToTargetSize = BALL_TO_TARGET_SIZE_RATION / transform.localScale.x;

        if (HitSpotPointMap.Count > 0)
        {
            doesActuallyHit = false;

            // The first entry in enumeration order whose interval plus the ratio exceeds the
            // distance sets Points, SecondsToAdd and IsItBullseye. At scale 1 the ratio is about
            // 0.091, so a distance of 0.25 matches an interval of 0.2.
            foreach (int eachKey in HitSpotPointMap.Keys)
            {
                HitSpotPointPair eachPair = HitSpotPointMap[eachKey];

                if (distanceFromCenterNormalized < (eachPair.interval + ratioToTargetSize))
                {
                    Points = eachPair.point;
                    SecondsToAdd = eachPair.time;
                    IsItBullseye = eachPair.isBullseye;
                    doesActuallyHit = true;
                    isHitAnimationStarted = true;
                    break;
                }
            }
        }
        else if (distanceFromCenterNormalized < 1.0f + ratioToTargetSize)
        {
            // Without rings, any point within 1 plus the ratio counts, and Points and SecondsToAdd
            // keep their current values.
            IsItBullseye = false;
            doesActuallyHit = true;
            isHitAnimationStarted = true;
        }
        else
        {
            IsItBullseye = false;
            doesActuallyHit = false;
        }

        if (doesActuallyHit == true)
        {
            AudioManager.Instance.PlayAudioClip(IsItBullseye == true ? "targetHitBullseye" : "TargetHit");

            // Raycasts skip a disabled collider, so later balls pass through this target.
            collider.enabled = false;
        }
    }

    public void UpdateColliderScale()
    {
        float ratioToTargetSize = BALL_TO_TARGET_SIZE_RATION / transform.localScale.x;

        BoxCollider boxCollider = (BoxCollider)collider;
        // Multiplies the current size, so calls compound: at scale 1, one call gives about 1.09
        // times and two calls give about 1.19 times.
        boxCollider.size = boxCollider.size * (1f + ratioToTargetSize);
    }

    public class HitSpotPointPair
    {
        public float interval;
        public int point;
        public int time;
        public bool isBullseye;

        /// <summary>
        /// The key is the current count, so Dictionary.Add throws if that key is already taken.
        /// </summary>
        public static void CreateInstanceAndAddToMap(ref Dictionary<int, HitSpotPointPair> hitSpotPointMap, float interval, int point, int time, bool isBullseye)
        {
            HitSpotPointPair createdPair = new HitSpotPointPair();

            createdPair.interval = interval;
            createdPair.point = point;
            createdPair.time = time;
            createdPair.isBullseye = isBullseye;

            hitSpotPointMap.Add(hitSpotPointMap.Count, createdPair);
        }
    }
}
