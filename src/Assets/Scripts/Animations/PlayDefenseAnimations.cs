/*
 * Drives a defender's Animation component. In Awake it registers the inspector clips under fixed
 * names, then freezes the chosen clip at a start pose. PlayAnimation or PlayRandomAnimation later
 * runs a clip from that same pose at 1.4x speed, and SwitchToIdlePose freezes the currently chosen
 * clip again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayDefenseAnimations : MonoBehaviour {

    #region Configuration

    public const string DW_JUMP = "DW_jump";
    public const string DW_JUMP_ROTATE_LEFT = "DW_jump_rotate_left";
    public const string DW_JUMP_ROTATE_RIGHT = "DW_jump_rotate_right";

    public const string WALL_1 = "Wall_1";
    public const string WALL_2 = "Wall_2";
    public const string WALL_3 = "Wall_3";
    public const string WALL_4 = "Wall_14";

    public const float ANIMATION_NORMALIZED_START_POSE_TIME = 0.15f;

    public List<AnimationClip> animationToAdd;

    #endregion

    #region Fields

    AnimationState animationState;
    string animationNameToPlay;

    /// <summary>
    /// Index-to-name table: the i-th clip in animationToAdd is added under the i-th name, so at
    /// most seven clips can be listed.
    /// </summary>
    Dictionary<int,string> animationClipNames = new Dictionary<int,string>();

    #endregion

    #region Methods

    protected void Awake() {
        // Default animation.
        animationNameToPlay = DW_JUMP_ROTATE_LEFT;

        animationClipNames = new Dictionary<int,string>();
        animationClipNames.Add(0, DW_JUMP);
        animationClipNames.Add(1, DW_JUMP_ROTATE_LEFT);
        animationClipNames.Add(2, DW_JUMP_ROTATE_RIGHT);
        animationClipNames.Add(3, WALL_1);
        animationClipNames.Add(4, WALL_2);
        animationClipNames.Add(5, WALL_3);
        animationClipNames.Add(6, WALL_4);

        // Load in clips.
        int i = 0;
        foreach(var clip in animationToAdd) {
            animation.AddClip(clip, animationClipNames[i]);
            i++;
        }

        // The component must hold a clip named DW_JUMP_ROTATE_LEFT here, either from the second
        // list entry or already on the component.
        animationState = animation[animationNameToPlay];
        SwitchToIdlePose();
    }

    public void SwitchToIdlePose() {
        animationState.normalizedTime = ANIMATION_NORMALIZED_START_POSE_TIME;
        animationState.speed = 0;
        animation.Play(animationNameToPlay);
    }

    public void PlayRandomAnimation() {
        UnityEngine.Random.seed = (int) DateTime.Now.Ticks + GetInstanceID();
        // Random.value may reach 1, so the count is reduced slightly to keep the floored index in
        // range. With seven names, 1.0 gives 6.99999, which is index 6.
        int randomIndex = (int)(UnityEngine.Random.value * (animationClipNames.Count - 0.00001f));

        animationNameToPlay = animationClipNames[randomIndex];

        PlayAnimation();
    }

    public void PlayAnimation() {
        animationState = animation[animationNameToPlay];
        animationState.normalizedTime = ANIMATION_NORMALIZED_START_POSE_TIME;
        animationState.speed = 1.4f;
        animation.Play(animationNameToPlay);
    }

    void Update() { }

    #endregion
}
