// Stands in for Enterprise Library's caching block factory Microsoft.Practices.EnterpriseLibrary.Caching.CacheFactory:
// GetCacheManager() hands out the one default cache manager, as the block does without configuration names.
namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public static class CacheFactory
    {
        private static readonly CacheManager defaultManager = new CacheManager();

        public static CacheManager GetCacheManager()
        {
            return defaultManager;
        }
    }
}
