using System;
using System.Text;
using System.Security.Cryptography;

namespace FendeNor.Utils
{
	/// <summary>
	/// Protects text for the current user or for the machine (DPAPI through ProtectedData);
	/// the protected bytes travel as Base64 text.
	/// </summary>
	public class DataProtection
	{
		public enum Store
		{
			User,
			Machine
		}

		public static string Encrypt(string data, Store store)
		{
			byte[] plain = Encoding.UTF8.GetBytes(data);
			return Convert.ToBase64String(ProtectedData.Protect(plain, null, GetScope(store)));
		}

		public static string Decrypt(string data, Store store)
		{
			byte[] plain = ProtectedData.Unprotect(Convert.FromBase64String(data), null, GetScope(store));
			return Encoding.UTF8.GetString(plain);
		}

		private static DataProtectionScope GetScope(Store store)
		{
			if (store == Store.Machine)
				return DataProtectionScope.LocalMachine;
			return DataProtectionScope.CurrentUser;
		}
	}
}
