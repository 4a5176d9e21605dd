/*
 * Places up to three circular targets at random, non-overlapping spots inside the goal area and
 * configures each one's TargetCollide. OnCreate fills two fixed tables of per-size settings, one
 * for bend-it mode and one for target mode, keyed 0 large, 1 medium and 2 small.
 * GenerateTargets(int) first rebuilds the patrol and fade maps for the current game type. The
 * private GenerateTargets then destroys old targets and spawns one target per index that has a
 * patrol entry, using that game type's table. Because the list is cleared first, IsValidPosition
 * sees only targets made in the current pass.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Generates the Targets.
/// Targets are separated into three categories -> large, medium and small and they have their own differences.
/// 
/// 1. Size is different.
/// 2. Points are different.
/// 3. Material is different.
/// etc
/// 
/// </summary>
public class TargetGenerator : Base.SingletonBehaviour<TargetGenerator> {
	private const int TARGET_COUNT = 3;
	
	//Original Circle Radius is 1, scale value will be added to this each time.
	//Radius of Target must be updated by this one especially Collider's Radius.
	public const float ORIGINAL_CIRCLE_RADIUS = 1.0f;	
	public GameObject targetPrefab;
	
	public Material largeTargetMaterial;
	public Material mediumTargetMaterial;
	public Material smallTargetMaterial;
	public Texture2D largeTargetAchievement;
	public Texture2D mediumTargetAchievement;
	public Texture2D smallTargetAchievement;
	
	public Material targetMaterial;
	public Texture2D targetAchievement;
	
	/// <summary>
	/// Holds the targets created by the latest GenerateTargets call, in index order.
	/// RemoveOldTargets destroys and clears them.
	/// </summary>
	private List<TargetCollide> generatedTargets = new List<TargetCollide>();
	
	/// <summary>
	/// Gets the generated targets.
	/// </summary>
	/// <value>
	/// The generated targets.
	/// </value>
	public List<TargetCollide> GeneratedTargets {
		get {
			return generatedTargets;
		}
	}
	
	
	/// <summary>
	/// Key: Target Index [0-2] (0 is Large one)
	/// Value: TargetInfo Object to Initialize Target.
	/// </summary>
	/// <returns>
	/// The target info map.
	/// </returns>	
	private Dictionary<int, TargetInfo> targetInfoMapForBendItLikeMode = new Dictionary<int, TargetInfo>();
	private Dictionary<int, TargetInfo> targetInfoMapForTargetMode = new Dictionary<int, TargetInfo>();
	
	/// <summary>
	/// Maps an index to its patrol speed. An index missing here gets no target, and negative speeds
	/// are clamped to 0.
	/// </summary>
	private Dictionary<int, float> targetPatrolMap = new Dictionary<int, float>();
	
	/// <summary>
	/// Maps an index to its fade interval. A missing index gives the target a FadeInterval of -1.
	/// </summary>
	private Dictionary<int, float> targetFadeMap = new Dictionary<int, float>();
	
	protected override void OnCreate() {
		TargetInfo largeTargetInfo = new TargetInfo();
		// Sizes are 0.9, 0.68 and 0.47 for large, medium and small, the same in both tables.
		// IsValidPosition reads existing targets' radii from the bend-it table.
		largeTargetInfo.size = 1.8f * 0.5f;
		largeTargetInfo.material = largeTargetMaterial;
		largeTargetInfo.achievementGUITexture = largeTargetAchievement;
		TargetCollide.HitSpotPointPair.CreateInstanceAndAddToMap(ref largeTargetInfo.hitSpotPointMap, 1.05f, 100, 1, false);
		targetInfoMapForBendItLikeMode.Add(0, largeTargetInfo);		
						
		TargetInfo mediumTargetInfo = new TargetInfo();
		mediumTargetInfo.size = 1.36f * 0.5f;
		mediumTargetInfo.material = mediumTargetMaterial;
		mediumTargetInfo.achievementGUITexture = mediumTargetAchievement;
		TargetCollide.HitSpotPointPair.CreateInstanceAndAddToMap(ref mediumTargetInfo.hitSpotPointMap, 1.05f, 250, 2, false);
		targetInfoMapForBendItLikeMode.Add(1, mediumTargetInfo);
		
		TargetInfo smallTargetInfo = new TargetInfo();
		// Only the small bend-it target sets grandsExtraLife; all others keep false.
		smallTargetInfo.grandsExtraLife = true;
		smallTargetInfo.size = 0.94f * 0.5f;
		smallTargetInfo.material = smallTargetMaterial;
		smallTargetInfo.achievementGUITexture = smallTargetAchievement;
		TargetCollide.HitSpotPointPair.CreateInstanceAndAddToMap(ref smallTargetInfo.hitSpotPointMap, 1.05f, 500, 3, false);
		targetInfoMapForBendItLikeMode.Add(2, smallTargetInfo);
		
		// Target-mode entries reuse the same locals but get new objects. Each has three hit-spot
		// entries, and curvePoints rises from 5 to 10 to 20 as the target shrinks.
		largeTargetInfo = new TargetInfo();
		largeTargetInfo.size = 1.8f * 0.5f;
		largeTargetInfo.material = targetMaterial;
		TargetCollide.HitSpotPointPair.CreateInstanceAndAddToMap(ref largeTargetInfo.hitSpotPointMap, 0.4f, 20, 2, true);
		TargetCollide.HitSpotPointPair.CreateInstanceAndAddToMap(ref largeTargetInfo.hitSpotPointMap, 0.725f, 15, 1, false);
		TargetCollide.HitSpotPointPair.CreateInstanceAndAddToMap(ref largeTargetInfo.hitSpotPointMap, 1.05f, 10, 1, false);
		largeTargetInfo.curvePoints = 5;
		largeTargetInfo.achievementGUITexture = targetAchievement;
		targetInfoMapForTargetMode.Add(0, largeTargetInfo);			
						
		mediumTargetInfo = new TargetInfo();
		mediumTargetInfo.size = 1.36f * 0.5f;
		mediumTargetInfo.material = targetMaterial;
		TargetCollide.HitSpotPointPair.CreateInstanceAndAddToMap(ref mediumTargetInfo.hitSpotPointMap, 0.4f, 25, 3, true);
		TargetCollide.HitSpotPointPair.CreateInstanceAndAddToMap(ref mediumTargetInfo.hitSpotPointMap, 0.725f, 20, 2, false);
		TargetCollide.HitSpotPointPair.CreateInstanceAndAddToMap(ref mediumTargetInfo.hitSpotPointMap, 1.05f, 15, 2, false);
		mediumTargetInfo.curvePoints = 10;
		mediumTargetInfo.achievementGUITexture = targetAchievement;
		targetInfoMapForTargetMode.Add(1, mediumTargetInfo);
		
		smallTargetInfo = new TargetInfo();
		smallTargetInfo.size = 0.94f * 0.5f;
		smallTargetInfo.material = targetMaterial;
		largeTargetInfo.material = targetMaterial;
		TargetCollide.HitSpotPointPair.CreateInstanceAndAddToMap(ref smallTargetInfo.hitSpotPointMap, 0.4f, 50, 4, true);
		TargetCollide.HitSpotPointPair.CreateInstanceAndAddToMap(ref smallTargetInfo.hitSpotPointMap, 0.725f, 30, 3, false);
		TargetCollide.HitSpotPointPair.CreateInstanceAndAddToMap(ref smallTargetInfo.hitSpotPointMap, 1.05f, 20, 3, false);
		smallTargetInfo.curvePoints = 20;
		smallTargetInfo.achievementGUITexture = targetAchievement;
		targetInfoMapForTargetMode.Add(2, smallTargetInfo);	
	}	
	
	public void GenerateTargets(int difficultyLevel){
		GenerateTargetPatrolMapDueToDifficulty(difficultyLevel);
		GenerateTargets();
	}
	
	private void GenerateTargetPatrolMapDueToDifficulty(int difficultyLevel){
		targetPatrolMap.Clear();
		targetFadeMap.Clear();
		
		// For BEAT_THE_KEEPER both maps stay empty, so GenerateTargets skips every index and
		// spawns nothing.
		if(GameManager.Instance.CurrentGameType == GameManager.GameType.THE_TARGET_MODE){
			GenerateTargetPatrolMapDueToDifficultyForOurTargetGameMode(difficultyLevel);
		} else if(GameManager.Instance.CurrentGameType == GameManager.GameType.BEND_IT_LIKE){
			GenerateBendItLikePatrolMapDueToDifficulty(difficultyLevel);
		}
	}
	
	private void GenerateTargetPatrolMapDueToDifficultyForOurTargetGameMode(int difficultyLevel){
		OurTargetMode.GenerateTargetPatrolMapDueToDifficulty(difficultyLevel, ref targetPatrolMap, ref targetFadeMap);
    }
	private void GenerateBendItLikePatrolMapDueToDifficulty(int difficultyLevel){
		// Bend-it targets get a negative speed, which becomes a PatrolSpeed of 0. No fade entries
		// are added.
		targetPatrolMap.Add(0, -0.01f);
		targetPatrolMap.Add(1, -0.01f);
		targetPatrolMap.Add(2, -0.01f);
	}
	
	public void RemoveOldTargets(){
		foreach(TargetCollide target in generatedTargets){
			// Destroy takes effect at the end of the frame, but clearing the list right away stops
			// IsValidPosition from testing against the old targets.
			Destroy(target.gameObject);
		}
		generatedTargets.Clear();
	}		
	
	/// <summary>
	/// Generates the targets.
	/// </summary>
	private void GenerateTargets () {
		if(generatedTargets.Count > 0){
			RemoveOldTargets();
		}
		
		Dictionary<int, TargetInfo> targetInfoMap = null;
		
		if(GameManager.Instance.CurrentGameType == GameManager.GameType.THE_TARGET_MODE){
			targetInfoMap = targetInfoMapForTargetMode;
		} else if(GameManager.Instance.CurrentGameType == GameManager.GameType.BEND_IT_LIKE){
			targetInfoMap = targetInfoMapForBendItLikeMode;
		} else if(GameManager.Instance.CurrentGameType == GameManager.GameType.BEAT_THE_KEEPER){
			targetInfoMap = targetInfoMapForBendItLikeMode;
		}
		
		Vector3 goalAreaDimensions = GoalArea.Instance.rightBottom - GoalArea.Instance.leftTop;
		float width  = Mathf.Abs(goalAreaDimensions.x);
		float height = Mathf.Abs(goalAreaDimensions.y);

		// Find the folder object
		GameObject targets = GameObject.Find("Targets");
		
		// targetIndex advances only when a target is placed or its index has no patrol entry. An
		// overlapping position is therefore retried with a fresh random draw.
		for(int targetIndex = 0;targetIndex < TARGET_COUNT;){				
			float originalCircleRadiusOfTarget = targetInfoMap[targetIndex].size * ORIGINAL_CIRCLE_RADIUS;
			
			// The generator is reseeded from the clock's tick count, truncated to int, on every
			// attempt.
			Random.seed = (int)System.DateTime.Now.Ticks;
			// x runs from leftTop.x + r to leftTop.x + width - r; for example, r = 0.9 and width 7
			// give leftTop.x + 0.9 to leftTop.x + 6.1. y is measured downward from leftTop.y in
			// the same way.
			float randomWidthValueForTarget = Random.value * (width - originalCircleRadiusOfTarget * 2);			
			float randomHeightValueForTarget = Random.value * (height - originalCircleRadiusOfTarget * 2);
			
			Vector3 targetPosition = new Vector3(GoalArea.Instance.leftTop.x + (originalCircleRadiusOfTarget + randomWidthValueForTarget),
												 GoalArea.Instance.leftTop.y - (originalCircleRadiusOfTarget + randomHeightValueForTarget),
												 GoalArea.Instance.leftTop.z + targetInfoMap[targetIndex].size * 0.3f);
			
			if(!targetPatrolMap.ContainsKey(targetIndex)){
				targetIndex++;
				continue;
			}
						
			if(IsValidPosition(originalCircleRadiusOfTarget, targetPosition)){
				GameObject createdTarget = (GameObject)Instantiate(targetPrefab);
				createdTarget.name = "Target" + targetIndex;
				
				// Set the folder as the parent of web object
				createdTarget.transform.parent = targets.transform;
				
				createdTarget.transform.position = targetPosition;
				// localScale is multiplied, so the prefab's own scale stays as the base.
				createdTarget.transform.localScale *= targetInfoMap[targetIndex].size;
				
				TargetCollide targetCollide = createdTarget.GetComponent<TargetCollide>();
				targetCollide.GrandsExtraLife = targetInfoMap[targetIndex].grandsExtraLife;
				targetCollide.InitialPatrolDirection = new Vector3(1.0f,1.0f,0.0f).normalized;
				float targetSpeed = targetPatrolMap[targetIndex];						
				targetSpeed = targetSpeed < 0 ? 0 : targetSpeed;
				targetCollide.PatrolSpeed = targetSpeed;
				
				createdTarget.GetComponent<Renderer>().material = targetInfoMap[targetIndex].material;
								
				targetCollide.HitSpotPointMap = targetInfoMap[targetIndex].hitSpotPointMap;
				targetCollide.Points = targetInfoMap[targetIndex].points;						
				targetCollide.CurvePoints = targetInfoMap[targetIndex].curvePoints;
				targetCollide.SecondsToAdd = targetInfoMap[targetIndex].secondsToAdd;
				targetCollide.TargetIndex = targetIndex;
				targetCollide.FadeInterval = targetFadeMap.ContainsKey(targetIndex) ? targetFadeMap[targetIndex] : -1.0f;				
				
				targetCollide.UpdateColliderScale();
				generatedTargets.Add(targetCollide);
				targetIndex++;
			}
		}
	}
	
	/// <summary>
	/// Rejects a spot whose centre is closer than the two radii summed, while exact touching is
	/// allowed. For example, a small target (0.47) beside a large one (0.9) needs centres at least
	/// 1.37 apart. Existing radii are read from the bend-it table by list position, whatever the
	/// mode.
	/// </summary>
	private bool IsValidPosition(float radiusOfNewTarget, Vector3 positionOfNewTarget){
		if(generatedTargets.Count == 0){
			return true;
		}
		
		int i=0;
		foreach (TargetCollide target in generatedTargets) {
			float originalCircleRadiusOfTarget = targetInfoMapForBendItLikeMode[i].size * ORIGINAL_CIRCLE_RADIUS;
			Vector3 diff = target.transform.position - positionOfNewTarget;
			if(diff.magnitude < radiusOfNewTarget + originalCircleRadiusOfTarget){
				return false;
			}
			
			i++;
		}

		return true;
	}			
	
	/// <summary>
	/// Per-size settings that are copied onto each spawned TargetCollide. Fields not set in
	/// OnCreate, such as points and secondsToAdd, keep their default of 0.
	/// </summary>
	public class TargetInfo {
		public bool grandsExtraLife;
		public float 		size;		
		public int 			points;
		public int 			curvePoints;
		public int 			secondsToAdd;
		public Material 	material;
		public Texture2D 	achievementGUITexture;
		public Dictionary<int, TargetCollide.HitSpotPointPair> hitSpotPointMap = new Dictionary<int, TargetCollide.HitSpotPointPair>();
	}
}//.TargetGenerator Class
