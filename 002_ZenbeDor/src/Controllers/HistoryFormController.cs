using System;
using System.Collections;
using System.Data;
using ZenbeDor.Model;
using ZenbeDor.Services;

namespace ZenbeDor.Controllers
{
	/// <summary>
	/// Lists the saved searches in HistoryForm, shows one in its grid, removes one and makes
	/// partners of the checked rows.
	/// </summary>
	public class HistoryFormController
	{
		private static HistoryFormController instance;

		private HistoryForm form;

		/// <summary>
		/// The controller of the given form; called before the form has its controls.
		/// </summary>
		public static HistoryFormController GetInstance(HistoryForm form)
		{
			if (instance == null || instance.form != form)
			{
				instance = new HistoryFormController(form);
			}
			return instance;
		}

		private HistoryFormController(HistoryForm form)
		{
			this.form = form;
		}

		/// <summary>
		/// Lists the saved searches, each as its date and title, in the order of form.Results.
		/// </summary>
		public void FillList()
		{
			this.form.Results = ServiceManager.getSearchPartnersService().GetSearchResults();
			this.form.ListBoxResults.Items.Clear();
			foreach (SearchResult result in this.form.Results)
			{
				this.form.ListBoxResults.Items.Add(result.Date.ToString("yyyy-MM-dd HH:mm") + "  " + result.Title);
			}
			this.form.GridResult.DataSource = null;
			this.form.LblDescr.Text = String.Empty;
			this.form.StatusLabel.Text = this.form.Results.Length + " saved searches";
			this.EnableButtons(false);
		}

		/// <summary>
		/// Shows the sites of the chosen search in the grid.
		/// </summary>
		public void FillGrid(ref SearchResult result)
		{
			ArrayList items = ServiceManager.getSearchPartnersService().GetSearchResultItems(result.Id);
			DataTable table = FindPartnersFormController.NewResultsTable();
			foreach (SearchResultItem item in items)
			{
				FindPartnersFormController.AddRow(table, item);
			}
			this.form.GridResult.DataSource = table;
			this.form.GridExPrintDocument1.GridEX = this.form.GridResult;
			this.form.LblDescr.Text = "Keywords: " + result.Title + Environment.NewLine
				+ "Searched: " + result.Date.ToString("yyyy-MM-dd HH:mm") + Environment.NewLine
				+ "Sites found: " + items.Count;
			this.EnableButtons(true);
		}

		public void CreateNewPartners()
		{
			FindPartnersFormController.CreatePartners(this.form.GridResult, this.form.StatusLabel);
		}

		public void RemoveSearchResult(int id)
		{
			ServiceManager.getSearchPartnersService().removeSearchResult(id);
			this.FillList();
		}

		private void EnableButtons(bool enabled)
		{
			this.form.BtnToExcel.Enabled = enabled;
			this.form.BtnToHtml.Enabled = enabled;
			this.form.BtnPrint.Enabled = enabled;
			this.form.BtnCreatePartners.Enabled = enabled;
		}
	}
}
