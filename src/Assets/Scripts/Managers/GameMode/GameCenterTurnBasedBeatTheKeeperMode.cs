/*
 * Runs a two-player Beat the Keeper match over Game Center turn-based play, where each kick is
 * sent to the other device as text and replayed there. Messages have the form "TYPE>payload".
 * Inside the payload, ':' separates sections and ',' separates kick values, and numbers use
 * invariant culture. A received kick is fired locally, and the sender's ball state at input end is
 * stored so ModifyBallTrajectoryDueToRecievedTurnBasedMultiplayerData can move the local ball onto
 * the sender's path. EnteredTheGoal adds lives from hit circles, CheckLevelStatus takes one life
 * per turn and passes the turn, and GameOver picks the winner by remaining lives. Stage rules from
 * the design data set distance, angle, defenders and circle counts for each difficulty level.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public class GameCenterTurnBasedBeatTheKeeperMode : GameMode
{
	public  const float 			MIN_RANGE_FOR_BEAT_THE_KEEPER_MODE 		= 25f;
	public  const float 			MAX_RANGE_FOR_BEAT_THE_KEEPER_MODE 		= 45f;
	/// <summary>
	/// Cap applied in EnteredTheGoal when hit circles add lives.
	/// </summary>
	public  const int   			MAX_NUMBER_OF_LIVES 					= 5;
	private Player  				winner;
	
	private float   				baseDistance;
	private float   				distanceIncrement;
	private float   				distanceRandomization;
	
	private int     				extraBallCirclesHit 					= 0;
	private int     				goldenBallCirclesHit					= 0;
	/// <summary>
	/// Set when a circle would push lives past the cap; CheckLevelStatus then skips its one-life
	/// deduction once.
	/// </summary>
	private bool    				doesHaveRemainderLife					= false;
	
	private BeatTheKeeperModeDesignData beatTheKeeperModeDesignData;
	/// <summary>
	/// Up to the last three design rules, chosen at random once the difficulty level is past every
	/// rule's range.
	/// </summary>
	public RulesForBeatTheKeeperMode[]  recurringLastRules;
	
	/// <summary>
	/// True when the current level equals the matching rule's EndLevel;
	/// SetCameraDistanceByTheEndOfEachRuleChange then raises baseDistance for later levels.
	/// </summary>
	private bool 					lastLevelOfCurrentRule 					= false;
	/// <summary>
	/// A value of -1 makes MinRange fall back to MIN_RANGE_FOR_BEAT_THE_KEEPER_MODE unless the
	/// design data supplies a positive value.
	/// </summary>
	private float 					minRange 								= -1f;
	private float 					angleLimit 								= ANGLE_LIMIT;
	/// <summary>
	/// False until the first ResetData, so that first call sends no kick message.
	/// </summary>
	private bool 					isInitialized 							= false;
	private bool 					isGameCenterControlViewToBeShown 		= true;
	
	/// <summary>
	/// Filled during flight by CheckTargetCollisions, consumed by EnteredTheGoal, cleared by
	/// ResetData.
	/// </summary>
	private List<ExtraBallCollide>  hitExtraBallCircles 					= new List<ExtraBallCollide>();

	MomentaryBallPhysicsData 		momentaryBallDataAtInputEnd 			= new MomentaryBallPhysicsData();
	/// <summary>
	/// True when the stage came from the other device; GenerateGame then keeps the received kick
	/// angle and camera distance and clears this flag.
	/// </summary>
	bool  							didRecievedGenerationData 				= false;
  
	public GameCenterTurnBasedBeatTheKeeperMode(BeatTheKeeperModeDesignData designData) 
	{
	    beatTheKeeperModeDesignData  			= designData;

		if(beatTheKeeperModeDesignData != null)
		{
			minRange 			= beatTheKeeperModeDesignData.minRange;
			
			// Example: with 5 rules, GetRange(2, 3) keeps the rules at indices 2, 3 and 4; with 3
			// or fewer rules, all are kept. With null design data, recurringLastRules stays null.
			List<RulesForBeatTheKeeperMode> rulesForBeatTheKeeperModeListRecurringLast3 = beatTheKeeperModeDesignData.beatTheKeeperModeRuleList.Count <= 3 
					? beatTheKeeperModeDesignData.beatTheKeeperModeRuleList
					: beatTheKeeperModeDesignData.beatTheKeeperModeRuleList.GetRange(beatTheKeeperModeDesignData.beatTheKeeperModeRuleList.Count-3, 3);
					
			recurringLastRules 	= rulesForBeatTheKeeperModeListRecurringLast3.ToArray();
		}		
	}
	
	public MomentaryBallPhysicsData MomentaryBallDataAtInputEnd
	{
		get
		{
			return momentaryBallDataAtInputEnd;
		} 
	} 
	
	public override bool IsOnline 
	{ 
		get
		{
			return true;
		} 
	}
	
	public bool IsGameCenterControlViewToBeShown 
	{
		get
		{
			return isGameCenterControlViewToBeShown;
		}
		set
		{
			isGameCenterControlViewToBeShown = value;
		} 
	} 
	
	public bool JustRecievedDataForTurnBasedMultiplayer { get; set; }
	
	public float  KickStrength 						{ get; set; }
	
	public Vector3 OriginalDirection 				{ get; set;	}
	
	public Vector3 PositionAtPrecalculate 			{ get; set; }
	
	public Vector3 VelocityAtPrecalculate 			{ get; set; }
	
	public float   SwerveAtPrecalculate 			{ get; set; }
	
	public Player  Winner
	{
		get
		{
			return winner;
		}  
	}
	
	public string WinnerId
	{
		get
		{
			// Equal lives leave winner null in GameOver, which reports as "DRAW".
			return winner != null ? winner.playerId : "DRAW";
		} 
	}
	
	public override float DistanceIncrement
	{
		get
		{
			return distanceIncrement;
		}
	}
	
	public override float MinRange
	{
		get
		{
			// A design minRange of 30 returns 30; 0 or the default -1 returns 25.
			if (minRange > 0f)
			{
				return minRange;
			}                   
			return MIN_RANGE_FOR_BEAT_THE_KEEPER_MODE;
		}
	}
	
	public override float MaxRange
	{
		get
		{
			return MAX_RANGE_FOR_BEAT_THE_KEEPER_MODE;
		} 
	}
	
	public override float AngleLimit
	{
		get
		{
			return angleLimit;
		}
		protected set
		{
			angleLimit = value;
		}
	}
	
	public int ExtraBallCirclesHit
	{
		get
		{
			return extraBallCirclesHit;
		} 
	}
	
	public int GoldenBallCirclesHit
	{
		get
		{
			return goldenBallCirclesHit;
		} 
	}

	/// <summary>
	/// Resets per-match state before a match. isInitialized is cleared so the next ResetData sends
	/// nothing.
	/// </summary>
	public override void InitializeGame()
	{
		JustRecievedDataForTurnBasedMultiplayer = false;

		winner 								= null;
		GameManager.Instance.IsGameOver 	= false;
		
		// Default until StageSettingDueToDifficulty applies a rule's defender count.
		DefenseGenerator.Instance.NumberOfDefenses = 3;
		
		extraBallCirclesHit					= 0;
		goldenBallCirclesHit				= 0;
		
		// The first camera distance is MinRange plus a random part of up to distanceRandomization.
		baseDistance						= MinRange;
		
		isInitialized						= false;
		didRecievedGenerationData			= false;

		BallPhysics.Instance.renderer.material.color = GameManager.Instance.ActivePlayer.color;

		if(isGameCenterControlViewToBeShown)
		{
			GameCenterTurnBasedGUIManager.Instance.FindMatch();
		}
	}
	

	/// <summary>
	/// Only the player holding the turn may kick; otherwise the kick is cancelled. Values from a
	/// locally made kick are kept for the outgoing message, while a replayed kick stores -1
	/// strength.
	/// </summary>
	public override void FireBallToDirectionKINEMATIC(float kickStrength, Vector3 direction, Vector3 originalDirection, ref bool isKickToBeCanceled)
	{
	    if(GameCenterTurnBasedBinding.isCurrentPlayersTurn())
	    { 
			base.FireBallToDirectionKINEMATIC(kickStrength, direction, originalDirection, ref isKickToBeCanceled);

			if(!JustRecievedDataForTurnBasedMultiplayer)
			{
				KickStrength 				= kickStrength;
				OriginalDirection 			= originalDirection; 
			}
			else
			{
				KickStrength 				= -1f;
			}
		}
		else
		{
 			isKickToBeCanceled 		= true;
 		}
 	} 

 	public override void InitializeOnlineTurnBasedGame()
    {
		Debug.LogWarning("InitializeOnlineTurnBasedGame");

		// The opponent receives the randomization map and builds the same extra-ball circles from
		// it.
		SendTurnBasedMultiplayerData((int)TurnBasedMessageType.INITIALIZE_GAME);
	}

	/// <summary>
	/// Members are sent by name and matched by name on the receiving side, so renaming one breaks
	/// matching between the two ends.
	/// </summary>
	private enum TurnBasedMessageType
	{
		INITIALIZE_GAME 			= 0,
	    PLAYER_READY 				= 1,
	    OPPONENT_KICK_ONLY 			= 2,
		GENERATE_STAGE_AND_KICK  	= 3
	}

	/// <summary>
	/// Sends only while holding the turn and not while replaying a received kick, which keeps the
	/// opponent's own kick from being sent back. Example:
	/// "OPPONENT_KICK_ONLY&gt;0.1,0.2,0.97,30,1.5:" followed by the ball data.
	/// </summary>
	public override void SendTurnBasedMultiplayerData(int messageType)
	{
	    if(!GameCenterTurnBasedBinding.isCurrentPlayersTurn())
	    {
	    	return;
	    }
		
		TurnBasedMessageType turnBasedMessageType 	= (TurnBasedMessageType) messageType;
		
		if(!JustRecievedDataForTurnBasedMultiplayer)
		{
			// The receiver splits on '>' first, so the enum name must come before it.
			string sendingMessage = string.Empty + turnBasedMessageType + ">";
			
			if(turnBasedMessageType == TurnBasedMessageType.INITIALIZE_GAME)
			{
				// The receiver reads only section 0, the map; "NO_DATA" fills the second section.
				sendingMessage 	+= ExtraBallCircleGeneratorForBeatTheKeeper.Instance.ResultRandomizationMapString + ":NO_DATA";
				
				GameCenterTurnBasedGUIManager.Instance.PlayTurnAndPassToNextPlayer(sendingMessage);
			}				
			else if(turnBasedMessageType == TurnBasedMessageType.PLAYER_READY)
			{
				sendingMessage 		+= "NO_DATA";
				
				GameCenterTurnBasedGUIManager.Instance.PlayTurnAndPassToNextPlayer(sendingMessage);
			}
			else if(turnBasedMessageType == TurnBasedMessageType.OPPONENT_KICK_ONLY)
			{
				// The order x, y, z, strength, swerve must match the kickValues indices 0 to 4 on
				// the receiving side. Invariant culture keeps '.' as the decimal mark, so ','
				// stays a safe separator.
				sendingMessage 		+= string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4}", OriginalDirection.x, OriginalDirection.y, OriginalDirection.z, KickStrength,
										MouseInputs.Instance.TheInputTrajectory.Swerve)
										+ ":"+ momentaryBallDataAtInputEnd.ToString();
				
				GameCenterTurnBasedGUIManager.Instance.PlayTurnAndPassToNextPlayer(sendingMessage);
			}
			else if(turnBasedMessageType == TurnBasedMessageType.GENERATE_STAGE_AND_KICK)
			{
				// Sections are 0 kick values, 1 ball data, 2 randomization map, 3 camera angle and
				// 4 camera distance. These indices must match the GENERATE_STAGE_AND_KICK branch
				// of HandleTurnbasedDataRecievedFromOtherPlayer.
				sendingMessage 		+= string.Format(CultureInfo.InvariantCulture, "{0},{1},{2},{3},{4}", OriginalDirection.x, OriginalDirection.y, OriginalDirection.z, KickStrength,
										MouseInputs.Instance.TheInputTrajectory.Swerve)
										+ ":"+ momentaryBallDataAtInputEnd.ToString()
										+ ":" + ExtraBallCircleGeneratorForBeatTheKeeper.Instance.ResultRandomizationMapString
										+ ":" + GameManager.Instance.CameraAngle.ToString(CultureInfo.InvariantCulture)
										+ ":" + GameManager.Instance.CameraDistance.ToString(CultureInfo.InvariantCulture);
				
				GameCenterTurnBasedGUIManager.Instance.PlayTurnAndPassToNextPlayer(sendingMessage);
			}
			
			Debug.LogWarning("SENDED>>>" + sendingMessage);
		}
	}
	
	/// <summary>
	/// For a replayed kick, replaces the ball's position, velocity and swerve with the sender's
	/// input-end values, so the flight continues from the sender's recorded state.
	/// </summary>
	public override void ModifyBallTrajectoryDueToRecievedTurnBasedMultiplayerData()
	{
	    if(!GameCenterTurnBasedBinding.isCurrentPlayersTurn())
	    {
	    	return;
	    }
	    
		if(JustRecievedDataForTurnBasedMultiplayer)
		{
			BallPhysics.Instance.transform.position	= PositionAtPrecalculate;
			
			BallPhysics.Instance.Velocity 		    = VelocityAtPrecalculate;
			
			BallPhysics.Instance.Swerve 			    = SwerveAtPrecalculate;
		}
	}
	
	/// <summary>
	/// The stored values go into the next OPPONENT_KICK_ONLY or GENERATE_STAGE_AND_KICK message.
	/// </summary>
	public override void StoreMomentaryBallDataAtInputEnd(Vector3 currentBallPosition, Vector3 ballVelocity, float lastSwerve)
	{
		momentaryBallDataAtInputEnd.position 	= currentBallPosition;
		
		momentaryBallDataAtInputEnd.velocity 	= ballVelocity;
		
		momentaryBallDataAtInputEnd.swerve 		= lastSwerve;
	}
	
	public override void HandleTurnbasedDataRecievedFromOtherPlayer(string dataRecieved)
	{
		// A message with no '>' makes contentsArray[1] throw.
		string[] contentsArray 	= dataRecieved.Split('>');
		
		string messageTypeName	= contentsArray[0];
		
		string content		   	= contentsArray[1];

		Debug.LogWarning("RECIEVED>>>" + dataRecieved);

		// Rebuilds the circles from the received map, then replies PLAYER_READY. The reply goes
		// out only if this device holds the turn.
		if(messageTypeName.Equals(string.Empty + TurnBasedMessageType.INITIALIZE_GAME))
		{
			contentsArray 	= content.Split(':');
			
			Debug.LogWarning(contentsArray[0]);
			
			Debug.LogWarning("TurnBasedMessageType.INITIALIZE_GAME");

			// resultRandomizationMap generation
			didRecievedGenerationData    = true;
			
			ExtraBallCircleGeneratorForBeatTheKeeper
				.Instance.RemoveOldExtraBallCircles();
			
			ExtraBallCircleGeneratorForBeatTheKeeper
				.Instance.ParseStringDataToPopulateResultRandomizationMap(contentsArray[0]);
					
			ExtraBallCircleGeneratorForBeatTheKeeper
				.Instance.GenerateExtaBallCirclesForBeatTheKeeper();
				
			Debug.LogWarning("this.SendTurnBasedMultiplayerData((int)TurnBasedMessageType.PLAYER_READY); 1");	
			
			SendTurnBasedMultiplayerData((int)TurnBasedMessageType.PLAYER_READY);

			Debug.LogWarning("this.SendTurnBasedMultiplayerData((int)TurnBasedMessageType.PLAYER_READY); 2");	
		}
		else if(messageTypeName.Equals(string.Empty + TurnBasedMessageType.PLAYER_READY))
		{
			// The opponent is ready, so leave the menu and place the ball for play.
			GameManager.Instance.IsInMenuMode = false;
			
			BallPhysics.Instance.ResetBallposition();
		}
		else if(messageTypeName.Equals(string.Empty + TurnBasedMessageType.OPPONENT_KICK_ONLY))
		{
			// Swerve is set and the replay flag raised before firing. The sender's input-end state
			// is stored afterwards for ModifyBallTrajectoryDueToRecievedTurnBasedMultiplayerData
			// to apply.
			contentsArray 	= content.Split(':');
			
			string[] kickValues	   	= contentsArray[0].Split(',');
			
			Vector3 normalizedDirection = Vector3.zero;

			normalizedDirection.x		= float.Parse(kickValues[0], CultureInfo.InvariantCulture);
			normalizedDirection.y		= float.Parse(kickValues[1], CultureInfo.InvariantCulture);
			normalizedDirection.z		= float.Parse(kickValues[2], CultureInfo.InvariantCulture);

			float kickStrength 			= float.Parse(kickValues[3], CultureInfo.InvariantCulture);

			float swerve	 			= float.Parse(kickValues[4], CultureInfo.InvariantCulture);

			MomentaryBallPhysicsData receivedBallData 		= new MomentaryBallPhysicsData();
			receivedBallData.Parse(contentsArray[1]);

			BallPhysics.Instance.Swerve 			= swerve;

			JustRecievedDataForTurnBasedMultiplayer = true;
			// The direction is normalized again after parsing the text values.
			BallPhysics.Instance.FireBallToDirection(normalizedDirection.normalized, kickStrength);

			PositionAtPrecalculate 		= receivedBallData.position; 
			VelocityAtPrecalculate 		= receivedBallData.velocity;
			SwerveAtPrecalculate 		= receivedBallData.swerve;			
		}

		else if(messageTypeName.Equals(string.Empty + TurnBasedMessageType.GENERATE_STAGE_AND_KICK))
		{
			// Same kick replay as OPPONENT_KICK_ONLY, plus the stage map and camera values.
			contentsArray 	= content.Split(':');
			
			string[] kickValues		= contentsArray[0].Split(',');
			
			Vector3 normalizedDirection = Vector3.zero;
			
			normalizedDirection.x		= float.Parse(kickValues[0], CultureInfo.InvariantCulture);
			normalizedDirection.y		= float.Parse(kickValues[1], CultureInfo.InvariantCulture);
			normalizedDirection.z		= float.Parse(kickValues[2], CultureInfo.InvariantCulture);
			
			float kickStrength 			= float.Parse(kickValues[3], CultureInfo.InvariantCulture);
			
			float swerve	 			= float.Parse(kickValues[4], CultureInfo.InvariantCulture);
			
			MomentaryBallPhysicsData receivedBallData 		= new MomentaryBallPhysicsData();
			receivedBallData.Parse(contentsArray[1]);
			
			BallPhysics.Instance.Swerve 			= swerve;
			
			JustRecievedDataForTurnBasedMultiplayer = true;
			
			BallPhysics.Instance.FireBallToDirection(normalizedDirection.normalized, kickStrength);
			
			PositionAtPrecalculate 		= receivedBallData.position; 
			VelocityAtPrecalculate 		= receivedBallData.velocity;
			SwerveAtPrecalculate 		= receivedBallData.swerve;			
			
			
			ExtraBallCircleGeneratorForBeatTheKeeper
					.Instance.ParseStringDataToPopulateResultRandomizationMap(contentsArray[2]);
					
			// Setting didRecievedGenerationData below keeps GenerateGame from overwriting these
			// camera values with a random distance.
			GameManager.Instance.CameraAngle 			= float.Parse(contentsArray[3], CultureInfo.InvariantCulture);
			GameManager.Instance.CameraDistance 		= float.Parse(contentsArray[4], CultureInfo.InvariantCulture);
			
			didRecievedGenerationData   				= true;
		}
	}
	
	/// <summary>
	/// Ignored after game over. Each hit circle adds its ExtraLifeCount, capped at 5. Example: 4
	/// lives plus a 2-life circle gives 5 and sets doesHaveRemainderLife.
	/// </summary>
	public override void EnteredTheGoal(Vector3 hitPoint)
	{
		if(GameManager.Instance.IsGameOver)
		{
			return ;
		}
		
		GameManager.Instance.NumberOfGoals++;
		
		ExtraBallCollide extraBallCollide 		= null;

		doesHaveRemainderLife					= false;

		foreach(var circle 						in hitExtraBallCircles)
		{
			extraBallCollide 					= circle;
			
			if(GameManager.Instance.NumberOfLives + extraBallCollide.ExtraLifeCount > MAX_NUMBER_OF_LIVES)
			{
				GameManager.Instance.NumberOfLives 	= MAX_NUMBER_OF_LIVES;
				doesHaveRemainderLife 				= true;
			}
			else
			{
				GameManager.Instance.NumberOfLives 	+= extraBallCollide.ExtraLifeCount;
			}
			
			// A circle worth 2 lives counts as golden; any other count is tallied as an extra
			// ball.
			if(circle.ExtraLifeCount == 2)
			{
				goldenBallCirclesHit++;
			}
			else
			{
				extraBallCirclesHit++;
			}
		}
		
		GameManager.Instance.MaxCameraDistance 								= GameManager.Instance.CameraDistance;
		
		SpectatorsBehaviours.Instance.AnimationPace 						= SpectatorsBehaviours.SpectatorAnimationPace.FAST;

		AudioManager.Instance.PlayBackgroundAudioClip("GoalCheer");
		
		InGamePanels.Instance.StartGoalOrMissIndicatorAnimation(hitPoint, true);
		
		InGamePanels.Instance.StartGoalAnimation();
		
		// GUIAnimationEnded removes this subscription when the animation ends.
		InGamePanels.Instance.GUIAnimationEnded 							+= GUIAnimationEnded;
	}
	
	public override void MissedTheGoal()
	{
		InGamePanels.Instance.StartMissAnimation();
		
		InGamePanels.Instance.GUIAnimationEnded 							+= GUIAnimationEnded;
		
		AudioManager.Instance.PlayBackgroundAudioClip("MissBoo");
	}

	public override void SavedByTheKeeper()
	{
		InGamePanels.Instance.StartSavedAnimation();
		
		InGamePanels.Instance.GUIAnimationEnded 							+= GUIAnimationEnded;
		
		AudioManager.Instance.PlayBackgroundAudioClip("MissBoo");
	}

	/// <summary>
	/// Unlike the other outcome handlers, this one subscribes nothing to GUIAnimationEnded.
	/// </summary>
	public override void BallDeflectedBackAtPost()
	{
		InGamePanels.Instance.StartMissAnimation();
		
		AudioManager.Instance.PlayBackgroundAudioClip("MissBoo");
	}
	
	public override void DrawInGameGUI()
	{
		// The left side shows player 1's lives and the right side shows player 2's.
		InGamePanels.Instance.DrawLifeOnLeft(1);
		
		InGamePanels.Instance.DrawLifeOnRight(2);
		
		InGamePanels.Instance.DrawDistance();
		
		InGamePanels.Instance.DrawStage();
		
		GameCenterTurnBasedGUIManager.Instance.DrawGUI();
	}
	
	/// <summary>
	/// Each turn costs one life unless a goal hit the life cap. Player 1 at 0 ends the game only if
	/// player 2 has more than 1 life. Player 2 at 0 ends it, and so does player 2 finishing with
	/// player 1 at 0. Otherwise the turn passes, and a level completes once all players have
	/// played.
	/// </summary>
	public override void CheckLevelStatus()
	{
		if(!doesHaveRemainderLife)
		{
			GameManager.Instance.NumberOfLives--;
		}
		
		doesHaveRemainderLife					= false;
		
		if(GameManager.Instance.NumberOfLives == 0)
		{
			// Example: player 1 drops to 0 while player 2 has 1 life; the game continues so player
			// 2 takes a turn.
			if(GameManager.Instance.ActivePlayer.index == 1)
			{
				if(GameManager.Instance.players[2].numberOfLives > 1)
				{
					GameOver();
					return;
				}
			}
			else if(GameManager.Instance.ActivePlayer.index == 2)
			{
				GameOver();
				return;
			}
		}
		else if(GameManager.Instance.ActivePlayer.index == 2 &&
                GameManager.Instance.players[1].numberOfLives == 0)
		{
		    GameOver();
		    return;
		}
		
		// After player 1's turn, every generated circle is Reset before the turn passes to player
		// 2.
		if(GameManager.Instance.ActivePlayer.index == 1)
		{
		    // reset extraballcircle shown data
	    	foreach(ExtraBallCollide extraBallCollide 					in ExtraBallCircleGeneratorForBeatTheKeeper.Instance.GeneratedExtraBallCircles)
	    	{
	    		extraBallCollide.Reset();
	    	}
	    	
		}
		
		GameManager.Instance.ActivePlayer.playedTheTurn 	= true;
		
		GameManager.Instance.SwitchToNextPlayer();
		
		if(GameManager.Instance.DidAllPlayersEndTheirTurns())
		{
			LevelCompleted();
		}
	}
	
	/// <summary>
	/// Clears the played flags and raises the difficulty by one before generating the next level.
	/// </summary>
	public override void LevelCompleted()
	{
		GameManager.Instance.SetAllPlayersPlayedTurnStatus(false);
		
		doesHaveRemainderLife = false;
		
		GameManager.Instance.GameDifficultyLevel++;
		
		GameManager.Instance.GenerateLevel(GameManager.Instance.GameDifficultyLevel);
	}
	
	public override void GameOver()
	{
		winner = null;          // there is a case that both player do not have extraballcircles in beatthekeeper mode
	
		// More lives wins. Example: 3 against 1 gives player 1.
		if(GameManager.Instance.players[1].numberOfLives != GameManager.Instance.players[2].numberOfLives)
	        winner = GameManager.Instance.players[1].numberOfLives > GameManager.Instance.players[2].numberOfLives ? GameManager.Instance.players[1] : GameManager.Instance.players[2];
		
		GameManager.Instance.IsGameOver = true;
		
		InGamePanels.Instance.StartGameOverAnimation();
		
		InGamePanels.Instance.GUIAnimationEnded 							+= GUIAnimationEnded;
	}
	
	/// <summary>
	/// Unsubscribes after any animation, so each subscription handles exactly one animation end.
	/// Only the game-over animation switches to the turn-based game-over menu.
	/// </summary>
	public void GUIAnimationEnded(object sender, AnimationType animationType)
	{
		if(animationType == AnimationType.GameoverAnimation)
		{		   
			GameMenuPanels.Instance.MenuToChange 		= GameMenuPanels.MenuMode.GameOverForTurnbasedMultiplayer;
		
			GameManager.Instance.IsInMenuMode 			= true;
		}

		InGamePanels.Instance.GUIAnimationEnded 					-= GUIAnimationEnded;
	}
	
	/// <summary>
	/// Sends the finished kick before state is cleared. Player 1 also sends the stage, while player
	/// 2 sends only the kick. The replay flag is cleared only after the send, so a replayed kick is
	/// never sent back.
	/// </summary>
	public override void ResetData()
	{
		if(isInitialized)
		{
			if(GameManager.Instance.ActivePlayer.index == 1)
			{
				SendTurnBasedMultiplayerData((int)TurnBasedMessageType.GENERATE_STAGE_AND_KICK);
			}
			else
			{
				SendTurnBasedMultiplayerData((int)TurnBasedMessageType.OPPONENT_KICK_ONLY);
			}
		}
		
		isInitialized 				= true;
		
		Debug.LogWarning("GameCenterTurnBasedBeatTheKeeperMode::ResetData");
		
		hitExtraBallCircles.Clear();
		
		DefenseGenerator.Instance.SwitchAllPlayersToIdlePose();
		
		GoalKeeperBehaviour.Instance.ResetAnimationState();

		JustRecievedDataForTurnBasedMultiplayer = false;

		base.ResetData();
	}
	
	public override void CheckForCollisions(Ray ray, float rayLength)
	{
		CheckTargetCollisions(ray, rayLength);
	}
	
	/// <summary>
	/// Casts the ray against each generated circle's collider. A circle whose trigger reports
	/// success is recorded and marked for disabling after its animation.
	/// </summary>
	void CheckTargetCollisions(Ray ray, float rayLength)
	{
		List<ExtraBallCollide> 		extraBallCollideList 	= ExtraBallCircleGeneratorForBeatTheKeeper.Instance.GeneratedExtraBallCircles;
		
		RaycastHit hit;

		foreach(ExtraBallCollide    extraBallCollide 		in extraBallCollideList)
		{
			if(extraBallCollide.collider.Raycast(ray, out hit, rayLength))
			{
				bool collideSuccess 	= false;
				
				extraBallCollide.OnMyTriggerEnter(ray, BallPhysics.Instance.collider, hit, out collideSuccess);
				
				if(collideSuccess)
				{
					Debug.LogWarning("extraBallCollide.name = " + extraBallCollide.name);
					
					hitExtraBallCircles.Add(extraBallCollide);

					extraBallCollide.IsToBeDisabledAfterAnimation = true;
				}
			}
		}
	}
	
	/// <summary>
	/// The stage rule is applied first because the camera distance uses its randomization and
	/// last-level flag. Kick angle and distance are generated locally only when none were received,
	/// and the flag is then cleared for the next level.
	/// </summary>
	public override void GenerateGame(int difficultyLevel)
	{
		Debug.LogWarning("GameCenterTurnBasedBeatTheKeeperMode::GenerateGame:" + didRecievedGenerationData );
		
		StageSettingDueToDifficulty(difficultyLevel);
		
		if(!didRecievedGenerationData)
		{
			GameManager.Instance.SetKickAngle(difficultyLevel);
			
			SetCameraDistanceByTheEndOfEachRuleChange(difficultyLevel);
		}
		
		GameManager.Instance.SetKickPoint();
		
		DefenseGenerator.Instance.GenerateDefenseForBeatTheKeeperGame(difficultyLevel);

		ExtraBallCircleGeneratorForBeatTheKeeper
			.Instance.SetExtraBallCirclePopupZoneDueToKeeperPosition();
		
		ExtraBallCircleGeneratorForBeatTheKeeper
			.Instance.GenerateExtaBallCirclesForBeatTheKeeper();
		
		didRecievedGenerationData 						= false;
	}

	public void SetCameraDistanceByTheEndOfEachRuleChange(int difficultyLevel)
	{
		// Reseeds Unity's global random generator from the current clock ticks.
		UnityEngine.Random.seed 							= (int) DateTime.Now.Ticks;
		
		float randomComponent 					= UnityEngine.Random.value * distanceRandomization;
		
		// Example: base 25, randomization 4 and a random value of 0.5 give a distance of 27.
		GameManager.Instance.CameraDistance 	= baseDistance + randomComponent;
		
		if(lastLevelOfCurrentRule)
		{
			baseDistance += DistanceIncrement;
		}
	}
	
	/// <summary>
	/// The first rule whose levels contain the difficulty sets the stage. With null design data
	/// nothing changes except that lastLevelOfCurrentRule is cleared.
	/// </summary>
	public void StageSettingDueToDifficulty(int difficultyLevel)
	{
		lastLevelOfCurrentRule			= false;

		if(beatTheKeeperModeDesignData == null)
		{
			return;
		}
		
		bool isFound 					= false;
		
		foreach(var rule 	in beatTheKeeperModeDesignData.beatTheKeeperModeRuleList)
		{
			if(rule.levels.IsInLevel(difficultyLevel))
			{
				distanceIncrement 										= rule.distanceIncrement;
				distanceRandomization 									= rule.distanceRandomization;
				angleLimit 												= rule.angleLimit;
				DefenseGenerator.Instance.NumberOfDefenses 				= rule.numberOfDefenses;
				ExtraBallCircleGeneratorForBeatTheKeeper.Instance.CountOfActiveExtraBalls 	= rule.countOfExtraBalls;
				ExtraBallCircleGeneratorForBeatTheKeeper.Instance.CountOfActiveExtraGoldBalls = rule.countOfGoldBalls;
				isFound 												= true;
								
				if(rule.levels.EndLevel == difficultyLevel)
				{
					lastLevelOfCurrentRule 								= true;
				}

				break;
			}
		}
		
		if(!isFound)
		{
			UnityEngine.Random.seed = (int) DateTime.Now.Ticks;
						
			// Subtracting 0.00001 keeps the index below Length even when the random value is 1.
			// Example: with Length 3, 1 × 2.99999 truncates to index 2.
			int indexOfLastRepeatingDataset = (int) (UnityEngine.Random.value * (recurringLastRules.Length - 0.00001f));
			
			RulesForBeatTheKeeperMode recurringLastRule = recurringLastRules[indexOfLastRepeatingDataset];
			
			distanceIncrement 										= recurringLastRule.distanceIncrement;
			distanceRandomization 									= recurringLastRule.distanceRandomization;
			angleLimit 												= recurringLastRule.angleLimit;
			DefenseGenerator.Instance.NumberOfDefenses 				= recurringLastRule.numberOfDefenses;
			ExtraBallCircleGeneratorForBeatTheKeeper.Instance.CountOfActiveExtraBalls 	= recurringLastRule.countOfExtraBalls;
			ExtraBallCircleGeneratorForBeatTheKeeper.Instance.CountOfActiveExtraGoldBalls = recurringLastRule.countOfGoldBalls;
		}
	}
}
