using UnityEngine;

/// <summary>
/// The ten best scores of each game mode, kept in the player prefs.
/// </summary>
public static class HighScoreData {

	const int NUMBER_OF_HIGH_SCORES = 10;

	static GameManager.GameType currentHighScoreGameMode = GameManager.GameType.THE_TARGET_MODE;

	public static GameManager.GameType CurrentHighScoreGameMode {
		get {
			return currentHighScoreGameMode;
		}
	}

	public static string[] UpdatedHighScores { get; private set; }

	/// <summary>
	/// Puts the score in its place in the list of the mode, the highest first, and saves the list.
	/// </summary>
	public static void UpdateHighScoreList(GameManager.GameType gameType, int score)
	{
		int count = PlayerPrefs.GetInt(CountKey(gameType), 0);

		int place = count;
		while (place > 0 && PlayerPrefs.GetInt(ScoreKey(gameType, place - 1), 0) < score)
		{
			place--;
		}

		if (place >= NUMBER_OF_HIGH_SCORES)
			return;

		if (count < NUMBER_OF_HIGH_SCORES)
		{
			count++;
		}

		// Move the lower scores one place down.
		for (int i = count - 1; i > place; i--)
		{
			PlayerPrefs.SetInt(ScoreKey(gameType, i), PlayerPrefs.GetInt(ScoreKey(gameType, i - 1), 0));
		}

		PlayerPrefs.SetInt(ScoreKey(gameType, place), score);
		PlayerPrefs.SetInt(CountKey(gameType), count);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Makes the mode the one shown and loads its list.
	/// </summary>
	public static void UpdateHighScores(GameManager.GameType gameType)
	{
		currentHighScoreGameMode = gameType;

		string[] highScores = new string[PlayerPrefs.GetInt(CountKey(gameType), 0)];
		for (int i = 0; i < highScores.Length; i++)
		{
			highScores[i] = string.Empty + PlayerPrefs.GetInt(ScoreKey(gameType, i), 0);
		}

		UpdatedHighScores = highScores;
	}

	static string CountKey(GameManager.GameType gameType)
	{
		return "HighScoreCount_" + gameType;
	}

	static string ScoreKey(GameManager.GameType gameType, int place)
	{
		return "HighScore_" + gameType + "_" + place;
	}
}
