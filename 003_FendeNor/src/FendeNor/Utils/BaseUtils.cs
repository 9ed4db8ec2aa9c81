using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections;
using System.Diagnostics;
using System.Net.NetworkInformation;

namespace FendeNor.Utils
{
	/// <summary>
	/// Small helpers shared by the program: text checks, pages by HTTP GET, paths.
	/// </summary>
	public class BaseUtils
	{
		public static bool isEmpty(string s)
		{
			return s == null || s.Trim().Length == 0;
		}

		public static bool isNotEmpty(string s)
		{
			return !isEmpty(s);
		}

		/// <summary>
		/// Returns the text of the page at url; a failed request throws WebException.
		/// </summary>
		public static string GetPage(string url)
		{
			HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
			request.Method = "GET";
			WebResponse response = request.GetResponse();
			try
			{
				StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8);
				try
				{
					return reader.ReadToEnd();
				}
				finally
				{
					reader.Close();
				}
			}
			finally
			{
				response.Close();
			}
		}

		/// <summary>
		/// True when a network interface other than loopback is up.
		/// </summary>
		public static bool CheckConnection()
		{
			return NetworkInterface.GetIsNetworkAvailable();
		}

		/// <summary>
		/// Joins the items of the collection into one text, delimiter between them.
		/// </summary>
		public static string ConvertCollectionToDelStr(ICollection items, char delimiter)
		{
			StringBuilder result = new StringBuilder();
			foreach (object item in items)
			{
				if (result.Length > 0)
					result.Append(delimiter);
				result.Append(item);
			}
			return result.ToString();
		}

		/// <summary>
		/// The folder the program runs from, without a trailing separator.
		/// </summary>
		public static string GetAppPath()
		{
			return AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar);
		}

		/// <summary>
		/// Registers an ActiveX library silently with regsvr32 and waits until it is done.
		/// </summary>
		public static void RegSvr(string dllPath)
		{
			Process process = Process.Start("regsvr32", "/s \"" + dllPath + "\"");
			try
			{
				process.WaitForExit();
			}
			finally
			{
				process.Close();
			}
		}
	}
}
