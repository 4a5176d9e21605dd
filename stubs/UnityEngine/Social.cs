// Stand-in for Unity's Social API (not the real leaderboard service): there are no scores.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public static class Social {
		public static void LoadScores(string leaderboardID, Action<IScore[]> callback) {
			callback(new IScore[0]);
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface IScore {
		string formattedValue { get; }
	}
}
