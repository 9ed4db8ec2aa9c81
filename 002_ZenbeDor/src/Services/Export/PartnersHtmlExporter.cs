namespace ZenbeDor.Services.Export
{
	/// <summary>
	/// The partners grid to HTML.
	/// </summary>
	public class PartnersHtmlExporter : HtmlExporter
	{
		public PartnersHtmlExporter() : base("Partners", PartnersExcelExporter.COLUMNS, PartnersExcelExporter.CAPTIONS)
		{
		}
	}
}
