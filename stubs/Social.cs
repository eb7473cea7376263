// Stand-in for Unity's Social API (UnityEngine.Social and UnityEngine.SocialPlatforms): the calls go
// to the active platform, which Play Games' stand-in sets.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public static class Social {
		public static ISocialPlatform Active;

		public static ILocalUser localUser {
			get { return Active.localUser; }
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			Active.ReportScore(score, board, callback);
		}

		public static void ShowLeaderboardUI() {
			Active.ShowLeaderboardUI();
		}
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }

		void ReportScore(long score, string board, Action<bool> callback);

		void ShowLeaderboardUI();
	}
}

namespace UnityEngine.SocialPlatforms.GameCenter {
	/// <summary>
	/// Empty: it only lets Social2.cs's using of this namespace compile.
	/// </summary>
	public static class GameCenterPlatform {
	}
}
