using System;
using GooglePlayGames.BasicApi;
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
    /// <summary>
    /// Interface for the native client implementation.  This will wrap
    /// one GCOREApiClient along with the GamesClient and TokenClient.
    /// 
    /// This handles queueing of UI events, as well as dispatching for
    /// the callbacks.
    /// 
    /// For more information on the API and what each method does, see
    /// the documentation or source code for the gcore client library
    /// </summary>
    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient(string playerId, bool reset);

        /// <summary>
        /// The callback pairs a status code with the stats, so check the status before using the
        /// stats. The call works on the native client pointer passed in.
        /// </summary>
        void GetPlayerStats(IntPtr apiClientPtr,
                        Action<CommonStatusCodes, PlayerStats> callback);
    }
}
