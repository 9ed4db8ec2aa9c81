using System;
using System.Data;
using System.Windows.Forms;
using ZenbeDor.Services.Export;

namespace ZenbeDor.Controllers
{
	/// <summary>
	/// Print preview and exports shared by the forms that show a grid.
	/// </summary>
	public class ControllerHelper
	{
		/// <summary>
		/// One shared helper. The private constructor blocks further instances.
		/// </summary>
		private static ControllerHelper instance = new ControllerHelper();

		public static ControllerHelper Instance
		{
			get { return instance; }
		}

		private ControllerHelper()
		{
		}

		/// <summary>
		/// Shows the preview of the dialog's document (the form's GridEXPrintDocument).
		/// </summary>
		public void PrintGrid(ref PrintPreviewDialog dialog)
		{
			dialog.WindowState = FormWindowState.Maximized;
			dialog.ShowDialog();
		}

		public void ExportToExcel(ref SaveFileDialog dialog, ref DataTable table, Exporter exporter)
		{
			this.Export(dialog, table, exporter, "xls", "Excel files (*.xls)|*.xls");
		}

		public void ExportToHTML(ref SaveFileDialog dialog, ref DataTable table, Exporter exporter)
		{
			this.Export(dialog, table, exporter, "html", "HTML files (*.html)|*.html");
		}

		private void Export(SaveFileDialog dialog, DataTable table, Exporter exporter, string ext, string filter)
		{
			dialog.DefaultExt = ext;
			dialog.Filter = filter;
			// Cancelling writes nothing and shows no message.
			if (dialog.ShowDialog() != DialogResult.OK)
			{
				return;
			}
			DataSet data = new DataSet();
			// Tables.Add throws if the table already belongs to a DataSet.
			data.Tables.Add(table);
			if (exporter.export(data, dialog.FileName))
			{
				MessageBox.Show("Exported to " + dialog.FileName, "Export", MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			else
			{
				MessageBox.Show("Could not write " + dialog.FileName, "Export", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}
	}
}
