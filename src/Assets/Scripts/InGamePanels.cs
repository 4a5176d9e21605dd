/*
 * Draws the heads-up panels and in-game buttons with Unity's immediate-mode GUI, and plays short
 * timed overlays such as the target, bonus, goal, miss and game-over images. OnInit adapts the
 * skin and textures to the selected language, fills the point and time texture maps and
 * precomputes the panel rects and styles, which the draw methods then reuse on every call. The
 * overlay Start methods reset a timer and set a flag. OnGUI then advances each flagged overlay by
 * Time.deltaTime, fades it in over its first 35 percent, clears the flag once the duration passes
 * and raises GUIAnimationEnded with the overlay's type. The miss, goal, saved, combo and game-over
 * overlays share one timer, so starting any of them restarts the others. OnGUI also spawns a flash
 * prefab at a random platform point about every half second, and the Draw methods read live values
 * from GameManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws the in-game panels (score, goals, time, kicks, lives, distance, stage),
/// the in-game buttons and the fading texture and label animations.
/// </summary>
public class InGamePanels : Base.SingletonBehaviour<InGamePanels> 
{
		/// <summary>
		/// Seconds of accumulated OnGUI time between flash spawns; OnGUI resets flashTimer to zero
		/// once it exceeds this.
		/// </summary>
		public const float FLASH_MAX_TIME = 0.5f;
		/// <summary>
		/// Horizontal offset, in GUI units, from a panel's left edge to the text drawn inside it.
		/// </summary>
		public const float LABEL_INDENT = 27f;
		/// <summary>
		/// Gap between neighbouring ball icons in the life rows; with 20-unit-wide balls, each icon
		/// starts 22 units after the previous one.
		/// </summary>
		public const float SPACE_BETWEEN_BALLS = 2.0f;
		/// <summary>
		/// Duration of the target overlay. It is also passed as the duration for the
		/// end-of-tutorial, miss, goal, saved and combo overlays, and half of it (0.75 s) is the
		/// bonus multiplier's scale-up time.
		/// </summary>
		public const float TOTAL_SCORE_ANIMATION = 1.5f;
		public const float GAME_OVER_ANIMATION = 2.0f;
		public const float BONUS_TIME_ANIMATION = 2.0f;
		public const float INGAME_LABEL_ANIMATION = 1.0f;		
		
	public	GUISkin guiSkin;
	public	Texture2D ballTexture;
	public	Texture2D largeTargetAchievement;
	public	Texture2D mediumTargetAchievement;
	public	Texture2D smallTargetAchievement;
	public	Texture2D bullseyeAchievement;
	public	Texture2D textureMultiplier;
	public	Texture2D endOfTutorialTexture;
	public	Texture2D gameOverTexture;
	public	Texture2D missTexture;
	public	Texture2D goalTexture;
	public	Texture2D savedTexture;
	public	Texture2D comboTexture;
	public	Texture2D point10Texture;
	public	Texture2D point15Texture;
	public	Texture2D point20Texture;
	public	Texture2D point25Texture;
	public	Texture2D point30Texture;
	public	Texture2D point35Texture;
	public	Texture2D point40Texture;
	public	Texture2D point45Texture;
	public	Texture2D point50Texture;
	public	Texture2D point55Texture;
	public	Texture2D point60Texture;
	public	Texture2D point65Texture;
	public	Texture2D point70Texture;
	public	Texture2D point75Texture;
	public	Texture2D point80Texture;
	public	Texture2D point85Texture;
	public	Texture2D point90Texture;
	public	Texture2D point95Texture;
	public	Texture2D point100Texture;
	public	Texture2D point105Texture;
	public	Texture2D point110Texture;
	public Texture2D point115Texture;
	public	Texture2D point120Texture;
	public	Texture2D point125Texture;
	public	Texture2D point130Texture;
	public	Texture2D point135Texture;
	public	Texture2D point140Texture;
	public	Texture2D point145Texture;
	public	Texture2D point150Texture;
	public	Texture2D point155Texture;
	public	Texture2D point160Texture;
	public	Texture2D extraTimeOfThreeCompleteTexture;
	public	Texture2D extraTimeOfFourCompleteTexture;
	public	Texture2D extraTimeOfFiveCompleteTexture;
	public GameObject pointDisplayerPrefab;
	public GameObject flashPrefab;
	public GameObject goalOrMissIndicatorPrefab;
	public Material missIndicatorMaterial;
		
	public	Texture2D time1Texture;
	public	Texture2D time2Texture;
	public	Texture2D time3Texture;
	public	Texture2D time4Texture;
	public	Texture2D time5Texture;
	public	Texture2D time6Texture;
	public	Texture2D time7Texture;
	public	Texture2D time8Texture;
	public	Texture2D time9Texture;
	public	Texture2D time10Texture;
	public	Texture2D time11Texture;
	public	Texture2D time12Texture;
	public	Texture2D time13Texture;
	public	Texture2D time14Texture;
	public	Texture2D time15Texture;
	
	/// <summary>
	/// Set by StartPhaseInScore and StartBullseyeAnimation; while it is true, OnGUI draws the
	/// achievement image picked by currentBonusIndex.
	/// </summary>
	private bool isDoingPhaseAnimation;
    /// <summary>
    /// Read only inside DoScoreAnimation, so the multiplier appears only while the target overlay
    /// runs, and DoScoreAnimation clears both flags together.
    /// </summary>
    private bool isDoingBonusAnimation;	
	private bool isDoingEndOfTutorialAnimation;
	private bool isDoingGameOverAnimation;
	private bool isDoingMissAnimation;
	private bool isDoingGoalAnimation;
	private bool isDoingSavedAnimation;
	private bool isDoingComboAnimation;
	private bool isDoingBonusTimeAnimation;
	private bool isDoingInGameLabelAnimation;
	
	/// <summary>
	/// Text shown by DoInGameLabelAnimation; set by StartInGameLabelAnimation.
	/// </summary>
	private string inGameLabel;

	private GUIStyle timeLabelStyle;
	
	private GUIStyle goalHeaderStyle;
	private GUIStyle timeHeaderStyle;
	private GUIStyle scoreHeaderStyle;
	private GUIStyle ballsHeaderStyle;
	private GUIStyle kicksHeaderStyle;
	private GUIStyle blueHeaderStyle;
	private GUIStyle redHeaderStyle;
	
	private GUIStyle goalTimeCounterLeftStyle;
	private GUIStyle goalTimeCounterRightStyle;
	
	private GUIStyle inGameDistanceStyle;
	private GUIStyle inGameStageStyle;
	private GUIStyle inGamePauseStyle;
	private GUIStyle inGameRelocateStyle;
	private GUIStyle inGameReplayStyle;
	private GUIStyle inGameMessageStyle;

	private Rect goalHeaderRect;
	private Rect goalHolderRect;
	private Rect scoreHeaderRect;
	private Rect scoreHolderRect;
	private Rect timeHeaderRect;
	private Rect ballsHeaderRect;
	private Rect kicksHeaderRect;
	private Rect timeCounterInTargetModeRect;
	private Rect inGameDistanceRect;
	private Rect inGameDistanceContentRect;
	private Rect inGameStageRect;
	private Rect inGameStageContentRect;
	private Rect inGameReplayRect;
	private Rect inGameRelocateRect;
	private Rect inGamePauseRect;
	private Rect remainingTimeInTargetModeRect;
	private Rect totalPointsRect;
	private Rect largeTargetAchievementRect;
	private Rect mediumTargetAchievementRect;
	private Rect smallTargetAchievementRect;
	private Rect bullseyeAchievementRect;
	private Rect achievementBackgroundRect;
	private Rect textureMultiplierRect;
	
	/// <summary>
	/// 0 selects the large, 1 the medium, 2 the small target image and 3 the bullseye; any other
	/// value keeps the large-target defaults set in DoScoreAnimation.
	/// </summary>
	private int currentBonusIndex;
	private float currentAnimationTime;
	private float currentBonusAnimationTime;
	private float currentEndOfTutorialAnimationTime;
	/// <summary>
	/// Shared by the game-over, miss, goal, saved and combo overlays, so starting one of them
	/// rewinds any other that is still running.
	/// </summary>
	private float currentGameOverAnimationTime;
	private float currentInGameLabelAnimationTime;
	
	/// <summary>
	/// Chosen from timeTextureMap by StartBonusTimeAnimation; DoBonusTimeAnimation sizes its rect
	/// from this texture.
	/// </summary>
	private Texture2D currentBonusTimeTexture;
	private float currentBonusTimeAnimationTime;

	/// <summary>
	/// Maps the bonus multiplier's 0-to-1 progress to the scale factor applied around the
	/// multiplier's centre.
	/// </summary>
	public AnimationCurve bonusAnimation;	
	
	/// <summary>
	/// Accumulates Time.deltaTime on each OnGUI call that isn't skipped for pause.
	/// </summary>
	private float flashTimer = 0f;
	/// <summary>
	/// Keys run from 10 to 160 in steps of 5, filled in OnInit; StartPointDisplayAnimation looks
	/// points up here.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, Texture2D> pointTextureMap = new System.Collections.Generic.Dictionary<int, Texture2D>();
	/// <summary>
	/// Keys run from 1 to 15, filled in OnInit; StartBonusTimeAnimation looks its argument up here.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, Texture2D> timeTextureMap = new System.Collections.Generic.Dictionary<int, Texture2D>();
	
	public InGamePanels ()
	{
	}
	public GUISkin GuiSkin
	{
		get{return guiSkin;}
	}
	/// <summary>
	/// Returns the live dictionary, so callers see and can change the same entries this class
	/// reads.
	/// </summary>
	public Dictionary<int, Texture2D> TimeTextureMap {
		get {
			return this.timeTextureMap;
		}
	}
	public event GUIAnimationEnded GUIAnimationEnded;
	/// <summary>
	/// Number of delegates attached to GUIAnimationEnded, or 0 when nothing is attached.
	/// </summary>
	public int GUIAnimationEndedHandlerCount 
	{
		get { return GUIAnimationEnded == null ? 0 : GUIAnimationEnded.GetInvocationList().Length; }
	}
	public bool IsInAnyAnimation
	{
		get
		{
			// True while any of these seven overlays runs; the combo, bonus-time and
			// bonus-multiplier flags are not part of this check.
			return isDoingPhaseAnimation
			|| isDoingEndOfTutorialAnimation
			|| isDoingGameOverAnimation
			||	isDoingInGameLabelAnimation
			||	isDoingMissAnimation
			||	isDoingGoalAnimation
			||	isDoingSavedAnimation;			
		}
	}
	
	/// <summary>
	/// Do language related modifications on GUI
	/// </summary>
	private void DoLanguageModifications()
	{
		// guiSkin is replaced by the returned skin before any style is swapped, so the
		// replacements below and every FindStyle call in OnInit work on that returned skin.
		guiSkin	= LanguageManager.DuplicateGUISkinForLanguage(guiSkin);
		
		//Replacing all the images on the GUI which shows texts.
		LanguageManager.ReplaceGUIStyleImagesWithSelectedLanguageResources(ref guiSkin,"ScoreBackToMainLeft","SCORE_BACK_TO_MAIN_LEFT_NORMAL","SCORE_BACK_TO_MAIN_LEFT_DOWN");
		// Each call names a style in the skin and the language resources for its normal and
		// pressed images; the exit question passes the same resource twice.
		LanguageManager.ReplaceGUIStyleImagesWithSelectedLanguageResources(ref guiSkin,"BackToMain","BACK_TO_MAIN_NORMAL","BACK_TO_MAIN_DOWN");
		LanguageManager.ReplaceGUIStyleImagesWithSelectedLanguageResources(ref guiSkin,"GameOverPlayAgain","PLAY_AGAIN_NORMAL","PLAY_AGAIN_DOWN");
		LanguageManager.ReplaceGUIStyleImagesWithSelectedLanguageResources(ref guiSkin,"InstructionsSkipLeft","SKIP_INSTRUCTIONS_NORMAL","SKIP_INSTRUCTIONS_DOWN");
		LanguageManager.ReplaceGUIStyleImagesWithSelectedLanguageResources(ref guiSkin,"ResumeGame","RESUME_GAME_NORMAL","RESUME_GAME_DOWN");
		LanguageManager.ReplaceGUIStyleImagesWithSelectedLanguageResources(ref guiSkin,"ExitMenuQuestion","EXIT_MENU_QUESTION","EXIT_MENU_QUESTION");	
		LanguageManager.ReplaceGUIStyleImagesWithSelectedLanguageResources(ref guiSkin, "ExitMenuYes", "EXIT_MENU_YES_NORMAL", "EXIT_MENU_YES_DOWN");    
		LanguageManager.ReplaceGUIStyleImagesWithSelectedLanguageResources(ref guiSkin, "ExitMenuNo", "EXIT_MENU_NO_NORMAL", "EXIT_MENU_NO_DOWN");
		LanguageManager.ReplaceGUIStyleImagesWithSelectedLanguageResources(ref guiSkin,"BallsHeader","BALLS_HEADER","BALLS_HEADER");	
		LanguageManager.ReplaceGUIStyleImagesWithSelectedLanguageResources(ref guiSkin,"KicksHeader","KICKS_HEADER","KICKS_HEADER");	
		LanguageManager.ReplaceGUIStyleImagesWithSelectedLanguageResources(ref guiSkin, "ScoreHeader", "SCORE_HEADER", "SCORE_HEADER");	
		LanguageManager.ReplaceGUIStyleImagesWithSelectedLanguageResources(ref guiSkin, "TimeHeader", "TIME_HEADER","TIME_HEADER");	
		LanguageManager.ReplaceGUIStyleImagesWithSelectedLanguageResources(ref guiSkin, "GoalHeader","GOAL_HEADER","GOAL_HEADER");
		LanguageManager.ReplaceGUIStyleImagesWithSelectedLanguageResources(ref guiSkin, "BlueHeader","BLUE_HEADER","BLUE_HEADER");	
		LanguageManager.ReplaceGUIStyleImagesWithSelectedLanguageResources(ref guiSkin, "RedHeader","RED_HEADER","RED_HEADER");
		LanguageManager.ReplaceGUIStyleImagesWithSelectedLanguageResources(ref guiSkin, "InGameDistance","DISTANCE_CONTAINER", "DISTANCE_CONTAINER");
		LanguageManager.ReplaceGUIStyleImagesWithSelectedLanguageResources(ref guiSkin, "InGameStage","STAGE_CONTAINER", "STAGE_CONTAINER");	
		
		// These textures are swapped before OnInit measures them, so the centred achievement rects
		// use the widths of the language-specific images.
		LanguageManager.ReplaceWithSelectedLanguageResourceGeneric(ref this.bullseyeAchievement, "BULLSEYE_ACHIEVEMENT");	
		LanguageManager.ReplaceWithSelectedLanguageResourceGeneric(ref this.comboTexture, "COMBO_IMAGE");
		LanguageManager.ReplaceWithSelectedLanguageResourceGeneric(ref this.endOfTutorialTexture, "END_OF_TUTORIAL");
		LanguageManager.ReplaceWithSelectedLanguageResourceGeneric(ref this.gameOverTexture, "GAMEOVER");	
		LanguageManager.ReplaceWithSelectedLanguageResourceGeneric(ref this.goalTexture, "GOAL");	
		LanguageManager.ReplaceWithSelectedLanguageResourceGeneric(ref this.missTexture, "MISSED");	
		LanguageManager.ReplaceWithSelectedLanguageResourceGeneric(ref this.savedTexture, "SAVED");		
	}
	protected override void OnInit()
	{
		
		// Must precede the FindStyle calls and rect setup below, since those read styles and
		// texture sizes from the language-adjusted skin and textures.
		DoLanguageModifications();
		
		// Refreshed here because the pause button position below reads
		// GameManager.Instance.MenuScaleDueToResolution.
		GameManager.Instance.UpdateScreenResolutionState();
		// Every multiple of 5 from 10 to 160 gets an entry; Dictionary.Add throws on a repeated
		// key, so OnInit can fill the map only once per instance.
		pointTextureMap.Add(10, this.point10Texture);
		pointTextureMap.Add(15, this.point15Texture);
		pointTextureMap.Add(20, this.point20Texture);
		pointTextureMap.Add(25, this.point25Texture);
		pointTextureMap.Add(30, this.point30Texture);
		pointTextureMap.Add(35, this.point35Texture);
		pointTextureMap.Add(40, this.point40Texture);
		pointTextureMap.Add(45, this.point45Texture);
		pointTextureMap.Add(50, this.point50Texture);
		pointTextureMap.Add(55, this.point55Texture);
		pointTextureMap.Add(60, this.point60Texture);
		pointTextureMap.Add(65, this.point65Texture);
		pointTextureMap.Add(70, this.point70Texture);
		pointTextureMap.Add(75, this.point75Texture);
		pointTextureMap.Add(80, this.point80Texture);
		pointTextureMap.Add(85, this.point85Texture);
		pointTextureMap.Add(90, this.point90Texture);
		pointTextureMap.Add(95, this.point95Texture);
		pointTextureMap.Add(100, this.point100Texture);
		pointTextureMap.Add(105, this.point105Texture);
		pointTextureMap.Add(110, this.point110Texture);
		pointTextureMap.Add(115, this.point115Texture);
		pointTextureMap.Add(120, this.point120Texture);
		pointTextureMap.Add(125, this.point125Texture);
		pointTextureMap.Add(130, this.point130Texture);
		pointTextureMap.Add(135, this.point135Texture);
		pointTextureMap.Add(140, this.point140Texture);
		pointTextureMap.Add(145, this.point145Texture);
		pointTextureMap.Add(150, this.point150Texture);
		pointTextureMap.Add(155, this.point155Texture);
		pointTextureMap.Add(160, this.point160Texture);

		// One entry for each value from 1 to 15.
		timeTextureMap.Add(1, this.time1Texture);
		timeTextureMap.Add(2, this.time2Texture);
		timeTextureMap.Add(3, this.time3Texture);
		timeTextureMap.Add(4, this.time4Texture);
		timeTextureMap.Add(5, this.time5Texture);
		timeTextureMap.Add(6, this.time6Texture);
		timeTextureMap.Add(7, this.time7Texture);
		timeTextureMap.Add(8, this.time8Texture);
		timeTextureMap.Add(9, this.time9Texture);
		timeTextureMap.Add(10, this.time10Texture);
		timeTextureMap.Add(11, this.time11Texture);
		timeTextureMap.Add(12, this.time12Texture);
		timeTextureMap.Add(13, this.time13Texture);
		timeTextureMap.Add(14, this.time14Texture);
		timeTextureMap.Add(15, this.time15Texture);
		
		// Each achievement rect is centred on the screen at the texture's own size; e.g. a 400x200
		// image on a 1024x768 screen gets x 312, y 284.
		this.mediumTargetAchievementRect = new Rect((Screen.width - mediumTargetAchievement.width) / 2.0f, (Screen.height - mediumTargetAchievement.height) / 2.0f, mediumTargetAchievement.width, mediumTargetAchievement.height);
		this.smallTargetAchievementRect = new Rect((Screen.width - smallTargetAchievement.width) / 2.0f, (Screen.height - smallTargetAchievement.height) / 2.0f, smallTargetAchievement.width, smallTargetAchievement.height);
		this.largeTargetAchievementRect = new Rect((Screen.width - largeTargetAchievement.width) / 2.0f, (Screen.height - largeTargetAchievement.height) / 2.0f, largeTargetAchievement.width, largeTargetAchievement.height);
		this.bullseyeAchievementRect = new Rect((Screen.width - bullseyeAchievement.width) / 2.0f, (Screen.height - bullseyeAchievement.height) / 2.0f, bullseyeAchievement.width, bullseyeAchievement.height);
		// Puts the multiplier image inside the bottom-right corner of the large target image, its
		// right and bottom edges flush with that rect.
		this.textureMultiplierRect = new Rect(largeTargetAchievementRect.x + largeTargetAchievementRect.width - textureMultiplier.width, largeTargetAchievementRect.y + largeTargetAchievementRect.height - textureMultiplier.height, textureMultiplier.width, textureMultiplier.height);
		
		currentAnimationTime = 0;
		currentBonusAnimationTime = 0;
		isDoingPhaseAnimation = false;
		
		// Styles are cached once; the rects below take their sizes from the styles' fixedWidth and
		// fixedHeight.
		this.timeLabelStyle = guiSkin.FindStyle("TimeLabelStyle");	
		this.goalHeaderStyle = guiSkin.FindStyle("GoalHeader");
		this.timeHeaderStyle = guiSkin.FindStyle("TimeHeader");
		this.scoreHeaderStyle = guiSkin.FindStyle("ScoreHeader");
		this.ballsHeaderStyle = guiSkin.FindStyle("BallsHeader");
		this.kicksHeaderStyle = guiSkin.FindStyle("KicksHeader");
		this.blueHeaderStyle = guiSkin.FindStyle("BlueHeader");
		this.redHeaderStyle = guiSkin.FindStyle("RedHeader");
		this.goalTimeCounterLeftStyle = guiSkin.FindStyle("GoalTimeCounterLeft");
		this.goalTimeCounterRightStyle = guiSkin.FindStyle("GoalTimeCounterRight");	
		this.inGameDistanceStyle = guiSkin.FindStyle("InGameDistance");
		this.inGameStageStyle = guiSkin.FindStyle("InGameStage");
		this.inGamePauseStyle = guiSkin.FindStyle("InGamePause");
		this.inGameRelocateStyle = guiSkin.FindStyle("InGameRelocate");
		this.inGameReplayStyle = guiSkin.FindStyle("InGameReplay");
		this.inGameMessageStyle = guiSkin.FindStyle("MessageLabelStyle");
		
		// The header's right edge lines up with the right edge of the left counter panel; e.g. a
		// 200-wide panel and a 120-wide header put the header at x 80.
		this.goalHeaderRect = new Rect(this.goalTimeCounterLeftStyle.fixedWidth - this.goalHeaderStyle.fixedWidth, 20, this.goalHeaderStyle.fixedWidth, this.goalHeaderStyle.fixedHeight);	
		this.goalHolderRect = new Rect(0, 60, this.goalTimeCounterLeftStyle.fixedWidth, this.goalTimeCounterLeftStyle.fixedHeight);		
		this.scoreHeaderRect = new Rect(this.goalTimeCounterLeftStyle.fixedWidth - this.scoreHeaderStyle.fixedWidth, 20, this.scoreHeaderStyle.fixedWidth, this.scoreHeaderStyle.fixedHeight);
		// Same place as goalHolderRect, so the score and goal panels share one spot on the left.
		this.scoreHolderRect = new Rect(0, 60, this.goalTimeCounterLeftStyle.fixedWidth, this.goalTimeCounterLeftStyle.fixedHeight);
		
		// Distance and stage panels sit at fixed y positions in the left column, each with its
		// text 38 units below the panel top and LABEL_INDENT in from its left edge.
		this.inGameDistanceRect = new Rect(0, 131, this.inGameDistanceStyle.fixedWidth, this.inGameDistanceStyle.fixedHeight);
		this.inGameDistanceContentRect = new Rect(this.inGameDistanceRect.x + LABEL_INDENT, this.inGameDistanceRect.y + 38, 100, 20);		
		this.inGameStageRect = new Rect(0, 210, this.inGameStageStyle.fixedWidth, this.inGameStageStyle.fixedHeight);
		this.inGameStageContentRect = new Rect(this.inGameStageRect.x + LABEL_INDENT, this.inGameStageRect.y + 38, 100, 20);
		
		// The time, balls and kicks headers and the right counter panel share one spot, aligned to
		// the left edge of a right-hand panel in a 1024-unit-wide layout.
		this.timeHeaderRect = new Rect(1024 - this.goalTimeCounterRightStyle.fixedWidth, 20, this.timeHeaderStyle.fixedWidth, this.timeHeaderStyle.fixedHeight);
		this.ballsHeaderRect = new Rect(1024 - this.goalTimeCounterRightStyle.fixedWidth, 20, this.ballsHeaderStyle.fixedWidth, this.ballsHeaderStyle.fixedHeight);
		this.kicksHeaderRect = new Rect(1024 - this.goalTimeCounterRightStyle.fixedWidth, 20, this.kicksHeaderStyle.fixedWidth, this.kicksHeaderStyle.fixedHeight);
		this.timeCounterInTargetModeRect = new Rect(1024 - this.goalTimeCounterRightStyle.fixedWidth, 60, this.goalTimeCounterRightStyle.fixedWidth, this.goalTimeCounterRightStyle.fixedHeight);			
		
		float inGamePauseButtonX = 1024 - this.inGamePauseStyle.fixedWidth;
		// Converts a screen-pixel position into the scaled space DrawButtons uses: e.g. height
		// 768, button height 60, scale 1.25 gives (768 - 100) / 1.25 = 534.4.
		float inGamePauseButtonY = ((Screen.height - (this.inGamePauseStyle.fixedHeight + 40)) * (1/GameManager.Instance.MenuScaleDueToResolution.x));
		this.inGamePauseRect = new Rect(inGamePauseButtonX, inGamePauseButtonY, this.inGamePauseStyle.fixedWidth, this.inGamePauseStyle.fixedHeight);

		// Each next button is moved up by its height minus 10, so with a 70-unit relocate button
		// the pause Y of 534.4 becomes 474.4 and the buttons overlap by 10 units.
		inGamePauseButtonY -= this.inGameRelocateStyle.fixedHeight - 10;
		this.inGameRelocateRect = new Rect(inGamePauseButtonX, inGamePauseButtonY, this.inGameRelocateStyle.fixedWidth, this.inGameRelocateStyle.fixedHeight);

		inGamePauseButtonY -= this.inGameReplayStyle.fixedHeight - 10;
		this.inGameReplayRect = new Rect(inGamePauseButtonX, inGamePauseButtonY, this.inGameReplayStyle.fixedWidth, this.inGameReplayStyle.fixedHeight);		
		
		// The text rects sit LABEL_INDENT in from and 28 below their panel tops; the x of
		// remainingTimeInTargetModeRect is later recomputed by the draw methods.
		this.remainingTimeInTargetModeRect = new Rect(this.timeCounterInTargetModeRect.x + LABEL_INDENT, this.timeCounterInTargetModeRect.y + 28, 100, 20);	
		this.totalPointsRect = new Rect(this.scoreHolderRect.x + LABEL_INDENT, this.scoreHolderRect.y + 28, 100, 20);

	}
	private void OnGUI()
	{
		// While paused, nothing is drawn and no overlay timer or flash timer advances.
		if(GameManager.Instance.IsGamePaused)
		{
			return;
		}
		DrawButtons();
		
		// These overlays are neither drawn nor advanced after game over, so their timers freeze
		// until the flag is next set.
		if(!GameManager.Instance.IsGameOver)
		{
			if(isDoingPhaseAnimation)
				DoScoreAnimation();
			
			if(this.isDoingBonusTimeAnimation)
				DoBonusTimeAnimation();	
			
			if(this.isDoingInGameLabelAnimation)
				DoInGameLabelAnimation();			
			
			if(isDoingMissAnimation)
				DoMissAnimation();

			
			if(isDoingGoalAnimation)
				DoGoalAnimation();
			if(isDoingSavedAnimation)
				DoSavedAnimation();
			
			if(isDoingComboAnimation)
				DoComboAnimation();
		}
		
		// End-of-tutorial and game-over overlays keep running after IsGameOver becomes true.
		if(isDoingEndOfTutorialAnimation)
		{
			DoEndOfTutorialAnimation();
		}
		if(isDoingGameOverAnimation)
		{
			DoGameOverAnimation();
		}
		
		// Once more than 0.5 s of OnGUI time has built up, one flash is spawned and the count
		// restarts from zero.
		this.flashTimer += Time.deltaTime;	
		if(this.flashTimer > InGamePanels.FLASH_MAX_TIME)
		{
			this.flashTimer = 0;
			ChooseRandomFlashPointOnPlatform();
		}
	}	
	
	private void DoScoreAnimation()
	{
		// Defaults to the large target so an index outside 0 to 3 still draws something.
		Rect animationRectToUse = largeTargetAchievementRect;
		Texture2D textureToUse = largeTargetAchievement;
		
		if(currentBonusIndex == 0) 
		{
			animationRectToUse  = largeTargetAchievementRect;
			textureToUse = largeTargetAchievement; 
		}
		else if(currentBonusIndex == 1) 
		{
			animationRectToUse = mediumTargetAchievementRect; 
			textureToUse = mediumTargetAchievement;
		}
		else if(currentBonusIndex == 2) 
		{
			animationRectToUse = smallTargetAchievementRect; 
			textureToUse = smallTargetAchievement;
		}
		else if(currentBonusIndex == 3) 
		{
			animationRectToUse = bullseyeAchievementRect; 
			textureToUse = bullseyeAchievement;
		}
		
        // Fades in over the first 0.525 s (35 percent of 1.5 s); e.g. at 0.21 s alpha is 0.4.
        // GUI.color is restored so later GUI calls draw opaque.
        float alpha = 1;
        if (currentAnimationTime < TOTAL_SCORE_ANIMATION * 0.35f)
        {
			alpha = currentAnimationTime / (TOTAL_SCORE_ANIMATION * 0.35f);
            Color defaultColor = GUI.color;
			Color color = defaultColor;
			color.a = alpha;
			GUI.color = color;
			GUI.DrawTexture(animationRectToUse, textureToUse, ScaleMode.ScaleToFit, true);
			GUI.color = defaultColor;
        }
        else
        {
			GUI.DrawTexture(animationRectToUse, textureToUse, ScaleMode.ScaleToFit, true);
        }
		
		// The multiplier is drawn after the target image, so it appears on top of it.
		if(isDoingBonusAnimation)
		{
			DoBonusAnimation();
		}
				
		// Time advances after drawing, so the first frame draws at alpha 0; past 1.5 s both flags
		// clear before handlers hear TargetAnimation with a null sender.
		currentAnimationTime += Time.deltaTime;		
		if(currentAnimationTime > TOTAL_SCORE_ANIMATION)
		{
			isDoingPhaseAnimation = false;
			isDoingBonusAnimation = false;
			if(GUIAnimationEnded != null)
			{
				GUIAnimationEnded(null, AnimationType.TargetAnimation);
			}
			
		}
	}
	private void DoBonusAnimation()
	{
		// Time advances before drawing. The progress ratio rises linearly from 0 to 1 over 0.75 s
		// and stays at 1 afterwards, e.g. 0.3 s gives 0.4.
		currentBonusAnimationTime += Time.deltaTime;
		float scalar = 1.0f;
        if (currentBonusAnimationTime < TOTAL_SCORE_ANIMATION/ 2.0f)
        {
			scalar = currentBonusAnimationTime / (TOTAL_SCORE_ANIMATION/ 2.0f);
		}
		// The curve turns progress into the actual scale factor, so its shape decides any
		// overshoot or easing.
		scalar = this.bonusAnimation.Evaluate(scalar);
		// The GUI matrix is saved and restored so the scaling affects only the multiplier image
		// and not later GUI calls.
		Matrix4x4 savedMatrix = GUI.matrix;
		GUIUtility.ScaleAroundPivot(Vector2.one*scalar ,new Vector2(textureMultiplierRect.x + textureMultiplierRect.width * 0.5f, textureMultiplierRect.y + textureMultiplierRect.height * 0.5f));
		GUI.DrawTexture(textureMultiplierRect, textureMultiplier, ScaleMode.ScaleToFit, true);
		GUI.matrix = savedMatrix;
	}
	/// <summary>
	/// Shared fade-in overlay: advances the given timer, draws the texture at its native size
	/// centred horizontally at y 50, and when the timer passes ANIMATION_MAX_TIME clears the given
	/// flag and raises GUIAnimationEnded with animationType.
	/// </summary>
	private void DoTextureAnimation(ref float currentTime, ref bool isDoingSomeKindOfAnimation, Texture2D texture, float ANIMATION_MAX_TIME, AnimationType animationType)
	{
		currentTime += Time.deltaTime;
		
		Rect textureRect;
        textureRect = new Rect((Screen.width - texture.width) / 2.0f, 50, texture.width, texture.height);
		
		float alpha = 1;
        if (currentTime < ANIMATION_MAX_TIME * 0.35f)
        {
			alpha = currentTime/(ANIMATION_MAX_TIME * 0.35f);
			Color defaultColor = GUI.color;
			Color color = defaultColor;
			color.a = alpha;
			GUI.color = color;
			GUI.DrawTexture(textureRect, texture, ScaleMode.ScaleToFit, true);
			GUI.color = defaultColor;
        }
        else
        {
			GUI.DrawTexture(textureRect, texture, ScaleMode.ScaleToFit, true);
        }
		
		// The flag is cleared before the event is raised, so a handler that starts the same
		// overlay again has its new flag kept.
		if (currentTime > ANIMATION_MAX_TIME)
        {
			isDoingSomeKindOfAnimation = false;
			if(GUIAnimationEnded != null)
			{
				GUIAnimationEnded(null, animationType);
			}
		}
	}
	private void DoEndOfTutorialAnimation()
	{
		DoTextureAnimation(ref currentEndOfTutorialAnimationTime, ref isDoingEndOfTutorialAnimation, endOfTutorialTexture, TOTAL_SCORE_ANIMATION, AnimationType.EndOfTutorialAnimation);
	}
	private void DoGameOverAnimation()
	{
		DoTextureAnimation(ref currentGameOverAnimationTime, ref isDoingGameOverAnimation, gameOverTexture, GAME_OVER_ANIMATION, AnimationType.GameoverAnimation);
	}
	private void DoMissAnimation()
	{
		// Miss, goal, saved and combo all report GoalMissAnimation, so handlers can't tell them
		// apart by type.
		DoTextureAnimation(ref currentGameOverAnimationTime, ref isDoingMissAnimation, missTexture, TOTAL_SCORE_ANIMATION, AnimationType.GoalMissAnimation);
	}
	private void DoGoalAnimation()
	{
		DoTextureAnimation(ref currentGameOverAnimationTime, ref isDoingGoalAnimation, goalTexture, TOTAL_SCORE_ANIMATION, AnimationType.GoalMissAnimation);
	}
	private void DoSavedAnimation()
	{
		DoTextureAnimation(ref currentGameOverAnimationTime, ref isDoingSavedAnimation, savedTexture, TOTAL_SCORE_ANIMATION, AnimationType.GoalMissAnimation);
	}
	private void DoComboAnimation()
	{
		DoTextureAnimation(ref currentGameOverAnimationTime, ref isDoingComboAnimation, comboTexture, TOTAL_SCORE_ANIMATION, AnimationType.GoalMissAnimation);
	}
	
	private void DoBonusTimeAnimation()
	{
		// Same fade-in pattern as the texture overlays, but drawn at y 20 with its own 2-second
		// timer.
		currentBonusTimeAnimationTime += Time.deltaTime;
		
		Rect bonusTimeTextureRect = new Rect(
			(Screen.width - currentBonusTimeTexture.width) /2.0f , 
			20,
			currentBonusTimeTexture.width, 
			currentBonusTimeTexture.height);
		
		float alpha = 1;
        if (currentBonusTimeAnimationTime < BONUS_TIME_ANIMATION * 0.35f)
        {
			alpha = currentBonusTimeAnimationTime / (BONUS_TIME_ANIMATION * 0.35f);
			Color defaultColor = GUI.color;
			Color color = defaultColor;
			color.a = alpha;
			GUI.color = color;
			GUI.DrawTexture(bonusTimeTextureRect, currentBonusTimeTexture, ScaleMode.ScaleToFit, true);
			GUI.color = defaultColor;
        }
        else
        {
			GUI.DrawTexture(bonusTimeTextureRect, currentBonusTimeTexture, ScaleMode.ScaleToFit, true);
        }
		
		if (currentBonusTimeAnimationTime > BONUS_TIME_ANIMATION)
        {
			isDoingBonusTimeAnimation = false;
			if(GUIAnimationEnded != null)
			{
				GUIAnimationEnded(null, AnimationType.BonusTimeAnimation);
			}
		}
	}
	
	private void DoInGameLabelAnimation()
	{
		currentInGameLabelAnimationTime += Time.deltaTime;
		
		// The style is looked up on every call and the rect is sized to the measured text, so
		// labels of any length stay centred.
		GUIStyle style = guiSkin.FindStyle("InGameLabelStyle");
		GUIContent content = new GUIContent(this.inGameLabel);
		Vector2 size = style.CalcSize(content);
		
		Rect inGameLabelRect = new Rect(
			(Screen.width - size.x) /2.0f , 
			50,
			size.x,
			size.y);
		
		float alpha = 1;
        if (currentInGameLabelAnimationTime < InGamePanels.INGAME_LABEL_ANIMATION * 0.35f)
        {
			alpha = currentInGameLabelAnimationTime / (INGAME_LABEL_ANIMATION * 0.35f);
			Color defaultColor = GUI.color;
			Color color = defaultColor;
			color.a = alpha;
			GUI.color = color;
			GUI.Label(inGameLabelRect, content, style);
			GUI.color = defaultColor;
        }
        else
        {
			GUI.Label(inGameLabelRect, content, style);
        }
		
		if (currentInGameLabelAnimationTime > INGAME_LABEL_ANIMATION)
        {
			isDoingInGameLabelAnimation = false;
			if(GUIAnimationEnded != null)
			{
				// Reports the same BonusTimeAnimation type that DoBonusTimeAnimation raises.
				GUIAnimationEnded(null, AnimationType.BonusTimeAnimation);
			}
		}
	}
	
	/// <summary>
	/// Restarts the target overlay from zero even if one is already showing; bonusIndex picks the
	/// image as described for currentBonusIndex.
	/// </summary>
	public void StartPhaseInScore(int bonusIndex)
	{
		currentAnimationTime = 0;
		currentBonusIndex = bonusIndex;
		isDoingPhaseAnimation = true;
	}
	
	/// <summary>
	/// Same as StartPhaseInScore(3).
	/// </summary>
	public void StartBullseyeAnimation()
	{
		currentAnimationTime = 0;
		currentBonusIndex = 3;
		isDoingPhaseAnimation = true;
	}
	
	/// <summary>
	/// Shows only while the target overlay is running, since DoScoreAnimation is the only caller of
	/// DoBonusAnimation.
	/// </summary>
	public void StartBonusAnimation()
	{
		currentBonusAnimationTime = 0;
		isDoingBonusAnimation = true;
	}
	
	public void StartEndOfTutorialAnimation()
	{
		currentEndOfTutorialAnimationTime = 0;
		isDoingEndOfTutorialAnimation = true;		
	}
	public void StartGameOverAnimation()
	{
		currentGameOverAnimationTime = 0;
		isDoingGameOverAnimation = true;		
	}
	public void StartMissAnimation()
	{
		currentGameOverAnimationTime = 0;
		isDoingMissAnimation = true;		
	}
	public void StartGoalAnimation()
	{
		currentGameOverAnimationTime = 0;
		isDoingGoalAnimation = true;		
	}
	public void StartSavedAnimation()
	{
		currentGameOverAnimationTime = 0;
		isDoingSavedAnimation = true;		
	}	
	public void StartComboAnimation()
	{
		currentGameOverAnimationTime = 0;
		isDoingComboAnimation = true;		
	}

	public void StartInGameLabelAnimation(string label)
	{
		currentInGameLabelAnimationTime = 0;
		isDoingInGameLabelAnimation = true;		
		this.inGameLabel = label;
	}
	
	/// <summary>
	/// time must be a key from 1 to 15; the Dictionary indexer throws KeyNotFoundException for any
	/// other value.
	/// </summary>
	public void StartBonusTimeAnimation(int time)
	{
		currentBonusTimeAnimationTime = 0;
		isDoingBonusTimeAnimation = true;
		currentBonusTimeTexture = timeTextureMap[time];
	}
	
	/// <summary>
	/// Spawns a world-space point marker 0.5 units along the hit target's right axis from the hit
	/// point; points must be a multiple of 5 from 10 to 160 or the lookup throws. A bullseye tints
	/// the marker red (1, 0.2, 0.2), any other hit white.
	/// </summary>
	public void StartPointDisplayAnimation(TargetCollide targetCollide,Vector3 hitpoint, int points, bool isBullseye)
	{
		GameObject pointDisplayer = (GameObject)Instantiate(pointDisplayerPrefab);
		pointDisplayer.transform.position = hitpoint + targetCollide.gameObject.transform.right * 0.5f;
		pointDisplayer.renderer.material.mainTexture = pointTextureMap[points];		
		if (isBullseye) 
		{
			pointDisplayer.renderer.material.color = new Color(1.0f, 0.2f, 0.2f);	
		}
        else
        {
            pointDisplayer.renderer.material.color = Color.white;
        }
	}
	
	public void StartFlashAnimation(Vector3 position)
	{
		GameObject newFlash = (GameObject)Instantiate(flashPrefab);
		newFlash.transform.position = position;
	}
	
	/// <summary>
	/// Picks a random point on one of five parallel line segments and spawns a flash there. The two
	/// end vertices differ only in x, and each step of movingVector shifts both ends into the next
	/// row.
	/// </summary>
	public void ChooseRandomFlashPointOnPlatform()
	{
		Vector3 firstVertice= new Vector3(-53.67124f, -1.009421f, 98.2068f);
		Vector3 lastVertice = new Vector3(53.67124f, -1.009421f, 98.2068f);
		Vector3 movingVector = new Vector3(0f, -0.784752f, -3.7798f);
		
        // Reseeds Unity's generator from the current tick count before each draw.
        UnityEngine.Random.seed = (int)(new DateTime(DateTime.Now.Ticks).Ticks);
		// Row index from Floor(value * 5); e.g. value 0.62 gives row 3, so both ends move by 3 *
		// movingVector.
		float verticalMovement = Mathf.Floor(UnityEngine.Random.value*5);
		UnityEngine.Random.seed = (int)(new DateTime(DateTime.Now.Ticks).Ticks);
		
		Vector3 selectedFirstVertice = firstVertice + (movingVector*verticalMovement);
		Vector3 selectedLastVertice = lastVertice + (movingVector*verticalMovement);
		
		float xDiff = selectedLastVertice.x - selectedFirstVertice.x ;
		// x is interpolated across the 107.34248-unit span of the chosen row; y and z come from
		// the row's first end.
		Vector3 selectedPosition = new Vector3(selectedFirstVertice.x + (UnityEngine.Random.value*xDiff), selectedFirstVertice.y, selectedFirstVertice.z); 
		
		StartFlashAnimation(selectedPosition);
	}
	
	/// <summary>
	/// Places the indicator 0.25 units toward negative z from the given point. A goal keeps the
	/// prefab's own material, while a miss swaps in missIndicatorMaterial.
	/// </summary>
	public void StartGoalOrMissIndicatorAnimation(Vector3 position, bool isGoal)
	{
		GameObject newGoalOrMissIndicator = (GameObject)Instantiate(goalOrMissIndicatorPrefab);
		newGoalOrMissIndicator.transform.position = position - Vector3.forward*0.25f;
		newGoalOrMissIndicator.renderer.material = isGoal ? newGoalOrMissIndicator.renderer.material : missIndicatorMaterial;
	}
	

	/// <summary>
	/// Draws the balls header, the right counter panel and one ball per life, right-aligned in the
	/// panel: with x 800, width 224, 20-wide balls and 3 lives the balls start at 946, 968 and 990,
	/// ending 14 units before the right edge.
	/// </summary>
	public void DrawLife()
	{
		GUI.Label(this.ballsHeaderRect, GUIContent.none, this.ballsHeaderStyle);
		GUI.Label(this.timeCounterInTargetModeRect, GUIContent.none, this.goalTimeCounterRightStyle);
		
		int numberOfLives = GameManager.Instance.NumberOfLives;
		float initialOffsetX = this.timeCounterInTargetModeRect.x + this.timeCounterInTargetModeRect.width - (numberOfLives*(ballTexture.width + SPACE_BETWEEN_BALLS) + 12);
		float initialOffsetY = this.timeCounterInTargetModeRect.y + 23;
		
		for(int i=0; i<numberOfLives; i++)
		{
			Rect ballLifeRect = new Rect(
				initialOffsetX + i * (ballTexture.width + SPACE_BETWEEN_BALLS), 
				initialOffsetY, 
				ballTexture.width, 
				ballTexture.height);
		    GUI.DrawTexture(ballLifeRect, this.ballTexture);
		}
	}
	
	/// <summary>
	/// Left-column version for a given player: blue header, left counter panel, and balls starting
	/// 12 units from the left edge. The y is taken from the right panel's rect, which has the same
	/// y (60) as goalHolderRect.
	/// </summary>
	public void DrawLifeOnLeft(int playerIndex)
	{
		GUI.Label(this.goalHeaderRect, GUIContent.none, this.blueHeaderStyle);
		GUI.Label(this.goalHolderRect, GUIContent.none, this.goalTimeCounterLeftStyle);
		
		// playerIndex must be a valid index into GameManager.Instance.players.
		int numberOfLives = GameManager.Instance.players[playerIndex].numberOfLives;
		float initialOffsetX = 12;
		float initialOffsetY = this.timeCounterInTargetModeRect.y + 23;
		
		for(int i = 0; i < numberOfLives; i++)
		{
			Rect ballLifeRect = new Rect(
				initialOffsetX + i * (ballTexture.width + SPACE_BETWEEN_BALLS), 
				initialOffsetY, 
				ballTexture.width, 
				ballTexture.height);
		    GUI.DrawTexture(ballLifeRect, this.ballTexture);
		}
	}
	
	/// <summary>
	/// Same right-aligned layout as DrawLife, but with the red header and the given player's own
	/// life count.
	/// </summary>
	public void DrawLifeOnRight(int playerIndex)
	{
		GUI.Label(this.ballsHeaderRect, GUIContent.none, this.redHeaderStyle);
		GUI.Label(this.timeCounterInTargetModeRect, GUIContent.none, this.goalTimeCounterRightStyle);
		
		int numberOfLives = GameManager.Instance.players[playerIndex].numberOfLives;
		float initialOffsetX = this.timeCounterInTargetModeRect.x + this.timeCounterInTargetModeRect.width - (numberOfLives*(ballTexture.width + SPACE_BETWEEN_BALLS) + 12);
		float initialOffsetY = this.timeCounterInTargetModeRect.y + 23;
		
		for(int i = 0; i < numberOfLives; i++)
		{
			Rect ballLifeRect = new Rect(
				initialOffsetX + i * (ballTexture.width + SPACE_BETWEEN_BALLS), 
				initialOffsetY, 
				ballTexture.width, 
				ballTexture.height);
		    GUI.DrawTexture(ballLifeRect, this.ballTexture);
		}
	}	
	
	public void DrawRemainingTimeInTargetMode()
	{
		GUI.Label(this.timeHeaderRect, GUIContent.none, this.timeHeaderStyle);
		GUI.Label(this.timeCounterInTargetModeRect, GUIContent.none, this.goalTimeCounterRightStyle);
		
		// The formatted time text from GameManager is shown as it is.
		GUIContent guiContent = new GUIContent(string.Empty + GameManager.Instance.FormatedTimeLeftLabel);
		Vector2 guiContentSize = this.timeLabelStyle.CalcSize(new GUIContent("00:00:00"));
		// Positioned from the width of the fixed sample text "00:00:00", not the actual text, so
		// the label doesn't shift as the digits change.
		this.remainingTimeInTargetModeRect.x = 1024 - (guiContentSize.x + LABEL_INDENT - LABEL_INDENT);

		GUI.Label(this.remainingTimeInTargetModeRect, guiContent, timeLabelStyle);
	}
	
	public void DrawTotalPointsInTargetMode()
	{
		GUI.Label(scoreHeaderRect, GUIContent.none, this.scoreHeaderStyle);
		GUI.Label(scoreHolderRect, GUIContent.none, this.goalTimeCounterLeftStyle);
		GUI.Label(this.totalPointsRect, new GUIContent(string.Empty + GameManager.Instance.TotalPoints), timeLabelStyle);
	}	
	public void DrawDistance()
	{
		GUI.Label(inGameDistanceRect, GUIContent.none, this.inGameDistanceStyle);
		GUI.Label(inGameDistanceContentRect , new GUIContent(string.Empty + Mathf.Round(GameManager.Instance.CameraDistance) + "m"), timeLabelStyle);
	}	
	public void DrawStage()
	{
		GUI.Label(inGameStageRect, GUIContent.none, this.inGameStageStyle);
		// GameDifficultyLevel is shown plus one, so level 0 appears as stage 1.
		GUI.Label(inGameStageContentRect , new GUIContent(string.Empty + (GameManager.Instance.GameDifficultyLevel+1)), timeLabelStyle);
	}
	public void DrawTotalGoalsInFreekickMode()
	{
		GUI.Label(goalHeaderRect, GUIContent.none, goalHeaderStyle);
		GUI.Label(goalHolderRect, GUIContent.none, goalTimeCounterLeftStyle);
		// Reuses totalPointsRect, since the goal panel occupies the same spot as the score panel.
		GUI.Label(this.totalPointsRect, new GUIContent(string.Empty + GameManager.Instance.NumberOfGoals), timeLabelStyle);
	}		
	public void DrawNumberOfKicksInFreekickMode()
	{
		GUI.Label(this.kicksHeaderRect, GUIContent.none, this.kicksHeaderStyle);
		GUI.Label(this.timeCounterInTargetModeRect, GUIContent.none,this. goalTimeCounterRightStyle);
		
		GUIContent guiContent = new GUIContent(string.Empty + GameManager.Instance.NumberOfKicks);
		Vector2 guiContentSize = this.timeLabelStyle.CalcSize(guiContent);
		// Right-aligns the kick count: e.g. a 30-wide text gives x = 1024 - 57 = 967. This
		// rewrites the x that DrawRemainingTimeInTargetMode also sets before each draw.
		this.remainingTimeInTargetModeRect.x = 1024 - (guiContentSize.x + LABEL_INDENT);
		GUI.Label(remainingTimeInTargetModeRect, guiContent, this.timeLabelStyle);
	}

	public void DrawButtons()
	{

        // No buttons are drawn in menu mode, so the pause button can't be pressed again while a
        // menu is open.
        if (GameManager.Instance.IsInMenuMode)
            return;
		Matrix4x4 savedMatrix = GUI.matrix;
		// Scales around the top-left origin, which matches the pause rect Y divided by the same
		// scale in OnInit.
		GUIUtility.ScaleAroundPivot(GameManager.Instance.MenuScaleDueToResolution, Vector2.zero);
		if (GUI.Button(inGamePauseRect, GUIContent.none, this.inGamePauseStyle))
		{
			// Opens the pause menu by handing the mode to GameMenuPanels and flagging menu mode;
			// OnGUI itself returns early only once IsGamePaused becomes true.
			GameMenuPanels.Instance.MenuToChange = GameMenuPanels.MenuMode.PauseGame;
			GameManager.Instance.IsInMenuMode = true;
		}
		
		// Replay and relocate buttons exist only in target mode.
		if(GameManager.Instance.CurrentGameType == GameManager.GameType.THE_TARGET_MODE)
		{
			if(GUI.Button(inGameReplayRect, GUIContent.none, this.inGameReplayStyle))
			{
				// Replay always regenerates level 1 and puts the ball back at its start.
				GameManager.Instance.GenerateLevel(1);
                BallPhysics.Instance.ResetBallposition();
			}
			
			if(GUI.Button(inGameRelocateRect, GUIContent.none, this.inGameRelocateStyle))
			{
				UnityEngine.Random.seed = (int)((new DateTime(DateTime.Now.Ticks)).Ticks);
                // Random.value * 50 truncated to an int; e.g. value 0.37 gives level 18.
                float randomIndex =(UnityEngine.Random.value) * 50;
                
				GameManager.Instance.GenerateLevel((int)randomIndex);
				BallPhysics.Instance.ResetBallposition();
			}
		}
		
		GUI.matrix = savedMatrix;
	}

	public void DrawMessage(string messageStr)
	{
		GUIContent guiContent = new GUIContent(messageStr);
		Vector2 guiContentSize = this.inGameMessageStyle.CalcSize(guiContent);
		// Centres the message horizontally in the 1024-unit width, with its bottom 20 units above
		// y 600.
		Rect messageLabelRect =new Rect(((1024 - guiContentSize.x) / 2), 600 - (guiContentSize.y + 20), guiContentSize.x, guiContentSize.y);
		GUI.Label(messageLabelRect, new GUIContent(messageStr), inGameMessageStyle);
	}
}
