using UnityEngine;

public class AnimatedAds : MonoBehaviour {

    #region Configuration

    const float verticalSegmentCount = 6;
    const float waitTimeBetweenEachSegment = 2;
    const float segmentShiftTime = 0.5f;

    #endregion

    #region Fields

    bool isShiftingToOtherSegment;
    /// <summary>
    /// The index keeps growing. Past six segments the offset goes above 1, and whether the image
    /// repeats depends on the texture's wrap mode.
    /// </summary>
    float currentSegmentIndex;  // Could be e.g. 0.5 if shift is in process.
    float currentSegmentShiftWaitTime;
    float currentSegmentShiftTime;
    float textureOffsetY;

    #endregion

    #region Methods

    void Update() {
        // If not shifting to another segment, wait for segment time.

        // Shift time.
        if (isShiftingToOtherSegment) {
            ChangeSpectatorFrame();
        }

        // Wait time.
        else {
            currentSegmentShiftWaitTime += Time.deltaTime;

            // From wait to shift.
            if (currentSegmentShiftWaitTime > waitTimeBetweenEachSegment) {
                currentSegmentShiftWaitTime = 0;
                isShiftingToOtherSegment = true;
            }
        }
    }

    void ChangeSpectatorFrame() {
        currentSegmentShiftTime += Time.deltaTime;
        float f = currentSegmentShiftTime / segmentShiftTime;

        // From shift to wait.
        if (currentSegmentShiftTime > segmentShiftTime) {
            currentSegmentShiftTime = 0;
            // Resetting f makes the offset land exactly on the new segment instead of
            // overshooting.
            f = 0;
            currentSegmentIndex++;
            isShiftingToOtherSegment = false;
        }

        // Update texture offset.
        textureOffsetY = (currentSegmentIndex + f)/verticalSegmentCount;
        Vector2 offset = new Vector2(0, textureOffsetY);
        renderer.material.mainTextureOffset = offset;
    }

    #endregion
}
