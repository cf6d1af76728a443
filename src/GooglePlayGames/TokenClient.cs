/*
 * Declares a progress-report delegate with a completion callback, and a token client giving email,
 * access token and ID token, some through callbacks.
 */
using System;
using GooglePlayGames.BasicApi;

namespace GooglePlayGames
{
    internal delegate void ReportProgress (string id, double progress, 
                                           Action<bool> callback);

    internal interface TokenClient
    {
        string GetEmail();
        void GetEmail(Action<CommonStatusCodes, string> callback);
        string GetAccessToken();
        void GetIdToken(string serverClientId, Action<string> idTokenCallback);
        void SetRationale(string rationale);
    }
}
