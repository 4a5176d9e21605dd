// Stand-in for Apple's Game Center turn-based service, not the real service: one match between the local player and one remote participant.
using System;

public static class GameCenterTurnBasedBinding
{
	// Raised when a match is found, with its match data (empty for a new match).
	public static event Action<string> matchFoundEvent;

	// Raised when the turn comes to the local player, with the match data.
	public static event Action<string> turnReceivedEvent;

	private static bool isLocalPlayersTurn;

	// Finds a two-player match: a new one, with the local player to move.
	public static void findMatch()
	{
		isLocalPlayersTurn 	= true;

		if(matchFoundEvent != null)
		{
			matchFoundEvent(string.Empty);
		}
	}

	public static bool isCurrentPlayersTurn()
	{
		return isLocalPlayersTurn;
	}

	// Ends the local player's turn with the given match data; the remote participant is to move.
	public static void endTurnWithNextParticipant(string data)
	{
		isLocalPlayersTurn 	= false;
	}

	// The remote participant plays its turn with the given match data and hands the turn back.
	public static void PlayRemoteTurn(string data)
	{
		isLocalPlayersTurn 	= true;

		if(turnReceivedEvent != null)
		{
			turnReceivedEvent(data);
		}
	}
}
