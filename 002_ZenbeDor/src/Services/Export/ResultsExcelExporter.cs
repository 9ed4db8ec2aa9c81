namespace ZenbeDor.Services.Export
{
	/// <summary>
	/// Search results (the Find and History grids) to Excel.
	/// </summary>
	public class ResultsExcelExporter : ExcelExporter
	{
		public static readonly string[] COLUMNS = new string[] { "pr", "site_URL", "email", "title", "description", "outbound", "inbound", "our_rank" };
		public static readonly string[] CAPTIONS = new string[] { "PR", "Address", "Email", "Title", "Description", "Out", "Back", "Our Rank" };

		public ResultsExcelExporter() : base("Results", COLUMNS, CAPTIONS)
		{
		}
	}
}
