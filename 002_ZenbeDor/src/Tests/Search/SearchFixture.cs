using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using FendeNor.Utils;
using NUnit.Framework;
using ZenbeDor.Common;
using ZenbeDor.Controllers;

namespace ZenbeDor.Tests.Search
{
	/// <summary>
	/// Starts the search stand-in on a free port over four pages of its own (a links to b and c,
	/// b to a, c to a and b; ranks a 10, b 8, c 5, d 1) and points the INI and the database of
	/// each test at a temporary folder.
	/// </summary>
	public class SearchFixture
	{
		protected string root;
		protected string folder;
		private string pages;
		private SearchServer.Server server;
		private IniFile oldIni;
		private string oldDb;

		[OneTimeSetUp]
		public void StartStandIn()
		{
			this.pages = Path.Combine(Path.GetTempPath(), "zenbedor_pages_" + Guid.NewGuid().ToString("N"));
			WritePage("a", "en", "US", "Alpha Roses", "Roses for the garden. <a href=\"mailto:alpha@a.test?subject=Links\">write</a> "
				+ "<a href=\"../b/\">b</a> <a href='/c/index.html#top'>c</a> <a href=\"../b/\">b again</a> "
				+ "<a href=\"http://www.mysite.com/\">my site</a> <a href=\"javascript:void(0)\">js</a>");
			WritePage("b", "de", "DE", "Beta Rosen", "Rosen, roses im garden. Post: beta@b.test <a href=\"../a/\">a</a>");
			WritePage("c", "fr", "FR", "Gamma roses", "Roses du jardin, garden. <a href=\"../a/index.html\">a</a> <a href=\"../b/\">b</a>");
			WritePage("d", "en", "UK", "Delta tulips", "Tulips for the garden.");
			TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
			probe.Start();
			int port = ((IPEndPoint)probe.LocalEndpoint).Port;
			probe.Stop();
			this.root = "http://127.0.0.1:" + port;
			this.server = new SearchServer.Server(port, this.pages);
			this.server.Start();
		}

		private void WritePage(string site, string lang, string country, string title, string body)
		{
			Directory.CreateDirectory(Path.Combine(this.pages, site));
			File.WriteAllText(Path.Combine(Path.Combine(this.pages, site), "index.html"),
				"<html lang=\"" + lang + "\"><head><title>" + title + "</title><meta name=\"country\" content=\"" + country
				+ "\"></head><body>" + body + "</body></html>");
		}

		[OneTimeTearDown]
		public void StopStandIn()
		{
			this.server.Stop();
			Directory.Delete(this.pages, true);
		}

		[SetUp]
		public void PointAtStandIn()
		{
			this.folder = Path.Combine(Path.GetTempPath(), "zenbedor_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(this.folder);
			this.oldIni = AppSettings.Ini;
			this.oldDb = AppSettings.DbFile;
			AppSettings.Ini = new IniFile(Path.Combine(this.folder, "ZenbeDor.ini"));
			AppSettings.DbFile = Path.Combine(this.folder, "ZenbeDor.db");
			AppSettings.Ini.IniWriteValue("google", "search", this.root + SearchServer.Server.SearchPath);
			AppSettings.Ini.IniWriteValue("google", "toolbar", this.root + SearchServer.Server.RankPath);
		}

		[TearDown]
		public void RemoveTempFolder()
		{
			AppSettings.Ini = this.oldIni;
			AppSettings.DbFile = this.oldDb;
			Directory.Delete(this.folder, true);
		}

		protected string Page(string site)
		{
			return this.root + "/" + site + "/index.html";
		}

		/// <summary>
		/// A shown FindPartnersForm with the keywords typed in; the caller sets the restrictions.
		/// </summary>
		protected static FindPartnersForm NewFindForm(string keywords)
		{
			FindPartnersForm form = new FindPartnersForm();
			form.Show();
			form.TxtKeywords.Text = keywords;
			return form;
		}

		/// <summary>
		/// Starts the search as the Search button does and waits until the buttons come back.
		/// </summary>
		protected static DataTable Search(FindPartnersForm form)
		{
			FindPartnersFormController.GetInstance(form).StartSearchAction();
			DateTime end = DateTime.Now.AddSeconds(30);
			while (!form.BtnSearch.Enabled && DateTime.Now < end)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(20);
			}
			Assert.IsTrue(form.BtnSearch.Enabled, "the search ends");
			return (DataTable)form.GridResult.DataSource;
		}

		protected static DataRow RowOf(DataTable table, string url)
		{
			DataRow[] rows = table.Select("site_URL = '" + url + "'");
			Assert.AreEqual(1, rows.Length, url);
			return rows[0];
		}
	}
}
