// Stand-in for the Google Play Games plug-in (sign-in and leaderboards; no server here): sign-in asks
// on the console and `y` signs in for good; reported scores are kept per board and shown on the console.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; private set; }
		readonly Dictionary<string, List<long>> boards = new Dictionary<string, List<long>>();

		public static void Activate() => Social.Active = Instance = new PlayGamesPlatform();

		public ILocalUser localUser => this;
		public bool authenticated { get; private set; }

		public void Authenticate(Action<bool> _callback) {
			Console.WriteLine("[play games] Sign in? (y/n)");
			authenticated = Console.ReadLine()?.Trim() == "y";
			_callback(authenticated);
		}

		public void ReportScore(long _score, string _board, Action<bool> _callback) {
			if (!boards.ContainsKey(_board)) boards[_board] = new List<long>();
			boards[_board].Add(_score);
			Console.WriteLine("[play games] score " + _score + " reported to " + _board);
			_callback(true);
		}

		public void ShowLeaderboardUI(string _board) {
			IEnumerable<long> scores = boards.ContainsKey(_board) ? boards[_board].OrderByDescending(s => s) : Enumerable.Empty<long>();
			Console.WriteLine("[play games] leaderboard " + _board + ": " + string.Join(", ", scores));
		}
	}
}
