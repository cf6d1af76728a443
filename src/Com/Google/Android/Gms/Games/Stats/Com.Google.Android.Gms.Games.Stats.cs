/*
 * Declares a player-stats loader whose loadPlayerStats takes an API client and a flag and returns
 * a pending result, plus a result type exposing PlayerStats.
 */
namespace Com.Google.Android.Gms.Games.Stats {
    using UnityEngine;

    public interface Stats {
    /* methods */
        Com.Google.Android.Gms.Common.Api.PendingResult<Com.Google.Android.Gms.Games.Stats.Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
    }

    public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
    {
    /* methods */
        PlayerStats getPlayerStats();
    }

}
