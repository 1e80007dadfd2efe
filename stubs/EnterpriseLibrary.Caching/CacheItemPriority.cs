// Stands in for Enterprise Library's Microsoft.Practices.EnterpriseLibrary.Caching.CacheItemPriority:
// the only priority the code passes is Normal.
namespace Microsoft.Practices.EnterpriseLibrary.Caching
{
    public enum CacheItemPriority
    {
        Normal = 2
    }
}
