/*
 * Internal interface for account tokens. The email is available directly or through a status
 * callback, while the ID token arrives only through a callback.
 */
using GooglePlayGames.BasicApi;
using System;

namespace GooglePlayGames
{
    internal interface TokenClient
    {
        string GetEmail();

        void GetEmail(Action<CommonStatusCodes, string> callback);

        string GetAccessToken();

        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        void SetRationale(string rationale);
    }
}
