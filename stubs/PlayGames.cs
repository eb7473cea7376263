// Stand-in for Play Games (GooglePlayGames and the Android types its interfaces name): no network;
// sign-in always succeeds, and scores are kept in memory for the run.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
	public class PlayGamesPlatform : ISocialPlatform, ILocalUser {
		readonly Dictionary<string, List<long>> scores = new Dictionary<string, List<long>>();
		bool signedIn;

		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public static void Activate() {
			Social.Active = Instance;
		}

		public ILocalUser localUser {
			get { return this; }
		}

		public void Authenticate(Action<bool> callback) {
			signedIn = true;
			Console.WriteLine("Play Games: signed in");
			// The callback runs before Authenticate returns, whereas Play Games calls it later,
			// after its sign-in flow.
			callback(true);
		}

		public void ReportScore(long score, string board, Action<bool> callback) {
			if (!signedIn) {
				callback(false);
				return;
			}
			if (!scores.ContainsKey(board))
				scores[board] = new List<long>();
			scores[board].Add(score);
			Console.WriteLine($"Play Games: score {score} reported to {board}");
			callback(true);
		}

		public void ShowLeaderboardUI() {
			Console.WriteLine("Play Games: leaderboards");
			foreach (KeyValuePair<string, List<long>> board in scores)
				Console.WriteLine($"  {board.Key}: {string.Join(", ", board.Value)}");
		}

		public void SignOut() {
			signedIn = false;
			Console.WriteLine("Play Games: signed out");
		}

		internal void Reset() {
			signedIn = false;
			scores.Clear();
		}
	}
}

namespace GooglePlayGames.Native.PInvoke {
	public class PlatformConfiguration {
	}
}

namespace Com.Google.Android.Gms.Common.Api {
	public class Status {
	}
}
