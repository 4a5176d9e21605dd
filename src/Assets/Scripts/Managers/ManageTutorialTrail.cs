/*
 * Runs a repeating tutorial trail. StartTrailAnimation records the stage and spawns the trail
 * prefab, handing it that stage's point dictionary. While doAnimation is set, Update spawns
 * another trail once the reference has been null for longer than
 * TIME_TO_WAIT_BEFORE_CREATING_ANOTHER_TRAIL seconds. StopTrailAnimation destroys the current
 * trail and clears the state. Points must already be in TrailPointsForEachStage under the stage
 * index, or the lookup in CreateTutorialTrail throws.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This is a game manager class which handles creating objects,
/// destroying them after a certain time, and so on.
/// </summary>
public class ManageTutorialTrail : Base.SingletonBehaviour<ManageTutorialTrail> {
    #region Private / Protected Members
    /// <summary>
    /// Trails: keys = StageNumbers, values = (numberOfBodyPart, positionVector3) couples
    /// </summary>
    private Dictionary<int, Dictionary<int, Vector3>> trailPointsForEachStage = new Dictionary<int, Dictionary<int, Vector3>>();
	
    #endregion
    
    #region Public Properties
    public Dictionary<int, Dictionary<int, Vector3>> TrailPointsForEachStage {
        get {
            return trailPointsForEachStage;
        }
    }
    
    private int currentStageIndex = -1;
    /// <summary>
    /// The current stage index to gather animation information from this.trailPointsForEachStage.
    /// </summary>
    public int CurrentStageIndex {
        get {
            return currentStageIndex;
        }
        set {
            currentStageIndex = value;
        }
    }
    #endregion

    protected override void OnInit () {
        trail = null;
        currentTime = 0;
        doAnimation = false;
    }

    #region Public API
    public GameObject tutorialTrailRenderer;
    private GameObject trail;

    public GameObject CreateTutorialTrail() {
        GameObject go = (GameObject)Instantiate(tutorialTrailRenderer);
        go.name = "TrailForTutorial";
        go.transform.parent = this.transform;
        go.GetComponent<AnimateTutorialTrail>().trailPoints = trailPointsForEachStage[currentStageIndex];
        
        return go;
    }
    #endregion

    public float currentTime;
    public float TIME_TO_WAIT_BEFORE_CREATING_ANOTHER_TRAIL = 1.0f;
    public bool doAnimation;

    public void StartTrailAnimation(int currentStageIndex) {
        // If a trail already exists the call is ignored, so repeated calls neither stack trails
        // nor change the stage.
        if (trail != null) return;

        doAnimation = true;
        currentTime = 0;
        this.currentStageIndex = currentStageIndex;
        trail = CreateTutorialTrail();
    }

    public void StopTrailAnimation() {
        doAnimation = false;
        if (trail != null)
            Destroy(trail.gameObject);

        ResetTrailAnimationState();
    }

    /// <summary>
    /// Clearing the reference without destroying anything lets Update spawn a new trail after the
    /// wait, as long as doAnimation is still true.
    /// </summary>
    public void ResetTrailAnimationState() {
        trail = null;
        currentTime = 0;
    }

    private void Update() {
        if (!doAnimation) return;
        
        // Time accumulates only while no trail exists; with a 1.0 s wait at 60 fps, a new trail
        // appears on about the 61st frame after the reset, because the test is strictly greater.
        if (trail == null) {
            currentTime += Time.deltaTime;
            if (currentTime > TIME_TO_WAIT_BEFORE_CREATING_ANOTHER_TRAIL)
                trail = CreateTutorialTrail();
        }
    }
}
