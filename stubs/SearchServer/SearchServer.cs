// Stands in for the web search service the program asks: Google's Custom Search JSON API
// (q, num, start, lr, cr; items[].title/link/snippet, searchInformation.totalResults), its
// "link:URL" queries and the toolbar's page-rank query ("info:" + site, answered "Rank_1:0:N").
// It serves a folder of HTML pages and answers over those pages; ranks 0-10 come from their links.
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;

namespace SearchServer
{
	public class Page
	{
		public string Url;
		public string Title;
		public string Text;
		public string Lang;
		public string Country;
		public ArrayList Links = new ArrayList();
		public int Rank;
	}

	public class Server
	{
		public const string SearchPath = "/customsearch/v1";
		public const string RankPath = "/tbr";

		private string root;
		private string prefix;
		private ArrayList pages = new ArrayList();
		private HttpListener listener;

		public Server(int port, string folder)
		{
			this.root = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar);
			this.prefix = "http://127.0.0.1:" + port + "/";
		}

		public ArrayList Pages
		{
			get { return this.pages; }
		}

		public void Start()
		{
			this.Load();
			this.listener = new HttpListener();
			this.listener.Prefixes.Add(this.prefix);
			this.listener.Start();
			Thread thread = new Thread(new ThreadStart(this.Listen));
			thread.IsBackground = true;
			thread.Start();
		}

		public void Stop()
		{
			this.listener.Close();
		}

		private void Listen()
		{
			while (true)
			{
				HttpListenerContext context;
				try
				{
					context = this.listener.GetContext();
				}
				catch (Exception)
				{
					return;
				}
				ThreadPool.QueueUserWorkItem(new WaitCallback(this.Handle), context);
			}
		}

		#region pages and their links
		private void Load()
		{
			string[] files = Directory.GetFiles(this.root, "*.htm*", SearchOption.AllDirectories);
			Array.Sort(files);
			foreach (string file in files)
			{
				string html = File.ReadAllText(file);
				Page page = new Page();
				page.Url = this.prefix + file.Substring(this.root.Length + 1).Replace(Path.DirectorySeparatorChar, '/');
				page.Title = WebUtility.HtmlDecode(Find(html, "<title[^>]*>(.*?)</title>")).Trim();
				page.Lang = Find(html, "<html[^>]*\\blang\\s*=\\s*[\"']?([\\w-]+)");
				page.Country = Find(html, "<meta\\s+name\\s*=\\s*[\"']country[\"']\\s+content\\s*=\\s*[\"']([^\"']*)");
				string text = Regex.Replace(html, "<(script|style|title)[^>]*>.*?</\\1>", " ", RegexOptions.Singleline | RegexOptions.IgnoreCase);
				text = WebUtility.HtmlDecode(Regex.Replace(text, "<[^>]*>", " "));
				page.Text = Regex.Replace(text, "\\s+", " ").Trim();
				foreach (Match m in Regex.Matches(html, "href\\s*=\\s*[\"']([^\"']*)[\"']", RegexOptions.IgnoreCase))
				{
					Uri link;
					if (Uri.TryCreate(new Uri(page.Url), m.Groups[1].Value.Trim(), out link)
						&& (link.Scheme == "http" || link.Scheme == "https"))
					{
						string key = Key(link.GetLeftPart(UriPartial.Query));
						if (key != Key(page.Url) && !page.Links.Contains(key))
							page.Links.Add(key);
					}
				}
				this.pages.Add(page);
			}
			this.ComputeRanks();
		}

		private static string Find(string html, string pattern)
		{
			Match m = Regex.Match(html, pattern, RegexOptions.Singleline | RegexOptions.IgnoreCase);
			return m.Success ? m.Groups[1].Value : "";
		}

		/// <summary>
		/// One form for every way of writing an address: no scheme, no trailing slash, no index page.
		/// </summary>
		public static string Key(string url)
		{
			string key = Regex.Replace(url.Trim().ToLower(), "^https?://", "");
			key = Regex.Replace(key, "(/index\\.html?)?/*$", "");
			return key;
		}

		private Page FindPage(string url)
		{
			string key = Key(url);
			foreach (Page page in this.pages)
				if (Key(page.Url) == key)
					return page;
			return null;
		}

		/// <summary>
		/// PageRank over the links between the served pages (damping 0.85), scaled so that the
		/// best page has 10.
		/// </summary>
		private void ComputeRanks()
		{
			int n = this.pages.Count;
			if (n == 0)
				return;
			double[] pr = new double[n];
			ArrayList[] targets = new ArrayList[n];
			for (int i = 0; i < n; i++)
			{
				pr[i] = 1.0 / n;
				targets[i] = this.Targets((Page)this.pages[i]);
			}
			for (int step = 0; step < 40; step++)
			{
				double[] next = new double[n];
				double dangling = 0;
				for (int i = 0; i < n; i++)
				{
					if (targets[i].Count == 0)
						dangling += pr[i];
					foreach (int t in targets[i])
						next[t] += 0.85 * pr[i] / targets[i].Count;
				}
				for (int i = 0; i < n; i++)
					next[i] += 0.15 / n + 0.85 * dangling / n;
				pr = next;
			}
			double max = 0;
			for (int i = 0; i < n; i++)
				max = Math.Max(max, pr[i]);
			for (int i = 0; i < n; i++)
				((Page)this.pages[i]).Rank = (int)Math.Round(10 * pr[i] / max);
		}

		private ArrayList Targets(Page page)
		{
			ArrayList result = new ArrayList();
			for (int i = 0; i < this.pages.Count; i++)
				if (page.Links.Contains(Key(((Page)this.pages[i]).Url)))
					result.Add(i);
			return result;
		}
		#endregion

		#region requests
		private void Handle(object state)
		{
			HttpListenerContext context = (HttpListenerContext)state;
			HttpListenerResponse response = context.Response;
			try
			{
				string path = context.Request.Url.AbsolutePath;
				string type = "text/html; charset=utf-8";
				string body;
				if (path == SearchPath)
				{
					type = "application/json; charset=utf-8";
					body = this.Search(context.Request.QueryString);
				}
				else if (path == RankPath)
				{
					type = "text/plain";
					body = this.RankAnswer(context.Request.QueryString["q"]);
				}
				else
				{
					body = this.ReadPage(path);
					if (body == null)
					{
						response.StatusCode = 404;
						body = "<html><body>Not found</body></html>";
					}
				}
				byte[] bytes = Encoding.UTF8.GetBytes(body);
				response.ContentType = type;
				response.ContentLength64 = bytes.Length;
				response.OutputStream.Write(bytes, 0, bytes.Length);
			}
			catch (Exception e)
			{
				Console.Error.WriteLine(e);
				response.StatusCode = 500;
			}
			finally
			{
				response.Close();
			}
		}

		private string ReadPage(string path)
		{
			string file = Path.GetFullPath(this.root + Uri.UnescapeDataString(path));
			if (!file.StartsWith(this.root))
				return null;
			if (Directory.Exists(file))
				file = Path.Combine(file, "index.html");
			return File.Exists(file) ? File.ReadAllText(file) : null;
		}

		private string RankAnswer(string query)
		{
			if (query == null || !query.StartsWith("info:"))
				return "";
			Page page = this.FindPage(query.Substring(5));
			return page == null ? "" : "Rank_1:0:" + page.Rank;
		}

		/// <summary>
		/// The real Custom Search API requires the key and cx parameters and rejects a request that
		/// lacks them. This stub reads neither parameter, so it answers any request.
		/// </summary>
		private string Search(System.Collections.Specialized.NameValueCollection args)
		{
			string q = args["q"] == null ? "" : args["q"].Trim();
			// The real API accepts num only from 1 to 10 and answers any other value with an
			// error. This stub returns as many items as num asks for.
			int num = args["num"] == null ? 10 : int.Parse(args["num"]);
			int start = args["start"] == null ? 1 : int.Parse(args["start"]);
			string[] langs = List(args["lr"]);
			string[] countries = List(args["cr"]);

			ArrayList found = new ArrayList();
			foreach (Page page in this.pages)
			{
				bool match;
				if (q.StartsWith("link:"))
					match = page.Links.Contains(Key(q.Substring(5)));
				else
					match = q.Length > 0 && Contains(page, q.ToLower().Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
				if (match && langs != null)
					match = Array.IndexOf(langs, "lang_" + page.Lang.ToLower()) >= 0
						|| Array.IndexOf(langs, "lang_" + page.Lang.Split('-')[0].ToLower()) >= 0;
				if (match && countries != null)
					match = Array.IndexOf(countries, "country" + page.Country.ToLower()) >= 0;
				if (match)
					found.Add(page);
			}
			found.Sort(new ByRank());

			ArrayList items = new ArrayList();
			for (int i = start - 1; i >= 0 && i < found.Count && i < start - 1 + num; i++)
			{
				Page page = (Page)found[i];
				Hashtable item = new Hashtable();
				item["title"] = page.Title;
				item["link"] = page.Url;
				item["snippet"] = page.Text.Length > 150 ? page.Text.Substring(0, 150) + " ..." : page.Text;
				items.Add(item);
			}
			Hashtable info = new Hashtable();
			info["totalResults"] = found.Count.ToString();
			Hashtable answer = new Hashtable();
			answer["searchInformation"] = info;
			if (items.Count > 0)
				answer["items"] = items;
			return new JavaScriptSerializer().Serialize(answer);
		}

		private static string[] List(string value)
		{
			if (value == null || value.Trim().Length == 0)
				return null;
			return value.ToLower().Split(new char[] { '.', '|' }, StringSplitOptions.RemoveEmptyEntries);
		}

		private static bool Contains(Page page, string[] keywords)
		{
			string text = (page.Title + " " + page.Text).ToLower();
			foreach (string keyword in keywords)
				if (text.IndexOf(keyword) < 0)
					return false;
			return true;
		}

		private class ByRank : IComparer
		{
			public int Compare(object x, object y)
			{
				Page a = (Page)x;
				Page b = (Page)y;
				return a.Rank != b.Rank ? b.Rank - a.Rank : String.CompareOrdinal(a.Url, b.Url);
			}
		}
		#endregion

		public static int Main(string[] args)
		{
			if (args.Length != 2)
			{
				Console.Error.WriteLine("usage: mono SearchServer.exe PORT FOLDER");
				return 1;
			}
			Server server = new Server(int.Parse(args[0]), args[1]);
			server.Start();
			Console.WriteLine("Serving " + server.Pages.Count + " pages on " + server.prefix);
			Console.WriteLine("Search: " + server.prefix.TrimEnd('/') + SearchPath + "  Rank: " + server.prefix.TrimEnd('/') + RankPath);
			Thread.Sleep(Timeout.Infinite);
			return 0;
		}
	}
}
