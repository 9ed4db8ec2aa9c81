using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Xml;
using NUnit.Framework;
using ZenbeDor.Controllers;
using ZenbeDor.Model;
using ZenbeDor.Services;
using ZenbeDor.Services.Export;

namespace ZenbeDor.Tests.Search
{
	/// <summary>
	/// Search, history, partners from checked rows and export, through the forms' controllers against the search stand-in.
	/// </summary>
	[TestFixture, Apartment(System.Threading.ApartmentState.STA)]
	public class SearchJobsTest : SearchFixture
	{
		[Test]
		public void SearchFillsTheGridWithEachSitesFacts()
		{
			FindPartnersForm form = NewFindForm("roses");
			try
			{
				DataTable table = Search(form);
				// Three rows, because d has no "roses".
				Assert.AreEqual(3, table.Rows.Count);
				DataRow a = RowOf(table, Page("a"));
				Assert.AreEqual(10, a["pr"]);
				Assert.AreEqual("alpha@a.test", a["email"]);
				Assert.AreEqual("Alpha Roses", a["title"]);
				StringAssert.Contains("Roses for the garden", (string)a["description"]);
				// The 3 is b, c and the external site, each counted once; the repeated b link, the
				// mailto and the javascript link are left out. The 2 is b and c linking back to a.
				Assert.AreEqual(3, a["outbound"]);
				Assert.AreEqual(2, a["inbound"]);
				Assert.AreEqual(OurRank.BEST.ToString(), a["our_rank"]);
				Assert.AreEqual("beta@b.test", RowOf(table, Page("b"))["email"]);
				StringAssert.Contains("Found 3", form.StatusLabel.Text);
				Assert.IsFalse(form.BtnStop.Enabled);
			}
			finally
			{
				form.Close();
			}
		}

		[Test]
		public void SavedSearchIsListedShownAndRemoved()
		{
			FindPartnersForm form = NewFindForm("roses");
			HistoryForm history = null;
			try
			{
				Search(form);
				// Saved into this test's own database, so the history shows just this search.
				FindPartnersFormController.GetInstance(form).SaveResults();
				history = new HistoryForm();
				history.Show();
				Assert.AreEqual(1, history.ListBoxResults.Items.Count);
				StringAssert.Contains("roses", (string)history.ListBoxResults.Items[0]);

				// Selecting the item is what loads its rows into the grid.
				history.ListBoxResults.SelectedIndex = 0;
				DataTable shown = (DataTable)history.GridResult.DataSource;
				Assert.AreEqual(3, shown.Rows.Count);
				Assert.AreEqual("alpha@a.test", RowOf(shown, Page("a"))["email"]);
				// The print document must print the grid that is shown.
				Assert.AreSame(history.GridResult, history.GridExPrintDocument1.GridEX);

				HistoryFormController.GetInstance(history).RemoveSearchResult(history.Results[0].Id);
				Assert.AreEqual(0, history.ListBoxResults.Items.Count);
				Assert.AreEqual(0, ServiceManager.getSearchPartnersService().GetSearchResults().Length);
			}
			finally
			{
				form.Close();
				if (history != null)
				{
					history.Close();
				}
			}
		}

		[Test]
		public void CheckedRowsBecomePartnersInCommonForTheFirstWebsite()
		{
			ServiceManager.getSettingsService().SaveUserSite(-1, "www.mysite.com", "", "", "", "");
			int websiteId = Convert.ToInt32(ServiceManager.getSettingsService().GetAllSites().Rows[0]["id"]);
			FindPartnersForm form = NewFindForm("roses");
			try
			{
				Search(form);
				// Only the checked row becomes a partner. Row 1 is selected first so that
				// SelectedItems gives its grid row.
				form.GridResult.ClearSelection();
				form.GridResult.Rows[1].Selected = true;
				form.GridResult.SetChecked(form.GridResult.SelectedItems[0].GetRow(), true);
				FindPartnersFormController.GetInstance(form).CreateNewPartners();

				ArrayList partners = ServiceManager.getManagePartnersService().GetAllPartners();
				Assert.AreEqual(1, partners.Count);
				Partner partner = (Partner)partners[0];
				Assert.AreEqual(form.GridResult.Rows[1].Cells["site_URL"].Value, partner.Site);
				Assert.AreEqual(websiteId, partner.UserWebsiteId);
				Assert.AreEqual(1, partner.CategoryId, "the Common category");
				Assert.AreEqual(PartnerStatus.New, partner.Status);
			}
			finally
			{
				form.Close();
			}
		}

		[Test]
		public void GridIsExportedToExcelAndHtml()
		{
			FindPartnersForm form = NewFindForm("roses");
			try
			{
				Search(form);
				DataSet data = new DataSet();
				// Tables.Add needs a table that belongs to no DataSet, and a copy belongs to none.
				data.Tables.Add(((DataTable)form.GridResult.DataSource).Copy());
				string xls = Path.Combine(this.folder, "results.xls");
				string html = Path.Combine(this.folder, "results.html");
				Assert.IsTrue(new ResultsExcelExporter().export(data, xls));
				Assert.IsTrue(new ResultsHtmlExporter().export(data, html));

				XmlDocument doc = new XmlDocument();
				// The Excel export is SpreadsheetML, so it is read as XML.
				doc.Load(xls);
				XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
				ns.AddNamespace("ss", "urn:schemas-microsoft-com:office:spreadsheet");
				XmlNodeList rows = doc.SelectNodes("/ss:Workbook/ss:Worksheet/ss:Table/ss:Row", ns);
				// One header row and three result rows.
				Assert.AreEqual(4, rows.Count);
				Assert.AreEqual("PR", rows[0].SelectSingleNode("ss:Cell/ss:Data", ns).InnerText);
				XmlNode pr = rows[1].SelectSingleNode("ss:Cell/ss:Data", ns);
				Assert.AreEqual("10", pr.InnerText);
				// PR is written as a number, not as text.
				Assert.AreEqual("Number", pr.Attributes["ss:Type"].Value);
				// The last row is c, which has the lowest PR of the three, so the rows run by
				// falling PR.
				StringAssert.Contains(Page("c"), rows.Item(3).InnerText);

				string text = File.ReadAllText(html);
				StringAssert.Contains("<th>Address</th>", text);
				StringAssert.Contains("<td>" + Page("b") + "</td>", text);
				StringAssert.Contains("<td>alpha@a.test</td>", text);
			}
			finally
			{
				form.Close();
			}
		}
	}
}
