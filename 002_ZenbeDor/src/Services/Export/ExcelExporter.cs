using System;
using System.Data;
using System.Text;
using System.Xml;

namespace ZenbeDor.Services.Export
{
	/// <summary>
	/// Writes the first table of the data set as an Excel workbook (SpreadsheetML XML): a row of
	/// captions, then one row a record, in the columns the exporter names.
	/// </summary>
	public abstract class ExcelExporter : Exporter
	{
		private string sheet;
		private string[] columns;
		private string[] captions;

		/// <summary>
		/// columns and captions run in parallel: captions[i] heads columns[i].
		/// </summary>
		protected ExcelExporter(string sheet, string[] columns, string[] captions)
		{
			this.sheet = sheet;
			this.columns = columns;
			this.captions = captions;
		}

		public bool export(DataSet data, string fileForWrite)
		{
			XmlTextWriter writer = null;
			try
			{
				// Only the first table is written; a data set with no table throws here and export
				// returns false.
				DataTable table = data.Tables[0];
				// Column choice and captions come from HtmlExporter, so both formats show the same
				// columns.
				int[] indexes = HtmlExporter.ColumnIndexes(table, this.columns);
				writer = new XmlTextWriter(fileForWrite, Encoding.UTF8);
				writer.Formatting = Formatting.Indented;
				writer.WriteStartDocument();
				// Marks the XML as an Excel workbook, so it opens in Excel rather than as plain
				// XML.
				writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
				writer.WriteStartElement("Workbook", "urn:schemas-microsoft-com:office:spreadsheet");
				// The ss prefix binds the same URI as the default namespace, so the ss:...
				// attributes belong to the spreadsheet schema.
				writer.WriteAttributeString("xmlns", "ss", null, "urn:schemas-microsoft-com:office:spreadsheet");
				writer.WriteStartElement("Styles");
				writer.WriteStartElement("Style");
				// The caption row refers to this style by the ID "header".
				writer.WriteAttributeString("ss", "ID", null, "header");
				writer.WriteStartElement("Font");
				writer.WriteAttributeString("ss", "Bold", null, "1");
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteEndElement();
				writer.WriteStartElement("Worksheet");
				writer.WriteAttributeString("ss", "Name", null, this.sheet);
				writer.WriteStartElement("Table");

				writer.WriteStartElement("Row");
				for (int i = 0; i < indexes.Length; i++)
				{
					this.WriteCell(writer, "String", HtmlExporter.Caption(table, indexes[i], this.columns, this.captions), "header");
				}
				writer.WriteEndElement();
				foreach (DataRow row in table.Rows)
				{
					writer.WriteStartElement("Row");
					for (int i = 0; i < indexes.Length; i++)
					{
						object value = row[indexes[i]];
						// Only these types become Number cells; anything else, including dates and
						// DBNull (written as empty text), is a String cell.
						bool number = value is int || value is long || value is short || value is byte
							|| value is double || value is float || value is decimal;
						// Invariant culture keeps '.' as the decimal point whatever the user's
						// locale, e.g. 2.5 rather than 2,5.
						this.WriteCell(writer, number ? "Number" : "String", Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture), null);
					}
					writer.WriteEndElement();
				}
				// Also closes Table, Worksheet and Workbook, which are still open.
				writer.WriteEndDocument();
				return true;
			}
			catch (Exception e)
			{
				// A failure shows only as false and console text; a partly written file can
				// remain.
				Console.Write(e);
				return false;
			}
			finally
			{
				if (writer != null)
				{
					// Runs on failure too, so the file is flushed and released.
					writer.Close();
				}
			}
		}

		private void WriteCell(XmlTextWriter writer, string type, string text, string style)
		{
			writer.WriteStartElement("Cell");
			if (style != null)
			{
				writer.WriteAttributeString("ss", "StyleID", null, style);
			}
			writer.WriteStartElement("Data");
			writer.WriteAttributeString("ss", "Type", null, type);
			writer.WriteString(text);
			writer.WriteEndElement();
			writer.WriteEndElement();
		}
	}
}
