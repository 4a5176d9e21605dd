using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each frame copies bone rotations from the original skeleton onto either the direct or the
/// mirrored skeleton. The bones are paired by their list index.
/// </summary>
public class PlayMirroredAnimation : MonoBehaviour
{
    #region Configuration

    public enum AnimationState {
        NONE, DIRECT, MIRRORED
    }

    // The layers of Mix and Mas Skin:
    // a - HD_Mix_Grounded (original): bones from this layer are used to apply original animation.
    // b - HD_Man_Grounded (direct application): whichever layer it is, bones from that layer will be rotated using their initial rotation.
    // c - HD_Mix-Grounded Mirrored (mirrored application): whichever layer it is, bones from that layer will be rotated using original bones rotation, but mirrored in the middle line.

    // Stuff for keeping track of root bone (hips) and re-attaching it.
    public Transform originalRootTransform;
    public Vector3 originalRootPosition;

    // All bones (a) that are are affected by animations  (and are part of the next lists).
    public List<Transform> originalTransformations = new List<Transform>();
    Dictionary<int,Transform> originalTransformationMap = new Dictionary<int, Transform>();

    // All bones (b) that are affected by animations  (and are part of the next lists).
    public List<Transform> directTransformations = new List<Transform>();
    Dictionary<int,Transform> directTransformationMap = new Dictionary<int, Transform>();

    // All bones (c) that are affected by animations  (and are part of the next lists).
    public List<Transform> mirrorTransformations = new List<Transform>();
    Dictionary<int,Transform> mirrorTransformationMap = new Dictionary<int, Transform>();

    #endregion

    #region Property Fields

    public bool IsRootPositionToBeUpdated { get; set; }
    public AnimationState animationState { get; set; }
    public Transform TransformWithTheLowestPosition { get; protected set;}

    #endregion

    #region MonoBehaviour Methods

	void Start ()
    {
        IsRootPositionToBeUpdated = false;
        animationState = AnimationState.DIRECT;

        originalRootPosition = originalRootTransform.localPosition;

        // The three maps are paired by index. The direct and mirror lists need at least as many
        // entries as originalTransformations, or the lookups in the Apply methods throw
        // KeyNotFoundException.
        int i = 0;
        foreach(Transform t in originalTransformations) {
            originalTransformationMap[i++] = t;
        }

        i = 0;
        foreach(Transform t in directTransformations) {
            directTransformationMap[i++] = t;
        }

        i = 0;
        foreach(Transform t in mirrorTransformations) {
            mirrorTransformationMap[i++] = t;
        }
    }

    void Update ()
    {
        // Unless root movement is allowed, the hips go back to their starting local position every
        // frame while either pose is applied.
        if (!IsRootPositionToBeUpdated && animationState != AnimationState.NONE) {
            originalRootTransform.localPosition = originalRootPosition;
        }

        if (animationState == AnimationState.DIRECT) {
            ApplyDirectAnimation();
        }
        else if (animationState == AnimationState.MIRRORED) {
            ApplyMirroredAnimation();
        }

        // Runs in every state, including NONE, and only looks at the original bones.
        FindTheTransformWithTheLowestPosition();
    }

    #endregion

    #region Methods

    private void ApplyMirroredAnimation() {
        // The mirrored rig faces zero yaw while the direct rig is turned 180 degrees, so changing
        // state also turns the whole object.
        transform.eulerAngles = Vector3.zero;

        foreach (var i in originalTransformationMap.Keys) {
            Transform transformOriginal = originalTransformationMap[i];
            Transform transformMirrored = mirrorTransformationMap[i];

            // Since q and -q are the same rotation, this equals (-x, -y, z, w). That is the local
            // rotation reflected across the bone's local XY plane.
            transformMirrored.localRotation = new Quaternion(transformOriginal.localRotation.x, transformOriginal.localRotation.y, -transformOriginal.localRotation.z, -transformOriginal.localRotation.w);

            if (transformOriginal == originalRootTransform) {
                // Only the root bone copies position; every other bone keeps its own local offset.
                transformMirrored.localPosition = transformOriginal.localPosition;
            }
        }
    }

    private void ApplyDirectAnimation() {
        transform.eulerAngles = new Vector3(0, 180, 0);

        foreach (var i in originalTransformationMap.Keys) {
            Transform transformOriginal = originalTransformationMap[i];
            Transform transformDirect = directTransformationMap[i];

            // The rotation is copied unchanged; the 180 degree turn of the whole object does the
            // facing.
            transformDirect.localRotation = transformOriginal.localRotation;

            if (transformOriginal == originalRootTransform) {
                transformDirect.localPosition = transformOriginal.localPosition;
            }
        }
    }

    void FindTheTransformWithTheLowestPosition() {
        // Starting at 1000 means bones above y = 1000 are never chosen. If no bone is lower, the
        // property keeps its previous value.
        float lowestYPositionFound = 1000;

        foreach (var t in originalTransformationMap.Values) {
            if (t.position.y < lowestYPositionFound) {
                lowestYPositionFound = t.position.y;
                TransformWithTheLowestPosition = t;
            }
        }
    }

    #endregion
}
