using System;
using FendeNor.Utils;
using ZenbeDor.Common;

namespace ZenbeDor.Services.Google
{
	/// <summary>
	/// Base of the informers that ask the toolbar service about a site.
	/// </summary>
	public abstract class GInformer
	{
		public const string DEFAULT_ADDRESS = "http://toolbarqueries.google.com/tbr";

		/// <summary>
		/// Base address of the toolbar service: the INI's [google] toolbar, else the real one.
		/// </summary>
		public static string Address
		{
			get
			{
				string address = AppSettings.Ini.IniReadValue("google", "toolbar");
				return BaseUtils.isEmpty(address) ? DEFAULT_ADDRESS : address;
			}
		}

		public abstract string GetInfo(string site);

		/// <summary>
		/// Builds the toolbar query for the given query and features, with its checksum.
		/// </summary>
		protected string GetUrl(string query, string features)
		{
			string ch = new CheckSum().CalculateChecksum(query);
			return Address + "?client=navclient-auto&ch=" + ch + "&features=" + features
				+ "&q=" + Uri.EscapeDataString(query);
		}
	}
}
