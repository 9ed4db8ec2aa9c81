namespace ZenbeDor.Services.Export
{
	/// <summary>
	/// The partners grid to Excel.
	/// </summary>
	public class PartnersExcelExporter : ExcelExporter
	{
		/// <summary>
		/// Names the table lacks are skipped, e.g. without "category" six columns are written.
		/// </summary>
		public static readonly string[] COLUMNS = new string[] { "id", "title", "site", "email", "pr", "status", "category" };
		/// <summary>
		/// Same order as COLUMNS.
		/// </summary>
		public static readonly string[] CAPTIONS = new string[] { "ID", "Title", "Site", "Email", "PR", "Status", "Category" };

		public PartnersExcelExporter() : base("Partners", COLUMNS, CAPTIONS)
		{
		}
	}
}
