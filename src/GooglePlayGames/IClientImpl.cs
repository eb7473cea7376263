/*
 * Factory contract producing a platform configuration and a token client, optionally reset.
 */
using GooglePlayGames.Native.PInvoke;

namespace GooglePlayGames
{
    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient(bool reset);
    }
}
