// Stand-in for UnityEngine's Social API: it passes every call to Social.Active, which the platform's
// Activate sets (GooglePlayGames.PlayGamesPlatform here).
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		bool authenticated { get; }
		void Authenticate(Action<bool> _callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long _score, string _board, Action<bool> _callback);
	}
}

namespace UnityEngine {
	public static class Social {
		public static ISocialPlatform Active;
		public static ILocalUser localUser => Active.localUser;
		public static void ReportScore(long _score, string _board, Action<bool> _callback) => Active.ReportScore(_score, _board, _callback);
	}
}
