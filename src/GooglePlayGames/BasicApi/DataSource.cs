/*
 * Two-value choice between cache-or-network reads and network-only reads.
 */
namespace GooglePlayGames.BasicApi
{
    public enum DataSource
    {
        ReadCacheOrNetwork,

        ReadNetworkOnly
    }
}
