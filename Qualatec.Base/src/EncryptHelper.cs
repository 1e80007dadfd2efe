using System;

namespace Qualatec.Base.Common
{
    /// <summary>
    /// Serves only the licence check (VersionLimit). No decoder is written: every licence is
    /// refused, so the program runs as the trial.
    /// </summary>
    public static class EncryptHelper
    {
        public static string Decode(string source, string key)
        {
            throw new NotSupportedException("Licence decoding is not available: this build runs as the trial.");
        }
    }
}
