/*
 * Draws the game's full-screen menus with Unity's immediate-mode GUI and turns presses into
 * events, screen changes or saved settings. OnInit lays out every rectangle once in a 1024x600
 * design space, stretching positions to the current aspect ratio, and loads styles and localized
 * labels; the static button helpers read styles that OnInit stores, so they depend on it having
 * run. OnMyGUI runs once per GUI pass: it paints the tiled background, advances the slide
 * transition, then dispatches on CurrentMenu to a screen method that draws a left and a right
 * group. Assigning MenuToChange starts a one-second transition in which CurrentMenu switches at
 * the halfway mark while both groups are off screen. Many buttons only raise events with a null
 * argument for outside handlers to act on, while the options and instructions screens write
 * PlayerPrefs directly.
 */
using Base;
using UnityEngine;

public class GameMenuPanels : SingletonBehaviour<GameMenuPanels>
{
	/// <summary>
	/// Every screen the panel can show; OnMyGUI picks the drawing method from this value. All seven
	/// GameOver entries share GameOverScreen, and the statistics table then branches on the exact
	/// entry.
	/// </summary>
	public enum MenuMode
	{
		Main = 0,
		SelectGameType = 1,
		MultiplayScreen = 2,
		Options = 3,
		GameOverForTarget = 11,
		GameOverForBendItLike = 12,
		GameOverForBeatTheKeeper = 13,
		GameOverForSuddenDeath = 14,
		GameOverForMatchTheCards = 15,
		PauseGame = 20,
		HighScores = 21,
		Instructions = 22,
		Exit = 23,
		GameOverForPassAndPlayBeatTheKeeper = 31,
		GameOverForTurnbasedMultiplayer = 32,
		WaitForInitializationScreenTurnbasedMultiplayer = 33
	}

	/// <summary>
	/// Signature for the per-screen drawing callbacks handed to DrawLeftMenuGroup and
	/// DrawRightMenuGroup; they get the unscaled frame time passed into OnMyGUI.
	/// </summary>
	public delegate void DrawSubMenuHandler(float deltaRealTime);

	/// <summary>
	/// Width of the design space in which all rectangles are authored; PressedDynamicButton divides
	/// Screen.width by it to map design coordinates to pixels.
	/// </summary>
	public const float ORIGINAL_SCREEN_WIDTH = 1024f;

	/// <summary>
	/// Height of the design space; only its ratio to the width is used, as the reference aspect in
	/// VERTICAL_RATIO_FOR_THE_CURRENT_RESOLUTION.
	/// </summary>
	public const float ORIGINAL_SCREEN_HEIGHT = 600f;

	/// <summary>
	/// Target screen stored by the MenuToChange setter; CurrentMenu takes this value only once the
	/// transition clock passes 0.5.
	/// </summary>
	private MenuMode menuToChange;

	public Texture2D mainMenuPanel;

	public Texture2D lightTexture;

	public Texture2D lightTexture2;

	public Texture2D mainMenuPanelTiles;

	public Texture2D mainMenuPanelLogo;

	private Rect mainMenuPanelRect;

	private Rect mainMenuPanelLogoRect;

	private Rect leftGroupRect;

	private Rect rightGroupRect;

	/// <summary>
	/// True while the slide transition runs; set by the MenuToChange setter and cleared once
	/// currentMenuChangeTime passes TOTAL_MENU_CHANGE_TIME.
	/// </summary>
	private bool isDoingMenuChangeAnimation;

	/// <summary>
	/// Transition clock shared by both escape animations. Each animation adds the frame time to it,
	/// and OnMyGUI calls both in the same pass, so it gains twice the frame time per pass.
	/// </summary>
	private float currentMenuChangeTime;

	/// <summary>
	/// Clock value after which the transition ends; the first half (below 0.5) slides groups out
	/// and the second half slides them back in.
	/// </summary>
	public const float TOTAL_MENU_CHANGE_TIME = 1f;

	/// <summary>
	/// Easing curve sampled with progress values from 0 to 1 in each half of the transition; its
	/// output scales the group offsets.
	/// </summary>
	public AnimationCurve phaseInOut;

	private GUIStyle statisticsLabelStyle;

	private Rect targetModeGameOverNumberOfShotsTitleRect;

	/// <summary>
	/// Vertical distance between rows of the game-over statistics table; the final-score row sits
	/// 90 below the previous row instead.
	/// </summary>
	public const float VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS = 45f;

	/// <summary>
	/// Slider values from 0 to 1, loaded by UpdateVolumes and written back to PlayerPrefs by the
	/// options screen when the GUI reports a change.
	/// </summary>
	private float fxSoundSliderValue;

	private float stadiumSoundSliderValue;

	private float musicSliderValue;

	/// <summary>
	/// Scroll offset of the instructions view, kept between passes so the scroll position persists
	/// while the screen is open.
	/// </summary>
	private Vector2 instructionsScrollPosition;

	/// <summary>
	/// Written only by the IsInstructionsToBeShown setter; the options and instructions screens
	/// save this field to PlayerPrefs when a control changes.
	/// </summary>
	private bool isInstructionsToBeShown;

	/// <summary>
	/// These styles are static because the static button helpers use them; they stay null until
	/// OnInit assigns them from the InGamePanels skin.
	/// </summary>
	private static GUIStyle emptyStyle;

	private static GUIStyle genericButtonNormalStyle;

	private static GUIStyle genericButtonDownStyle;

	private static GUIStyle genericProButtonNormalStyle;

	private static GUIStyle genericProButtonDownStyle;

	private static GUIStyle highscoreButtonNormalStyle;

	private static GUIStyle highscoreButtonDownStyle;

	private static GUIStyle tableStyle;

	private static GUIStyle tableSeperatorStyle;

	private Rect mainPlayButtonRect;

	private GUIContent mainPlayButtonContent;

	private Rect mainPlayMultiplayerButtonRect;

	private GUIContent mainPlayMultiplayerButtonContent;

	private Rect mainOptionsButtonRect;

	private GUIContent mainOptionsButtonContent;

	private Rect mainHowToPlayButtonRect;

	private GUIContent mainHowToPlayButtonContent;

	private Rect mainHighScoresButtonRect;

	private GUIContent mainHighScoresButtonContent;

	private Rect mainExitButtonRect;

	private GUIContent mainExitButtonContent;

	private Rect mainLeaderboardsButtonRect;

	private GUIContent mainLeaderboardsButtonContent;

	private Rect fullGameRect;

	private GUIStyle fullGameStyle;

	private Rect moreGamesRect;

	private GUIStyle moreGamesStyle;

	private Rect gameTypeFreekickButtonRect;

	private GUIContent gameTypeFreekickButtonContent;

	private Rect gameTypeTargetModeButtonRect;

	private GUIContent gameTypeTargetModeButtonContent;

	private Rect gameTypeBendItLikeButtonRect;

	private GUIContent gameTypeBendItLikeButtonContent;

	private Rect gameTypeBeatTheKeeperButtonRect;

	private GUIContent gameTypeBeatTheKeeperButtonContent;

	private Rect gameTypeSuddenDeathButtonRect;

	private GUIContent gameTypeSuddenDeathButtonContent;

	private Rect gameTypeMatchTheCardsButtonRect;

	private GUIContent gameTypeMatchTheCardsButtonContent;

	private GUIStyle backToMainStyle;

	private Rect gameTypeBackToMainRect;

	private Rect multiplayTypePassAndPlayButtonRect;

	private GUIContent multiplayTypePassAndPlayButtonContent;

	private Rect multiplayTypeGameCenterTrunBasedButtonRect;

	private GUIContent multiplayTypeGameCenterTrunBasedButtonContent;

	private GUIStyle gameOverPlayAgainStyle;

	private Rect gameOverPlayAgainRect;

	private GUIStyle scoreBackToMainLeftStyle;

	private Rect gameOverBackToMainLeftRect;

	private GUIContent statisticsTableHeaderContent;

	private Rect statisticsTableRect;

	private Rect pauseScreenPlayAgainButtonRect;

	private GUIContent pauseScreenPlayAgainButtonContent;

	private Rect pauseScreenOptionsButtonRect;

	private Rect pauseScreenInstructionsButtonRect;

	private GUIContent pauseScreenInstructionsButtonContent;

	private Rect pauseScreenExitAtPauseButtonRect;

	private GUIContent pauseScreenExitAtPauseButtonContent;

	private GUIStyle resumeGameStyle;

	private Rect pauseScreenResumeGameRect;

	private Rect highScoreTargetModeButtonRect;

	private GUIContent highScoreTargetModeButtonContent;

	private Rect highScoreBendItLikeButtonRect;

	private GUIContent highScoreBendItLikeButtonContent;

	private Rect highScoreBeatTheKeeperButtonRect;

	private GUIContent highScoreBeatTheKeeperButtonContent;

	private Rect highScoreSuddenDeathButtonRect;

	private GUIContent highScoreSuddenDeathButtonContent;

	private Rect highScoreMatchCardsRect;

	private GUIContent highScoreMatchCardsContent;

	private Rect highScoreBackToMainLeftRect;

	private GUIStyle scoreOrderLabelStyle;

	private GUIStyle scoreLabelStyle;

	private GUIContent scoreTableHeaderContent;

	private Rect scoreTableRect;

	private Rect startScoreOrderRect;

	private Rect startScoreRect;

	private GUIStyle exitMenuQuestionStyle;

	private Rect exitMenuQuestionRect;

	private GUIStyle exitMenuYesStyle;

	private Rect exitMenuYesRect;

	private GUIStyle exitMenuNoStyle;

	private Rect exitMenuNoRect;

	private Rect optionsEnableInstructionsLabelAtTheStartOfEachGameModeRect;

	private GUIContent optionsEnableInstructionsLabelAtTheStartOfEachGameModeContent;

	private Rect optionsMenuSoundFXRect;

	private GUIContent optionsMenuSoundFXContent;

	private Rect optionsMenuStadiumRect;

	private GUIContent optionsMenuStadiumContent;

	private Rect optionsMenuMusicRect;

	private GUIContent optionsMenuMusicContent;

	private Rect fxSliderRect;

	private Rect stadiumSliderRect;

	private Rect musicSliderRect;

	private Rect optionsBackToMainRect;

	private Rect instructionsSkipLeftRect;

	private GUIStyle instructionsSkipLeftStyle;

	private GUIContent instructionsTableHeaderContent;

	private Rect instructionsBackToMainLeftRect;

	private GUIStyle instructionsHeaderLabelStyle;

	private Rect instructionsScrollAreaRect;

	private GUIStyle labelStyle;

	private Rect instructionsEnableInstructionsLabelAtTheStartOfEachGameModeRect;

	private GUIContent instructionsEnableInstructionsLabelAtTheStartOfEachGameModeContent;

	private Rect instructionsEnableInstructionsAtTheStartOfEachGameModeRect;

	private GUIStyle checkBoxStyle;

	/// <summary>
	/// Ratio of the screen's height-to-width aspect to the 600/1024 design aspect, computed in
	/// OnInit. It is 1 on a 1024x600-shaped screen and greater than 1 on taller screens, and
	/// CarryRectangleRelativeToMidY multiplies by it.
	/// </summary>
	public float VERTICAL_RATIO_FOR_THE_CURRENT_RESOLUTION = 1f;

	/// <summary>
	/// Button events, each raised with a null argument. A null check before each call skips the
	/// press when no handler is attached.
	/// </summary>
	public event MenuItemPressed PlayPressed;

	public event MenuItemPressed OptionsPressed;

	public event MenuItemPressed HighScoresPressed;

	public event MenuItemPressed ExitPressed;

	public event MenuItemPressed PlayHowToPlay;

	public event MenuItemPressed PlayFreekick;

	public event MenuItemPressed PlayBendItLike;

	public event MenuItemPressed PlayTargetMode;

	public event MenuItemPressed PlayBeatTheKeeper;

	public event MenuItemPressed PlaySuddenDeath;

	public event MenuItemPressed MatchTheCards;

	public event MenuItemPressed PlayPassAndPlayBeatTheKeeper;

	public event MenuItemPressed PlayGameCenterTurnBasedBeatTheKeeper;

	public event MenuItemPressed BackToMainMenu;

	/// <summary>
	/// Screen currently drawn; the escape animations change it halfway through a transition, and
	/// outside code can also set it directly.
	/// </summary>
	public MenuMode CurrentMenu { get; set; }

	/// <summary>
	/// Screen that was current when MenuToChange was last assigned; the options and instructions
	/// back buttons return to it.
	/// </summary>
	public MenuMode PreviousMenu { get; set; }

	/// <summary>
	/// Write-only trigger for a screen change. It does not switch the screen at once; the switch
	/// happens inside the escape animation.
	/// </summary>
	public MenuMode MenuToChange
	{
		set
		{
			// Taken before the switch, so when the back button assigns PreviousMenu from Options,
			// the saved value becomes Options. Example: Pause, then Options, then back gives
			// CurrentMenu Pause and PreviousMenu Options.
			PreviousMenu = CurrentMenu;
			menuToChange = value;
			// Every request for the main menu first tells GameManager to return to its
			// single-player setup, whichever screen the request comes from.
			if (menuToChange == MenuMode.Main)
			{
				SingletonBehaviour<GameManager>.Instance.SetToSinglePlayerGameModeForMainMenu();
			}
			// Restarting the clock at zero replays the full slide-out/slide-in, even if an earlier
			// transition was still running.
			currentMenuChangeTime = 0f;
			isDoingMenuChangeAnimation = true;
		}
	}

	/// <summary>
	/// The getter reads the saved preference, defaulting to 1 (shown) when no key exists. The
	/// setter changes only the private field, so the getter keeps returning the stored value until
	/// the field is saved to PlayerPrefs.
	/// </summary>
	public bool IsInstructionsToBeShown
	{
		get
		{
			// Any stored value other than 1 reads as false.
			return PlayerPrefs.GetInt("IsInstructionsToBeShown", 1) == 1;
		}
		set
		{
			isInstructionsToBeShown = value;
		}
	}

	/// <summary>
	/// Runs once and builds all layout in design coordinates. Every rectangle passed to
	/// CarryRectangleRelativeToMidY depends on VERTICAL_RATIO_FOR_THE_CURRENT_RESOLUTION and
	/// isFreeMode, so both must be settled before those calls.
	/// </summary>
	protected override void OnInit()
	{
		// Called first so GameManager's resolution state is current before the screen size is read
		// below.
		SingletonBehaviour<GameManager>.Instance.UpdateScreenResolutionState();
		// Starts with no transition, so the first pass draws CurrentMenu at rest.
		currentMenuChangeTime = 0f;
		isDoingMenuChangeAnimation = false;
		SingletonBehaviour<GameManager>.Instance.IsInMenuMode = true;
		// Example: a 1024x768 screen gives 0.75 / 0.5859 = 1.28, and a 1024x600 screen gives
		// exactly 1. The ratio has to be ready before the first CarryRectangleRelativeToMidY call
		// below.
		VERTICAL_RATIO_FOR_THE_CURRENT_RESOLUTION = (float)Screen.height / Screen.width / (ORIGINAL_SCREEN_HEIGHT / ORIGINAL_SCREEN_WIDTH);
		// The background panel is larger than the 1024x600 design space so the tiled background
		// and light overlays still cover the screen after scaling.
		mainMenuPanelRect = new Rect(0f, -2f, 1100f, 800f);
		CarryRectangleRelativeToMidY(ref mainMenuPanelRect);
		// Right-aligns the logo 30 units from the right edge of the 1024-wide design space, using
		// the texture's own pixel size.
		mainMenuPanelLogoRect = new Rect(ORIGINAL_SCREEN_WIDTH - (mainMenuPanelLogo.width + 30f), 60f, mainMenuPanelLogo.width, mainMenuPanelLogo.height);
		CarryRectangleRelativeToMidY(ref mainMenuPanelLogoRect);
		// Both groups are much larger than the design space, so content is not clipped while the
		// animations shift their x offset.
		leftGroupRect = new Rect(0f, 0f, 2000f, 2000f);
		rightGroupRect = new Rect(0f, 0f, 2000f, 2000f);
		// All styles come from the InGamePanels skin, so that singleton must be initialized before
		// this runs.
		statisticsLabelStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("StatisticsLabelStyle");
		targetModeGameOverNumberOfShotsTitleRect = new Rect(600f, 300f, 200f, 20f);
		emptyStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("Empty");
		genericButtonNormalStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("GenericButtonNormal");
		genericButtonDownStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("GenericButtonDown");
		genericProButtonNormalStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("GenericProButtonNormal");
		genericProButtonDownStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("GenericProButtonDown");
		highscoreButtonNormalStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("HighscoreButtonNormal");
		highscoreButtonDownStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("HighscoreButtonDown");
		tableStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("GenericTable");
		tableSeperatorStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("TableSeperator");
		// Main menu buttons form a column: buttonY is increased by 82 before each later button,
		// giving design y values 50, 132, 214, 296, 378 and 460 before vertical adjustment.
		int buttonY = 50;
		int buttonSpacing = 82;
		// Every button takes its height from the normal button style's fixedHeight, so the hit box
		// in PressedDynamicButton is that height minus 30.
		mainPlayButtonRect = new Rect(0f, buttonY, 620f, genericButtonNormalStyle.fixedHeight);
		mainPlayButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["mainPlayButtonContent"]);
		CarryRectangleRelativeToMidY(ref mainPlayButtonRect);
		mainPlayMultiplayerButtonRect = new Rect(0f, buttonY += buttonSpacing, 620f, genericButtonNormalStyle.fixedHeight);
		// In free mode the second button shows the pass-and-play label; it is also drawn with the
		// pro style and pressing it opens the store instead of the multiplayer screen.
		mainPlayMultiplayerButtonContent = new GUIContent((!SingletonBehaviour<GameManager>.Instance.isFreeMode) ? SingletonBehaviour<LanguageManager>.Instance["mainPlayMultiplayerButtonContent"] : SingletonBehaviour<LanguageManager>.Instance["multiplayTypePassAndPlayButtonContent"]);
		CarryRectangleRelativeToMidY(ref mainPlayMultiplayerButtonRect);
		mainOptionsButtonRect = new Rect(0f, buttonY += buttonSpacing, 620f, genericButtonNormalStyle.fixedHeight);
		mainOptionsButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["mainOptionsButtonContent"]);
		CarryRectangleRelativeToMidY(ref mainOptionsButtonRect);
		mainHowToPlayButtonRect = new Rect(0f, buttonY += buttonSpacing, 620f, genericButtonNormalStyle.fixedHeight);
		mainHowToPlayButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["mainHowToPlayButtonContent"]);
		CarryRectangleRelativeToMidY(ref mainHowToPlayButtonRect);
		mainHighScoresButtonRect = new Rect(0f, buttonY += buttonSpacing, 620f, genericButtonNormalStyle.fixedHeight);
		mainHighScoresButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["mainHighScoresButtonContent"]);
		CarryRectangleRelativeToMidY(ref mainHighScoresButtonRect);
		mainExitButtonRect = new Rect(0f, buttonY += buttonSpacing, 620f, genericButtonNormalStyle.fixedHeight);
		mainExitButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["mainExitButtonContent"]);
		CarryRectangleRelativeToMidY(ref mainExitButtonRect);
		fullGameStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("FullGame");
		// Right-aligned against the 1024 design edge using the style's fixed width, like the other
		// right-group buttons below.
		fullGameRect = new Rect(ORIGINAL_SCREEN_WIDTH - fullGameStyle.fixedWidth, 260f, fullGameStyle.fixedWidth, fullGameStyle.fixedHeight);
		CarryRectangleRelativeToMidY(ref fullGameRect);
		moreGamesStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("MoreGames");
		moreGamesRect = new Rect(ORIGINAL_SCREEN_WIDTH - moreGamesStyle.fixedWidth, 400f, moreGamesStyle.fixedWidth, moreGamesStyle.fixedHeight);
		CarryRectangleRelativeToMidY(ref moreGamesRect);
		// The counters are reset so the game-type column starts at the same y values as the main
		// menu column.
		buttonY = 50;
		buttonSpacing = 82;
		gameTypeFreekickButtonRect = new Rect(0f, buttonY, 620f, genericButtonNormalStyle.fixedHeight);
		gameTypeFreekickButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameTypeFreekickButtonContent"]);
		CarryRectangleRelativeToMidY(ref gameTypeFreekickButtonRect);
		gameTypeTargetModeButtonRect = new Rect(0f, buttonY += buttonSpacing, 620f, genericButtonNormalStyle.fixedHeight);
		gameTypeTargetModeButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameTypeTargetModeButtonContent"]);
		CarryRectangleRelativeToMidY(ref gameTypeTargetModeButtonRect);
		gameTypeBendItLikeButtonRect = new Rect(0f, buttonY += buttonSpacing, 620f, genericButtonNormalStyle.fixedHeight);
		gameTypeBendItLikeButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameTypeBendItLikeButtonContent"]);
		CarryRectangleRelativeToMidY(ref gameTypeBendItLikeButtonRect);
		gameTypeBeatTheKeeperButtonRect = new Rect(0f, buttonY += buttonSpacing, 620f, genericButtonNormalStyle.fixedHeight);
		gameTypeBeatTheKeeperButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameTypeBeatTheKeeperButtonContent"]);
		CarryRectangleRelativeToMidY(ref gameTypeBeatTheKeeperButtonRect);
		gameTypeSuddenDeathButtonRect = new Rect(0f, buttonY += buttonSpacing, 620f, genericButtonNormalStyle.fixedHeight);
		gameTypeSuddenDeathButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameTypeSuddenDeathButtonContent"]);
		CarryRectangleRelativeToMidY(ref gameTypeSuddenDeathButtonRect);
		gameTypeMatchTheCardsButtonRect = new Rect(0f, buttonY += buttonSpacing, 620f, genericButtonNormalStyle.fixedHeight);
		gameTypeMatchTheCardsButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameTypeMatchTheCardsButtonContent"]);
		CarryRectangleRelativeToMidY(ref gameTypeMatchTheCardsButtonRect);
		backToMainStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("BackToMain");
		// Shared by the select-game-type and multiplayer screens' back buttons.
		gameTypeBackToMainRect = new Rect(ORIGINAL_SCREEN_WIDTH - backToMainStyle.fixedWidth, 400f, backToMainStyle.fixedWidth, backToMainStyle.fixedHeight);
		CarryRectangleRelativeToMidY(ref gameTypeBackToMainRect);
		// The two multiplayer buttons use fixed y values of 50 and 150 instead of the 82-unit
		// column.
		multiplayTypePassAndPlayButtonRect = new Rect(0f, 50f, 620f, genericButtonNormalStyle.fixedHeight);
		multiplayTypePassAndPlayButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["multiplayTypePassAndPlayButtonContent"]);
		CarryRectangleRelativeToMidY(ref multiplayTypePassAndPlayButtonRect);
		multiplayTypeGameCenterTrunBasedButtonRect = new Rect(0f, 150f, 620f, genericButtonNormalStyle.fixedHeight);
		multiplayTypeGameCenterTrunBasedButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["multiplayTypeGameCenterTrunBasedButtonContent"]);
		CarryRectangleRelativeToMidY(ref multiplayTypeGameCenterTrunBasedButtonRect);
		gameOverPlayAgainStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("GameOverPlayAgain");
		// Game-over buttons take both width and height from their styles, unlike the 620-wide text
		// buttons.
		gameOverPlayAgainRect = new Rect(0f, 100f, gameOverPlayAgainStyle.fixedWidth, gameOverPlayAgainStyle.fixedHeight);
		CarryRectangleRelativeToMidY(ref gameOverPlayAgainRect);
		scoreBackToMainLeftStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("ScoreBackToMainLeft");
		gameOverBackToMainLeftRect = new Rect(0f, 400f, scoreBackToMainLeftStyle.fixedWidth, scoreBackToMainLeftStyle.fixedHeight);
		CarryRectangleRelativeToMidY(ref gameOverBackToMainLeftRect);
		// The statistics table and the high-score table use the same frame; the statistics rows
		// are placed relative to this rectangle's adjusted y.
		statisticsTableRect = new Rect(366f, 20f, 598f, tableStyle.fixedHeight);
		statisticsTableHeaderContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["statisticsTableHeaderContent"]);
		CarryRectangleRelativeToMidY(ref statisticsTableRect);
		pauseScreenPlayAgainButtonRect = new Rect(0f, 100f, 620f, genericButtonNormalStyle.fixedHeight);
		pauseScreenPlayAgainButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["pauseScreenPlayAgainButtonContent"]);
		CarryRectangleRelativeToMidY(ref pauseScreenPlayAgainButtonRect);
		pauseScreenOptionsButtonRect = new Rect(0f, 182f, 620f, genericButtonNormalStyle.fixedHeight);
		CarryRectangleRelativeToMidY(ref pauseScreenOptionsButtonRect);
		pauseScreenInstructionsButtonRect = new Rect(0f, 264f, 620f, genericButtonNormalStyle.fixedHeight);
		pauseScreenInstructionsButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["pauseScreenInstructionsButtonContent"]);
		CarryRectangleRelativeToMidY(ref pauseScreenInstructionsButtonRect);
		pauseScreenExitAtPauseButtonRect = new Rect(0f, 346f, 620f, genericButtonNormalStyle.fixedHeight);
		pauseScreenExitAtPauseButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["pauseScreenExitAtPauseButtonContent"]);
		CarryRectangleRelativeToMidY(ref pauseScreenExitAtPauseButtonRect);
		resumeGameStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("ResumeGame");
		pauseScreenResumeGameRect = new Rect(ORIGINAL_SCREEN_WIDTH - resumeGameStyle.fixedWidth, 400f, resumeGameStyle.fixedWidth, resumeGameStyle.fixedHeight);
		CarryRectangleRelativeToMidY(ref pauseScreenResumeGameRect);
		highScoreTargetModeButtonRect = new Rect(0f, 25f, 320f, highscoreButtonNormalStyle.fixedHeight);
		highScoreTargetModeButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["highScoreTargetModeButtonContent"]);
		CarryRectangleRelativeToMidY(ref highScoreTargetModeButtonRect);
		highScoreBendItLikeButtonRect = new Rect(0f, 105f, 320f, highscoreButtonNormalStyle.fixedHeight);
		highScoreBendItLikeButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["highScoreBendItLikeButtonContent"]);
		CarryRectangleRelativeToMidY(ref highScoreBendItLikeButtonRect);
		highScoreBeatTheKeeperButtonRect = new Rect(0f, 185f, 320f, highscoreButtonNormalStyle.fixedHeight);
		CarryRectangleRelativeToMidY(ref highScoreBeatTheKeeperButtonRect);
		highScoreBeatTheKeeperButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["highScoreBeatTheKeeperButtonContent"]);
		highScoreSuddenDeathButtonRect = new Rect(0f, 265f, 320f, highscoreButtonNormalStyle.fixedHeight);
		highScoreSuddenDeathButtonContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["highScoreSuddenDeathButtonContent"]);
		CarryRectangleRelativeToMidY(ref highScoreSuddenDeathButtonRect);
		highScoreMatchCardsRect = new Rect(0f, 345f, 320f, highscoreButtonNormalStyle.fixedHeight);
		highScoreMatchCardsContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["highScoreMatchCardsContent"]);
		CarryRectangleRelativeToMidY(ref highScoreMatchCardsRect);
		highScoreBackToMainLeftRect = new Rect(0f, 423f, scoreBackToMainLeftStyle.fixedWidth, scoreBackToMainLeftStyle.fixedHeight);
		CarryRectangleRelativeToMidY(ref highScoreBackToMainLeftRect);
		scoreOrderLabelStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("ScoreOrderLabel");
		scoreLabelStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("ScoreLabel");
		scoreTableHeaderContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["scoreTableHeaderContent"]);
		scoreTableRect = new Rect(366f, 20f, 598f, tableStyle.fixedHeight);
		CarryRectangleRelativeToMidY(ref scoreTableRect);
		// These row anchors are built from scoreTableRect after its vertical adjustment, so they
		// already follow the screen ratio and are not adjusted again. Rows then step down 42 units
		// each.
		startScoreOrderRect = new Rect(350f, scoreTableRect.y + 100f, 100f, 20f);
		startScoreRect = new Rect(480f, scoreTableRect.y + 100f, 100f, 20f);
		exitMenuQuestionStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("ExitMenuQuestion");
		// The exit screen rectangles are built without the vertical adjustment, so they keep
		// design y values on every screen shape.
		exitMenuQuestionRect = new Rect(0f, 160f, exitMenuQuestionStyle.fixedWidth, exitMenuQuestionStyle.fixedHeight);
		exitMenuYesStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("ExitMenuYes");
		exitMenuYesRect = new Rect(ORIGINAL_SCREEN_WIDTH - exitMenuYesStyle.fixedWidth, 340f, exitMenuYesStyle.fixedWidth, exitMenuYesStyle.fixedHeight);
		exitMenuNoStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("ExitMenuNo");
		exitMenuNoRect = new Rect(ORIGINAL_SCREEN_WIDTH - exitMenuNoStyle.fixedWidth, 440f, exitMenuNoStyle.fixedWidth, exitMenuNoStyle.fixedHeight);
		optionsEnableInstructionsLabelAtTheStartOfEachGameModeContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["optionsEnableInstructionsLabelAtTheStartOfEachGameModeContent"]);
		// The label width is measured from the localized text with the button style, so longer
		// translations get a wider rectangle; the height still comes from fixedHeight.
		Vector2 optionsLabelSize = genericButtonNormalStyle.CalcSize(optionsEnableInstructionsLabelAtTheStartOfEachGameModeContent);
		optionsEnableInstructionsLabelAtTheStartOfEachGameModeRect = new Rect(170f, 80f, optionsLabelSize.x, genericButtonNormalStyle.fixedHeight);
		optionsMenuSoundFXRect = new Rect(0f, 175f, 420f, genericButtonNormalStyle.fixedHeight);
		optionsMenuSoundFXContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["optionsMenuSoundFXContent"]);
		CarryRectangleRelativeToMidY(ref optionsMenuSoundFXRect);
		optionsMenuMusicRect = new Rect(0f, 250f, 420f, genericButtonNormalStyle.fixedHeight);
		optionsMenuMusicContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["optionsMenuMusicContent"]);
		CarryRectangleRelativeToMidY(ref optionsMenuMusicRect);
		optionsMenuStadiumRect = new Rect(0f, 325f, 420f, genericButtonNormalStyle.fixedHeight);
		optionsMenuStadiumContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["optionsMenuStadiumContent"]);
		CarryRectangleRelativeToMidY(ref optionsMenuStadiumRect);
		// Sliders sit 8 units below their label rows (183 vs 175, and so on) and use the skin's
		// slider height. The FX slider is 485 wide and the other two are 489.
		fxSliderRect = new Rect(440f, 183f, 485f, SingletonBehaviour<InGamePanels>.Instance.GuiSkin.horizontalSlider.fixedHeight);
		CarryRectangleRelativeToMidY(ref fxSliderRect);
		stadiumSliderRect = new Rect(440f, 258f, 489f, SingletonBehaviour<InGamePanels>.Instance.GuiSkin.horizontalSlider.fixedHeight);
		CarryRectangleRelativeToMidY(ref stadiumSliderRect);
		musicSliderRect = new Rect(440f, 333f, 489f, SingletonBehaviour<InGamePanels>.Instance.GuiSkin.horizontalSlider.fixedHeight);
		CarryRectangleRelativeToMidY(ref musicSliderRect);
		optionsBackToMainRect = new Rect(ORIGINAL_SCREEN_WIDTH - backToMainStyle.fixedWidth, 400f, backToMainStyle.fixedWidth, backToMainStyle.fixedHeight);
		CarryRectangleRelativeToMidY(ref optionsBackToMainRect);
		instructionsTableHeaderContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["instructionsTableHeaderContent"]);
		instructionsSkipLeftStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("InstructionsSkipLeft");
		instructionsSkipLeftRect = new Rect(0f, 223f, instructionsSkipLeftStyle.fixedWidth, instructionsSkipLeftStyle.fixedHeight);
		CarryRectangleRelativeToMidY(ref instructionsSkipLeftRect);
		// Fetches the same style assigned earlier in this method; the value does not change.
		scoreBackToMainLeftStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("ScoreBackToMainLeft");
		instructionsBackToMainLeftRect = new Rect(0f, 423f, scoreBackToMainLeftStyle.fixedWidth, scoreBackToMainLeftStyle.fixedHeight);
		CarryRectangleRelativeToMidY(ref instructionsBackToMainLeftRect);
		instructionsHeaderLabelStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("InstructionsHeaderLabelStyle");
		scoreLabelStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("ScoreLabel");
		// Like the score rows, this is derived from the adjusted table y and placed 100 units
		// below its top, so it is not adjusted again.
		instructionsScrollAreaRect = new Rect(400f, scoreTableRect.y + 100f, 550f, 420f);
		checkBoxStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("CheckBox");
		// The checkbox rectangle is shared by the options and instructions screens, and it is
		// positioned within whichever group draws it.
		instructionsEnableInstructionsAtTheStartOfEachGameModeRect = new Rect(10f, 100f, checkBoxStyle.fixedWidth, checkBoxStyle.fixedHeight);
		labelStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("Label");
		instructionsEnableInstructionsLabelAtTheStartOfEachGameModeContent = new GUIContent(SingletonBehaviour<LanguageManager>.Instance["instructionsEnableInstructionsLabelAtTheStartOfEachGameModeContent"]);
		Vector2 instructionsLabelSize = genericButtonNormalStyle.CalcSize(instructionsEnableInstructionsLabelAtTheStartOfEachGameModeContent);
		instructionsEnableInstructionsLabelAtTheStartOfEachGameModeRect = new Rect(170f, 80f, instructionsLabelSize.x, genericButtonNormalStyle.fixedHeight);
	}

	/// <summary>
	/// Scales a rectangle's vertical centre, not its top, by the aspect ratio, so items spread from
	/// the top edge in proportion while keeping their height. Free mode shifts every adjusted item
	/// up 50. Example: y 50, height 100, ratio 1.28 gives centre 100 × 1.28 = 128, top 78, or 28 in
	/// free mode.
	/// </summary>
	private void CarryRectangleRelativeToMidY(ref Rect rect)
	{
		rect.y = (rect.y + rect.height * 0.5f) * VERTICAL_RATIO_FOR_THE_CURRENT_RESOLUTION - rect.height * 0.5f - (SingletonBehaviour<GameManager>.Instance.isFreeMode ? 50 : 0);
	}

	/// <summary>
	/// Plain styled button that also plays the shared click sound; all three parameters are taken
	/// by reference but not modified.
	/// </summary>
	public static bool PressedButton(ref Rect buttonRect, ref GUIContent content, ref GUIStyle buttonStyle)
	{
		// GUI.Button returns true only in the pass where the click is released over the rectangle,
		// so the sound plays once per press.
		bool result = GUI.Button(buttonRect, content, buttonStyle);
		if (result)
		{
			SingletonBehaviour<AudioManager>.Instance.PlayAudioClip("Button2");
		}
		return result;
	}

	/// <summary>
	/// Same as the three-argument form with needsPro false, so the button always reports its press.
	/// </summary>
	public static bool PressedDynamicButton(ref Rect buttonRect, ref GUIContent content)
	{
		return PressedDynamicButton(ref buttonRect, ref content, false);
	}

	/// <summary>
	/// Draws a text button whose clickable area is smaller than its artwork and chooses the pressed
	/// look itself. The click comes from an invisible button, and the visible label is drawn
	/// separately based on raw mouse input. With needsPro, a press opens the store page and the
	/// method returns false, so the caller never acts on it.
	/// </summary>
	public static bool PressedDynamicButton(ref Rect buttonRect, ref GUIContent content, bool needsPro)
	{
		// Maps design units to pixels by width alone; the same factor is used for both axes below.
		// On a 2048-wide screen the factor is 2.
		float scale = Screen.width / ORIGINAL_SCREEN_WIDTH;
		// Trims 15 units off the top and bottom of the artwork, so a button with fixedHeight 80
		// responds only on its middle 50 units.
		Rect hitRect = new Rect(buttonRect.x, buttonRect.y + 15f, buttonRect.width, buttonRect.height - 30f);
		// Pixel version of the hit area, used only for the hover test. Example at factor 2:
		// hitRect (0, 65, 620, 50) becomes (0, 130, 1240, 100).
		Rect screenHitRect = new Rect(hitRect.x * scale, hitRect.y * scale, buttonRect.width * scale, hitRect.height * scale);
		Vector3 mousePosition = Input.mousePosition;
		// Input.mousePosition counts y up from the bottom while GUI rectangles count down from the
		// top, so y is flipped with Screen.height before the test.
		bool isPointerOver = screenHitRect.Contains(new Vector3(mousePosition.x, Screen.height - mousePosition.y));
		// The empty style makes this button invisible, so it only captures the click; the artwork
		// comes from the label drawn after it.
		bool result = GUI.Button(hitRect, GUIContent.none, emptyStyle);
		if (result)
		{
			SingletonBehaviour<AudioManager>.Instance.PlayAudioClip("Button2");
			// Locked content in free mode: the press goes to the store link, and the result is
			// cleared so no game starts.
			if (needsPro)
			{
				SingletonBehaviour<GameManager>.Instance.OpenMarketUrl(SingletonBehaviour<LanguageManager>.Instance["fullGameLink"], SingletonBehaviour<LanguageManager>.Instance["moreGamesLink"]);
				result = false;
			}
		}
		// The pressed look is shown while the left button is held over the hit area, whether or
		// not the press began on this button.
		if (Input.GetMouseButton(0) && isPointerOver)
		{
			GUI.Label(buttonRect, content, needsPro ? genericProButtonDownStyle : genericButtonDownStyle);
		}
		else
		{
			GUI.Label(buttonRect, content, needsPro ? genericProButtonNormalStyle : genericButtonNormalStyle);
		}
		return result;
	}

	/// <summary>
	/// Same hit-area logic as PressedDynamicButton, with the high-score button styles and no store
	/// lock.
	/// </summary>
	public static bool PressedDynamicHighScoreButton(ref Rect buttonRect, ref GUIContent content)
	{
		float scale = Screen.width / ORIGINAL_SCREEN_WIDTH;
		Rect hitRect = new Rect(buttonRect.x, buttonRect.y + 15f, buttonRect.width, buttonRect.height - 30f);
		Rect screenHitRect = new Rect(hitRect.x * scale, hitRect.y * scale, buttonRect.width * scale, hitRect.height * scale);
		Vector3 mousePosition = Input.mousePosition;
		bool isPointerOver = screenHitRect.Contains(new Vector3(mousePosition.x, Screen.height - mousePosition.y));
		bool result = GUI.Button(hitRect, GUIContent.none, emptyStyle);
		if (result)
		{
			SingletonBehaviour<AudioManager>.Instance.PlayAudioClip("Button2");
		}
		if (Input.GetMouseButton(0) && isPointerOver)
		{
			GUI.Label(buttonRect, content, highscoreButtonDownStyle);
		}
		else
		{
			GUI.Label(buttonRect, content, highscoreButtonNormalStyle);
		}
		return result;
	}

	/// <summary>
	/// Entry point for each GUI pass: it draws the background, then advances any transition, then
	/// the current screen. Drawing the animation before the dispatch means a switch at the halfway
	/// mark is drawn in the same pass.
	/// </summary>
	public void OnMyGUI(float deltaRealTime)
	{
		// Background layers draw first, in this order, so the tiles, two light overlays and logo
		// sit under every screen's controls.
		DrawBackgroundTiles(mainMenuPanelRect, mainMenuPanelTiles);
		GUI.DrawTexture(mainMenuPanelRect, lightTexture);
		GUI.DrawTexture(mainMenuPanelRect, lightTexture2);
		GUI.DrawTexture(mainMenuPanelLogoRect, mainMenuPanelLogo);
		// Both animations advance the shared clock and can each switch CurrentMenu, so the screen
		// chosen below may already be the new one.
		if (isDoingMenuChangeAnimation)
		{
			DoLeftMenuEscapeAnimation(deltaRealTime);
			DoRightMenuEscapeAnimation(deltaRealTime);
		}
		// Each listed mode maps to one screen method; a value not listed here, such as
		// MultiplayScreen, draws just the background.
		if (CurrentMenu == MenuMode.Main)
		{
			MainMenu(deltaRealTime);
		}
		else if (CurrentMenu == MenuMode.SelectGameType)
		{
			SelectGameType(deltaRealTime);
		}
		else if (CurrentMenu == MenuMode.MultiplayScreen)
		{
			MultiplayScreen(deltaRealTime);
		}
		else if (CurrentMenu == MenuMode.GameOverForTarget)
		{
			// Every game-over variant shares GameOverScreen, which branches on CurrentMenu again
			// to choose its statistics.
			GameOverScreen(deltaRealTime);
		}
		else if (CurrentMenu == MenuMode.GameOverForBendItLike)
		{
			GameOverScreen(deltaRealTime);
		}
		else if (CurrentMenu == MenuMode.GameOverForBeatTheKeeper)
		{
			GameOverScreen(deltaRealTime);
		}
		else if (CurrentMenu == MenuMode.GameOverForSuddenDeath)
		{
			GameOverScreen(deltaRealTime);
		}
		else if (CurrentMenu == MenuMode.GameOverForMatchTheCards)
		{
			GameOverScreen(deltaRealTime);
		}
		else if (CurrentMenu == MenuMode.PauseGame)
		{
			PauseScreen(deltaRealTime);
		}
		else if (CurrentMenu == MenuMode.HighScores)
		{
			HighScoresScreen(deltaRealTime);
		}
		else if (CurrentMenu == MenuMode.Exit)
		{
			ExitScreen(deltaRealTime);
		}
		else if (CurrentMenu == MenuMode.Options)
		{
			OptionsScreen(deltaRealTime);
		}
		else if (CurrentMenu == MenuMode.Instructions)
		{
			InstructionsScreen(deltaRealTime);
		}
		else if (CurrentMenu == MenuMode.GameOverForPassAndPlayBeatTheKeeper)
		{
			GameOverScreen(deltaRealTime);
		}
		else if (CurrentMenu == MenuMode.GameOverForTurnbasedMultiplayer)
		{
			GameOverScreen(deltaRealTime);
		}
		else if (CurrentMenu == MenuMode.WaitForInitializationScreenTurnbasedMultiplayer)
		{
			WaitForInitializationScreen(deltaRealTime);
		}
	}

	/// <summary>
	/// Moves the left group during a transition. In the first half the curve slides it from 0 to
	/// 0.75 of the screen width to the left. In the second half it returns from a full screen width
	/// off to 0. At exactly 0.5 the offset jumps from -0.75 to -1 screen widths.
	/// </summary>
	private void DoLeftMenuEscapeAnimation(float deltaRealTime)
	{
		// The right animation adds the same amount to this clock in the same pass.
		currentMenuChangeTime += deltaRealTime;
		float groupX;
		// Example: at clock 0.25, progress is 0.5, the curve maps it, and a curve value of 0.5 on
		// a 1024-wide screen gives x = -384.
		if (currentMenuChangeTime < 0.5f)
		{
			float progress = currentMenuChangeTime / 0.5f;
			progress = phaseInOut.Evaluate(progress);
			groupX = -progress * Screen.width * 0.75f;
			leftGroupRect.x = groupX;
		}
		else
		{
			// Example: at clock 0.75 with a curve value of 0.5 and a 1024-wide screen, x = -(1 -
			// 0.5) × 1024 = -512, halfway back in.
			float progress = (currentMenuChangeTime - 0.5f) / 0.5f;
			// Clamped because the clock can pass 1 in the last pass; the curve is then sampled at
			// 1, so the group ends at 0.
			progress = ((progress > 1f) ? 1f : progress);
			progress = phaseInOut.Evaluate(progress);
			groupX = -(1f - progress) * Screen.width * 1f;
		}
		leftGroupRect.x = groupX;
		// The switch happens only after the clock passes 0.5, when the groups are at or near their
		// farthest offset; the inequality stops it from repeating.
		if (currentMenuChangeTime > 0.5f && CurrentMenu != menuToChange)
		{
			CurrentMenu = menuToChange;
		}
		// Strictly greater than 1, so the pass in which the clock reaches exactly 1 still draws
		// the final position.
		if (currentMenuChangeTime > TOTAL_MENU_CHANGE_TIME)
		{
			isDoingMenuChangeAnimation = false;
		}
	}

	/// <summary>
	/// Moves the shared clock to just under the 0.5 switch point, so the old screen's slide-out is
	/// skipped and the switch follows almost at once. It does not set isDoingMenuChangeAnimation,
	/// so it only has an effect while a transition is already running.
	/// </summary>
	public void SetLeftMenuToEscapedState()
	{
		currentMenuChangeTime = 0.47f;
	}

	/// <summary>
	/// Mirror of the left animation for the right group. It slides right by a full screen width in
	/// the first half and returns from 0.55 of the width in the second. It also switches
	/// CurrentMenu and ends the transition on the same tests.
	/// </summary>
	private void DoRightMenuEscapeAnimation(float deltaRealTime)
	{
		currentMenuChangeTime += deltaRealTime;
		float groupX;
		if (currentMenuChangeTime < 0.5f)
		{
			float progress = currentMenuChangeTime / 0.5f;
			progress = phaseInOut.Evaluate(progress);
			// Example: with a curve value of 0.5 on a 1024-wide screen the group sits at x = 512.
			groupX = progress * Screen.width * 1f;
			rightGroupRect.x = groupX;
		}
		else
		{
			float progress = (currentMenuChangeTime - 0.5f) / 0.5f;
			progress = ((progress > 1f) ? 1f : progress);
			progress = phaseInOut.Evaluate(progress);
			// Example: with a curve value of 0.5 on a 1024-wide screen this gives x = 0.5 × 1024 ×
			// 0.55 = 281.6.
			groupX = (1f - progress) * Screen.width * 0.55f;
		}
		rightGroupRect.x = groupX;
		if (currentMenuChangeTime > 0.5f && CurrentMenu != menuToChange)
		{
			CurrentMenu = menuToChange;
		}
		if (currentMenuChangeTime > TOTAL_MENU_CHANGE_TIME)
		{
			isDoingMenuChangeAnimation = false;
		}
	}

	/// <summary>
	/// Fills the group with a fixed 5x5 grid of the tile texture in its native pixel size. The
	/// group clips anything past its edges, so 256-pixel tiles cover 1280x1280 and fill the
	/// 1100x800 panel.
	/// </summary>
	private static void DrawBackgroundTiles(Rect groupRect, Texture2D tileTexture)
	{
		GUI.BeginGroup(groupRect);
		Rect tileRect = new Rect(0f, 0f, tileTexture.width, tileTexture.height);
		// Tiles are placed at whole multiples of the texture size from the group's top-left
		// corner.
		for (int i = 0; i < 5; i++)
		{
			for (int j = 0; j < 5; j++)
			{
				tileRect.x = i * tileTexture.width;
				tileRect.y = j * tileTexture.height;
				GUI.DrawTexture(tileRect, tileTexture);
			}
		}
		GUI.EndGroup();
	}

	/// <summary>
	/// Draws a screen's left-hand content inside the group that the left escape animation slides.
	/// </summary>
	private void DrawLeftMenuGroup(DrawSubMenuHandler subMenuDraw, float deltaRealTime)
	{
		DrawSubMenuGroup(leftGroupRect, subMenuDraw, deltaRealTime);
	}

	private void DrawRightMenuGroup(DrawSubMenuHandler subMenuDraw, float deltaRealTime)
	{
		DrawSubMenuGroup(rightGroupRect, subMenuDraw, deltaRealTime);
	}

	/// <summary>
	/// BeginArea sets up a clipped group at groupRect. The handler's GUI rectangles are then
	/// relative to that group, so changing groupRect.x moves all of its content.
	/// </summary>
	private static void DrawSubMenuGroup(Rect groupRect, DrawSubMenuHandler subMenuDraw, float deltaRealTime)
	{
		// The matching EndArea must run after the handler; if the handler throws, the area stays
		// open.
		GUILayout.BeginArea(groupRect);
		subMenuDraw(deltaRealTime);
		GUILayout.EndArea();
	}

	/// <summary>
	/// Draws decorative arrow images on both sides of a 0 to 1 slider and writes the new value back
	/// through value. The styles are looked up on every call.
	/// </summary>
	private static void DrawHorizontalSlider(ref Rect sliderRect, ref float value)
	{
		GUISkin guiSkin = SingletonBehaviour<InGamePanels>.Instance.GuiSkin;
		GUIStyle leftArrowStyle = guiSkin.FindStyle("SliderLeftArrow");
		GUIStyle rightArrowStyle = guiSkin.FindStyle("SliderRightArrow");
		// The left arrow sits 60 units left of the track and the right arrow starts 20 units
		// inside its right end; both use the slider's y.
		Rect leftArrowRect = new Rect(sliderRect.x - 60f, sliderRect.y, leftArrowStyle.fixedWidth, leftArrowStyle.fixedHeight);
		Rect rightArrowRect = new Rect(sliderRect.x + sliderRect.width - 20f, sliderRect.y, leftArrowStyle.fixedWidth, leftArrowStyle.fixedHeight);
		GUI.DrawTexture(leftArrowRect, leftArrowStyle.normal.background);
		GUI.DrawTexture(rightArrowRect, rightArrowStyle.normal.background);
		// The skin's own slider and thumb styles are passed explicitly, so the result does not
		// depend on the active GUI.skin.
		value = GUI.HorizontalSlider(sliderRect, value, 0f, 1f, guiSkin.horizontalSlider, guiSkin.horizontalSliderThumb);
	}

	/// <summary>
	/// The right group, which holds the store and more-games buttons, is drawn only in free mode,
	/// so outside free mode the main menu has just its left column.
	/// </summary>
	private void MainMenu(float deltaRealTime)
	{
		DrawLeftMenuGroup(DrawMainMenuLeftGroup, deltaRealTime);
		if (SingletonBehaviour<GameManager>.Instance.isFreeMode)
		{
			DrawRightMenuGroup(DrawMainMenuRightGroup, deltaRealTime);
		}
	}

	/// <summary>
	/// Six stacked main-menu buttons. Each checks its event for null at press time, so a button
	/// with no handler does nothing beyond the click sound.
	/// </summary>
	private void DrawMainMenuLeftGroup(float deltaRealTime)
	{
		if (PressedDynamicButton(ref mainPlayButtonRect, ref mainPlayButtonContent) && this.PlayPressed != null)
		{
			this.PlayPressed(null);
		}
		// In free mode this button is pro-locked, so the press opens the store and returns false;
		// the multiplayer screen opens only outside free mode.
		if (PressedDynamicButton(ref mainPlayMultiplayerButtonRect, ref mainPlayMultiplayerButtonContent, SingletonBehaviour<GameManager>.Instance.isFreeMode))
		{
			MenuToChange = MenuMode.MultiplayScreen;
		}
		if (PressedDynamicButton(ref mainOptionsButtonRect, ref mainOptionsButtonContent) && this.OptionsPressed != null)
		{
			this.OptionsPressed(null);
		}
		if (PressedDynamicButton(ref mainHowToPlayButtonRect, ref mainHowToPlayButtonContent) && this.PlayHowToPlay != null)
		{
			this.PlayHowToPlay(null);
		}
		if (PressedDynamicButton(ref mainHighScoresButtonRect, ref mainHighScoresButtonContent) && this.HighScoresPressed != null)
		{
			this.HighScoresPressed(null);
		}
		if (PressedDynamicButton(ref mainExitButtonRect, ref mainExitButtonContent) && this.ExitPressed != null)
		{
			this.ExitPressed(null);
		}
	}

	/// <summary>
	/// Free-mode only. The first button opens the store through GameManager with both link strings
	/// from LanguageManager; the second opens the more-games link directly.
	/// </summary>
	private void DrawMainMenuRightGroup(float deltaRealTime)
	{
		// GUIContent.none is a static field, so passing it by reference works; the button's look
		// comes entirely from its style.
		if (PressedButton(ref fullGameRect, ref GUIContent.none, ref fullGameStyle))
		{
			SingletonBehaviour<GameManager>.Instance.OpenMarketUrl(SingletonBehaviour<LanguageManager>.Instance["fullGameLink"], SingletonBehaviour<LanguageManager>.Instance["moreGamesLink"]);
		}
		if (PressedButton(ref moreGamesRect, ref GUIContent.none, ref moreGamesStyle))
		{
			Application.OpenURL(SingletonBehaviour<LanguageManager>.Instance["moreGamesLink"]);
		}
	}

	/// <summary>
	/// Game mode picker: the left column starts modes and the right group returns to the main menu.
	/// </summary>
	private void SelectGameType(float deltaRealTime)
	{
		DrawLeftMenuGroup(DrawSelectGameTypeLeftGroup, deltaRealTime);
		DrawRightMenuGroup(DrawSelectGameTypeRightGroup, deltaRealTime);
	}

	/// <summary>
	/// Free kick and target mode are always playable. In free mode the other four are pro-locked
	/// and open the store, because PressedDynamicButton returns false for them.
	/// </summary>
	private void DrawSelectGameTypeLeftGroup(float deltaRealTime)
	{
		bool isFreeMode = SingletonBehaviour<GameManager>.Instance.isFreeMode;
		if (PressedDynamicButton(ref gameTypeFreekickButtonRect, ref gameTypeFreekickButtonContent) && this.PlayFreekick != null)
		{
			this.PlayFreekick(null);
		}
		if (PressedDynamicButton(ref gameTypeTargetModeButtonRect, ref gameTypeTargetModeButtonContent) && this.PlayTargetMode != null)
		{
			this.PlayTargetMode(null);
		}
		// isFreeMode was read once above, so all four locked buttons use the same value in this
		// pass.
		if (PressedDynamicButton(ref gameTypeBendItLikeButtonRect, ref gameTypeBendItLikeButtonContent, isFreeMode) && this.PlayBendItLike != null)
		{
			this.PlayBendItLike(null);
		}
		if (PressedDynamicButton(ref gameTypeBeatTheKeeperButtonRect, ref gameTypeBeatTheKeeperButtonContent, isFreeMode) && this.PlayBeatTheKeeper != null)
		{
			this.PlayBeatTheKeeper(null);
		}
		if (PressedDynamicButton(ref gameTypeSuddenDeathButtonRect, ref gameTypeSuddenDeathButtonContent, isFreeMode) && this.PlaySuddenDeath != null)
		{
			this.PlaySuddenDeath(null);
		}
		if (PressedDynamicButton(ref gameTypeMatchTheCardsButtonRect, ref gameTypeMatchTheCardsButtonContent, isFreeMode) && this.MatchTheCards != null)
		{
			this.MatchTheCards(null);
		}
	}

	/// <summary>
	/// Back raises BackToMainMenu rather than setting MenuToChange itself, leaving the screen
	/// change to the handler.
	/// </summary>
	private void DrawSelectGameTypeRightGroup(float deltaRealTime)
	{
		if (PressedButton(ref gameTypeBackToMainRect, ref GUIContent.none, ref backToMainStyle) && this.BackToMainMenu != null)
		{
			this.BackToMainMenu(null);
		}
	}

	/// <summary>
	/// Offers the two multiplayer modes. Neither button is pro-locked here; the lock applies to the
	/// main-menu button that leads to this screen.
	/// </summary>
	private void MultiplayScreen(float deltaRealTime)
	{
		DrawLeftMenuGroup(DrawMultiplayLeftGroup, deltaRealTime);
		DrawRightMenuGroup(DrawMultiplayRightGroup, deltaRealTime);
	}

	/// <summary>
	/// Each button raises its event for its multiplayer mode.
	/// </summary>
	private void DrawMultiplayLeftGroup(float deltaRealTime)
	{
		if (PressedDynamicButton(ref multiplayTypePassAndPlayButtonRect, ref multiplayTypePassAndPlayButtonContent) && this.PlayPassAndPlayBeatTheKeeper != null)
		{
			this.PlayPassAndPlayBeatTheKeeper(null);
		}
		if (PressedDynamicButton(ref multiplayTypeGameCenterTrunBasedButtonRect, ref multiplayTypeGameCenterTrunBasedButtonContent) && this.PlayGameCenterTurnBasedBeatTheKeeper != null)
		{
			this.PlayGameCenterTurnBasedBeatTheKeeper(null);
		}
	}

	/// <summary>
	/// Uses the same rectangle and style as the game-type screen's back button.
	/// </summary>
	private void DrawMultiplayRightGroup(float deltaRealTime)
	{
		if (PressedButton(ref gameTypeBackToMainRect, ref GUIContent.none, ref backToMainStyle) && this.BackToMainMenu != null)
		{
			this.BackToMainMenu(null);
		}
	}

	/// <summary>
	/// Shared by every game-over mode: replay and back on the left, a per-mode statistics table on
	/// the right.
	/// </summary>
	private void GameOverScreen(float deltaRealTime)
	{
		DrawLeftMenuGroup(DrawGameOverLeftGroup, deltaRealTime);
		DrawRightMenuGroup(DrawGameOverRightGroup, deltaRealTime);
	}

	/// <summary>
	/// Play again maps the game-over variant in CurrentMenu back to the event that starts that
	/// mode. A variant with no matching branch, or an event with no handler, leaves the press with
	/// no effect.
	/// </summary>
	private void DrawGameOverLeftGroup(float deltaRealTime)
	{
		if (PressedButton(ref gameOverPlayAgainRect, ref GUIContent.none, ref gameOverPlayAgainStyle))
		{
			// CurrentMenu is read through the singleton Instance instead of this object's
			// property.
			if (SingletonBehaviour<GameMenuPanels>.Instance.CurrentMenu == MenuMode.GameOverForTarget)
			{
				if (this.PlayTargetMode != null)
				{
					this.PlayTargetMode(null);
				}
			}
			else if (SingletonBehaviour<GameMenuPanels>.Instance.CurrentMenu == MenuMode.GameOverForBendItLike)
			{
				if (this.PlayBendItLike != null)
				{
					this.PlayBendItLike(null);
				}
			}
			else if (SingletonBehaviour<GameMenuPanels>.Instance.CurrentMenu == MenuMode.GameOverForBeatTheKeeper)
			{
				if (this.PlayBeatTheKeeper != null)
				{
					this.PlayBeatTheKeeper(null);
				}
			}
			else if (SingletonBehaviour<GameMenuPanels>.Instance.CurrentMenu == MenuMode.GameOverForSuddenDeath)
			{
				if (this.PlaySuddenDeath != null)
				{
					this.PlaySuddenDeath(null);
				}
			}
			else if (SingletonBehaviour<GameMenuPanels>.Instance.CurrentMenu == MenuMode.GameOverForMatchTheCards)
			{
				if (this.MatchTheCards != null)
				{
					this.MatchTheCards(null);
				}
			}
			else if (SingletonBehaviour<GameMenuPanels>.Instance.CurrentMenu == MenuMode.GameOverForPassAndPlayBeatTheKeeper)
			{
				if (this.PlayPassAndPlayBeatTheKeeper != null)
				{
					this.PlayPassAndPlayBeatTheKeeper(null);
				}
			}
			else if (SingletonBehaviour<GameMenuPanels>.Instance.CurrentMenu == MenuMode.GameOverForTurnbasedMultiplayer && this.PlayGameCenterTurnBasedBeatTheKeeper != null)
			{
				this.PlayGameCenterTurnBasedBeatTheKeeper(null);
			}
		}
		// Back to main raises BackToMainMenu, whatever mode has ended.
		if (PressedButton(ref gameOverBackToMainLeftRect, ref GUIContent.none, ref scoreBackToMainLeftStyle) && this.BackToMainMenu != null)
		{
			this.BackToMainMenu(null);
		}
	}

	/// <summary>
	/// Draws a localized statistics table for the game-over variant in CurrentMenu. Each branch
	/// casts ActiveGameMode to that mode's class, so the active mode must match the variant. Names
	/// go in a column at x 570, dash separators at 690 and values at 720, in rows 45 apart with the
	/// final row 90 lower.
	/// </summary>
	private void DrawGameOverRightGroup(float deltaRealTime)
	{
		GUI.Label(statisticsTableRect, statisticsTableHeaderContent, tableStyle);
		GUIStyle nameStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("ScoreOrderLabel");
		GUIStyle valueStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("ScoreLabel");
		// Offset of the first row below the table top, so rows start under the table header.
		float firstRowOffset = 95f;
		// Target mode has eight stat rows plus a final score row; this branch and match-the-cards
		// are the only ones that show accuracy.
		if (SingletonBehaviour<GameMenuPanels>.Instance.CurrentMenu == MenuMode.GameOverForTarget)
		{
			OurTargetMode ourTargetMode = (OurTargetMode)SingletonBehaviour<GameManager>.Instance.ActiveGameMode;
			Rect nameRect = new Rect(570f, statisticsTableRect.y + firstRowOffset, 100f, 20f);
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuTargetsHit"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuBullseyeHit"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuKicksMade"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuAccuracy"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuTimePlayed"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuMaxCombo"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuMaxDistance"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuMaxStage"]), nameStyle);
			nameRect.y += 90f;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuFinalScore"]), nameStyle);
			// The same rectangle is reused for the dash column: x moves to 690 and y restarts at
			// the first row, so the dashes line up with the names.
			nameRect.x = 690f;
			nameRect.y = statisticsTableRect.y + firstRowOffset;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += 90f;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			// Values are drawn in the same order and spacing as the names above; adding or
			// removing a row means changing all three columns in step.
			Rect valueRect = new Rect(720f, statisticsTableRect.y + firstRowOffset, 100f, 20f);
			GUI.Label(valueRect, new GUIContent(string.Empty + ourTargetMode.TargetsHit), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + ourTargetMode.BullseyesMade), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.NumberOfKicks), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			// A count of zero kicks becomes 1 to avoid dividing by zero, so a game with no kicks
			// shows 0 accuracy.
			int kickCount = ((SingletonBehaviour<GameManager>.Instance.NumberOfKicks != 0) ? SingletonBehaviour<GameManager>.Instance.NumberOfKicks : 1);
			// Percentage with at most one decimal: 7 hits in 20 kicks gives "35", 1 in 3 gives
			// "33.3". The percent sign is put in front, as "% 35".
			string accuracy = string.Format("{0:0.#}", (float)ourTargetMode.TargetsHit / kickCount * 100f);
			GUI.Label(valueRect, new GUIContent("% " + accuracy), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + Utilities.GetFormatedTimeString(ourTargetMode.GamePlayTime)), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + ourTargetMode.MaxConsequentSuccessfulShots), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.MaxCameraDistance + "m"), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			// The difficulty level is shown plus one, so a stored level of 0 reads as stage 1.
			GUI.Label(valueRect, new GUIContent(string.Empty + (SingletonBehaviour<GameManager>.Instance.GameDifficultyLevel + 1)), valueStyle);
			valueRect.y += 90f;
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.TotalPoints), valueStyle);
		}
		else if (SingletonBehaviour<GameMenuPanels>.Instance.CurrentMenu == MenuMode.GameOverForBendItLike)
		{
			BendItLikeWithTimerGameMode bendItLikeWithTimerGameMode = (BendItLikeWithTimerGameMode)SingletonBehaviour<GameManager>.Instance.ActiveGameMode;
			Rect nameRect = new Rect(570f, statisticsTableRect.y + firstRowOffset, 100f, 20f);
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuKicksMade"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuTargetsHit"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuHitThroughCircle"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuTimePlayed"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuMaxDistance"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuMaxStage"]), nameStyle);
			nameRect.y += 90f;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuFinalScore"]), nameStyle);
			nameRect.x = 690f;
			nameRect.y = statisticsTableRect.y + firstRowOffset;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += 90f;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			Rect valueRect = new Rect(720f, statisticsTableRect.y + firstRowOffset, 100f, 20f);
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.NumberOfKicks), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + bendItLikeWithTimerGameMode.NumberOfTargetCircleHit), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + bendItLikeWithTimerGameMode.NumberOfBonusCircleHit), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + Utilities.GetFormatedTimeString(bendItLikeWithTimerGameMode.GamePlayTime)), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.MaxCameraDistance + "m"), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + (SingletonBehaviour<GameManager>.Instance.GameDifficultyLevel + 1)), valueStyle);
			valueRect.y += 90f;
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.TotalPoints), valueStyle);
		}
		else if (SingletonBehaviour<GameMenuPanels>.Instance.CurrentMenu == MenuMode.GameOverForBeatTheKeeper)
		{
			// Beat the keeper shows six stat rows and a final score. Its final score value is the
			// goal count rather than TotalPoints.
			BeatTheKeeperMode beatTheKeeperMode = (BeatTheKeeperMode)SingletonBehaviour<GameManager>.Instance.ActiveGameMode;
			Rect nameRect = new Rect(570f, statisticsTableRect.y + firstRowOffset, 100f, 20f);
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuKicksMade"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuGoals"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuExtraBallsHit"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuGoldenBallsHit"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuMaxDistance"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuMaxStage"]), nameStyle);
			nameRect.y += 90f;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuFinalScore"]), nameStyle);
			nameRect.x = 690f;
			nameRect.y = statisticsTableRect.y + firstRowOffset;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += 90f;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			Rect valueRect = new Rect(720f, statisticsTableRect.y + firstRowOffset, 100f, 20f);
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.NumberOfKicks), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.NumberOfGoals), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + beatTheKeeperMode.ExtraBallCirclesHit), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + beatTheKeeperMode.GoldenBallCirclesHit), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.MaxCameraDistance + "m"), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + (SingletonBehaviour<GameManager>.Instance.GameDifficultyLevel + 1)), valueStyle);
			valueRect.y += 90f;
			// Final score row: repeats NumberOfGoals, already shown in the second row.
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.NumberOfGoals), valueStyle);
		}
		else if (SingletonBehaviour<GameMenuPanels>.Instance.CurrentMenu == MenuMode.GameOverForSuddenDeath)
		{
			// Sudden death shows four stat rows and, like beat the keeper, uses the goal count as
			// its final score.
			SuddenDeathMode suddenDeathMode = (SuddenDeathMode)SingletonBehaviour<GameManager>.Instance.ActiveGameMode;
			Rect nameRect = new Rect(570f, statisticsTableRect.y + firstRowOffset, 100f, 20f);
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuKicksMade"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuGoals"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuMaxDistance"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuMaxStage"]), nameStyle);
			nameRect.y += 90f;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuFinalScore"]), nameStyle);
			nameRect.x = 690f;
			nameRect.y = statisticsTableRect.y + firstRowOffset;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += 90f;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			Rect valueRect = new Rect(720f, statisticsTableRect.y + firstRowOffset, 100f, 20f);
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.NumberOfKicks), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.NumberOfGoals), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.MaxCameraDistance + "m"), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + (SingletonBehaviour<GameManager>.Instance.GameDifficultyLevel + 1)), valueStyle);
			valueRect.y += 90f;
			// Final score row: repeats NumberOfGoals, already shown in the second row.
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.NumberOfGoals), valueStyle);
		}
		else if (SingletonBehaviour<GameMenuPanels>.Instance.CurrentMenu == MenuMode.GameOverForMatchTheCards)
		{
			// Match the cards shows five rows. Accuracy uses the mode's TargetsHit against the
			// kick count, with zero kicks treated as one.
			MatchCardsGameMode matchCardsGameMode = (MatchCardsGameMode)SingletonBehaviour<GameManager>.Instance.ActiveGameMode;
			Rect nameRect = new Rect(570f, statisticsTableRect.y + firstRowOffset, 100f, 20f);
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuKicksMade"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuAccuracy"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuTimePlayed"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuMaxDistance"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuMaxStage"]), nameStyle);
			nameRect.y += 90f;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuFinalScore"]), nameStyle);
			nameRect.x = 690f;
			nameRect.y = statisticsTableRect.y + firstRowOffset;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += 90f;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			Rect valueRect = new Rect(720f, statisticsTableRect.y + firstRowOffset, 100f, 20f);
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.NumberOfKicks), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			// Same zero-kick guard as in target mode: 0 kicks becomes 1, so accuracy shows 0.
			int kickCount = ((SingletonBehaviour<GameManager>.Instance.NumberOfKicks != 0) ? SingletonBehaviour<GameManager>.Instance.NumberOfKicks : 1);
			string accuracy = string.Format("{0:0.#}", (float)matchCardsGameMode.TargetsHit / kickCount * 100f);
			GUI.Label(valueRect, new GUIContent("% " + accuracy), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + Utilities.GetFormatedTimeString(matchCardsGameMode.GamePlayTime)), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.MaxCameraDistance + "m"), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + (SingletonBehaviour<GameManager>.Instance.GameDifficultyLevel + 1)), valueStyle);
			valueRect.y += 90f;
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.TotalPoints), valueStyle);
		}
		else if (SingletonBehaviour<GameMenuPanels>.Instance.CurrentMenu == MenuMode.GameOverForPassAndPlayBeatTheKeeper)
		{
			// Two-player summary: a blue block and a red block, each with a tinted header row and
			// extra-ball and golden-ball rows, then the stage and a winner row. The header rows
			// have no dash or value, so those columns skip their y positions.
			PassAndPlayBeatTheKeeperMode passAndPlayBeatTheKeeperMode = (PassAndPlayBeatTheKeeperMode)SingletonBehaviour<GameManager>.Instance.ActiveGameMode;
			Rect nameRect = new Rect(570f, statisticsTableRect.y + firstRowOffset, 100f, 20f);
			// GUI.color tints everything drawn after it until changed, so it is reset to white
			// right after each coloured header.
			GUI.color = Color.blue;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuBlue"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.color = Color.white;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuExtraBallsHit"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuGoldenBallsHit"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.color = Color.red;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuRed"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.color = Color.white;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuExtraBallsHit"]), nameStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuGoldenBallsHit"]), nameStyle);
			nameRect.y += 90f;
			GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuMaxStage"]), nameStyle);
			nameRect.y += 90f;
			// On a draw the label moves 100 units right and no winner value is drawn; the later
			// checks on WinnerId keep the other columns in step.
			if (passAndPlayBeatTheKeeperMode.WinnerId.Equals("DRAW"))
			{
				nameRect.x += 100f;
				GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuMatchDraw"]), nameStyle);
			}
			else
			{
				GUI.Label(nameRect, new GUIContent(SingletonBehaviour<LanguageManager>.Instance["gameOverStatisticsMenuWinner"]), nameStyle);
			}
			nameRect.x = 690f;
			nameRect.y = statisticsTableRect.y + firstRowOffset;
			// Skips the blue header row, which has no dash.
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			nameRect.y += 90f;
			GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			// The winner row's dash is drawn only when there is a winner, matching the value drawn
			// below.
			if (!passAndPlayBeatTheKeeperMode.WinnerId.Equals("DRAW"))
			{
				nameRect.y += 90f;
				GUI.Label(nameRect, new GUIContent("-"), valueStyle);
			}
			// Starts one row down, past the blue header. players[1] fills the blue rows and
			// players[2] the red rows.
			Rect valueRect = new Rect(720f, statisticsTableRect.y + firstRowOffset, 100f, 20f);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.players[1].extraBallCirclesHit), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.players[1].goldenBallCirclesHit), valueStyle);
			// A 90 step skips the red header row, landing on red's extra-ball row at 180 below the
			// first row.
			valueRect.y += 90f;
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.players[2].extraBallCirclesHit), valueStyle);
			valueRect.y += VERTICAL_SHIFT_BETWEEN_STATISTIC_ROWS;
			GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<GameManager>.Instance.players[2].goldenBallCirclesHit), valueStyle);
			valueRect.y += 90f;
			GUI.Label(valueRect, new GUIContent(string.Empty + (SingletonBehaviour<GameManager>.Instance.GameDifficultyLevel + 1)), valueStyle);
			valueRect.y += 90f;
			// The winner text is found in LanguageManager using WinnerId as the key. It is red
			// when the id is "RED" and blue for any other id that is not "DRAW".
			if (!passAndPlayBeatTheKeeperMode.WinnerId.Equals("DRAW"))
			{
				if (passAndPlayBeatTheKeeperMode.WinnerId.Equals("RED"))
				{
					GUI.color = Color.red;
				}
				else
				{
					GUI.color = Color.blue;
				}
				GUI.Label(valueRect, new GUIContent(string.Empty + SingletonBehaviour<LanguageManager>.Instance[passAndPlayBeatTheKeeperMode.WinnerId]), valueStyle);
			}
			// Resets the tint so later GUI drawing in the pass is not coloured.
			GUI.color = Color.white;
		}
		else if (SingletonBehaviour<GameMenuPanels>.Instance.CurrentMenu == MenuMode.GameOverForTurnbasedMultiplayer)
		{
			// Turn-based games show a single line: a fixed prefix followed by the raw winner id,
			// with no localization or table rows.
			GameCenterTurnBasedBeatTheKeeperMode gameCenterTurnBasedBeatTheKeeperMode = (GameCenterTurnBasedBeatTheKeeperMode)SingletonBehaviour<GameManager>.Instance.ActiveGameMode;
			Rect nameRect = new Rect(570f, statisticsTableRect.y + firstRowOffset, 100f, 20f);
			GUI.Label(nameRect, new GUIContent("GC_Winner: " + gameCenterTurnBasedBeatTheKeeperMode.WinnerId), nameStyle);
		}
	}

	/// <summary>
	/// Shown while a game is paused: restart, options, instructions and exit on the left, resume on
	/// the right.
	/// </summary>
	private void PauseScreen(float deltaRealTime)
	{
		DrawLeftMenuGroup(PauseScreenLeftGroup, deltaRealTime);
		DrawRightMenuGroup(PauseScreenRightGroup, deltaRealTime);
	}

	/// <summary>
	/// Play again restarts the mode in GameManager.CurrentGameType by raising that mode's event, in
	/// the same way game-over replay does, but keyed on the game type instead of the menu mode.
	/// </summary>
	private void PauseScreenLeftGroup(float deltaRealTime)
	{
		if (PressedDynamicButton(ref pauseScreenPlayAgainButtonRect, ref pauseScreenPlayAgainButtonContent))
		{
			if (SingletonBehaviour<GameManager>.Instance.CurrentGameType == GameManager.GameType.HOW_TO_PLAY)
			{
				if (this.PlayHowToPlay != null)
				{
					this.PlayHowToPlay(null);
				}
			}
			else if (SingletonBehaviour<GameManager>.Instance.CurrentGameType == GameManager.GameType.FREEKICK)
			{
				if (this.PlayFreekick != null)
				{
					this.PlayFreekick(null);
				}
			}
			else if (SingletonBehaviour<GameManager>.Instance.CurrentGameType == GameManager.GameType.THE_TARGET_MODE)
			{
				if (this.PlayTargetMode != null)
				{
					this.PlayTargetMode(null);
				}
			}
			else if (SingletonBehaviour<GameManager>.Instance.CurrentGameType == GameManager.GameType.BEND_IT_LIKE)
			{
				if (this.PlayBendItLike != null)
				{
					this.PlayBendItLike(null);
				}
			}
			else if (SingletonBehaviour<GameManager>.Instance.CurrentGameType == GameManager.GameType.BEAT_THE_KEEPER)
			{
				if (this.PlayBeatTheKeeper != null)
				{
					this.PlayBeatTheKeeper(null);
				}
			}
			else if (SingletonBehaviour<GameManager>.Instance.CurrentGameType == GameManager.GameType.SUDDEN_DEATH)
			{
				if (this.PlaySuddenDeath != null)
				{
					this.PlaySuddenDeath(null);
				}
			}
			else if (SingletonBehaviour<GameManager>.Instance.CurrentGameType == GameManager.GameType.MATCH_THE_CARDS)
			{
				if (this.MatchTheCards != null)
				{
					this.MatchTheCards(null);
				}
			}
			else if (SingletonBehaviour<GameManager>.Instance.CurrentGameType == GameManager.GameType.PASS_AND_PLAY_BEAT_THE_KEEPER)
			{
				if (this.PlayPassAndPlayBeatTheKeeper != null)
				{
					this.PlayPassAndPlayBeatTheKeeper(null);
				}
			}
			else if (SingletonBehaviour<GameManager>.Instance.CurrentGameType == GameManager.GameType.GAME_CENTER_TURN_BASED_BEAT_THE_KEEPER && this.PlayGameCenterTurnBasedBeatTheKeeper != null)
			{
				this.PlayGameCenterTurnBasedBeatTheKeeper(null);
			}
		}
		// Reuses the main menu's options label; only the rectangle is specific to the pause
		// screen.
		if (PressedDynamicButton(ref pauseScreenOptionsButtonRect, ref mainOptionsButtonContent) && this.OptionsPressed != null)
		{
			this.OptionsPressed(null);
		}
		// Goes through MenuToChange, so PreviousMenu becomes PauseGame. The instructions screen
		// then hides its skip controls and its back button returns here.
		if (PressedDynamicButton(ref pauseScreenInstructionsButtonRect, ref pauseScreenInstructionsButtonContent))
		{
			MenuToChange = MenuMode.Instructions;
		}
		GUIStyle labelStyle = SingletonBehaviour<InGamePanels>.Instance.GuiSkin.FindStyle("ExitAtPauseButton");
		if (PressedDynamicButton(ref pauseScreenExitAtPauseButtonRect, ref pauseScreenExitAtPauseButtonContent) && this.BackToMainMenu != null)
		{
			this.BackToMainMenu(null);
		}
	}

	private void PauseScreenRightGroup(float deltaRealTime)
	{
		// Resuming only clears GameManager's menu flag; CurrentMenu stays PauseGame.
		if (PressedButton(ref pauseScreenResumeGameRect, ref GUIContent.none, ref resumeGameStyle))
		{
			SingletonBehaviour<GameManager>.Instance.IsInMenuMode = false;
		}
	}

	/// <summary>
	/// Lists the high-score categories on the left and the ten-row table for the selected category
	/// on the right.
	/// </summary>
	private void HighScoresScreen(float deltaRealTime)
	{
		DrawLeftMenuGroup(HighScoresScreenLeftGroup, deltaRealTime);
		DrawRightMenuGroup(HighScoresScreenRightGroup, deltaRealTime);
	}

	/// <summary>
	/// The selected category is drawn as a plain label in the pressed style and cannot be clicked.
	/// Each other category is a button that loads its scores through
	/// HighScoreData.UpdateHighScores.
	/// </summary>
	private void HighScoresScreenLeftGroup(float deltaRealTime)
	{
		// Target mode is always listed; the other four categories appear only outside free mode.
		if (HighScoreData.CurrentHighScoreGameMode == GameManager.GameType.THE_TARGET_MODE)
		{
			GUI.Label(highScoreTargetModeButtonRect, highScoreTargetModeButtonContent, highscoreButtonDownStyle);
		}
		else if (PressedDynamicHighScoreButton(ref highScoreTargetModeButtonRect, ref highScoreTargetModeButtonContent))
		{
			HighScoreData.UpdateHighScores(GameManager.GameType.THE_TARGET_MODE);
		}
		if (!SingletonBehaviour<GameManager>.Instance.isFreeMode)
		{
			if (HighScoreData.CurrentHighScoreGameMode == GameManager.GameType.BEND_IT_LIKE)
			{
				GUI.Label(highScoreBendItLikeButtonRect, highScoreBendItLikeButtonContent, highscoreButtonDownStyle);
			}
			else if (PressedDynamicHighScoreButton(ref highScoreBendItLikeButtonRect, ref highScoreBendItLikeButtonContent))
			{
				HighScoreData.UpdateHighScores(GameManager.GameType.BEND_IT_LIKE);
			}
			if (HighScoreData.CurrentHighScoreGameMode == GameManager.GameType.BEAT_THE_KEEPER)
			{
				GUI.Label(highScoreBeatTheKeeperButtonRect, highScoreBeatTheKeeperButtonContent, highscoreButtonDownStyle);
			}
			else if (PressedDynamicHighScoreButton(ref highScoreBeatTheKeeperButtonRect, ref highScoreBeatTheKeeperButtonContent))
			{
				HighScoreData.UpdateHighScores(GameManager.GameType.BEAT_THE_KEEPER);
			}
			if (HighScoreData.CurrentHighScoreGameMode == GameManager.GameType.SUDDEN_DEATH)
			{
				GUI.Label(highScoreSuddenDeathButtonRect, highScoreSuddenDeathButtonContent, highscoreButtonDownStyle);
			}
			else if (PressedDynamicHighScoreButton(ref highScoreSuddenDeathButtonRect, ref highScoreSuddenDeathButtonContent))
			{
				HighScoreData.UpdateHighScores(GameManager.GameType.SUDDEN_DEATH);
			}
			if (HighScoreData.CurrentHighScoreGameMode == GameManager.GameType.MATCH_THE_CARDS)
			{
				GUI.Label(highScoreMatchCardsRect, highScoreMatchCardsContent, highscoreButtonDownStyle);
			}
			else if (PressedDynamicHighScoreButton(ref highScoreMatchCardsRect, ref highScoreMatchCardsContent))
			{
				HighScoreData.UpdateHighScores(GameManager.GameType.MATCH_THE_CARDS);
			}
		}
		// Back raises BackToMainMenu; the selected category is kept in HighScoreData.
		if (PressedButton(ref highScoreBackToMainLeftRect, ref GUIContent.none, ref scoreBackToMainLeftStyle) && this.BackToMainMenu != null)
		{
			this.BackToMainMenu(null);
		}
	}

	/// <summary>
	/// Draws exactly ten rows from HighScoreData.UpdatedHighScores. A null array, a short array or
	/// an empty entry shows "-", so a list of three scores shows seven dashes.
	/// </summary>
	private void HighScoresScreenRightGroup(float deltaRealTime)
	{
		GUI.Label(scoreTableRect, scoreTableHeaderContent, tableStyle);
		string[] updatedHighScores = HighScoreData.UpdatedHighScores;
		// Each row moves down 42 units from the anchors set up in OnInit.
		for (int i = 0; i < 10; i++)
		{
			Rect orderRect = startScoreOrderRect;
			orderRect.y += i * 42;
			Rect scoreRect = startScoreRect;
			scoreRect.y += i * 42;
			GUI.Label(orderRect, new GUIContent(i + 1 + "."), scoreOrderLabelStyle);
			// The checks run in this order so a null or short array is never indexed. A null
			// element would fail on Equals.
			if (updatedHighScores != null && i < updatedHighScores.Length && !updatedHighScores[i].Equals(string.Empty))
			{
				GUI.Label(scoreRect, new GUIContent(updatedHighScores[i]), scoreLabelStyle);
			}
			else
			{
				GUI.Label(scoreRect, new GUIContent("-"), scoreLabelStyle);
			}
			// Separators go only between rows, nine in all, 27 units below each score, inset 50 on
			// the left and 60 narrower than the table.
			if (i != 9)
			{
				orderRect.x = startScoreOrderRect.x + 50f;
				orderRect.width = scoreTableRect.width - 60f;
				orderRect.y = scoreRect.y + 27f;
				GUI.Label(orderRect, GUIContent.none, tableSeperatorStyle);
			}
		}
	}

	/// <summary>
	/// Exit confirmation: question art on the left, yes and no buttons on the right.
	/// </summary>
	private void ExitScreen(float deltaRealTime)
	{
		DrawLeftMenuGroup(ExitScreenLeftGroup, deltaRealTime);
		DrawRightMenuGroup(ExitScreenRightGroup, deltaRealTime);
	}

	/// <summary>
	/// The question is drawn entirely by its style's background; there is no text content.
	/// </summary>
	private void ExitScreenLeftGroup(float deltaRealTime)
	{
		GUI.Label(exitMenuQuestionRect, GUIContent.none, exitMenuQuestionStyle);
	}

	/// <summary>
	/// Yes quits through GameManager.QuitApplication. No raises BackToMainMenu and leaves the
	/// screen change to its handler.
	/// </summary>
	private void ExitScreenRightGroup(float deltaRealTime)
	{
		if (PressedButton(ref exitMenuYesRect, ref GUIContent.none, ref exitMenuYesStyle))
		{
			GameManager.QuitApplication();
		}
		if (PressedButton(ref exitMenuNoRect, ref GUIContent.none, ref exitMenuNoStyle) && this.BackToMainMenu != null)
		{
			this.BackToMainMenu(null);
		}
	}

	/// <summary>
	/// Settings screen: label rows on the left, and the checkbox, three volume sliders and back
	/// button on the right.
	/// </summary>
	private void OptionsScreen(float deltaRealTime)
	{
		DrawLeftMenuGroup(OptionsScreenLeftGroup, deltaRealTime);
		DrawRightMenuGroup(OptionsScreenRightGroup, deltaRealTime);
	}

	/// <summary>
	/// Labels only, drawn with the button style so they look like the menu buttons, in the order
	/// FX, music, stadium.
	/// </summary>
	private void OptionsScreenLeftGroup(float deltaRealTime)
	{
		GUI.Label(optionsMenuSoundFXRect, optionsMenuSoundFXContent, genericButtonNormalStyle);
		GUI.Label(optionsMenuMusicRect, optionsMenuMusicContent, genericButtonNormalStyle);
		GUI.Label(optionsMenuStadiumRect, optionsMenuStadiumContent, genericButtonNormalStyle);
	}

	/// <summary>
	/// The controls are drawn and then, if the GUI reports a change, all settings are saved
	/// together. Back returns to PreviousMenu.
	/// </summary>
	private void OptionsScreenRightGroup(float deltaRealTime)
	{
		// The toggle shows the saved preference through the getter, and the setter stores the
		// result in the field that the save below writes.
		IsInstructionsToBeShown = GUI.Toggle(instructionsEnableInstructionsAtTheStartOfEachGameModeRect, IsInstructionsToBeShown, GUIContent.none, checkBoxStyle);
		GUI.Label(optionsEnableInstructionsLabelAtTheStartOfEachGameModeRect, optionsEnableInstructionsLabelAtTheStartOfEachGameModeContent, labelStyle);
		DrawHorizontalSlider(ref fxSliderRect, ref fxSoundSliderValue);
		DrawHorizontalSlider(ref stadiumSliderRect, ref stadiumSoundSliderValue);
		DrawHorizontalSlider(ref musicSliderRect, ref musicSliderValue);
		// Any reported change writes all three volumes and the instructions flag, saves them, and
		// tells AudioManager to reapply volumes.
		if (GUI.changed)
		{
			PlayerPrefs.SetFloat("SoundFXVolume", fxSoundSliderValue);
			PlayerPrefs.SetFloat("StadiumFXVolume", stadiumSoundSliderValue);
			PlayerPrefs.SetFloat("MusicFXVolume", musicSliderValue);
			PlayerPrefs.SetInt("IsInstructionsToBeShown", isInstructionsToBeShown ? 1 : 0);
			PlayerPrefs.Save();
			SingletonBehaviour<AudioManager>.Instance.UpdateVolumes();
		}
		// Returns to the screen that was current when this screen was entered, so options opened
		// from the pause screen returns to pause.
		if (PressedButton(ref optionsBackToMainRect, ref GUIContent.none, ref backToMainStyle))
		{
			MenuToChange = PreviousMenu;
		}
	}

	/// <summary>
	/// Loads saved volumes into the slider fields, using 0.5 when a key is missing. Until this
	/// runs, the sliders show 0.
	/// </summary>
	public void UpdateVolumes()
	{
		fxSoundSliderValue = PlayerPrefs.GetFloat("SoundFXVolume", 0.5f);
		stadiumSoundSliderValue = PlayerPrefs.GetFloat("StadiumFXVolume", 0.5f);
		musicSliderValue = PlayerPrefs.GetFloat("MusicFXVolume", 0.5f);
	}

	/// <summary>
	/// Shows the current mode's instructions in a scroll view. When reached from the game-type
	/// picker it also offers skip and a checkbox for showing instructions.
	/// </summary>
	private void InstructionsScreen(float deltaRealTime)
	{
		DrawLeftMenuGroup(InstructionsScreenLeftGroup, deltaRealTime);
		DrawRightMenuGroup(InstructionsScreenRightGroup, deltaRealTime);
	}

	/// <summary>
	/// The extra controls depend on PreviousMenu, so this screen must be entered through
	/// MenuToChange from SelectGameType to show them.
	/// </summary>
	private void InstructionsScreenLeftGroup(float deltaRealTime)
	{
		if (PreviousMenu == MenuMode.SelectGameType)
		{
			// Skip starts play from here: it leaves menu mode and resets the ball position without
			// raising any event.
			if (PressedButton(ref instructionsSkipLeftRect, ref GUIContent.none, ref instructionsSkipLeftStyle))
			{
				SingletonBehaviour<GameManager>.Instance.IsInMenuMode = false;
				SingletonBehaviour<BallPhysics>.Instance.ResetBallposition();
			}
			// Same toggle-and-save pattern as the options screen, but only the instructions flag
			// is written.
			IsInstructionsToBeShown = GUI.Toggle(instructionsEnableInstructionsAtTheStartOfEachGameModeRect, IsInstructionsToBeShown, GUIContent.none, checkBoxStyle);
			GUI.Label(instructionsEnableInstructionsLabelAtTheStartOfEachGameModeRect, instructionsEnableInstructionsLabelAtTheStartOfEachGameModeContent, labelStyle);
			if (GUI.changed)
			{
				PlayerPrefs.SetInt("IsInstructionsToBeShown", isInstructionsToBeShown ? 1 : 0);
				PlayerPrefs.Save();
			}
		}
		// Back uses PreviousMenu, returning to the picker or the pause screen depending on how the
		// screen was reached.
		if (PressedButton(ref instructionsBackToMainLeftRect, ref GUIContent.none, ref scoreBackToMainLeftStyle))
		{
			MenuToChange = PreviousMenu;
		}
	}

	/// <summary>
	/// The heading and body come from GameManager's instruction maps, keyed by the current game
	/// type's enum name. The scroll content height is the measured heading plus a 20-unit gap plus
	/// the measured body.
	/// </summary>
	private void InstructionsScreenRightGroup(float deltaRealTime)
	{
		GUI.Label(scoreTableRect, instructionsTableHeaderContent, tableStyle);
		GUIContent headingContent = new GUIContent(SingletonBehaviour<GameManager>.Instance.InstructionsDataMapForAllModes.gameTypeIntructionHeadingsMap[SingletonBehaviour<GameManager>.Instance.CurrentGameType.ToString()]);
		GUIContent instructionsContent = new GUIContent(SingletonBehaviour<GameManager>.Instance.InstructionsDataMapForAllModes.gameTypeIntructionsMap[SingletonBehaviour<GameManager>.Instance.CurrentGameType.ToString()]);
		Vector2 headingSize = instructionsHeaderLabelStyle.CalcSize(headingContent);
		Vector2 instructionsSize = scoreLabelStyle.CalcSize(instructionsContent);
		// Example: a 40-unit heading and a 600-unit body give a 660-unit content area. Against the
		// 420-unit view, that allows 240 units of scrolling.
		float height = headingSize.y + 20f + instructionsSize.y;
		// The game skin is swapped in only for BeginScrollView, so the scroll view's scrollbars
		// use its styles. The previous skin is restored before the contents are drawn.
		GUISkin skin = GUI.skin;
		GUI.skin = SingletonBehaviour<InGamePanels>.Instance.GuiSkin;
		// The content rectangle is 220 wide, narrower than the 550-wide view, so only vertical
		// scrolling is possible.
		instructionsScrollPosition = GUI.BeginScrollView(instructionsScrollAreaRect, instructionsScrollPosition, new Rect(0f, 0f, 220f, height), false, false);
		GUI.skin = skin;
		GUILayout.BeginVertical();
		GUILayout.Label(headingContent, instructionsHeaderLabelStyle);
		GUILayout.Space(20f);
		GUILayout.Label(instructionsContent, scoreLabelStyle);
		GUILayout.EndVertical();
		GUI.EndScrollView();
	}

	/// <summary>
	/// Placeholder screen shown while waiting: it reuses the instructions checkbox label and the
	/// instructions table header.
	/// </summary>
	private void WaitForInitializationScreen(float deltaRealTime)
	{
		DrawLeftMenuGroup(WaitForInitializationScreenLeftGroup, deltaRealTime);
		DrawRightMenuGroup(WaitForInitializationScreenRightGroup, deltaRealTime);
	}

	/// <summary>
	/// Draws the instructions checkbox label with no checkbox.
	/// </summary>
	private void WaitForInitializationScreenLeftGroup(float deltaRealTime)
	{
		GUI.Label(instructionsEnableInstructionsLabelAtTheStartOfEachGameModeRect, instructionsEnableInstructionsLabelAtTheStartOfEachGameModeContent, labelStyle);
	}

	/// <summary>
	/// Draws only the instructions table frame and header, with no rows.
	/// </summary>
	private void WaitForInitializationScreenRightGroup(float deltaRealTime)
	{
		GUI.Label(scoreTableRect, instructionsTableHeaderContent, tableStyle);
	}
}
