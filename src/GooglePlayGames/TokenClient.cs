/*
 * Contract for reading account email and tokens, where the ID token arrives asynchronously through
 * a callback.
 */
using System;

namespace GooglePlayGames
{
    internal interface TokenClient
    {
        string GetEmail();

        string GetAccessToken();

        void GetIdToken(String serverClientId, Action<String> idTokenCallback);

        void SetRationale(string rationale);
    }
}
