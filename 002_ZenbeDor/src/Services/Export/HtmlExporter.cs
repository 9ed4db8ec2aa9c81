using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Net;
using System.Text;

namespace ZenbeDor.Services.Export
{
	/// <summary>
	/// Writes the first table of the data set as an HTML page holding one table: a row of
	/// captions, then one row a record, in the columns the exporter names.
	/// </summary>
	public abstract class HtmlExporter : Exporter
	{
		private string title;
		private string[] columns;
		private string[] captions;

		protected HtmlExporter(string title, string[] columns, string[] captions)
		{
			this.title = title;
			this.columns = columns;
			this.captions = captions;
		}

		public bool export(DataSet data, string fileForWrite)
		{
			StreamWriter writer = null;
			try
			{
				DataTable table = data.Tables[0];
				int[] indexes = ColumnIndexes(table, this.columns);
				writer = new StreamWriter(fileForWrite, false, Encoding.UTF8);
				writer.WriteLine("<html><head><meta http-equiv=\"Content-Type\" content=\"text/html; charset=utf-8\">");
				writer.WriteLine("<title>" + WebUtility.HtmlEncode(this.title) + "</title></head><body>");
				writer.WriteLine("<h2>" + WebUtility.HtmlEncode(this.title) + "</h2>");
				writer.WriteLine("<table border=\"1\" cellspacing=\"0\" cellpadding=\"3\">");
				writer.Write("<tr>");
				for (int i = 0; i < indexes.Length; i++)
				{
					writer.Write("<th>" + WebUtility.HtmlEncode(Caption(table, indexes[i], this.columns, this.captions)) + "</th>");
				}
				writer.WriteLine("</tr>");
				foreach (DataRow row in table.Rows)
				{
					writer.Write("<tr>");
					for (int i = 0; i < indexes.Length; i++)
					{
						writer.Write("<td>" + WebUtility.HtmlEncode(Convert.ToString(row[indexes[i]])) + "</td>");
					}
					writer.WriteLine("</tr>");
				}
				writer.WriteLine("</table></body></html>");
				return true;
			}
			catch (Exception e)
			{
				Console.Write(e);
				return false;
			}
			finally
			{
				if (writer != null)
				{
					writer.Close();
				}
			}
		}

		/// <summary>
		/// Indexes of the named columns the table holds, in the order named; every column when the
		/// table holds none of them.
		/// </summary>
		internal static int[] ColumnIndexes(DataTable table, string[] columns)
		{
			ArrayList indexes = new ArrayList();
			for (int i = 0; i < columns.Length; i++)
			{
				if (table.Columns.Contains(columns[i]))
				{
					indexes.Add(table.Columns.IndexOf(columns[i]));
				}
			}
			if (indexes.Count == 0)
			{
				for (int i = 0; i < table.Columns.Count; i++)
				{
					indexes.Add(i);
				}
			}
			return (int[])indexes.ToArray(typeof(int));
		}

		internal static string Caption(DataTable table, int index, string[] columns, string[] captions)
		{
			int named = Array.IndexOf(columns, table.Columns[index].ColumnName);
			return named >= 0 ? captions[named] : table.Columns[index].ColumnName;
		}
	}
}
