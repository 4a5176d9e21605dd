/*
 * Bridges Game Center's turn-based binding and the active game mode. The static constructor
 * subscribes two static handlers once for the type. A match found with no data on the local
 * player's turn only raises a flag on the singleton, and the next Update runs
 * InitializeOnlineTurnBasedGame. A received turn that carries data on the local player's turn goes
 * straight to the game mode. DrawGUI calls GUI.Label, so it must be called during OnGUI.
 */
using UnityEngine;

public class GameCenterTurnBasedGUIManager : Base.SingletonBehaviour<GameCenterTurnBasedGUIManager>
{
	private Rect 					turnLabelRect 							= new Rect(312f, 20f, 400f, 40f);

	private bool 					isNewMatchToBeInitialized 				= false;

	// Game Center reports to the manager of the running scene, once per application.
	static GameCenterTurnBasedGUIManager()
	{
		GameCenterTurnBasedBinding.matchFoundEvent 		+= OnMatchFound;

		GameCenterTurnBasedBinding.turnReceivedEvent 	+= OnTurnReceived;
	}

	public void FindMatch()
	{
		GameCenterTurnBasedBinding.findMatch();
	}

	public void PlayTurnAndPassToNextPlayer(string data)
	{
		GameCenterTurnBasedBinding.endTurnWithNextParticipant(data);
	}

	public void DrawGUI()
	{
		string turnText = GameCenterTurnBasedBinding.isCurrentPlayersTurn() ? "YOUR TURN" : "OPPONENT'S TURN";

		GUI.Label(turnLabelRect, new GUIContent(turnText), InGamePanels.Instance.GuiSkin.FindStyle("MessageLabelStyle"));
	}

	// A new match is initialized in the frame after it is found, once its stage is generated.
	private void Update()
	{
		if(isNewMatchToBeInitialized)
		{
			isNewMatchToBeInitialized = false;

			GameManager.Instance.ActiveGameMode.InitializeOnlineTurnBasedGame();
		}
	}

	private static void OnMatchFound(string matchData)
	{
		if(GameCenterTurnBasedBinding.isCurrentPlayersTurn() && string.IsNullOrEmpty(matchData))
		{
			Instance.isNewMatchToBeInitialized = true;
		}
	}

	private static void OnTurnReceived(string matchData)
	{
		// Empty data means there is no move to apply; a match found without data is handled by
		// OnMatchFound instead.
		if(GameCenterTurnBasedBinding.isCurrentPlayersTurn() && !string.IsNullOrEmpty(matchData))
		{
			GameManager.Instance.ActiveGameMode.HandleTurnbasedDataRecievedFromOtherPlayer(matchData);
		}
	}
}
