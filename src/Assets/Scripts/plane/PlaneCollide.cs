/*
 * Runs two timed effects on a plane object from FixedUpdate. The hit effect scales the object
 * along a curve while fading its alpha to zero, then deactivates it. The turn effect swings its
 * yaw along a curve. Start records the base scale for the hit effect and the rotation that Reset
 * restores. StartTurnAnimation plays the "TargetHit" clip and fires only once until Reset clears
 * TurnedAlready.
 */
using UnityEngine;
using Base;

public class PlaneCollide : MonoBehaviour
{
    public const float HIT_ANIMATION_TIME_LIMIT = 1f;
    public const float TURN_ANIMATION_TIME_LIMIT = 1f;

    private const float FADED_ALPHA = 0.3f;

    public GameObject backFaceGO;
    public AnimationCurve normalHitAnimationCurve;
    public AnimationCurve bullseyeHitAnimationCurve;
    public AnimationCurve turnAnimationCurve;

    private bool isHitAnimationStarted;
    private float hitAnimationTimer;
    private Vector3 initialScale;

    private bool isTurnAnimationStarted;
    private float turnAnimationTimer;

    /// <summary>
    /// Reset restores this rotation but leaves scale, alpha and active state as the hit effect left
    /// them.
    /// </summary>
    private Quaternion originalRotation;

    public int Index { get; set; }
    public int TypeIndex { get; set; }
    public bool TurnedAlready { get; set; }
    public bool IsAlreadyMatched { get; set; }

    public Material BackFaceMaterial
    {
        set { backFaceGO.renderer.material = value; }
    }

    private void Start()
    {
        initialScale = transform.localScale;
        isHitAnimationStarted = false;
        hitAnimationTimer = 0f;

        isTurnAnimationStarted = false;
        turnAnimationTimer = 0f;

        TurnedAlready = false;
        IsAlreadyMatched = false;

        originalRotation = transform.rotation;

    }

    /// <summary>
    /// Both effects can advance in the same step, and each stops once its timer passes its
    /// one-second limit.
    /// </summary>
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

        if (isTurnAnimationStarted == true)
        {
            turnAnimationTimer += Time.deltaTime;
            DoingTurnAnimation();
            if (turnAnimationTimer > TURN_ANIMATION_TIME_LIMIT)
            {
                isTurnAnimationStarted = false;
                TurnAnimationEnded();
            }
        }
    }

    private void DoingHitAnimation()
    {
        // With a one-second limit the timer is already in seconds, so alpha falls linearly; for
        // example, 0.25 s gives an alpha of 0.75.
        float normalizedTimer = hitAnimationTimer / HIT_ANIMATION_TIME_LIMIT;
        transform.localScale = initialScale * normalHitAnimationCurve.Evaluate(normalizedTimer);

        Color colorData = renderer.material.color;
        colorData.a = 1f - normalizedTimer;
        renderer.material.color = colorData;
    }

    private void DoingTurnAnimation()
    {
        float normalizedTimer = turnAnimationTimer / TURN_ANIMATION_TIME_LIMIT;
        // Clamped so that the final step, where the timer has passed the limit, still evaluates
        // the curve at its end.
        normalizedTimer = normalizedTimer > 1f ? 1f : normalizedTimer;
        Vector3 eulerAngles = transform.eulerAngles;
        // Yaw is 90° plus 180° times the curve value, so a value of 0 faces 90° and a value of 1
        // faces 270°.
        eulerAngles.y = 90f + 180f * turnAnimationCurve.Evaluate(normalizedTimer);
        transform.eulerAngles = eulerAngles;
    }

    private void HitAnimationEnded()
    {
        isHitAnimationStarted = false;
        hitAnimationTimer = 0f;

        // An inactive object gets no FixedUpdate calls, so it stays hidden until something
        // reactivates it.
        gameObject.active = false;
    }

    private void TurnAnimationEnded()
    {
        isTurnAnimationStarted = false;
        turnAnimationTimer = 0f;
    }

    public void Reset()
    {
        isTurnAnimationStarted = false;
        turnAnimationTimer = 0f;

        isHitAnimationStarted = false;
        hitAnimationTimer = 0f;

        transform.rotation = originalRotation;

        TurnedAlready = false;
    }

    /// <summary>
    /// Does not clear the timer; HitAnimationEnded and Reset zero it.
    /// </summary>
    public void StartHitAnimation()
    {
        isHitAnimationStarted = true;
    }

    public void StartTurnAnimation()
    {
        if (TurnedAlready == true)
        {
            return;
        }

        TurnedAlready = true;
        isTurnAnimationStarted = true;
        
        AudioManager.Instance.PlayAudioClip("TargetHit");
    }

    public void OnMyTriggerEnter(Collider other, RaycastHit hit)
    {
        
    }


}
