using FendeNor.Utils;

namespace ZenbeDor.Common
{
    /// <summary>
    /// Keeps secrets such as the SMTP password protected for the current user; empty text stays
    /// empty.
    /// </summary>
    public class Crypter
    {
        public static string ProtectData(string data)
        {
            if (data == null || data.Length == 0)
            {
                return "";
            }
            return DataProtection.Encrypt(data, DataProtection.Store.User);
        }

        public static string UnprotectData(string data)
        {
            if (data == null || data.Length == 0)
            {
                return "";
            }
            return DataProtection.Decrypt(data, DataProtection.Store.User);
        }
    }
}
