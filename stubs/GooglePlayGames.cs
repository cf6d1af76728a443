// Stand-in for Google Play Games (GooglePlayGames): activation does nothing, the leaderboard is said on the
// console; the empty types are here only so that src/GooglePlayGames compiles.
using System;

namespace GooglePlayGames {
	public class PlayGamesClientConfiguration {
		public class Builder {
			public PlayGamesClientConfiguration Build() {
				return new PlayGamesClientConfiguration();
			}
		}
	}

	public class PlayGamesPlatform {
		public static bool DebugLogEnabled;
		public static PlayGamesPlatform Instance { get; } = new PlayGamesPlatform();

		public static void InitializeInstance(PlayGamesClientConfiguration configuration) {
		}

		public static void Activate() {
		}

		public void ShowLeaderboardUI(string leaderboardId) {
			Console.WriteLine("PlayGamesPlatform.ShowLeaderboardUI " + leaderboardId);
		}
	}
}

namespace GooglePlayGames.BasicApi {
	public enum CommonStatusCodes { }

	public enum ResponseStatus { }

	public class PlayerStats {
	}
}

namespace GooglePlayGames.BasicApi.Events {
	public interface IEvent {
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer {
	public class Invitation {
	}

	public class TurnBasedMatch {
	}
}

namespace GooglePlayGames.BasicApi.Nearby {
	public struct EndpointDetails {
	}
}

namespace GooglePlayGames.Native.PInvoke {
	public class PlatformConfiguration {
	}
}
