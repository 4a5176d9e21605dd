/*
 * Groups four skillzone objects into left, right and combined lists at init, fades all four to a
 * resting alpha, and records whether the ball last hit an inner or an outer zone. HitSkillzone
 * chooses which zones to flash and restarts a timer. FixedUpdate then raises their alpha over one
 * second, and HitAnimationEnded puts them back to the resting alpha. HitSkillzoneType stays set
 * after the flash and only returns to NONE through ResetSkillZoneType.
 */
using UnityEngine;
using System.Collections.Generic;

public class AllSkillzoneColliders : Base.SingletonBehaviour<AllSkillzoneColliders>
{
    // skillzone colliders outlining the gates
    public GameObject leftInnerSkillzone;
    public GameObject leftOuterSkillzone;
    public GameObject rightInnerSkillzone;
    public GameObject rightOuterSkillzone;

    /// <summary>
    /// Resting alpha applied to every zone at init and restored on the flashed zones when a flash
    /// ends.
    /// </summary>
    public const float DEFAULT_ALPHA = 0.3f;

    public const float HIT_ANIMATION_TIME_LIMIT = 1f;
    bool isHitAnimationStarted;
    float hitAnimationTimer;
    Vector3 initialScale;
    /// <summary>
    /// Zones flashed by the current hit; emptied at the start of each hit and again when the flash
    /// ends.
    /// </summary>
    List<GameObject> skillzonesToAnimate = new List<GameObject>();

    List<GameObject> leftSkillzones = new List<GameObject>();
    List<GameObject> rightSkillzones = new List<GameObject>();
    List<GameObject> allSkillzones = new List<GameObject>();

    public enum SkillzoneType { NONE, INNER, OUTER }
    public SkillzoneType HitSkillzoneType { get; protected set; }

    public List<GameObject> LeftSkillzones { get { return leftSkillzones; } }
    public List<GameObject> RightSkillzones { get { return rightSkillzones; } }
    public List<GameObject> AllSkillzones { get { return allSkillzones; } }

    /// <summary>
    /// The three lists are only filled here; a second call would add the same four objects again.
    /// </summary>
    protected override void OnInit()
    {
        HitSkillzoneType = SkillzoneType.NONE;

        leftSkillzones.Add (leftInnerSkillzone);
        leftSkillzones.Add (leftOuterSkillzone);
        rightSkillzones.Add (rightInnerSkillzone);
        rightSkillzones.Add (rightOuterSkillzone);
        allSkillzones.Add (leftInnerSkillzone);
        allSkillzones.Add (leftOuterSkillzone);
        allSkillzones.Add (rightInnerSkillzone);
        allSkillzones.Add (rightOuterSkillzone);

        // Only the alpha channel is written, so each material keeps its own RGB.
        foreach (GameObject go in allSkillzones)
        {
            Color color = go.renderer.material.color;
            color.a = DEFAULT_ALPHA;
            go.renderer.material.color = color;
        }
    }

    public void ResetSkillZoneType()
    {
        HitSkillzoneType = SkillzoneType.NONE;
    }

    /// <summary>
    /// An outer hit flashes both zones on that side, while an inner hit flashes only the inner
    /// zone. An object matching none of the four leaves the type unchanged and the list empty, but
    /// still restarts the timer.
    /// </summary>
    public void HitSkillzone(GameObject skillzoneThatHit)
    {
        skillzonesToAnimate.Clear();

        if (skillzoneThatHit == leftOuterSkillzone)
        {
            HitSkillzoneType = SkillzoneType.OUTER;
            skillzonesToAnimate.AddRange (leftSkillzones);
        }
        else if (skillzoneThatHit == leftInnerSkillzone)
        {
            HitSkillzoneType = SkillzoneType.INNER;
            skillzonesToAnimate.Add (leftInnerSkillzone);
        }
        else if (skillzoneThatHit == rightOuterSkillzone)
        {
            HitSkillzoneType = SkillzoneType.OUTER;
            skillzonesToAnimate.AddRange (rightSkillzones);
        }
        else if (skillzoneThatHit == rightInnerSkillzone)
        {
            HitSkillzoneType = SkillzoneType.INNER;
            skillzonesToAnimate.Add (rightInnerSkillzone);
        }

        // Resetting the timer here restarts the flash from t = 0 if a hit arrives while one is
        // still running.
        isHitAnimationStarted = true;
        hitAnimationTimer = 0f;
    }

    void FixedUpdate ()
    {
        if (isHitAnimationStarted)
        {
            // Inside FixedUpdate, Time.deltaTime returns the fixed step.
            hitAnimationTimer += Time.deltaTime;
            DoingHitAnimation();

            // The check is strict greater-than, so the last animated step can push t slightly past
            // 1 before the reset.
            if (hitAnimationTimer > HIT_ANIMATION_TIME_LIMIT)
            {
                isHitAnimationStarted = false;
                HitAnimationEnded ();
            }
        }
    }

    void DoingHitAnimation()
    {
        // t runs from 0 to 1 over the limit and alpha from 0.3 to 1.0; at 0.5 s, alpha = 0.3 + 0.7
        // * 0.5 = 0.65.
        float t = hitAnimationTimer / HIT_ANIMATION_TIME_LIMIT;
        foreach (GameObject go in skillzonesToAnimate)
        {
            Color color = go.renderer.material.color;
            color.a = DEFAULT_ALPHA + (0.7f * t);
            go.renderer.material.color = color;
        }
    }

    void HitAnimationEnded()
    {
        isHitAnimationStarted = false;
        hitAnimationTimer = 0f;
        foreach (GameObject go in skillzonesToAnimate)
        {
            Color color = go.renderer.material.color;
            color.a = DEFAULT_ALPHA;
            go.renderer.material.color = color;
        }
        skillzonesToAnimate.Clear();
    }
}
