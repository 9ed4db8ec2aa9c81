using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Threading;
using FendeNor.Utils;

namespace ZenbeDor.Services.PageRank
{
	/// <summary>
	/// Reads a page in its own thread: its links, made absolute and clean, and its e-mail address.
	/// Callers poll Finished.
	/// </summary>
	public class TargetPageParser
	{
		private static Regex hrefRegex = new Regex("href\\s*=\\s*[\"']?([^\"'\\s>]+)", RegexOptions.IgnoreCase);
		private static Regex emailRegex = new Regex("[\\w.+-]+@[\\w-]+(\\.[\\w-]+)*\\.[a-zA-Z]{2,}");

		private string url;
		private bool linksOnly;
		private bool finished;
		private ArrayList cleanlinks = new ArrayList();
		private string email = String.Empty;
		private Thread thread;

		public bool Finished
		{
			get { return this.finished; }
		}
		/// <summary>
		/// The page's http links, absolute, without fragment or trailing slash, each once.
		/// </summary>
		public ArrayList Cleanlinks
		{
			get { return this.cleanlinks; }
		}
		public string Email
		{
			get { return this.email; }
		}
		public Thread Thread
		{
			get { return this.thread; }
		}

		/// <summary>
		/// Starts reading the page at once; linksOnly leaves the e-mail out.
		/// </summary>
		public TargetPageParser(string url, bool linksOnly)
		{
			this.url = url;
			this.linksOnly = linksOnly;
			this.thread = new Thread(new ThreadStart(this.Start));
			this.thread.IsBackground = true;
			this.thread.Start();
		}

		private void Start()
		{
			try
			{
				this.Parse(BaseUtils.GetPage(this.url));
			}
			catch (Exception e)
			{
				Console.Write(e);
			}
			finally
			{
				this.finished = true;
			}
		}

		private void Parse(string html)
		{
			Uri baseUri = new Uri(this.url);
			foreach (Match m in hrefRegex.Matches(html))
			{
				string href = System.Net.WebUtility.HtmlDecode(m.Groups[1].Value.Trim());
				if (!this.linksOnly && this.email.Length == 0 && href.ToLower().StartsWith("mailto:"))
				{
					this.email = href.Substring(7).Split('?')[0];
				}
				string clean = CleanLink(baseUri, href);
				if (clean != null && !this.cleanlinks.Contains(clean))
				{
					this.cleanlinks.Add(clean);
				}
			}
			if (!this.linksOnly && this.email.Length == 0)
			{
				this.email = emailRegex.Match(Regex.Replace(html, "<[^>]*>", " ")).Value;
			}
		}

		/// <summary>
		/// The link made absolute against the page, without its fragment and trailing slash;
		/// null for what is not an http link (mailto:, javascript: ...).
		/// </summary>
		public static string CleanLink(Uri baseUri, string href)
		{
			Uri link;
			if (!Uri.TryCreate(baseUri, href, out link) || (link.Scheme != "http" && link.Scheme != "https"))
			{
				return null;
			}
			return link.GetLeftPart(UriPartial.Query).TrimEnd('/');
		}
	}
}
