/*
 * Shows partners in a grid and hands loading, editing, creating and removing to a
 * PartnersFormController, while exports and printing go through ControllerHelper. The form gets
 * its controller before the designer controls are set up, and it exposes those controls through
 * read-only properties for outside code. Edit, remove and double-click all find the partner by
 * converting the first cell of a row to an int. Export handlers copy the grid's DataTable first
 * and pass the copy to a partner-specific exporter.
 */
using FendeNor.Utils;
using ZenbeDor.Common;
using ZenbeDor.Common.UI;
using ZenbeDor.Controllers;
using ZenbeDor.Model;
using ZenbeDor.Services.Export;

namespace ZenbeDor
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using Janus.Windows.GridEX;
    using Janus.Windows.GridEX.EditControls;
    using Janus.Windows.ExplorerBar;
    using Janus.Windows.EditControls;

    public partial class PartnersForm : Form
    {
        #region {Components}

        /// <summary>
        /// The export handlers require this grid's DataSource to be a DataTable, and its first two
        /// cells are read as the partner id and title.
        /// </summary>
        private Janus.Windows.GridEX.GridEX gridResult;

        private Janus.Windows.ExplorerBar.ExplorerBarContainerControl explorerBarContainerControl1;

        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;

        private Janus.Windows.EditControls.UIButton btnToExcel;

        private Janus.Windows.EditControls.UIButton btnToHtml;

        private Janus.Windows.EditControls.UIButton btnPrint;

        private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;

        private System.ComponentModel.IContainer components;

        private Janus.Windows.GridEX.GridEXPrintDocument gridEXPrintDocument1;

        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;

        /// <summary>
        /// This field and toHtmlFileDialog are passed by ref, so ControllerHelper can replace the
        /// instance stored here.
        /// </summary>
        private System.Windows.Forms.SaveFileDialog toExcelFileDialog;

        private System.Windows.Forms.SaveFileDialog toHtmlFileDialog;

        private Janus.Windows.EditControls.UIButton btnNew;

        private DevComponents.DotNetBar.PanelEx panelEx1;

        /// <summary>
        /// Both menu items lead to the same _edit and _remove methods that the grid's column
        /// buttons use.
        /// </summary>
        private System.Windows.Forms.ContextMenu contextMenu1;

        private System.Windows.Forms.MenuItem editMenuItem;

        private System.Windows.Forms.MenuItem removeMenuItem;

        public System.Windows.Forms.ImageList imageList1;

        #endregion

        // Controller {start} --------------------------------------------------

        private PartnersFormController _controller;

        public PartnersForm()
        {
            // GetInstance receives the form before InitializeComponent runs, so anything it reads
            // from the controls at that moment sees them before initialization.
            _controller = PartnersFormController.GetInstance(this);
            InitializeComponent();
        }

        // Controller {end} ----------------------------------------------------

        protected override void Dispose(bool disposing)
        {
            // components can be null when the designer added no container-owned components, so the
            // check avoids a null dereference.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region {Public.Components}

        /// <summary>
        /// Get GridEX of this Form
        /// </summary>
        public GridEX GridResult
        {
            // These accessors give callers outside the form the private controls without letting
            // them reassign the fields.
            get
            {
                return this.gridResult;
            }
        }

        /// <summary>
        /// Get 'To Excel' button
        /// </summary>

        public UIButton BtnToExcel
        {
            get
            {
                return btnToExcel;
            }
        }

        /// <summary>
        /// Get 'To HTML' button
        /// </summary>
        public UIButton BtnToHtml
        {
            get
            {
                return btnToHtml;
            }
        }

        /// <summary>
        /// Get 'Print' button
        /// </summary>
        public UIButton BtnPrint
        {
            get
            {
                return btnPrint;
            }
        }

        public UIButton BtnNew
        {
            get
            {
                return btnNew;
            }
        }

        public PrintPreviewDialog PrintPreviewDialog1
        {
            get
            {
                return printPreviewDialog1;
            }
        }

        public SaveFileDialog ToExcelFileDialog
        {
            get
            {
                return toExcelFileDialog;
            }
        }

        public SaveFileDialog ToHtmlFileDialog
        {
            get
            {
                return toHtmlFileDialog;
            }
        }

        #endregion

        // Controller methods {start} ------------------------------------------

        private void _fillGrid()
        {
            try
            {
                // The finally block restores the default cursor even when FillGrid throws. The
                // exception is shown to the user, and the grid keeps its old contents.
                this.Cursor = Cursors.WaitCursor;

                _controller.FillGrid();
            }
            catch (Exception ex)
            {
                Console.Write(ex);
                MessageBox.Show(ex.Message, "Partners", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }

        // Controller methods {end} --------------------------------------------

        // UI methods {start} --------------------------------------------------

        private void btnSearch_Click(object sender, EventArgs e)
        {
            // Search only refreshes the grid; _fillGrid handles the wait cursor and reports any
            // error in a message box.
            _fillGrid();
        }

        private void btnPrint_Click(object sender, EventArgs e)
        {
            // The dialog goes by ref, so after this call the field may refer to a different dialog
            // set by the helper.
            ControllerHelper.Instance.PrintGrid(ref printPreviewDialog1);
        }

        private void btnToExcel_Click(object sender, EventArgs e)
        {
            // Copy returns a separate table with the same schema and rows, so the exporter works
            // on the copy rather than on the table bound to the grid.
            DataTable dt = ((DataTable)this.gridResult.DataSource).Copy();

            ControllerHelper.Instance.ExportToExcel(
                ref toExcelFileDialog, ref dt, new PartnersExcelExporter());
        }

        private void btnToHtml_Click(object sender, EventArgs e)
        {
            DataTable dt = ((DataTable)this.gridResult.DataSource).Copy();

            ControllerHelper.Instance.ExportToHTML(
                ref toHtmlFileDialog, ref dt, new PartnersHtmlExporter());
        }

        #region {Events.KV}

        private void gridResult_ColumnActionClick(object sender, ColumnActionEventArgs e)
        {
            try
            {
                string link = null;

                // Site cells are opened as they are, and email cells get a "mailto:" prefix so the
                // shell opens a mail client. Any other column leaves link null.
                if (e.Column.Key == "site")
                {
                    // The row is taken from SelectedItems[0], not from the clicked cell, so with
                    // no selection this index throws.
                    link = e.Column.GridEX.SelectedItems[0].GetRow().Cells["site"].Text;
                }
                else if (e.Column.Key == "email")
                {
                    link = "mailto:" + e.Column.GridEX.SelectedItems[0].GetRow().Cells["email"].Text;
                }

                // A null link or a failed start throws here; the catch only writes the exception
                // to the console.
                System.Diagnostics.Process.Start(link);
            }
            catch (Exception ex)
            {
                Console.Write(ex);
            }
        }

        private void gridResult_RowDoubleClick(object sender, RowActionEventArgs e)
        {

            GridEXCell keyCell = e.Row.Cells[0];
            // Convert.ToInt32 turns a value such as "42" or a long 42 into 42, gives 0 for null,
            // and throws for DBNull.
            int partnerID = Convert.ToInt32(keyCell.Value);
            _controller.ToEdit(partnerID);
        }

        private void btnNew_Click(object sender, EventArgs e)
        {
            _controller.ToNew();
        }

        /// <summary>
        /// The edit button, the context menu item and the "edit" column button all end in _edit.
        /// </summary>
        private void editItem_Click(object sender, EventArgs e)
        {
            _edit();
        }

        private void _edit()
        {
            var selectedItems = gridResult.SelectedItems;

            // With an empty selection nothing happens; with several selected rows only the first
            // one is used.
            if (selectedItems.Count > 0)
            {
                GridEXSelectedItem item = selectedItems[0];

                object value = item.GetRow().Cells[0].Value;
                int iid = Convert.ToInt32(value);
                _controller.ToEdit(iid);
            }
        }

        private void removeItem_Click(object sender, EventArgs e)
        {
            _remove();
        }

        private void _remove()
        {
            var selectedItems = gridResult.SelectedItems;

            if (selectedItems.Count > 0)
            {
                GridEXSelectedItem item = selectedItems[0];

                object value = item.GetRow().Cells[0].Value;
                // The second cell is read as the title and wrapped in quotes for the prompt, e.g.
                // Sample becomes "Sample".
                object title = item.GetRow().Cells[1].Value;

                if (MessageBoxes.RemoveConfirm("\"" + title + "\""))
                {
                    // The id is converted only after the user confirms, so cancelling never
                    // touches the controller.
                    int iid = Convert.ToInt32(value);
                    _controller.Remove(iid);
                }
            }
        }

        private void editMenuItem_Click(object sender, EventArgs e)
        {
            _edit();
        }

        private void removeMenuItem_Click(object sender, EventArgs e)
        {
            _remove();
        }

        #endregion

        private void gridResult_ColumnButtonClick(object sender, ColumnActionEventArgs e)
        {
            // Only the "edit" and "remove" keys trigger an action; any other column button is
            // ignored.
            switch (e.Column.Key)
            {
                case "edit":
                    _edit();
                    return;
                case "remove":
                    _remove();
                    return;
            }
        }

        // UI methods {end} ----------------------------------------------------
    }
}
