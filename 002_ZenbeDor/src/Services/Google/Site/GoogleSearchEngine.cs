using System;
using System.Collections;
using System.Text;
using System.Web.Script.Serialization;
using FendeNor.Utils;
using ZenbeDor.Common;
using ZenbeDor.Model;

namespace ZenbeDor.Services.Google.Site
{
	/// <summary>
	/// Asks the search service in the form of Google's Custom Search JSON API (q, num, start, lr,
	/// cr) and reads items[].title/link/snippet and searchInformation.totalResults.
	/// </summary>
	public class GoogleSearchEngine
	{
		public const string DEFAULT_ADDRESS = "https://www.googleapis.com/customsearch/v1";

		private int itemsPerPage = 10;
		private string langRestriction = String.Empty;
		private string countryRestriction = String.Empty;
		private string query = String.Empty;
		private int totalResults;

		/// <summary>
		/// Base address of the search service: the INI's [google] search, else the real one.
		/// </summary>
		public static string Address
		{
			get
			{
				string address = AppSettings.Ini.IniReadValue("google", "search");
				return BaseUtils.isEmpty(address) ? DEFAULT_ADDRESS : address;
			}
		}

		public int ItemsPerPage
		{
			get { return this.itemsPerPage; }
			set { this.itemsPerPage = value; }
		}

		/// <summary>
		/// Languages as lr takes them, e.g. "lang_en.lang_de"; empty for any.
		/// </summary>
		public string LangRestriction
		{
			get { return this.langRestriction; }
			set { this.langRestriction = value; }
		}

		/// <summary>
		/// Countries as cr takes them, e.g. "countryUS.countryDE"; empty for any.
		/// </summary>
		public string CountryRestriction
		{
			get { return this.countryRestriction; }
			set { this.countryRestriction = value; }
		}

		public string Query
		{
			get { return this.query; }
			set { this.query = value; }
		}

		/// <summary>
		/// The number of results the service reported for the last Search.
		/// </summary>
		public int TotalResults
		{
			get { return this.totalResults; }
		}

		/// <summary>
		/// One page of ItemsPerPage results from position start (1 for the first); each item has
		/// its address, title and description. An empty list means no more results.
		/// </summary>
		public ArrayList Search(int start)
		{
			IDictionary answer = this.Ask(this.query, this.itemsPerPage, start, this.langRestriction, this.countryRestriction);
			this.totalResults = TotalOf(answer);
			ArrayList result = new ArrayList();
			object[] items = answer["items"] as object[];
			if (items != null)
			{
				foreach (IDictionary found in items)
				{
					SearchResultItem item = new SearchResultItem();
					item.SiteURL = Convert.ToString(found["link"]);
					item.Title = Convert.ToString(found["title"]);
					item.Description = Convert.ToString(found["snippet"]);
					result.Add(item);
				}
			}
			return result;
		}

		/// <summary>
		/// The number of pages the service knows to link to the address (a link: query).
		/// </summary>
		public int GetBackLinks(string url)
		{
			return TotalOf(this.Ask("link:" + url, 1, 1, String.Empty, String.Empty));
		}

		private IDictionary Ask(string q, int num, int start, string lr, string cr)
		{
			StringBuilder url = new StringBuilder(Address);
			url.Append("?q=").Append(Uri.EscapeDataString(q));
			url.Append("&num=").Append(num).Append("&start=").Append(start);
			if (BaseUtils.isNotEmpty(lr))
			{
				url.Append("&lr=").Append(Uri.EscapeDataString(lr));
			}
			if (BaseUtils.isNotEmpty(cr))
			{
				url.Append("&cr=").Append(Uri.EscapeDataString(cr));
			}
			// The real service wants the caller's API key and search engine id.
			string key = AppSettings.Ini.IniReadValue("google", "key");
			string cx = AppSettings.Ini.IniReadValue("google", "cx");
			if (BaseUtils.isNotEmpty(key))
			{
				url.Append("&key=").Append(Uri.EscapeDataString(key)).Append("&cx=").Append(Uri.EscapeDataString(cx));
			}
			string json = BaseUtils.GetPage(url.ToString());
			return (IDictionary)new JavaScriptSerializer().DeserializeObject(json);
		}

		private static int TotalOf(IDictionary answer)
		{
			IDictionary info = answer["searchInformation"] as IDictionary;
			return info == null ? 0 : Convert.ToInt32(info["totalResults"]);
		}
	}
}
