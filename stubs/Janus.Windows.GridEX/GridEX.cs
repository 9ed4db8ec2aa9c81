// Stand-in for the Janus Systems GridEX grid (Janus.Windows.GridEX): a DataGridView that shows its
// DataSource in the columns its DesignTimeLayout's LayoutString names (Key, Caption, DataMember,
// link, button and row-selector check columns), with the selected and checked rows readable.
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;

namespace Janus.Windows.GridEX
{
    public enum VisualStyle { Standard, Office2003, Office2007, VS2005 }

    public enum BorderStyle { Default, Flat }

    public enum TextAlignment { Near, Center, Far }

    public enum ButtonAppearance { Regular, Flat }

    public delegate void ColumnActionEventHandler(object sender, ColumnActionEventArgs e);

    public delegate void RowActionEventHandler(object sender, RowActionEventArgs e);

    public class ColumnActionEventArgs : EventArgs
    {
        private GridEXColumn column;
        public ColumnActionEventArgs(GridEXColumn column) { this.column = column; }
        public GridEXColumn Column { get { return this.column; } }
    }

    public class RowActionEventArgs : EventArgs
    {
        private GridEXRow row;
        public RowActionEventArgs(GridEXRow row) { this.row = row; }
        public GridEXRow Row { get { return this.row; } }
    }

    /// <summary>The grid's columns as an XML layout string.</summary>
    public class GridEXLayout
    {
        private string layoutString;
        public string LayoutString { get { return this.layoutString; } set { this.layoutString = value; } }
    }

    public class GridEXEditorsControlStyle
    {
        /// <summary>
        /// Never read in this stub, so grid cell buttons look the same whichever appearance is set.
        /// </summary>
        public ButtonAppearance ButtonAppearance = ButtonAppearance.Regular;
    }

    /// <summary>A column of the layout and the DataGridView column that shows it.</summary>
    public class GridEXColumn
    {
        private GridEX gridEX;
        private string key, caption, dataMember, columnType, buttonText;
        private bool actAsSelector, readOnly;
        internal int Width, Order;
        internal DataGridViewColumn Column;

        internal GridEXColumn(GridEX gridEX, XmlNode node)
        {
            this.gridEX = gridEX;
            this.key = Value(node, "Key", node.Attributes["ID"] == null ? "" : node.Attributes["ID"].Value);
            this.caption = Value(node, "Caption", "");
            this.dataMember = Value(node, "DataMember", "");
            this.columnType = Value(node, "ColumnType", "Text");
            string buttonStyle = Value(node, "ButtonStyle", "NoButton");
            if (buttonStyle != "NoButton")
                this.columnType = "Button";
            this.buttonText = Value(node, "ButtonText", this.caption);
            this.actAsSelector = Value(node, "ActAsSelector", "False") == "True";
            this.readOnly = this.actAsSelector || Value(node, "EditType", "") == "NoEdit";
            this.Width = int.Parse(Value(node, "Width", "100"));
            this.Order = int.Parse(Value(node, "Position", "0"));
        }

        internal static string Value(XmlNode node, string name, string defaultValue)
        {
            XmlNode child = node == null ? null : node.SelectSingleNode(name);
            return child == null ? defaultValue : child.InnerText;
        }

        public GridEX GridEX { get { return this.gridEX; } }
        public string Key { get { return this.key; } }
        internal bool ActAsSelector { get { return this.actAsSelector; } }

        internal DataGridViewColumn CreateColumn()
        {
            DataGridViewColumn c;
            if (this.actAsSelector || this.columnType == "CheckBox")
                c = new DataGridViewCheckBoxColumn();
            else if (this.columnType == "Link")
                c = new DataGridViewLinkColumn();
            else if (this.columnType == "Button")
            {
                DataGridViewButtonColumn b = new DataGridViewButtonColumn();
                b.Text = this.buttonText;
                b.UseColumnTextForButtonValue = true;
                c = b;
            }
            else
                c = new DataGridViewTextBoxColumn();
            c.Name = this.key;
            c.HeaderText = this.caption;
            if (!this.actAsSelector)
                c.DataPropertyName = this.dataMember;
            else
                c.SortMode = DataGridViewColumnSortMode.NotSortable;
            c.ReadOnly = this.readOnly;
            c.Width = this.Width;
            c.FillWeight = this.Width;
            this.Column = c;
            return c;
        }
    }

    /// <summary>A cell of a row: the value under one column.</summary>
    public class GridEXCell
    {
        private GridEXRow row;
        private GridEXColumn column;

        internal GridEXCell(GridEXRow row, GridEXColumn column)
        {
            this.row = row;
            this.column = column;
        }

        public GridEXColumn Column { get { return this.column; } }

        public object Value
        {
            get
            {
                if (this.column.ActAsSelector)
                    return this.column.GridEX.IsChecked(this.row.Row);
                return this.row.Row.Cells[this.column.Column.Index].Value;
            }
        }

        public string Text
        {
            get
            {
                object v = this.Value;
                return v == null || v is DBNull ? "" : Convert.ToString(v);
            }
        }
    }

    /// <summary>The cells of a row, by column key or by the column's place in the layout.</summary>
    public class GridEXCellCollection
    {
        private GridEXRow row;

        internal GridEXCellCollection(GridEXRow row) { this.row = row; }

        public GridEXCell this[int index]
        {
            get { return new GridEXCell(this.row, (GridEXColumn)((GridEX)this.row.Row.DataGridView).LayoutColumns[index]); }
        }

        public GridEXCell this[string key]
        {
            get
            {
                ArrayList columns = ((GridEX)this.row.Row.DataGridView).LayoutColumns;
                foreach (GridEXColumn c in columns)
                    if (c.Key == key)
                        return new GridEXCell(this.row, c);
                throw new ArgumentException("No column with key " + key);
            }
        }
    }

    /// <summary>A row of the grid.</summary>
    public class GridEXRow
    {
        internal DataGridViewRow Row;

        internal GridEXRow(DataGridViewRow row) { this.Row = row; }

        public GridEXCellCollection Cells { get { return new GridEXCellCollection(this); } }
    }

    public class GridEXSelectedItem
    {
        private GridEXRow row;
        internal GridEXSelectedItem(GridEXRow row) { this.row = row; }
        public GridEXRow GetRow() { return this.row; }
    }

    /// <summary>The selected rows, top to bottom.</summary>
    public class GridEXSelectedItemCollection
    {
        private ArrayList items = new ArrayList();

        internal GridEXSelectedItemCollection(DataGridView grid)
        {
            SortedList rows = new SortedList();
            foreach (DataGridViewRow r in grid.SelectedRows)
                rows[r.Index] = r;
            foreach (DataGridViewRow r in rows.Values)
                this.items.Add(new GridEXSelectedItem(new GridEXRow(r)));
        }

        public int Count { get { return this.items.Count; } }
        public GridEXSelectedItem this[int index] { get { return (GridEXSelectedItem)this.items[index]; } }
    }

    /// <summary>The grid.</summary>
    public class GridEX : DataGridView
    {
        private GridEXLayout designTimeLayout;
        private ArrayList layoutColumns = new ArrayList();
        private Hashtable checkedItems = new Hashtable();
        private GridEXEditorsControlStyle editorsControlStyle = new GridEXEditorsControlStyle();
        private VisualStyle visualStyle;

        public event ColumnActionEventHandler LinkClicked;
        public event ColumnActionEventHandler ColumnButtonClick;
        public event RowActionEventHandler RowDoubleClick;

        public GridEX()
        {
            this.AutoGenerateColumns = false;
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.RowHeadersVisible = false;
            this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            this.BackgroundColor = SystemColors.Window;
            this.EnableHeadersVisualStyles = false;
        }

        internal ArrayList LayoutColumns { get { return this.layoutColumns; } }

        public GridEXEditorsControlStyle EditorsControlStyle { get { return this.editorsControlStyle; } }

        public bool AlternatingColors
        {
            get { return !this.AlternatingRowsDefaultCellStyle.BackColor.IsEmpty; }
            set { this.AlternatingRowsDefaultCellStyle.BackColor = value ? Color.FromArgb(235, 240, 250) : Color.Empty; }
        }

        /// <summary>True: the columns share the grid's width in proportion to their layout widths.</summary>
        public bool ColumnAutoResize
        {
            get { return this.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill; }
            set { this.AutoSizeColumnsMode = value ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
        }

        public VisualStyle VisualStyle
        {
            get { return this.visualStyle; }
            set
            {
                this.visualStyle = value;
                Color header = SystemColors.Control;
                if (value == VisualStyle.Office2003)
                    header = Color.FromArgb(196, 218, 250);
                else if (value == VisualStyle.Office2007)
                    header = Color.FromArgb(221, 231, 245);
                else if (value == VisualStyle.VS2005)
                    header = Color.FromArgb(236, 233, 216);
                this.ColumnHeadersDefaultCellStyle.BackColor = header;
            }
        }

        /// <summary>Setting the layout replaces the columns with those its LayoutString names.</summary>
        public GridEXLayout DesignTimeLayout
        {
            get { return this.designTimeLayout; }
            set
            {
                this.designTimeLayout = value;
                this.Columns.Clear();
                this.layoutColumns.Clear();
                if (value == null || value.LayoutString == null || value.LayoutString.Length == 0)
                    return;
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(value.LayoutString);
                XmlNode table = doc.SelectSingleNode("/GridEXLayoutData/RootTable");
                foreach (XmlNode n in table.SelectSingleNode("Columns").ChildNodes)
                    this.layoutColumns.Add(new GridEXColumn(this, n));
                // Column sets put their columns side by side, set after set.
                XmlNode sets = table.SelectSingleNode("ColumnSets");
                if (GridEXColumn.Value(table, "CellLayoutMode", "") == "UseColumnSets" && sets != null)
                {
                    foreach (XmlNode set in sets.ChildNodes)
                    {
                        int position = int.Parse(GridEXColumn.Value(set, "Position", "0"));
                        int count = int.Parse(GridEXColumn.Value(set, "EntriesCount", "0"));
                        for (int i = 0; i < count; i++)
                        {
                            GridEXColumn c = (GridEXColumn)this.layoutColumns[int.Parse(GridEXColumn.Value(set, "ColIndex" + i, "0"))];
                            int col = int.Parse(GridEXColumn.Value(set, "Col" + i, "0"));
                            c.Order = position * 1000 + col;
                            c.Width = int.Parse(GridEXColumn.Value(set, "ColumnWidth" + col, c.Width.ToString()));
                        }
                    }
                }
                SortedList ordered = new SortedList();
                for (int i = 0; i < this.layoutColumns.Count; i++)
                {
                    GridEXColumn c = (GridEXColumn)this.layoutColumns[i];
                    ordered.Add(c.Order * 1000 + i, c);
                }
                foreach (GridEXColumn c in ordered.Values)
                    this.Columns.Add(c.CreateColumn());
            }
        }

        private object ItemKey(DataGridViewRow row)
        {
            object item = row.DataBoundItem;
            if (item is DataRowView)
                return ((DataRowView)item).Row;
            return item == null ? row : item;
        }

        internal bool IsChecked(DataGridViewRow row)
        {
            return this.checkedItems.ContainsKey(this.ItemKey(row));
        }

        /// <summary>Checks or unchecks a row in the selector column.</summary>
        public void SetChecked(GridEXRow row, bool isChecked)
        {
            object key = this.ItemKey(row.Row);
            if (isChecked)
                this.checkedItems[key] = true;
            else
                this.checkedItems.Remove(key);
            this.InvalidateRow(row.Row.Index);
        }

        /// <summary>The rows checked in the selector column, top to bottom.</summary>
        public GridEXRow[] GetCheckedRows()
        {
            ArrayList list = new ArrayList();
            foreach (DataGridViewRow r in this.Rows)
                if (this.IsChecked(r))
                    list.Add(new GridEXRow(r));
            return (GridEXRow[])list.ToArray(typeof(GridEXRow));
        }

        public GridEXSelectedItemCollection SelectedItems
        {
            get { return new GridEXSelectedItemCollection(this); }
        }

        private GridEXColumn LayoutColumn(int index)
        {
            if (index < 0)
                return null;
            foreach (GridEXColumn c in this.layoutColumns)
                if (c.Column == this.Columns[index])
                    return c;
            return null;
        }

        protected override void OnDataSourceChanged(EventArgs e)
        {
            this.checkedItems.Clear();
            base.OnDataSourceChanged(e);
        }

        protected override void OnCellFormatting(DataGridViewCellFormattingEventArgs e)
        {
            GridEXColumn c = this.LayoutColumn(e.ColumnIndex);
            if (c != null && c.ActAsSelector && e.RowIndex >= 0)
            {
                bool isChecked = this.IsChecked(this.Rows[e.RowIndex]);
                DataGridViewCell cell = this.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (!isChecked.Equals(cell.Value))
                    cell.Value = isChecked;
                e.Value = isChecked;
                e.FormattingApplied = true;
            }
            base.OnCellFormatting(e);
        }

        protected override void OnCellMouseClick(DataGridViewCellMouseEventArgs e)
        {
            base.OnCellMouseClick(e);
            GridEXColumn c = this.LayoutColumn(e.ColumnIndex);
            if (c == null || !c.ActAsSelector || e.Button != MouseButtons.Left)
                return;
            if (e.RowIndex >= 0)
            {
                GridEXRow row = new GridEXRow(this.Rows[e.RowIndex]);
                this.SetChecked(row, !this.IsChecked(row.Row));
                return;
            }
            // The selector's header checks every row, or clears them all when all are checked.
            bool all = this.GetCheckedRows().Length == this.Rows.Count;
            foreach (DataGridViewRow r in this.Rows)
                this.SetChecked(new GridEXRow(r), !all);
        }

        protected override void OnCellContentClick(DataGridViewCellEventArgs e)
        {
            base.OnCellContentClick(e);
            GridEXColumn c = this.LayoutColumn(e.ColumnIndex);
            if (c == null || e.RowIndex < 0)
                return;
            ColumnActionEventHandler handler = null;
            if (c.Column is DataGridViewLinkColumn)
                handler = this.LinkClicked;
            else if (c.Column is DataGridViewButtonColumn)
                handler = this.ColumnButtonClick;
            if (handler == null)
                return;
            // The handlers read the clicked row as the first selected one.
            if (!this.Rows[e.RowIndex].Selected)
            {
                this.ClearSelection();
                this.Rows[e.RowIndex].Selected = true;
            }
            handler(this, new ColumnActionEventArgs(c));
        }

        protected override void OnCellDoubleClick(DataGridViewCellEventArgs e)
        {
            base.OnCellDoubleClick(e);
            if (e.RowIndex >= 0 && this.RowDoubleClick != null)
                this.RowDoubleClick(this, new RowActionEventArgs(new GridEXRow(this.Rows[e.RowIndex])));
        }

        /// <summary>The text a cell shows, for printing.</summary>
        internal string CellText(DataGridViewRow row, DataGridViewColumn column)
        {
            GridEXColumn c = this.LayoutColumn(column.Index);
            if (c != null && c.ActAsSelector)
                return this.IsChecked(row) ? "x" : "";
            if (column is DataGridViewButtonColumn)
                return ((DataGridViewButtonColumn)column).Text;
            object v = row.Cells[column.Index].Value;
            return v == null || v is DBNull ? "" : Convert.ToString(v);
        }
    }
}
