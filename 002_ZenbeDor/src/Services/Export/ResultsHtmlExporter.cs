namespace ZenbeDor.Services.Export
{
	/// <summary>
	/// Search results (the Find and History grids) to HTML.
	/// </summary>
	public class ResultsHtmlExporter : HtmlExporter
	{
		public ResultsHtmlExporter() : base("Results", ResultsExcelExporter.COLUMNS, ResultsExcelExporter.CAPTIONS)
		{
		}
	}
}
