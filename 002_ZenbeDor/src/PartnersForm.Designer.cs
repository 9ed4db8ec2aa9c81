namespace ZenbeDor
{
    using System;
    using System.Windows.Forms;

    public partial class PartnersForm
    {
        private Janus.Windows.EditControls.UIButton btnEdit;

        private Janus.Windows.EditControls.UIButton btnRemove;

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            Janus.Windows.GridEX.GridEXLayout gridResult_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.btnToExcel = new Janus.Windows.EditControls.UIButton();
            this.btnToHtml = new Janus.Windows.EditControls.UIButton();
            this.btnPrint = new Janus.Windows.EditControls.UIButton();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.btnNew = new Janus.Windows.EditControls.UIButton();
            this.btnEdit = new Janus.Windows.EditControls.UIButton();
            this.btnRemove = new Janus.Windows.EditControls.UIButton();
            this.gridResult = new Janus.Windows.GridEX.GridEX();
            this.contextMenu1 = new System.Windows.Forms.ContextMenu();
            this.editMenuItem = new System.Windows.Forms.MenuItem();
            this.removeMenuItem = new System.Windows.Forms.MenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.explorerBarContainerControl1 = new Janus.Windows.ExplorerBar.ExplorerBarContainerControl();
            this.gridEXPrintDocument1 = new Janus.Windows.GridEX.GridEXPrintDocument();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.toExcelFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.toHtmlFileDialog = new System.Windows.Forms.SaveFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridResult)).BeginInit();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(752, 48);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.BackgroundImagePosition = DevComponents.DotNetBar.eBackgroundImagePosition.Tile;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 13;
            this.panelEx1.Text = "Partners";
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.uiGroupBox1.BorderColor = System.Drawing.Color.Gray;
            this.uiGroupBox1.Controls.Add(this.btnToExcel);
            this.uiGroupBox1.Controls.Add(this.btnToHtml);
            this.uiGroupBox1.Controls.Add(this.btnPrint);
            this.uiGroupBox1.Location = new System.Drawing.Point(472, 56);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.Size = new System.Drawing.Size(272, 52);
            this.uiGroupBox1.TabIndex = 1;
            this.uiGroupBox1.Text = "Exports";
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // btnToExcel
            // 
            this.btnToExcel.Enabled = false;
            this.btnToExcel.Location = new System.Drawing.Point(8, 24);
            this.btnToExcel.Name = "btnToExcel";
            this.btnToExcel.Size = new System.Drawing.Size(80, 23);
            this.btnToExcel.TabIndex = 0;
            this.btnToExcel.Text = "To Excel";
            this.btnToExcel.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.btnToExcel.Click += new System.EventHandler(this.btnToExcel_Click);
            // 
            // btnToHtml
            // 
            this.btnToHtml.Enabled = false;
            this.btnToHtml.Location = new System.Drawing.Point(96, 24);
            this.btnToHtml.Name = "btnToHtml";
            this.btnToHtml.Size = new System.Drawing.Size(80, 23);
            this.btnToHtml.TabIndex = 1;
            this.btnToHtml.Text = "To HTML";
            this.btnToHtml.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.btnToHtml.Click += new System.EventHandler(this.btnToHtml_Click);
            // 
            // btnPrint
            // 
            this.btnPrint.Enabled = false;
            this.btnPrint.Location = new System.Drawing.Point(184, 24);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(80, 23);
            this.btnPrint.TabIndex = 2;
            this.btnPrint.Text = "Print";
            this.btnPrint.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // uiGroupBox2
            // 
            this.uiGroupBox2.BorderColor = System.Drawing.Color.Gray;
            this.uiGroupBox2.Controls.Add(this.btnNew);
            this.uiGroupBox2.Controls.Add(this.btnEdit);
            this.uiGroupBox2.Controls.Add(this.btnRemove);
            this.uiGroupBox2.Location = new System.Drawing.Point(8, 56);
            this.uiGroupBox2.Name = "uiGroupBox2";
            this.uiGroupBox2.Size = new System.Drawing.Size(272, 52);
            this.uiGroupBox2.TabIndex = 0;
            this.uiGroupBox2.Text = "Partner";
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // btnNew
            // 
            this.btnNew.Location = new System.Drawing.Point(8, 24);
            this.btnNew.Name = "btnNew";
            this.btnNew.Size = new System.Drawing.Size(80, 23);
            this.btnNew.TabIndex = 0;
            this.btnNew.Text = "New";
            this.btnNew.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.btnNew.Click += new System.EventHandler(this.btnNew_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(96, 24);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(80, 23);
            this.btnEdit.TabIndex = 1;
            this.btnEdit.Text = "Edit";
            this.btnEdit.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.btnEdit.Click += new System.EventHandler(this.editItem_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(184, 24);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(80, 23);
            this.btnRemove.TabIndex = 2;
            this.btnRemove.Text = "Remove";
            this.btnRemove.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.btnRemove.Click += new System.EventHandler(this.removeItem_Click);
            // 
            // gridResult
            // 
            this.gridResult.AlternatingColors = true;
            this.gridResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.gridResult.ColumnAutoResize = true;
            this.gridResult.ContextMenu = this.contextMenu1;
            gridResult_DesignTimeLayout.LayoutString = "<GridEXLayoutData><RootTable><AllowAddNew>False</AllowAddNew><AllowDelete>False</AllowDelete><AllowRemoveColumns>False</AllowRemoveColumns><Columns Collection=\"true\"><Column0 ID=\"id\"><Caption>ID</Caption><DataMember>id</DataMember><EditType>NoEdit</EditType><Key>id</Key><Position>0</Position><Width>30</Width></Column0><Column1 ID=\"title\"><Caption>Title</Caption><CellToolTip>TruncatedText</CellToolTip><DataMember>title</DataMember><EditType>NoEdit</EditType><Key>title</Key><Position>1</Position><Width>160</Width></Column1><Column2 ID=\"site\"><Caption>Site</Caption><CellToolTip>TruncatedText</CellToolTip><ColumnType>Link</ColumnType><DataMember>site</DataMember><EditType>NoEdit</EditType><Key>site</Key><Position>2</Position><Width>150</Width></Column2><Column3 ID=\"email\"><Caption>Email</Caption><CellToolTip>TruncatedText</CellToolTip><ColumnType>Link</ColumnType><DataMember>email</DataMember><EditType>NoEdit</EditType><Key>email</Key><Position>3</Position><Width>130</Width></Column3><Column4 ID=\"pr\"><Caption>PR</Caption><DataMember>pr</DataMember><EditType>NoEdit</EditType><Key>pr</Key><Position>4</Position><Width>30</Width></Column4><Column5 ID=\"status\"><Caption>Status</Caption><DataMember>status</DataMember><EditType>NoEdit</EditType><Key>status</Key><Position>5</Position><Width>60</Width></Column5><Column6 ID=\"category\"><Caption>Category</Caption><DataMember>category</DataMember><EditType>NoEdit</EditType><Key>category</Key><Position>6</Position><Width>80</Width></Column6><Column7 ID=\"edit\"><ButtonStyle>ButtonCell</ButtonStyle><ButtonText>Edit</ButtonText><Caption></Caption><EditType>NoEdit</EditType><Key>edit</Key><Position>7</Position><Width>50</Width></Column7><Column8 ID=\"remove\"><ButtonStyle>ButtonCell</ButtonStyle><ButtonText>Remove</ButtonText><Caption></Caption><EditType>NoEdit</EditType><Key>remove</Key><Position>8</Position><Width>60</Width></Column8></Columns><GroupCondition ID=\"\" /></RootTable></GridEXLayoutData>";
            this.gridResult.DesignTimeLayout = gridResult_DesignTimeLayout;
            this.gridResult.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.gridResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            this.gridResult.Location = new System.Drawing.Point(8, 120);
            this.gridResult.Name = "gridResult";
            this.gridResult.Size = new System.Drawing.Size(736, 472);
            this.gridResult.TabIndex = 2;
            this.gridResult.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            this.gridResult.LinkClicked += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridResult_ColumnActionClick);
            this.gridResult.ColumnButtonClick += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridResult_ColumnButtonClick);
            this.gridResult.RowDoubleClick += new Janus.Windows.GridEX.RowActionEventHandler(this.gridResult_RowDoubleClick);
            // 
            // contextMenu1
            // 
            this.contextMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.editMenuItem,
            this.removeMenuItem});
            // 
            // editMenuItem
            // 
            this.editMenuItem.Index = 0;
            this.editMenuItem.Text = "Edit";
            this.editMenuItem.Click += new System.EventHandler(this.editMenuItem_Click);
            // 
            // removeMenuItem
            // 
            this.removeMenuItem.Index = 1;
            this.removeMenuItem.Text = "Remove";
            this.removeMenuItem.Click += new System.EventHandler(this.removeMenuItem_Click);
            // 
            // imageList1
            // 
            this.imageList1.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
            this.imageList1.ImageSize = new System.Drawing.Size(16, 16);
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // explorerBarContainerControl1
            // 
            this.explorerBarContainerControl1.BackColor = System.Drawing.SystemColors.Window;
            this.explorerBarContainerControl1.Location = new System.Drawing.Point(0, 0);
            this.explorerBarContainerControl1.Name = "explorerBarContainerControl1";
            this.explorerBarContainerControl1.TabIndex = 4;
            // 
            // gridEXPrintDocument1
            // 
            this.gridEXPrintDocument1.GridEX = this.gridResult;
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Document = this.gridEXPrintDocument1;
            this.printPreviewDialog1.MinimumSize = new System.Drawing.Size(375, 250);
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.Visible = false;
            // 
            // toExcelFileDialog
            // 
            this.toExcelFileDialog.DefaultExt = "xls";
            this.toExcelFileDialog.Filter = "Excel files (*.xls)|*.xls";
            // 
            // toHtmlFileDialog
            // 
            this.toHtmlFileDialog.DefaultExt = "html";
            this.toHtmlFileDialog.Filter = "HTML files (*.html)|*.html";
            // 
            // PartnersForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(752, 600);
            this.Controls.Add(this.gridResult);
            this.Controls.Add(this.uiGroupBox2);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.panelEx1);
            this.Name = "PartnersForm";
            this.Text = "Partners";
            this.Load += new System.EventHandler(this.btnSearch_Click);
            this.Activated += new System.EventHandler(this.btnSearch_Click);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridResult)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
