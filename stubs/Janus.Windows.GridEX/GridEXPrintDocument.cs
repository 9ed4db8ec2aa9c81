// Stand-in for Janus.Windows.GridEX.GridEXPrintDocument (Janus Systems): prints the rows of a
// GridEX as a table, page by page, its column headers at the top of each page.
using System;
using System.Collections;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Janus.Windows.GridEX
{
    public class GridEXPrintDocument : PrintDocument
    {
        private GridEX gridEX;
        private int nextRow;

        public GridEX GridEX { get { return this.gridEX; } set { this.gridEX = value; } }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            this.nextRow = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            e.HasMorePages = false;
            if (this.gridEX == null)
                return;
            SortedList columns = new SortedList();
            float total = 0;
            foreach (DataGridViewColumn c in this.gridEX.Columns)
            {
                if (!c.Visible)
                    continue;
                columns.Add(c.DisplayIndex, c);
                total += c.Width;
            }
            if (total == 0)
                return;
            Graphics g = e.Graphics;
            Rectangle m = e.MarginBounds;
            float scale = m.Width / total;
            float lineHeight = this.gridEX.Font.GetHeight(g) + 6;
            StringFormat format = new StringFormat(StringFormatFlags.NoWrap);
            format.Trimming = StringTrimming.EllipsisCharacter;
            format.LineAlignment = StringAlignment.Center;
            using (Font bold = new Font(this.gridEX.Font, FontStyle.Bold))
            {
                float y = m.Top;
                this.PrintLine(g, columns, null, bold, m.Left, y, lineHeight, scale, format);
                y += lineHeight;
                int printed = 0;
                while (this.nextRow < this.gridEX.Rows.Count && (printed == 0 || y + lineHeight <= m.Bottom))
                {
                    this.PrintLine(g, columns, this.gridEX.Rows[this.nextRow], this.gridEX.Font, m.Left, y, lineHeight, scale, format);
                    y += lineHeight;
                    this.nextRow++;
                    printed++;
                }
            }
            e.HasMorePages = this.nextRow < this.gridEX.Rows.Count;
        }

        /// <summary>Prints one row, or the headers when row is null.</summary>
        private void PrintLine(Graphics g, SortedList columns, DataGridViewRow row, Font font, float x, float y, float height, float scale, StringFormat format)
        {
            foreach (DataGridViewColumn c in columns.Values)
            {
                RectangleF cell = new RectangleF(x, y, c.Width * scale, height);
                if (row == null)
                    g.FillRectangle(Brushes.Gainsboro, cell);
                g.DrawRectangle(Pens.Gray, cell.X, cell.Y, cell.Width, cell.Height);
                string text = row == null ? c.HeaderText : this.gridEX.CellText(row, c);
                g.DrawString(text, font, Brushes.Black, new RectangleF(cell.X + 2, cell.Y, cell.Width - 4, cell.Height), format);
                x += cell.Width;
            }
        }
    }
}
