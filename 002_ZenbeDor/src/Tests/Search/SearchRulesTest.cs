using System;
using System.Collections;
using System.Data;
using System.IO;
using NUnit.Framework;
using ZenbeDor.Model;
using ZenbeDor.Service.Google;
using ZenbeDor.Services;
using ZenbeDor.Services.Export;
using ZenbeDor.Services.Google;
using ZenbeDor.Services.Google.Site;
using ZenbeDor.Services.PageRank;

namespace ZenbeDor.Tests.Search
{
	/// <summary>
	/// The rules the search rests on: restrictions, PR filters, the limit, the rank answer and
	/// its checksum, the page parser and a failed export.
	/// </summary>
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class SearchRulesTest : SearchFixture
	{
		[Test]
		public void RestrictionsArePassedOnToTheService()
		{
			SearchFiltersHolder filters = new SearchFiltersHolder();
			filters.OnlyTop = true;
			filters.OnlyLangValue = new string[] { "lang_de", "lang_fr" };
			filters.OnlyCountriesValue = new string[] { "countryFR", "countryUK" };
			// a fails on both language and country, b on country and d on language. Only c, French
			// from FR, also holds both words.
			GoogleSearchEngine engine = ServiceManager.getSearchPartnersService().InitGoogleSearchEngine(new string[] { "roses", "garden" }, filters);

			ArrayList found = engine.Search(1);
			Assert.AreEqual(1, found.Count);
			Assert.AreEqual(Page("c"), ((SearchResultItem)found[0]).SiteURL);
		}

		[Test]
		public void PrFiltersLeaveSitesOut()
		{
			FindPartnersForm form = NewFindForm("garden");
			try
			{
				form.ChkOnlyTop40.Checked = false;
				form.ChkPRMore.Checked = true;
				// More than 6 keeps a (10) and b (8).
				form.TxtPRMore.Value = 6;
				DataTable more = Search(form);
				Assert.AreEqual(2, more.Rows.Count);
				RowOf(more, Page("a"));
				RowOf(more, Page("b"));

				form.ChkPRMore.Checked = false;
				form.ChkPRLess.Checked = true;
				// Less than 6 keeps c (5) and d (1).
				form.TxtPRLess.Value = 6;
				DataTable less = Search(form);
				Assert.AreEqual(2, less.Rows.Count);
				RowOf(less, Page("c"));
				RowOf(less, Page("d"));

				// An empty box is no filter, and the Search button takes it as such.
				form.TxtPRLess.Text = "";
				form.BtnSearch.PerformClick();
				// All four pages hold "garden".
				Assert.AreEqual(4, Search(form).Rows.Count);
			}
			finally
			{
				form.Close();
			}
		}

		[Test]
		public void LimitEndsTheSearch()
		{
			FindPartnersForm form = NewFindForm("garden");
			try
			{
				form.ChkLimitTo.Checked = true;
				// Two of the four garden pages.
				form.TxtLimit.Value = 2;
				Assert.AreEqual(2, Search(form).Rows.Count);
			}
			finally
			{
				form.Close();
			}
		}

		[Test]
		public void RankAnswerIsParsed()
		{
			Assert.AreEqual("10", new PrInformer().GetInfo(Page("a")));
			// A folder url with no index.html still gets b's rank.
			Assert.AreEqual("8", new PrInformer().GetInfo(this.root + "/b/"));
			// A page the server does not know still finishes, with PR 0.
			PRFinder unknown = new PRFinder(this.root + "/nowhere.html");
			unknown.Thread.Join();
			Assert.IsTrue(unknown.Finished);
			Assert.AreEqual(0, unknown.Pr);
			// Eight characters after a 12-character block are hashed too.
			Assert.AreNotEqual(new CheckSum().CalculateChecksum("info:http://a.com/xy"), new CheckSum().CalculateChecksum("info:http://b.com/zz"));
		}

		[Test]
		public void LinksAreMadeAbsoluteAndCleanAndEmailIsFound()
		{
			TargetPageParser a = Parse(Page("a"), false);
			// The mailto, the javascript link, the repeated b link and the fragment are gone, and
			// trailing slashes are dropped.
			Assert.AreEqual(new string[] { this.root + "/b", this.root + "/c/index.html", "http://www.mysite.com" },
				a.Cleanlinks.ToArray(typeof(string)));
			Assert.AreEqual("alpha@a.test", a.Email);
			Assert.AreEqual("beta@b.test", Parse(Page("b"), false).Email);
			Assert.AreEqual("", Parse(Page("d"), false).Email);
			// With links only, no email is looked for.
			Assert.AreEqual("", Parse(Page("a"), true).Email);

			// A missing page gives no links rather than an error.
			TargetPageParser missing = Parse(this.root + "/nowhere.html", false);
			Assert.AreEqual(0, missing.Cleanlinks.Count);
		}

		private static TargetPageParser Parse(string url, bool linksOnly)
		{
			TargetPageParser parser = new TargetPageParser(url, linksOnly);
			parser.Thread.Join();
			Assert.IsTrue(parser.Finished);
			return parser;
		}

		[Test]
		public void ExportToAMissingFolderFails()
		{
			DataSet data = new DataSet();
			data.Tables.Add(new DataTable());
			// The folder does not exist, so the export answers false instead of throwing.
			Assert.IsFalse(new PartnersExcelExporter().export(data, Path.Combine(this.folder, "no/such/dir.xls")));
		}
	}
}
