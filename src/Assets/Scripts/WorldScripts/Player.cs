/*
 * A plain per-player record of identity, colour, score counters, lives and remaining time. The
 * parameterless constructor gives a white player with no id.
 */
using UnityEngine;

public class Player {
	
	public Color 	color;
	public string 	playerId;
	public int 		index;	//ordinal number of player (0,1,2,3..) [AttackTeamPlayer's index is always 0]
	
	public int 		numberOfKicks;
	public int 		numberOfGoals;	
	public int 		totalPoints;
	public int 		numberOfLives;
	public float 	timeLeft;
	
	public int 		extraBallCirclesHit;
	public int 		goldenBallCirclesHit;
	
	public bool		playedTheTurn;

	public Player() : this(Color.white, null){
	}	
	
	public Player(Color playerColor, string id){		
		color = playerColor;
		playerId = id;
		
		// -1 marks a player with no ordinal yet, since valid ordinals start at 0.
		index = -1;
			
		numberOfKicks = 0;
		numberOfGoals = 0;	
		totalPoints = 0;
		numberOfLives = 0;
		timeLeft = 0.0f;
		
		extraBallCirclesHit = 0;
		goldenBallCirclesHit = 0;
		
		playedTheTurn = false;
	}	
}
