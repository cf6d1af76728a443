// Stand-in for the Play services bindings (Com.Google.Android.Gms): empty types, only so that src/Com compiles.
namespace Com.Google.Android.Gms.Common.Api {
	public class Status {
	}

	public class PendingResult<R> {
	}

	public class GoogleApiClient {
	}
}

namespace Com.Google.Android.Gms.Games.Stats {
	public class Stats_LoadPlayerStatsResultObject {
	}

	public class PlayerStats {
	}
}
