using System;
using System.Collections;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using FendeNor.Utils;
using Janus.Windows.GridEX;
using ZenbeDor.Common;
using ZenbeDor.Model;
using ZenbeDor.Service.Google;
using ZenbeDor.Services;
using ZenbeDor.Services.Google;
using ZenbeDor.Services.Google.Site;
using ZenbeDor.Services.PageRank;

namespace ZenbeDor.Controllers
{
	/// <summary>
	/// Runs the partner search of FindPartnersForm in a background thread and fills its grid row
	/// by row; saves the results and makes partners of the checked rows.
	/// </summary>
	public class FindPartnersFormController
	{
		private static FindPartnersFormController instance;

		private FindPartnersForm form;
		private Thread searchThread;
		private GoogleSearchEngine engine;
		private SearchFiltersHolder filters;
		private int limit;
		private string keywords;
		private ArrayList items = new ArrayList();
		private DataTable table;

		/// <summary>
		/// The controller of the given form; called before the form has its controls.
		/// </summary>
		public static FindPartnersFormController GetInstance(FindPartnersForm form)
		{
			// Only one controller lives at a time. Asking for another form replaces it, and the
			// old form's results are dropped.
			if (instance == null || instance.form != form)
			{
				instance = new FindPartnersFormController(form);
			}
			return instance;
		}

		private FindPartnersFormController(FindPartnersForm form)
		{
			this.form = form;
		}

		/// <summary>
		/// Reads the keywords and restrictions from the form and starts the search thread.
		/// </summary>
		public void StartSearchAction()
		{
			// Keywords split on any whitespace; "  seo\ttools " gives "seo" and "tools", later
			// joined as "seo tools".
			string[] words = this.form.TxtKeywords.Text.Split(new char[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0)
			{
				MessageBox.Show("Please enter keywords.", "Search", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			this.filters = new SearchFiltersHolder();
			this.filters.OnlyTop = this.form.ChkOnlyTop40.Checked;
			// An unchecked filter leaves its value unset. An empty box reads as 0.
			if (this.form.ChkPRMore.Checked)
			{
				this.filters.MoreThenValue = (byte)NumberOf(this.form.TxtPRMore);
			}
			if (this.form.ChkPRLess.Checked)
			{
				this.filters.LessThenValue = (byte)NumberOf(this.form.TxtPRLess);
			}
			if (this.form.ChkLimitLangs.Checked)
			{
				this.filters.OnlyLangValue = this.form.SelLanguages.CheckedTags;
			}
			if (this.form.ChkLimitCountries.Checked)
			{
				this.filters.OnlyCountriesValue = this.form.SelCountries.CheckedTags;
			}
			// A limit of 0 means no cap on found sites.
			this.limit = this.form.ChkLimitTo.Checked ? NumberOf(this.form.TxtLimit) : 0;
			this.keywords = String.Join(" ", words);
			this.engine = ServiceManager.getSearchPartnersService().InitGoogleSearchEngine(words, this.filters);

			// Each search gets a fresh list and table, so Save and Create see only this search's
			// sites.
			this.items = new ArrayList();
			this.table = NewResultsTable();
			this.form.GridResult.DataSource = this.table;
			this.SetRunning(true);
			this.form.StatusLabel.Text = "Searching...";
			this.searchThread = new Thread(new ThreadStart(this.Search));
			// Being a background thread, it does not keep the process alive after the form closes.
			this.searchThread.IsBackground = true;
			this.searchThread.Start();
		}

		private static int NumberOf(Janus.Windows.GridEX.EditControls.NumericEditBox box)
		{
			object value = box.Value;
			return value is DBNull ? 0 : Convert.ToInt32(value);
		}

		/// <summary>
		/// Ends a running search; the thread leaves after the site it is reading.
		/// </summary>
		public void StopSearchAction()
		{
			if (this.searchThread != null)
			{
				this.searchThread = null;
				this.SetRunning(false);
				this.form.StatusLabel.Text = "Stopped. Found " + this.items.Count + " sites.";
			}
		}

		private void Search()
		{
			// Stop or a new search replaces searchThread. From then on this thread leaves the loop
			// and its reports are dropped.
			Thread me = Thread.CurrentThread;
			string error = null;
			try
			{
				// Result positions count from 1, and each page moves start on by its size; pages
				// of 10 give 1, 11, 21.
				int start = 1;
				bool more = true;
				while (more && me == this.searchThread)
				{
					this.Report(me, new MethodInvoker(this.ShowBusy));
					ArrayList page = this.engine.Search(start);
					int total = this.filters.OnlyTop ? Math.Min(this.engine.TotalResults, Const.GOOGLE_TOP) : this.engine.TotalResults;
					this.Report(me, new DelegateProgress(this.ShowProgress), 0, total);
					// An empty page ends the search, and OnlyTop reads only the first page.
					more = page.Count > 0 && !this.filters.OnlyTop;
					for (int i = 0; i < page.Count && me == this.searchThread; i++)
					{
						SearchResultItem item = (SearchResultItem)page[i];
						this.Report(me, new DelegateProgress(this.ShowProgress), start + i, total);
						if (this.ReadSite(item))
						{
							this.Report(me, new DelegateFillGrid(this.FillGrid), item);
							// Invoke waits for FillGrid, so items.Count already includes this
							// site.
							if (this.limit > 0 && this.items.Count >= this.limit)
							{
								more = false;
								break;
							}
						}
					}
					start += page.Count;
				}
			}
			catch (Exception e)
			{
				// Any failure ends the loop, and its message goes to the status line.
				Console.Write(e);
				error = e.Message;
			}
			// Sent after success or failure, but dropped when the search was stopped.
			this.Report(me, new DelegateStatus(this.SearchFinished), error);
		}

		/// <summary>
		/// Fills the item with its PR, e-mail, links and our rank; false when the PR filters leave it out.
		/// </summary>
		private bool ReadSite(SearchResultItem item)
		{
			PRFinder prFinder = new PRFinder(item.SiteURL);
			// Blocks this search thread until the PR is read; the form stays responsive.
			prFinder.Thread.Join();
			item.Pr = prFinder.Pr;
			// The bounds are strict: with "more than 3", a site of PR 3 is left out.
			if ((this.filters.MoreThen && item.Pr <= this.filters.MoreThenValue)
				|| (this.filters.LessThen && item.Pr >= this.filters.LessThenValue))
			{
				return false;
			}
			TargetPageParser parser = new TargetPageParser(item.SiteURL, false);
			parser.Thread.Join();
			item.Email = parser.Email;
			item.Outbound = parser.Cleanlinks.Count;
			item.Inbound = this.engine.GetBackLinks(item.SiteURL);
			item.OurRank = OurRanker.buildRank(item.Pr, item.Outbound, item.Inbound);
			return true;
		}

		private delegate void DelegateProgress(int value, int maximum);
		private delegate void DelegateStatus(string text);

		/// <summary>
		/// Runs the callback in the form's thread unless this search was stopped meanwhile.
		/// </summary>
		private void Report(Thread me, Delegate callback, params object[] args)
		{
			// Checked again here because Stop may have run while this thread worked.
			if (me != this.searchThread)
			{
				return;
			}
			try
			{
				// Invoke runs the callback on the form's thread and waits for it. A failure, such
				// as a closed form, is written to the console and ignored.
				this.form.Invoke(callback, args);
			}
			catch (Exception e)
			{
				Console.Write(e);
			}
		}

		private void ShowBusy()
		{
			this.form.UiProgressBar.Visible = false;
			this.form.BusyBar.Visible = true;
			this.form.BusyBar.Start();
		}

		private void ShowProgress(int value, int maximum)
		{
			this.form.BusyBar.Stop();
			this.form.BusyBar.Visible = false;
			this.form.UiProgressBar.Visible = true;
			// The maximum is at least 1, so a total of 0 still gives a valid bar, and the value is
			// clamped to it.
			this.form.UiProgressBar.Maximum = Math.Max(maximum, 1);
			this.form.UiProgressBar.Value = Math.Min(value, this.form.UiProgressBar.Maximum);
			if (value > 0)
			{
				this.form.StatusLabel.Text = "Checking site " + value + " of " + maximum + ", found " + this.items.Count;
			}
		}

		private void FillGrid(SearchResultItem item)
		{
			this.items.Add(item);
			AddRow(this.table, item);
		}

		private void SearchFinished(string error)
		{
			// Clearing the field makes later reports from the ended thread do nothing.
			this.searchThread = null;
			this.SetRunning(false);
			this.form.StatusLabel.Text = error == null ? "Done. Found " + this.items.Count + " sites." : "Search failed: " + error;
		}

		private void SetRunning(bool running)
		{
			this.form.BtnSearch.Enabled = !running;
			this.form.BtnStop.Enabled = running;
			// Save and Create need at least one found site.
			this.form.BtnSaveResults.Enabled = !running && this.items.Count > 0;
			this.form.BtnCreatePartners.Enabled = !running && this.items.Count > 0;
			this.form.BtnToExcel.Enabled = !running;
			this.form.BtnToHtml.Enabled = !running;
			this.form.BtnPrint.Enabled = !running;
			if (!running)
			{
				this.form.BusyBar.Stop();
				this.form.BusyBar.Visible = false;
				this.form.UiProgressBar.Visible = false;
			}
		}

		/// <summary>
		/// Keeps the found sites as a search result titled with the keywords.
		/// </summary>
		public void SaveResults()
		{
			if (this.items.Count == 0)
			{
				MessageBox.Show("There are no results to save.", "Save", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}
			SearchResult result = new SearchResult();
			result.Title = this.keywords;
			result.Items = (SearchResultItem[])this.items.ToArray(typeof(SearchResultItem));
			ServiceManager.getSearchPartnersService().SaveSearchResult(result);
			// Stays disabled until the next search ends with results.
			this.form.BtnSaveResults.Enabled = false;
			this.form.StatusLabel.Text = "Results saved as \"" + result.Title + "\".";
			// An open History lists the new search at once.
			Form parent = this.form.MdiParent;
			HistoryForm history = parent == null ? null : (HistoryForm)WinFormsHelper.GetMdiChild(ref parent, typeof(HistoryForm), false);
			if (history != null)
			{
				HistoryFormController.GetInstance(history).FillList();
			}
		}

		public void CreateNewPartners()
		{
			CreatePartners(this.form.GridResult, this.form.StatusLabel);
		}

		/// <summary>
		/// Opens History in the form's MDI parent (or on its own) with the saved searches listed.
		/// </summary>
		public void GoToHistory()
		{
			Form parent = this.form.MdiParent;
			if (parent == null)
			{
				new HistoryForm().Show();
				return;
			}
			HistoryForm history = (HistoryForm)WinFormsHelper.GetMdiChild(ref parent, typeof(HistoryForm), true);
			HistoryFormController.GetInstance(history).FillList();
			history.Activate();
		}

		#region shared with HistoryFormController
		/// <summary>
		/// The table behind the result grids, in the columns of their layout.
		/// </summary>
		public static DataTable NewResultsTable()
		{
			DataTable table = new DataTable("results");
			// These names must match the grid layout and the cells CreatePartners reads.
			table.Columns.Add("pr", typeof(int));
			table.Columns.Add("site_URL", typeof(string));
			table.Columns.Add("email", typeof(string));
			table.Columns.Add("title", typeof(string));
			table.Columns.Add("description", typeof(string));
			table.Columns.Add("outbound", typeof(int));
			table.Columns.Add("inbound", typeof(int));
			table.Columns.Add("our_rank", typeof(string));
			return table;
		}

		public static void AddRow(DataTable table, SearchResultItem item)
		{
			// The values must follow the column order of NewResultsTable.
			table.Rows.Add(new object[] { item.Pr, item.SiteURL, item.Email, item.Title, item.Description,
				item.Outbound, item.Inbound, item.OurRank.ToString() });
		}

		/// <summary>
		/// Saves a new partner for each checked row, in the "Common" category and the first user
		/// website, through SaveNewPartners (which keeps the 5-partner limit).
		/// </summary>
		public static bool CreatePartners(GridEX grid, Label status)
		{
			GridEXRow[] rows = grid.GetCheckedRows();
			if (rows.Length == 0)
			{
				MessageBox.Show("Please check the sites to make partners of.", "Partners", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return false;
			}
			ArrayList partners = new ArrayList();
			foreach (GridEXRow row in rows)
			{
				Partner partner = new Partner();
				partner.Site = Convert.ToString(row.Cells["site_URL"].Value);
				partner.Email = Convert.ToString(row.Cells["email"].Value);
				partner.Title = Convert.ToString(row.Cells["title"].Value);
				partner.Description = Convert.ToString(row.Cells["description"].Value);
				partner.Pr = Convert.ToInt32(row.Cells["pr"].Value);
				partner.Status = PartnerStatus.New;
				partners.Add(partner);
			}
			ManagePartnersService service = ServiceManager.getManagePartnersService();
			// Stays 0 when no category is named "Common". If several are, the last one wins.
			int categoryId = 0;
			foreach (DataRow category in service.GetAllCategories().Rows)
			{
				if (Convert.ToString(category["name"]) == "Common")
				{
					categoryId = Convert.ToInt32(category["id"]);
				}
			}
			DataTable sites = ServiceManager.getSettingsService().GetAllSites();
			// The first site row is used, or 0 when there are none.
			int websiteId = sites.Rows.Count > 0 ? Convert.ToInt32(sites.Rows[0]["id"]) : 0;
			bool saved = service.SaveNewPartners(partners, websiteId, categoryId);
			if (saved)
			{
				// The status changes only when the save succeeded.
				status.Text = partners.Count + " new partners created.";
			}
			return saved;
		}
		#endregion
	}
}
