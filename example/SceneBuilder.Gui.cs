/*
 * Builds the manager objects for language, game, audio and the Game Center GUI, then the GUI
 * object with its in-game and menu panels, filling their fields with text resources, made
 * textures, curves and a skin. BuildGameManager returns its GameManager, which BuildGoal takes;
 * the other builders only add objects. BuildGuiSkin makes every custom style through Style, which
 * sizes each style's backgrounds from its fixed size. The two indicator prefab builders end with
 * Engine.MakePrefab.
 */
using System.Collections.Generic;
using UnityEngine;

public static partial class SceneBuilder
{
	#region Managers

	static void BuildLanguageManager()
	{
		LanguageManager languageManager = Create("LanguageManager", null).AddComponent<LanguageManager>();
		// The one field set here is its text resource, named Language.
		languageManager.languageResourcesTextAsset = TextResource("Language");
	}

	static GameManager BuildGameManager(bool freeMode)
	{
		GameObject go = Create("GameManager", null);
		GameManager gameManager = go.AddComponent<GameManager>();
		// The flag is stored as it comes in; the six design data assets and the instructions below
		// are text resources found by name.
		gameManager.isFreeMode = freeMode;
		gameManager.howToPlayModeDesignDataAsset = TextResource("HowToPlayModeDesignData");
		gameManager.targetModeDesignDataAsset = TextResource("TargetModeDesignData");
		gameManager.beatTheKeeperModeDesignDataAsset = TextResource("BeatTheKeeperModeDesignData");
		gameManager.bendItLikeModeDesignDataAsset = TextResource("BendItLikeModeDesignData");
		gameManager.suddenDeathModeDesignDataAsset = TextResource("SuddenDeathModeDesignData");
		gameManager.memoryBlocksModeDesignDataAsset = TextResource("MemoryBlocksModeDesignData");
		gameManager.instructionsDataAsset = TextResource("Instructions");
		// Both components are added to the manager's own object, after its fields are set.
		go.AddComponent<EarlyInitialization>();
		go.AddComponent<QualitySettingsManager>();
		return gameManager;
	}

	static void BuildAudio()
	{
		GameObject go = Create("AudioEngine", null);
		AudioManager audioManager = go.AddComponent<AudioManager>();
		go.AddComponent<BackgroundAudioWithCrossFading>();

		// In the order AudioManager.OnInit names them.
		audioManager.audioClips = new AudioClip[] {
			new AudioClip(AudioManager.ICF2_LOOP, 95f),
			new AudioClip(AudioManager.BACKGROUND, 60f),
			new AudioClip(AudioManager.KICK1, 0.4f),
			new AudioClip(AudioManager.KICK2, 0.4f),
			new AudioClip(AudioManager.KICK3, 0.4f),
			new AudioClip(AudioManager.KICK4, 0.4f),
			new AudioClip(AudioManager.SAVE1, 0.8f),
			new AudioClip(AudioManager.SAVE2, 0.8f),
			new AudioClip(AudioManager.SAVE3, 0.8f),
			new AudioClip(AudioManager.SAVE4, 0.8f),
			new AudioClip(AudioManager.HIT_DEFENSE, 0.5f),
			new AudioClip(AudioManager.HIT_POST, 0.6f),
			new AudioClip(AudioManager.TARGET_HIT, 0.7f),
			new AudioClip(AudioManager.TARGET_HIT_BULLSEYE, 1.2f),
			new AudioClip(AudioManager.GOAL_CHEER, 4.5f),
			new AudioClip(AudioManager.MISS_BOO, 3f),
			new AudioClip(AudioManager.BUTTON_1, 0.2f),
			new AudioClip(AudioManager.BUTTON_2, 0.2f)
		};

		// Two sources are made, each on its own child, audioSource0 and audioSource1. The loop
		// takes its count from the array, so the 2 alone sets how many.
		GameObject audioSources = Create("AudioSources", go.transform);
		audioManager.audioSourceGOs = new GameObject[2];
		for (int i = 0; i < audioManager.audioSourceGOs.Length; i++)
		{
			GameObject audioSource = Create("audioSource" + i, audioSources.transform);
			audioSource.AddComponent<AudioSource>();
			audioManager.audioSourceGOs[i] = audioSource;
		}
	}

	static void BuildGameCenterGuiManager()
	{
		// Only the component is added; none of its fields are set here.
		Create("GameCenterTurnBasedGUIManager", null).AddComponent<GameCenterTurnBasedGUIManager>();
	}

	#endregion

	#region GUI

	static void BuildGui()
	{
		GameObject go = Create("GUI", null);
		InGamePanels inGamePanels = go.AddComponent<InGamePanels>();
		// Both panel components live on the one GUI object.
		GameMenuPanels gameMenuPanels = go.AddComponent<GameMenuPanels>();

		// The skin is built once and given to InGamePanels only.
		inGamePanels.guiSkin = BuildGuiSkin();
		inGamePanels.ballTexture = Texture("BallLife", 24, 24);
		// These three share the 320 x 120 size and the names of the target generator's achievement
		// textures; the fourth here is a bullseye one rather than the plain target one.
		inGamePanels.largeTargetAchievement = Texture("LargeTargetAchievement", 320, 120);
		inGamePanels.mediumTargetAchievement = Texture("MediumTargetAchievement", 320, 120);
		inGamePanels.smallTargetAchievement = Texture("SmallTargetAchievement", 320, 120);
		inGamePanels.bullseyeAchievement = Texture("BullseyeAchievement", 320, 120);
		inGamePanels.textureMultiplier = Texture("Multiplier2X", 96, 96);
		inGamePanels.endOfTutorialTexture = Texture("EndOfTutorial", 512, 128);
		inGamePanels.gameOverTexture = Texture("GameOver", 512, 128);
		inGamePanels.missTexture = Texture("Missed", 512, 128);
		inGamePanels.goalTexture = Texture("Goal", 512, 128);
		inGamePanels.savedTexture = Texture("Saved", 512, 128);
		inGamePanels.comboTexture = Texture("Combo", 512, 128);
		// The point textures run from 10 to 160 in steps of 5, 31 in all at 128 x 64; the time
		// textures below run from 1 to 15 at 160 x 64.
		inGamePanels.point10Texture = Texture("Point10", 128, 64);
		inGamePanels.point15Texture = Texture("Point15", 128, 64);
		inGamePanels.point20Texture = Texture("Point20", 128, 64);
		inGamePanels.point25Texture = Texture("Point25", 128, 64);
		inGamePanels.point30Texture = Texture("Point30", 128, 64);
		inGamePanels.point35Texture = Texture("Point35", 128, 64);
		inGamePanels.point40Texture = Texture("Point40", 128, 64);
		inGamePanels.point45Texture = Texture("Point45", 128, 64);
		inGamePanels.point50Texture = Texture("Point50", 128, 64);
		inGamePanels.point55Texture = Texture("Point55", 128, 64);
		inGamePanels.point60Texture = Texture("Point60", 128, 64);
		inGamePanels.point65Texture = Texture("Point65", 128, 64);
		inGamePanels.point70Texture = Texture("Point70", 128, 64);
		inGamePanels.point75Texture = Texture("Point75", 128, 64);
		inGamePanels.point80Texture = Texture("Point80", 128, 64);
		inGamePanels.point85Texture = Texture("Point85", 128, 64);
		inGamePanels.point90Texture = Texture("Point90", 128, 64);
		inGamePanels.point95Texture = Texture("Point95", 128, 64);
		inGamePanels.point100Texture = Texture("Point100", 128, 64);
		inGamePanels.point105Texture = Texture("Point105", 128, 64);
		inGamePanels.point110Texture = Texture("Point110", 128, 64);
		inGamePanels.point115Texture = Texture("Point115", 128, 64);
		inGamePanels.point120Texture = Texture("Point120", 128, 64);
		inGamePanels.point125Texture = Texture("Point125", 128, 64);
		inGamePanels.point130Texture = Texture("Point130", 128, 64);
		inGamePanels.point135Texture = Texture("Point135", 128, 64);
		inGamePanels.point140Texture = Texture("Point140", 128, 64);
		inGamePanels.point145Texture = Texture("Point145", 128, 64);
		inGamePanels.point150Texture = Texture("Point150", 128, 64);
		inGamePanels.point155Texture = Texture("Point155", 128, 64);
		inGamePanels.point160Texture = Texture("Point160", 128, 64);
		inGamePanels.extraTimeOfThreeCompleteTexture = Texture("ExtraTimeOfThreeComplete", 160, 64);
		inGamePanels.extraTimeOfFourCompleteTexture = Texture("ExtraTimeOfFourComplete", 160, 64);
		inGamePanels.extraTimeOfFiveCompleteTexture = Texture("ExtraTimeOfFiveComplete", 160, 64);
		inGamePanels.time1Texture = Texture("Time1", 160, 64);
		inGamePanels.time2Texture = Texture("Time2", 160, 64);
		inGamePanels.time3Texture = Texture("Time3", 160, 64);
		inGamePanels.time4Texture = Texture("Time4", 160, 64);
		inGamePanels.time5Texture = Texture("Time5", 160, 64);
		inGamePanels.time6Texture = Texture("Time6", 160, 64);
		inGamePanels.time7Texture = Texture("Time7", 160, 64);
		inGamePanels.time8Texture = Texture("Time8", 160, 64);
		inGamePanels.time9Texture = Texture("Time9", 160, 64);
		inGamePanels.time10Texture = Texture("Time10", 160, 64);
		inGamePanels.time11Texture = Texture("Time11", 160, 64);
		inGamePanels.time12Texture = Texture("Time12", 160, 64);
		inGamePanels.time13Texture = Texture("Time13", 160, 64);
		inGamePanels.time14Texture = Texture("Time14", 160, 64);
		inGamePanels.time15Texture = Texture("Time15", 160, 64);
		// Read as time and value pairs, the curve starts at 0, reaches 1.3 at 0.6 and settles at
		// 1.
		inGamePanels.bonusAnimation = Curve(0f, 0f, 0.6f, 1.3f, 1f, 1f);
		inGamePanels.pointDisplayerPrefab = BuildPointDisplayerPrefab();
		// The flash is scaled 0.8 and white; it grows from 0.2 through 1 at the middle to 1.4,
		// stays opaque until 0.5 and fades to 0, over an animation time of 0.3. The indicator
		// below is half size and green; it grows to 1.2 at 0.3 and back to 1, and fades after 0.6
		// over a time of 1.
		inGamePanels.flashPrefab = BuildGrowPrefab("Flash", 0.8f, Color.white, Curve(0f, 0.2f, 0.5f, 1f, 1f, 1.4f), Curve(0f, 1f, 0.5f, 1f, 1f, 0f), 0.3f);
		inGamePanels.goalOrMissIndicatorPrefab = BuildGrowPrefab("GoalOrMissIndicator", 0.5f, Color.green, Curve(0f, 0.5f, 0.3f, 1.2f, 1f, 1f), Curve(0f, 1f, 0.6f, 1f, 1f, 0f), 1f);
		// The miss indicator's red comes as a separate material; the indicator prefab itself is
		// green.
		inGamePanels.missIndicatorMaterial = Material("MissIndicator", Color.red);

		// The menu panel and light textures are 1100 x 800, larger than the 1024 x 600 screen
		// GameDriver sets.
		gameMenuPanels.mainMenuPanel = Texture("MainMenuPanel", 1100, 800);
		gameMenuPanels.lightTexture = Texture("MainMenuLight", 1100, 800);
		gameMenuPanels.lightTexture2 = Texture("MainMenuLight2", 1100, 800);
		gameMenuPanels.mainMenuPanelTiles = Texture("MainMenuPanelTiles", 256, 256);
		gameMenuPanels.mainMenuPanelLogo = Texture("MainMenuPanelLogo", 360, 180);
		// The curve rises from 0 to 0.1 over the first quarter, reaches 0.9 by three quarters,
		// then ends at 1.
		gameMenuPanels.phaseInOut = Curve(0f, 0f, 0.25f, 0.1f, 0.75f, 0.9f, 1f, 1f);
	}

	// Every style the menu and in-game panels and the game manager look up; fixed sizes where the panels lay out by them.
	static GUISkin BuildGuiSkin()
	{
		GUISkin skin = new GUISkin();
		skin.name = "FreeKickSkin";
		// The slider track and thumb are set on the skin's built-in styles, not added to the
		// custom list; the 24 high track texture matches its fixed height.
		skin.horizontalSlider.fixedHeight = 24f;
		skin.horizontalSlider.normal.background = Texture("horizontalslider", 485, 24);
		skin.horizontalSliderThumb.fixedWidth = 32f;
		skin.horizontalSliderThumb.fixedHeight = 32f;
		skin.horizontalSliderThumb.normal.background = Texture("horizontalsliderthumb", 32, 32);

		List<GUIStyle> styles = new List<GUIStyle>();

		// Menu.
		styles.Add(Style("Empty", 0f, 0f, false));
		// A fixed width of 0 leaves the width free while the height stays fixed. Style then makes
		// the textures 64 wide, so GenericButtonNormal gets 64 x 110 ones.
		styles.Add(Style("GenericButtonNormal", 0f, 110f, true));
		styles.Add(Style("GenericButtonDown", 0f, 110f, true));
		styles.Add(Style("GenericProButtonNormal", 0f, 110f, true));
		styles.Add(Style("GenericProButtonDown", 0f, 110f, true));
		styles.Add(Style("HighscoreButtonNormal", 0f, 100f, true));
		styles.Add(Style("HighscoreButtonDown", 0f, 100f, true));
		styles.Add(Style("GenericTable", 0f, 560f, true));
		styles.Add(Style("TableSeperator", 0f, 4f, true));
		styles.Add(Style("FullGame", 300f, 120f, true));
		styles.Add(Style("MoreGames", 300f, 120f, true));
		styles.Add(Style("BackToMain", 300f, 120f, true));
		styles.Add(Style("GameOverPlayAgain", 320f, 120f, true));
		styles.Add(Style("ScoreBackToMainLeft", 320f, 120f, true));
		styles.Add(Style("ResumeGame", 300f, 120f, true));
		styles.Add(Style("ExitMenuQuestion", 620f, 150f, true));
		styles.Add(Style("ExitMenuYes", 300f, 90f, true));
		styles.Add(Style("ExitMenuNo", 300f, 90f, true));
		styles.Add(Style("ExitAtPauseButton", 0f, 110f, true));
		styles.Add(Style("InstructionsSkipLeft", 320f, 120f, true));
		styles.Add(Style("CheckBox", 64f, 64f, true));
		styles.Add(Style("SliderLeftArrow", 40f, 40f, true));
		styles.Add(Style("SliderRightArrow", 40f, 40f, true));
		// Labels get no fixed size and no background.
		styles.Add(Style("StatisticsLabelStyle", 0f, 0f, false));
		styles.Add(Style("ScoreOrderLabel", 0f, 0f, false));
		styles.Add(Style("ScoreLabel", 0f, 0f, false));
		styles.Add(Style("InstructionsHeaderLabelStyle", 0f, 0f, false));
		styles.Add(Style("Label", 0f, 0f, false));
		styles.Add(Style("ExceptionLabel", 0f, 0f, false));

		// In game.
		styles.Add(Style("TimeLabelStyle", 0f, 0f, false));
		styles.Add(Style("MessageLabelStyle", 0f, 0f, false));
		styles.Add(Style("InGameLabelStyle", 0f, 0f, false));
		styles.Add(Style("GoalHeader", 160f, 40f, true));
		styles.Add(Style("TimeHeader", 160f, 40f, true));
		styles.Add(Style("ScoreHeader", 160f, 40f, true));
		styles.Add(Style("BallsHeader", 160f, 40f, true));
		styles.Add(Style("KicksHeader", 160f, 40f, true));
		styles.Add(Style("BlueHeader", 160f, 40f, true));
		styles.Add(Style("RedHeader", 160f, 40f, true));
		styles.Add(Style("GoalTimeCounterLeft", 220f, 80f, true));
		styles.Add(Style("GoalTimeCounterRight", 220f, 80f, true));
		styles.Add(Style("InGameDistance", 130f, 80f, true));
		styles.Add(Style("InGameStage", 130f, 80f, true));
		styles.Add(Style("InGamePause", 90f, 90f, true));
		styles.Add(Style("InGameRelocate", 90f, 90f, true));
		styles.Add(Style("InGameReplay", 90f, 90f, true));

		// The array keeps the order of the Add calls; renaming a style here means renaming it
		// wherever the panels look it up.
		skin.customStyles = styles.ToArray();
		return skin;
	}

	static GUIStyle Style(string name, float fixedWidth, float fixedHeight, bool hasBackground)
	{
		GUIStyle style = new GUIStyle();
		style.name = name;
		style.fixedWidth = fixedWidth;
		style.fixedHeight = fixedHeight;
		if (hasBackground)
		{
			// A fixed size of 0 becomes 64 for the texture only. Empty (0, 0, false) gets no
			// textures, CheckBox (64, 64) gets two 64 x 64 ones, and GenericTable (0, 560) gets 64
			// x 560 ones.
			int width = fixedWidth > 0f ? (int)fixedWidth : 64;
			int height = fixedHeight > 0f ? (int)fixedHeight : 64;
			// The texture names append Normal and Down to the style's name, so
			// GenericButtonNormal's textures are GenericButtonNormalNormal and
			// GenericButtonNormalDown.
			style.normal.background = Texture(name + "Normal", width, height);
			// Hover reuses the normal texture, so only the pressed state looks different.
			style.hover.background = style.normal.background;
			style.active.background = Texture(name + "Down", width, height);
		}
		return style;
	}

	#endregion

	#region Indicator prefabs

	static GameObject BuildPointDisplayerPrefab()
	{
		GameObject go = Create("PointDisplayer", null);
		go.transform.localScale = new Vector3(0.1f, 1f, 0.05f);
		AddRenderer(go, Material("PointDisplayer", Color.white));
		go.AddComponent<PointDisplayAnimation>();
		Engine.MakePrefab(go);
		return go;
	}

	// A placeholder that grows and fades out (GrowAnimation) over animationTime.
	static GameObject BuildGrowPrefab(string name, float scale, Color color, AnimationCurve animationCurve, AnimationCurve alphaCurve, float animationTime)
	{
		GameObject go = Create(name, null);
		go.transform.localScale = Vector3.one * scale;
		AddRenderer(go, Material(name, color));
		GrowAnimation grow = go.AddComponent<GrowAnimation>();
		grow.animationCurve = animationCurve;
		grow.alphaCurve = alphaCurve;
		// ANIMATION_TIME is set on each instance, so each grow prefab carries its own time: 0.3
		// for the flash, 1 for the indicator.
		grow.ANIMATION_TIME = animationTime;
		Engine.MakePrefab(go);
		return go;
	}

	#endregion
}
