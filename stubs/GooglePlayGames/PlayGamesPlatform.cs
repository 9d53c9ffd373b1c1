// Stand-in for the Google Play Games plugin, a sign-in service that is not rebuilt here. It signs in
// the player that PLAY_GAMES_ACCOUNT names and fails, as on a phone with no account, where that is
// unset; it keeps the best score each player reported to each leaderboard while signed in, and its
// UI calls print what they would show.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser
	{
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		readonly Dictionary<string, Dictionary<string, long>> boards = new Dictionary<string, Dictionary<string, long>>();
		string player;

		public static PlayGamesPlatform Activate()
		{
			Social.Active = Instance;
			return Instance;
		}

		public ILocalUser localUser => this;

		public void Authenticate(Action<bool> callback)
		{
			string account = Environment.GetEnvironmentVariable("PLAY_GAMES_ACCOUNT");
			player = string.IsNullOrEmpty(account) ? null : account;
			if (DebugLogEnabled)
				Debug.Log(player == null ? "play games: no account on this device" : "play games: signed in as " + player);
			callback(player != null);
		}

		public void SignOut()
		{
			player = null;
		}

		public void ReportScore(long score, string board, Action<bool> callback)
		{
			if (player != null) {
				if (!boards.TryGetValue(board, out Dictionary<string, long> scores))
					boards[board] = scores = new Dictionary<string, long>();
				scores[player] = Math.Max(score, scores.GetValueOrDefault(player, long.MinValue));
			}
			callback(player != null);
		}

		public void ShowLeaderboardUI(string board)
		{
			if (player == null) {
				Debug.Log("leaderboard " + board + ": not signed in");
				return;
			}
			Debug.Log("leaderboard " + board);
			foreach (KeyValuePair<string, long> entry in boards.GetValueOrDefault(board, new Dictionary<string, long>()).OrderByDescending(e => e.Value))
				Debug.Log("  " + entry.Key + " " + entry.Value);
		}

		public void ShowAchievementsUI()
		{
			Debug.Log(player == null ? "achievements: not signed in" : "achievements: none unlocked");
		}
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
	}

	public class TurnBasedMatch
	{
	}
}

namespace GooglePlayGames.BasicApi.Quests
{
	public interface IQuest
	{
	}
}
