using System;

namespace LANTALOR.Net.Utilities
{
    /// <summary>
    /// The coding of Support\Product.cfg is not part of these sources. Both calls throw, so no
    /// product limits are read or written through here; ProductPreferences keeps its limits at 0.
    /// </summary>
    public static class Encryption
    {
        public static string Decrypt(string text)
        {
            throw new NotSupportedException("Decoding the product configuration is not supported.");
        }

        public static string Encrypt(string text)
        {
            throw new NotSupportedException("Encoding the product configuration is not supported.");
        }
    }
}
