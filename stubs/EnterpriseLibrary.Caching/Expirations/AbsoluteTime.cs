// Stands in for Enterprise Library's Microsoft.Practices.EnterpriseLibrary.Caching.Expirations.AbsoluteTime:
// an item expires at a fixed time, counted from when the expiration is made.
using System;

namespace Microsoft.Practices.EnterpriseLibrary.Caching.Expirations
{
    public class AbsoluteTime
    {
        public AbsoluteTime(TimeSpan timeFromNow)
        {
            AbsoluteExpirationTime = DateTime.Now + timeFromNow;
        }

        internal DateTime AbsoluteExpirationTime { get; private set; }
    }
}
