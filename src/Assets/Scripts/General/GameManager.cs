/*
 * Runs the game's top level: the game modes, the players and the switch between menu and play.
 * OnInit parses each mode's XML design data, builds one GameMode per GameType, hooks the menu
 * panel's button events and starts in menu mode with a generated level. Menu buttons lead to
 * StartNewSinglePlayerGame or StartNewMultiplayerGame, which reset players and stats, pick
 * ActiveGameMode, initialize it, regenerate the level and leave the menu. Each frame OnGUI draws
 * either the menu or the active mode's HUD under a resolution scale. FixedUpdate ticks the active
 * mode, and the stat properties read and write whichever Player is active.
 */
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using System.Collections.Generic;
using Base;

public class GameManager : SingletonBehaviour<GameManager> {
	
	public bool isFreeMode;
	
	public const int MAX_NUMBER_OF_LIVES = 6;
	/// <summary>
	/// Starting time for the target and bend-it modes; sudden death sets its own 120 seconds
	/// instead.
	/// </summary>
	public const int INITIAL_SECONDS = 60;

	public TextAsset howToPlayModeDesignDataAsset;
	
	public TextAsset targetModeDesignDataAsset;
	
	public TextAsset beatTheKeeperModeDesignDataAsset;
	
	public TextAsset bendItLikeModeDesignDataAsset;
	
	public TextAsset suddenDeathModeDesignDataAsset;
	
	public TextAsset memoryBlocksModeDesignDataAsset;
	
	public TextAsset instructionsDataAsset;
	
	/// <summary>
	/// Vertical offset that centers a 1024x600 layout scaled to screen width; rebuilt in OnInit
	/// from the screen size at that moment.
	/// </summary>
	public static Matrix4x4 TANSLATE_TO_CENTER_MATRIX;
	
	/// <summary>
	/// Each side object is expected to carry a GoalNetCollision component, collected in OnInit.
	/// </summary>
	public GameObject[] goalNetSides;
	
	private List<GoalNetCollision> goalNetColliders = new List<GoalNetCollision>();
	
	private Player activePlayer;
	
	/// <summary>
	/// Keyed by player number starting at 1. SwitchToNextPlayer depends on the keys being 1..Count.
	/// </summary>
	public Dictionary<int, Player> players = new Dictionary<int, Player>();
	
	/// <summary>
	/// Each value except none is mapped to its own GameMode instance in OnInit. The three
	/// beat-the-keeper values share one design data object.
	/// </summary>
	public enum GameType {
		FREEKICK , 
		THE_TARGET_MODE ,
		BEND_IT_LIKE,
		BEAT_THE_KEEPER,
		SUDDEN_DEATH,
		MATCH_THE_CARDS,
		PASS_AND_PLAY_BEAT_THE_KEEPER,
		GAME_CENTER_TURN_BASED_BEAT_THE_KEEPER,
		HOW_TO_PLAY
	};

	public static readonly Vector2 SCALE_CENTER = Vector2.zero;
	
	public event MenuToggleHandle menuToggleHandler;
	
	private bool isInMenuMode = true;
	
	public Vector2 MenuScaleDueToResolution { get; protected set; }
	
	/// <summary>
	/// Per-stage outcome flags, cleared in OnInit; other code sets and reads them during a stage.
	/// </summary>
	public bool HitGoalMissedPrecisionAreaAlreadyForThisStage {get; set;}

	public bool EnteredToGoalAlreadyForThisStage { get; set; }
	
	public bool MissedAlreadyForThisStage { get; set; }
	
	public GameType CurrentGameType {get; set;}

	public List<GoalNetCollision> GoalNetColliders {
		get {
			return goalNetColliders;
		}
	}

	/// <summary>
	/// Write-only switch that turns the cloth on or off for every collected net collider. It has no
	/// effect before OnInit fills the list.
	/// </summary>
	public bool GoalNetEnabled {
		set {
			foreach (var goalNetCollision in goalNetColliders) {
				goalNetCollision.ClothEnabled = value;
			}
		}
	}
	
	/// <summary>
	/// Sets the same flag on every player; DidAllPlayersEndTheirTurns below returns true only when
	/// every flag is set, and also when there are no players.
	/// </summary>
	public void SetAllPlayersPlayedTurnStatus(bool playedTheTurn) {
		foreach (var player in players.Values) {
			player.playedTheTurn = playedTheTurn;
		}
	}
	
	public bool DidAllPlayersEndTheirTurns() {
		foreach (var player in players.Values) {
			if (!player.playedTheTurn) {
				return false;
			}
		}
		return true;
	}
	
	/// <summary>
	/// Cycles the active player and recolors the ball to match, taking the next texture third for
	/// each player.
	/// </summary>
	public void SwitchToNextPlayer() {
		if (players.Count < 2) { //You need at least 2 players to switch players

			return;
		}
		
		// Wraps the index back to 1 after the last player, e.g. with 2 players index 1 gives 1%2+1
		// = 2 and index 2 gives 0+1 = 1.
		activePlayer = players[activePlayer.index%players.Count+1];
		
		
		if (activePlayer.index == 2) {
			
			BallPhysics.Instance.renderer.material.mainTextureOffset = new Vector2(0, 2f/3f);
		}
		else {
			BallPhysics.Instance.renderer.material.mainTextureOffset = new Vector2(0, 1f/3f);
		}
		Debug.LogWarning("Current Player: "+ activePlayer.index);
	}

	public Dictionary<GameType, GameMode> GameModeInstances { get; protected set; } 
	
	public GameMode ActiveGameMode { get; protected set; } 
	
	public Player ActivePlayer {
		get {
			return activePlayer;
		}
	}
	
	/// <summary>
	/// Each stat property below forwards to the active player. With no active player the getter
	/// returns -1 and the setter does nothing.
	/// </summary>
	public int NumberOfKicks {
		get {
			return activePlayer != null ? activePlayer.numberOfKicks : -1;
		}
		
		set {
			if (activePlayer != null) {
				activePlayer.numberOfKicks = value;
			}
		}
	}

	public int NumberOfGoals {
		get {
			return activePlayer != null ? activePlayer.numberOfGoals : -1;
		}			
		
		set {
			if (activePlayer != null) {
				activePlayer.numberOfGoals = value;
			}
		}
	}
	
	public int TotalPoints {
		get {
			return activePlayer != null ? activePlayer.totalPoints : -1;
		}
		
		set {
			if (activePlayer != null) {
				activePlayer.totalPoints = value;
			}
		}
	}

	public int NumberOfLives {
		get {
			return activePlayer != null ? activePlayer.numberOfLives : -1;
		}
		
		set {
			if (activePlayer != null) {
				activePlayer.numberOfLives = value;
			}
		}
	}

	public float TimeLeft {
		get {
			return activePlayer != null ? activePlayer.timeLeft : -1;
		}
		
		set {
			if (activePlayer != null) {
				activePlayer.timeLeft = value;
			}
		}
	}

	/// <summary>
	/// Built from TimeLeft, so it formats -1 when there is no active player.
	/// </summary>
	public string FormatedTimeLeftLabel {
		get {
			return Utilities.GetFormatedTimeString(TimeLeft);
		}
	}
	
	/// <summary>
	/// The setter applies all side effects of entering or leaving the menu, in this order.
	/// </summary>
	public bool IsInMenuMode {
		
		get {
			return isInMenuMode;
		}
		set {
			// Online modes never move the camera to its menu position.
			CameraAnimation.Instance.IsCameraPositionedForMenu = IsOnlineGameMode == true ? false : value;
			isInMenuMode = value;
			// Time stops only for an offline menu, so online matches keep running behind the menu;
			// IsGamePaused mirrors this rule.
			Time.timeScale = isInMenuMode ? (IsOnlineGameMode ? 1f : 0f) : 1f;
			if (isInMenuMode) {
				GameMenuPanels.Instance.SetLeftMenuToEscapedState();
				// Ads appear on entering the menu only in free mode, and are hidden on every
				// return to play.
				if (isFreeMode) {
					SetAdsVisibility(true);
				}
			}
			else {
				SetAdsVisibility(false);
			}
			// The net cloth runs only during play.
			GoalNetEnabled = !value;
			if (menuToggleHandler != null) {
				menuToggleHandler(this);
			}
		}
	}
	
	public bool IsOnlineGameMode {
		get {
			if (ActiveGameMode == null) {
				return false;	
			}
			
			return ActiveGameMode.IsOnline;
		}
	}
	
	public bool IsGamePaused {
		get {
			if (isInMenuMode) {
				return !IsOnlineGameMode;	
			}
			return false;
		}
	}
	
	public bool IsGameOver {get; set;}

	
	private float cameraAngle;
	
	public float CameraAngle {
		
		get {
			return cameraAngle;
		}
		set {
			cameraAngle = value;
		}
	}
	
	private float cameraDistance;
	
	
	public float CameraDistance {
		
		get {
			return cameraDistance;
		}
		set {
			cameraDistance = value;
		}
	}
	
	private float maxCameraDistance;
	/// <summary>
	/// Grows only: a smaller value is ignored, so the stored maximum is reset by writing the field
	/// directly to 0. The getter rounds, e.g. 17.6 reads as 18.
	/// </summary>
	public float MaxCameraDistance {
		get {
			return Mathf.Round(maxCameraDistance);	
		}
		set {
			if (maxCameraDistance < value) {
				maxCameraDistance = value;
			}
		}
	}

	public int NumberOfAnimationsEventsToWait { get; set; }
	
	private float lastRealTime;
	
	/// <summary>
	/// Holds the first parse failure from OnInit so OnGUI can show its message on screen.
	/// </summary>
	private Exception anyException;
	
	private HowToPlayModeDesignData howToPlayModeDesignData;
	
	private TargetModeDesignData targetModeDesignData;
	
	private BeatTheKeeperModeDesignData beatTheKeeperModeDesignData;
	
	private BendItLikeModeDesignData bendItLikeModeDesignData;
	
	private SuddenDeathModeDesignData suddenDeathModeDesignData;
	
	private MemoryBlocksModeDesignData memoryBlocksModeDesignData;

	private InstructionsDataForAllModes instructionsDataForAllModes;
	
	public InstructionsDataForAllModes InstructionsDataMapForAllModes {
		get {
			return instructionsDataForAllModes;
		}
	}
	
	protected override void OnCreate () {
		Application.targetFrameRate = 30;
	}
	
	private void DoLanguageModifications() {
		// Swapped for the selected language before OnInit parses them, so the parsers read the
		// localized text.
		LanguageManager.ReplaceWithSelectedLanguageResourceGeneric<TextAsset>(ref instructionsDataAsset, "INSTRUCTIONS_DATA_FILE");
		LanguageManager.ReplaceWithSelectedLanguageResourceGeneric<TextAsset>(ref howToPlayModeDesignDataAsset, "HOW_TO_PLAY_DATA_FILE");
	}
	
	
	/// <summary>
	/// Calls setAdsVisibility on the current Android activity through the Unity player class; the
	/// using blocks dispose both Java references afterwards.
	/// </summary>
	private void SetAdsVisibility(bool visible) {
		using (AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		using (AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity")) {
			unityActivity.Call("setAdsVisibility", visible);
		}
	}
	
	/// <summary>
	/// Passes both addresses to the Android activity's openMarketUrl method.
	/// </summary>
	public void OpenMarketUrl(string marketUrl, string webUrl) {
		AndroidJavaClass unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unityActivity = unityClass.GetStatic<AndroidJavaObject>("currentActivity");
		unityActivity.Call("openMarketUrl", marketUrl, webUrl);
	}
	
	/// <summary>
	/// Sets up data, menu wiring, mode instances and the first level. The later steps depend on
	/// this order.
	/// </summary>
	protected override void OnInit () {
		DoLanguageModifications();		
		// A throw stops parsing at that asset. The design data fields after it stay unset and are
		// passed to the mode constructors as they are.
		try {
			howToPlayModeDesignData = Singleton<HowToPlayModeXMLDataParser>.Instance.Parse(howToPlayModeDesignDataAsset);
			targetModeDesignData = Singleton<GameModeXMLDataParser>.Instance.Parse(targetModeDesignDataAsset);
			beatTheKeeperModeDesignData = Singleton<BeatTheKeeperModeXMLDataParser>.Instance.Parse(beatTheKeeperModeDesignDataAsset);
			bendItLikeModeDesignData = Singleton<BendItLikeModeXMLDataParser>.Instance.Parse(bendItLikeModeDesignDataAsset);
			suddenDeathModeDesignData = Singleton<SuddenDeathModeXMLDataParser>.Instance.Parse(suddenDeathModeDesignDataAsset);
			memoryBlocksModeDesignData = Singleton<MemoryBlocksModeXMLDataParser>.Instance.Parse(memoryBlocksModeDesignDataAsset);
			instructionsDataForAllModes = Singleton<InstructionsXMLDataParser>.Instance.Parse(instructionsDataAsset);
		}
		catch (Exception e) {
			anyException = e;
		}
		
		// Example: at 1280x800 the scale is 1280/1024 = 1.25, the layout height is 600*1.25 = 750,
		// so the offset is (800-750)/2 = 25.
		TANSLATE_TO_CENTER_MATRIX = Matrix4x4.TRS(new Vector3(0, (Screen.height-600f*(Screen.width/1024f))/2f, 0),Quaternion.identity,Vector3.one);
		
		NumberOfAnimationsEventsToWait = 0;
		
		HitGoalMissedPrecisionAreaAlreadyForThisStage = false;
			
		EnteredToGoalAlreadyForThisStage = false;
		
		MissedAlreadyForThisStage = false;

		maxCameraDistance = 0f;

		GameMenuPanels.Instance.CurrentMenu = GameMenuPanels.MenuMode.Main;
			
		GameMenuPanels.Instance.PreviousMenu = GameMenuPanels.MenuMode.Main;
		
		// Subscribes every menu button to its handler; the game modes are then built once and
		// reused for every new game.
		GameMenuPanels.Instance.PlayPressed += OnPlayPress;

		GameMenuPanels.Instance.OptionsPressed += OnOptionsPress;
			
		GameMenuPanels.Instance.HighScoresPressed += OnHighScoresPress;

		GameMenuPanels.Instance.ExitPressed += OnExitPress;

		GameMenuPanels.Instance.BackToMainMenu += OnBackToMainMenu;
			
		GameMenuPanels.Instance.PlayHowToPlay	+= OnPlayHowToPlayPress;
		
		GameMenuPanels.Instance.PlayFreekick += OnPlayFreekickPress;
			
		GameMenuPanels.Instance.PlayBendItLike += OnPlayBendItLikePress;
			
		GameMenuPanels.Instance.PlayTargetMode += OnPlayTargetModePress;
		
		GameMenuPanels.Instance.PlayBeatTheKeeper	+= OnPlayBeatTheKeeperPress;
		
		GameMenuPanels.Instance.PlaySuddenDeath += OnSuddenDeathPress;
		
		GameMenuPanels.Instance.MatchTheCards += OnMatchTheCardsPress;
		
		GameMenuPanels.Instance.PlayPassAndPlayBeatTheKeeper	+= OnPlayPassAndPlayBeatTheKeeperPress;
		
		GameMenuPanels.Instance.PlayGameCenterTurnBasedBeatTheKeeper	+= OnPlayGameCenterTurnBasedBeatTheKeeperPress;

		GameModeInstances = new Dictionary<GameType, GameMode>();

		GameModeInstances.Add(GameType.HOW_TO_PLAY, new HowToPlayMode(howToPlayModeDesignData));
		
		GameModeInstances.Add(GameType.FREEKICK, new FreeKickMode());
		
		GameModeInstances.Add(GameType.THE_TARGET_MODE, new OurTargetMode(targetModeDesignData));
		
		GameModeInstances.Add(GameType.BEND_IT_LIKE, new BendItLikeWithTimerGameMode(bendItLikeModeDesignData));
		
		GameModeInstances.Add(GameType.BEAT_THE_KEEPER, new BeatTheKeeperMode(beatTheKeeperModeDesignData));
		
		GameModeInstances.Add(GameType.SUDDEN_DEATH, new SuddenDeathMode(suddenDeathModeDesignData));
		
		GameModeInstances.Add(GameType.MATCH_THE_CARDS, new MatchCardsGameMode(memoryBlocksModeDesignData));
		
		GameModeInstances.Add(GameType.PASS_AND_PLAY_BEAT_THE_KEEPER, new PassAndPlayBeatTheKeeperMode(beatTheKeeperModeDesignData));
		
		GameModeInstances.Add(GameType.GAME_CENTER_TURN_BASED_BEAT_THE_KEEPER, new GameCenterTurnBasedBeatTheKeeperMode(beatTheKeeperModeDesignData));
		
		lastRealTime = 0f;
		
		// The colliders must be collected before IsInMenuMode is set, since its setter toggles
		// their cloth through GoalNetEnabled.
		foreach (var goalNetGameObject in goalNetSides)
		{			
			goalNetColliders.Add(goalNetGameObject.GetComponent<GoalNetCollision>());
		}		
		
		IsInMenuMode = true;
		
		// The menu background runs the free kick mode while CurrentGameType is set to the target
		// mode. GenerateLevel needs ActiveGameMode to be assigned first.
		ActiveGameMode = GameModeInstances[GameType.FREEKICK];

		CurrentGameType = GameType.THE_TARGET_MODE;

		GenerateLevel(0);
		
		UpdateScreenResolutionState();
	}
	
	/// <summary>
	/// Restores the free kick mode behind the main menu.
	/// </summary>
	public void SetToSinglePlayerGameModeForMainMenu() {
		ActiveGameMode = GameModeInstances[GameType.FREEKICK];
	}
	
	/// <summary>
	/// On success loads the "TargetModeLB" leaderboard, whose scores are then only logged.
	/// </summary>
	private void ProcessAuthentication (bool success) {
		if (success) {
			Debug.Log ("Authenticated, checking achievements");
			
			Social.LoadScores("TargetModeLB", ProcessLoadedTargetModeLeaderboardScores);
			
		} else
		{
			Debug.Log ("Failed to authenticate");
		}
	}


	void ProcessLoadedTargetModeLeaderboardScores(IScore[] targetModeScores) {
		if (targetModeScores.Length == 0) {
			Debug.Log("No scores found at Target Mode Leaderboard");
		}
		else {
			Debug.Log("Got " + targetModeScores.Length + " scores at Target Mode Leaderboard");
		}
		
		foreach (var targetModeScore in targetModeScores) {
			Debug.LogWarning(targetModeScore.formattedValue);
		}
	}

	/// <summary>
	/// Scales the 1024-wide GUI design to the screen width, e.g. 1280 pixels gives 1.25 on both
	/// axes.
	/// </summary>
	public void UpdateScreenResolutionState() {
		MenuScaleDueToResolution = Vector2.one * (Screen.width/1024f);
	}
	
	public int GameDifficultyLevel{ get; set; }
		
	
	/// <summary>
	/// realtimeSinceStartup keeps running while timeScale is 0, so the menu animates while the game
	/// is paused. On the first call the delta is the time since startup.
	/// </summary>
	private void OnGUI() {
		float deltaRealTime = Time.realtimeSinceStartup - lastRealTime;
		
		// The scaled matrix is restored at the end so other OnGUI code draws unscaled.
		Matrix4x4 storedGuiMatrix = GUI.matrix;
		GUIUtility.ScaleAroundPivot(MenuScaleDueToResolution, SCALE_CENTER);
		OnMyGUI(deltaRealTime);
		if (anyException != null) {
			GUI.Label(new Rect(30,30,1024,600), new GUIContent(anyException.Message), InGamePanels.Instance.GuiSkin.FindStyle("ExceptionLabel"));
		}
		GUI.matrix = storedGuiMatrix;
		lastRealTime = Time.realtimeSinceStartup;
	}
	
	private void Update() {
		HandleBackButton();
	}
	
	/// <summary>
	/// The active mode is ticked at the physics rate, while the back button is polled every frame
	/// in Update.
	/// </summary>
	private void FixedUpdate() {
		ActiveGameMode.Update();
	}
	
	private void OnMyGUI(float deltaRealTime) {
		if (IsInMenuMode) {
			GameMenuPanels.Instance.OnMyGUI(deltaRealTime);
		}
		else {
			ActiveGameMode.DrawInGameGUI();
		}
	}

	/// <summary>
	/// These handlers only ask GameMenuPanels to change menus; options also refreshes volumes, and
	/// high scores reloads the current mode's table.
	/// </summary>
	protected void OnPlayPress(System.Object sender) {
		GameMenuPanels.Instance.MenuToChange = GameMenuPanels.MenuMode.SelectGameType;
	}

	protected void OnOptionsPress(System.Object sender) {
		GameMenuPanels.Instance.MenuToChange = GameMenuPanels.MenuMode.Options;
		
		GameMenuPanels.Instance.UpdateVolumes();
	}
	
	protected void OnHighScoresPress(System.Object sender) {
		GameMenuPanels.Instance.MenuToChange = GameMenuPanels.MenuMode.HighScores;
		
		HighScoreData.UpdateHighScores(HighScoreData.CurrentHighScoreGameMode);
	}
	
	protected void OnExitPress(System.Object sender) {
		GameMenuPanels.Instance.MenuToChange = GameMenuPanels.MenuMode.Exit;
	}
	

	protected void OnBackToMainMenu(System.Object sender) {
		GameMenuPanels.Instance.MenuToChange = GameMenuPanels.MenuMode.Main;
	}
		
	protected void OnPlayHowToPlayPress(System.Object sender) {
		
		StartNewSinglePlayerGame(GameType.HOW_TO_PLAY);
	}
	
	
	protected void OnPlayFreekickPress(System.Object sender) {
		
		StartNewSinglePlayerGame(GameType.FREEKICK);
	}

	protected void OnPlayBendItLikePress(System.Object sender) {
		
		StartNewSinglePlayerGame(GameType.BEND_IT_LIKE);
	}
	
	protected void OnPlayTargetModePress(System.Object sender) {
		
		StartNewSinglePlayerGame(GameType.THE_TARGET_MODE);
	}
	
	protected void OnPlayBeatTheKeeperPress(System.Object sender) {
		
		StartNewSinglePlayerGame(GameType.BEAT_THE_KEEPER);
	}
	
	protected void OnSuddenDeathPress(System.Object sender) {
		
		StartNewSinglePlayerGame(GameType.SUDDEN_DEATH);
	}
	
	protected void OnMatchTheCardsPress(System.Object sender) {
		
		StartNewSinglePlayerGame(GameType.MATCH_THE_CARDS);
	}
	
	protected void OnPlayPassAndPlayBeatTheKeeperPress(System.Object sender) {
		
		StartNewMultiplayerGame(GameType.PASS_AND_PLAY_BEAT_THE_KEEPER);
	}
	
	protected void OnPlayGameCenterTurnBasedBeatTheKeeperPress(System.Object sender) {
		
		StartNewMultiplayerGame(GameType.GAME_CENTER_TURN_BASED_BEAT_THE_KEEPER);
	}
	
	
	/// <summary>
	/// Resets to one fresh player under key 1 and uses the first ball texture third. It then
	/// applies the per-mode start values. A type with no branch here keeps the previous
	/// ActiveGameMode.
	/// </summary>
	public void StartNewSinglePlayerGame(GameType newGameType)
	{
		
		CurrentGameType = newGameType;
		players.Clear();
		
		activePlayer = new Player();
		players.Add(1, activePlayer);

		BallPhysics.Instance.renderer.material.mainTextureOffset = new Vector2(0, 0);
		
		if (CurrentGameType == GameType.HOW_TO_PLAY) {
			GoalKeeperActivater.Instance.ActivateScriptsAndVisibility(true);

			ActiveGameMode = GameModeInstances[GameType.HOW_TO_PLAY];
			// The stat setters write to activePlayer, which must already be the new player
			// assigned above.
			NumberOfLives = 5;
			
			TotalPoints = 0;
			NumberOfGoals = 0;
			NumberOfKicks = 0;
			GameDifficultyLevel = 0;
		}
		else if (CurrentGameType == GameType.FREEKICK) {
			GoalKeeperActivater.Instance.ActivateScriptsAndVisibility(true);

			ActiveGameMode = GameModeInstances[GameType.FREEKICK];
			NumberOfLives = 5;
			
			TotalPoints = 0;
			NumberOfGoals = 0;
			NumberOfKicks = 0;
			GameDifficultyLevel = 0;
		} 
		else if (CurrentGameType == GameType.THE_TARGET_MODE)
		{
			GoalKeeperActivater.Instance.ActivateScriptsAndVisibility(false);

			ActiveGameMode = GameModeInstances[GameType.THE_TARGET_MODE];
			NumberOfLives = 2;
			TimeLeft = INITIAL_SECONDS;
			TotalPoints = 0;
			NumberOfGoals = 0;
			NumberOfKicks = 0;
			GameDifficultyLevel = 0;
		} 
		else if (CurrentGameType == GameType.BEND_IT_LIKE)
		{
			GoalKeeperActivater.Instance.ActivateScriptsAndVisibility(false);

			ActiveGameMode = GameModeInstances[GameType.BEND_IT_LIKE];
			NumberOfLives = 3;
			TimeLeft = INITIAL_SECONDS;
			TotalPoints = 0;
			NumberOfGoals = 0;
			NumberOfKicks = 0;
			GameDifficultyLevel = 0;
		} 
		else if (CurrentGameType == GameType.BEAT_THE_KEEPER)
		{
			GoalKeeperActivater.Instance.ActivateScriptsAndVisibility(true);

			ActiveGameMode = GameModeInstances[GameType.BEAT_THE_KEEPER];
			NumberOfLives = 4;
			
			TotalPoints = 0;
			NumberOfGoals = 0;
			NumberOfKicks = 0;
			GameDifficultyLevel = 0;
		}
		else if (CurrentGameType == GameType.SUDDEN_DEATH)
		{
			GoalKeeperActivater.Instance.ActivateScriptsAndVisibility(true);

			ActiveGameMode = GameModeInstances[GameType.SUDDEN_DEATH];
			TimeLeft = 120;		
			
			NumberOfLives = 1;
			
			TotalPoints = 0;
			NumberOfGoals = 0;
			NumberOfKicks = 0;
			GameDifficultyLevel = 0;
		}
		else if (CurrentGameType == GameType.MATCH_THE_CARDS)
		{
			GoalKeeperActivater.Instance.ActivateScriptsAndVisibility(false);

			ActiveGameMode = GameModeInstances[GameType.MATCH_THE_CARDS];
			// Lives start at 0 here, while the other modes give 1 to 5 and sudden death also gets
			// 120 seconds.
			NumberOfLives = 0;
			
			TotalPoints = 0;
			NumberOfGoals = 0;
			NumberOfKicks = 0;
			GameDifficultyLevel = 0;
		}
		
		// Cleared directly because the MaxCameraDistance setter can only raise the value.
		maxCameraDistance = 0f;
		
		BallPhysics.Instance.IsBallGlowing = false;
		
		ManageTutorialTrail.Instance.StopTrailAnimation();
		
		// The mode initializes before the level is generated and the ball is reset.
		ActiveGameMode.InitializeGame();
		GenerateLevel(GameDifficultyLevel);
		
		BallPhysics.Instance.ResetBallposition();		
		
		
		// Coming from game selection with instructions enabled, the instructions menu shows first
		// and menu mode stays on; otherwise play starts at once.
		if (GameMenuPanels.Instance.CurrentMenu == GameMenuPanels.MenuMode.SelectGameType) {
			if (GameMenuPanels.Instance.IsInstructionsToBeShown) {
				GameMenuPanels.Instance.MenuToChange = GameMenuPanels.MenuMode.Instructions;
			}
			else {
				IsInMenuMode = false;
			}
			
			
		}
		else {
			IsInMenuMode = false;
		}		
	}
	
	public void StartNewMultiplayerGame(GameType newGameType)
	{
		StartNewMultiplayerGame(newGameType, true);
	}
	
	/// <summary>
	/// Builds two players, blue as 1 and red as 2, whose index values match their keys for
	/// SwitchToNextPlayer, and gives both the same starting stats.
	/// </summary>
	public void StartNewMultiplayerGame(GameType newGameType, bool showGameCenterControl)
	{
		
		CurrentGameType = newGameType;
		players.Clear();
		
		activePlayer = new Player(Color.blue,"BLUE");
		players.Add(1, activePlayer);
		activePlayer.index = 1;
		
		var secondPlayer = new Player(Color.red,"RED");
		players.Add(2, secondPlayer);
		secondPlayer.index = 2;
		
		if (CurrentGameType == GameType.PASS_AND_PLAY_BEAT_THE_KEEPER)
		{
			GoalKeeperActivater.Instance.ActivateScriptsAndVisibility(true);

			ActiveGameMode = GameModeInstances[GameType.PASS_AND_PLAY_BEAT_THE_KEEPER];
			
			foreach (var playerToSet in players.Values) {
				playerToSet.numberOfLives = 2;
				playerToSet.totalPoints = 0;
				playerToSet.numberOfGoals = 0;
				playerToSet.numberOfKicks = 0;
				playerToSet.extraBallCirclesHit = 0;
				playerToSet.goldenBallCirclesHit = 0;
			}
			
			GameDifficultyLevel = 0;
		}
		else if (CurrentGameType == GameType.GAME_CENTER_TURN_BASED_BEAT_THE_KEEPER)
		{
			GoalKeeperActivater.Instance.ActivateScriptsAndVisibility(false);

			ActiveGameMode = GameModeInstances[GameType.GAME_CENTER_TURN_BASED_BEAT_THE_KEEPER];
			
			// The cast relies on OnInit storing a GameCenterTurnBasedBeatTheKeeperMode under this
			// key.
			var activeGameMode = (GameCenterTurnBasedBeatTheKeeperMode) ActiveGameMode;
			activeGameMode.IsGameCenterControlViewToBeShown = showGameCenterControl;
			
			
			foreach (var playerToSet in players.Values) {
				playerToSet.numberOfLives = 3;
				playerToSet.totalPoints = 0;
				playerToSet.numberOfGoals = 0;
				playerToSet.numberOfKicks = 0;
				playerToSet.extraBallCirclesHit = 0;
				playerToSet.goldenBallCirclesHit = 0;
			}
			
			GameDifficultyLevel = 0;
		}
		
		maxCameraDistance = 0f;
		
		BallPhysics.Instance.IsBallGlowing = false;
		
		ManageTutorialTrail.Instance.StopTrailAnimation();
		
		ActiveGameMode.InitializeGame();

		GenerateLevel(GameDifficultyLevel);
		
		BallPhysics.Instance.ResetBallposition();		
				
		// With the Game Center control shown, a waiting screen appears and menu mode is left as it
		// was; otherwise play starts.
		if (CurrentGameType == GameType.GAME_CENTER_TURN_BASED_BEAT_THE_KEEPER && showGameCenterControl) {
			GameMenuPanels.Instance.MenuToChange = GameMenuPanels.MenuMode.WaitForInitializationScreenTurnbasedMultiplayer;
		}
		else {
			IsInMenuMode = false;
		}		
	}
	
	
	/// <summary>
	/// Clears cards, defenses, bonus circles, targets, extra ball circles and the keeper's
	/// animation, then lets the active mode build the new level. The kick map is recalculated for
	/// cameraDistance as it stands after GenerateGame.
	/// </summary>
	public void GenerateLevel(int gameDifficultyLevel)
	{
		CardGenerator.Instance.RemoveOldCards();
		DefenseGenerator.Instance.RemoveOldDefenses();
		BonusCircleGenerator.Instance.RemoveOldTargets();
		TargetGenerator.Instance.RemoveOldTargets();
		GoalKeeperBehaviour.Instance.ResetAnimationState();
		ExtraBallCircleGeneratorForBeatTheKeeper.Instance.RemoveOldExtraBallCircles();
		
		ActiveGameMode.GenerateGame(gameDifficultyLevel);
		BallPathPrecalculator.CalculateAndUpdateKickStrengthAngleMapForGivenDistance(cameraDistance);
	}
	
	/// <summary>
	/// Steps the base distance up with difficulty, caps it at MaxRange, then adds up to 10% random
	/// jitter and caps again.
	/// </summary>
	public void SetCameraDistance(int difficultyLevel)
	{
		// Example: MinRange 10, DistanceIncrement 2, interval 3, level 7 gives factor 2 and base
		// distance 14. The jitter then puts it between 12.6 and 15.4, capped at MaxRange.
		float difficultyFactor = Mathf.Floor( difficultyLevel / ActiveGameMode.DistanceIncrementInterval);
		
		float distance = ActiveGameMode.MinRange + difficultyFactor*ActiveGameMode.DistanceIncrement;
		distance = distance > ActiveGameMode.MaxRange ? ActiveGameMode.MaxRange : distance;
		
		UnityEngine.Random.seed = (int) System.DateTime.Now.Ticks;
		distance += (1f-UnityEngine.Random.value*2f)*(distance*0.1f);
		distance = distance > ActiveGameMode.MaxRange ? ActiveGameMode.MaxRange : distance;
		
		cameraDistance = distance;		
	}
	
	public void SetKickPoint()
	{
		// Places the kick point on a circle of radius cameraDistance around the goal at
		// cameraAngle in radians. At 180 degrees sin is 0 and cos is -1, so the point lies
		// straight along -z. Set the angle and distance before calling this.
		BallKickGroupPoint.Instance.transform.position = 	BallKickGroupPoint.Instance.GoalPosition + new Vector3(Mathf.Sin(cameraAngle) * cameraDistance, 0, Mathf.Cos(cameraAngle) * cameraDistance);
		
		BallKickGroupPoint.Instance.LookAtGoal();
		
		BallPhysics.Instance.SetBallSpawnPoint();
	}
	
	
	public void SetKickAngle(int difficultyLevel)
	{
		float angleLimit = ActiveGameMode.AngleLimit;
		
		UnityEngine.Random.seed = (int) System.DateTime.Now.Ticks;
		// Random.value in [0,1] makes the offset span -AngleLimit..+AngleLimit, e.g. a limit of 30
		// gives 150 to 210 degrees before conversion to radians.
		cameraAngle = 180 + (1f-UnityEngine.Random.value*2f)*angleLimit;
		cameraAngle = cameraAngle*Mathf.Deg2Rad;
	}
	
	
	/// <summary>
	/// Uses scale 0.21 and no parent.
	/// </summary>
	public static void CreateSphereAtPosition(Vector3 position, string goName) {
		GameManager.CreateSphereAtPosition(position, goName, 0.21f, null);
	}
	
	public static void CreateSphereAtPosition(Vector3 position, string goName, float scale, string parentName) {
		
						GameObject sphere = GameObject.CreatePrimitive(PrimitiveType.Sphere);
						sphere.name = goName;
						sphere.transform.position = position;
						sphere.transform.localScale = Vector3.one * scale;
						// The collider is removed so the sphere is visual only.
						GameObject.Destroy(sphere.GetComponent<SphereCollider>());
				
						if (parentName != null) {
							// Spheres with the same parentName are grouped under one parent
							// object, which is created at the origin on first use.
							GameObject parent = GameObject.Find("DYNAMIC_GO_PARENT:"+parentName);
							
							if (parent == null) {
								parent = new GameObject();
								parent.name = "DYNAMIC_GO_PARENT:"+parentName;
								parent.transform.position = Vector3.zero;
							}
							
							sphere.transform.parent = parent.transform;
						}
	}
	
	/// <summary>
	/// Escape in the menu steps back: from Exit it quits, from Main it opens Exit, and from any
	/// other menu it returns to Main. During play it opens the pause menu and enters menu mode,
	/// which also freezes offline time.
	/// </summary>
	public static void HandleBackButton() {
		if (GameManager.Instance.isInMenuMode) {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				if (GameMenuPanels.Instance.CurrentMenu == GameMenuPanels.MenuMode.Exit) {
					QuitApplication();
				}
				else if (GameMenuPanels.Instance.CurrentMenu == GameMenuPanels.MenuMode.Main) {
					GameMenuPanels.Instance.MenuToChange = GameMenuPanels.MenuMode.Exit;
				}
				else {
					GameMenuPanels.Instance.MenuToChange = GameMenuPanels.MenuMode.Main;
				}
			}
		}
		else {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				GameMenuPanels.Instance.MenuToChange = GameMenuPanels.MenuMode.PauseGame;
				GameManager.Instance.IsInMenuMode = true;
				
			}			
		}		
	}
		
	public static void QuitApplication() {
		// Terminates the current process at once.
		System.Diagnostics.Process.GetCurrentProcess().Kill();
	}
	
	
	
	
}
