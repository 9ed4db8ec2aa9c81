/*
 * Shows saved search results in a list and the selected result's details in a grid, with buttons
 * to export, print, create partners and remove. The constructor gets a HistoryFormController bound
 * to this form, builds the controls, then has the controller fill the list. Other code can reach
 * the controls through read-only properties. Choosing a list entry records its Id and has the
 * controller fill the grid. The remaining buttons pass the grid's data or that Id to the
 * controller or to ControllerHelper; the export, print and partner buttons start disabled.
 */
using System;
using System.Data;
using System.Drawing;
using Janus.Windows.GridEX;
using Janus.Windows.UI.Dock;
using Janus.Windows.EditControls;
using System.Windows.Forms;
using ZenbeDor.Model;
using ZenbeDor.Controllers;
using ZenbeDor.Services.Export;
using ZenbeDor.Common.UI;

namespace ZenbeDor
{
	public class HistoryForm : Form
	{


        UIGroupBox uiGroupBox1;
		UICheckBox chkOnlyTop;
		Janus.Windows.ExplorerBar.ExplorerBarContainerControl explorerBarContainerControl1;
		private UIGroupBox uiGroupBox2;
		private UIButton btnToExcel;
		private UIButton btnToHtml;
		private UIButton btnPrint;
		private UIGroupBox uiGroupBox4;
		private System.Windows.Forms.Label statusLabel;
		private System.Windows.Forms.Label label1;
        private ListBox listBoxResults;
        /// <summary>
        /// Obtained from HistoryFormController.GetInstance with this form, before any control
        /// exists.
        /// </summary>
        private HistoryFormController m_Controller;
		private System.Windows.Forms.Label lblDescr;
		private UIGroupBox uiGroupBox3;
		private System.Windows.Forms.SaveFileDialog saveHtmlTo;
		private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
		private Janus.Windows.GridEX.GridEXPrintDocument gridEXPrintDocument1;
		private System.Windows.Forms.SaveFileDialog saveExcelTo;
		private DevComponents.DotNetBar.PanelEx panelEx1;
		private UIButton btnCreatePartners;
		private Janus.Windows.GridEX.GridEX gridResult;
		private UIButton btnRemove;
		private System.ComponentModel.Container components = null;

        public Janus.Windows.GridEX.GridEX GridResult
        {
            get
            {
                return gridResult;
            }
        }


        private void InitController()
        {
            m_Controller = HistoryFormController.GetInstance(this);
        }

        private void FillList()
        {
            m_Controller.FillList();
        }

        public UIButton BtnToExcel
        {
            get
            {
                return btnToExcel;
            }
        }
        public UIButton BtnToHtml
        {
            get
            {
                return btnToHtml;
            }
        }
        public UIButton BtnPrint
        {
            get
            {
                return btnPrint;
            }
        }
        public System.Windows.Forms.Label LblDescr
        {
            get
            {
                return lblDescr;
            }
        }
        public System.Windows.Forms.SaveFileDialog ToHtmlFileDialog
        {
            get
            {
                return saveHtmlTo;
            }
        }
        public System.Windows.Forms.PrintPreviewDialog PrintPreviewDialog1
        {
            get
            {
                return printPreviewDialog1;
            }
        }
        public Janus.Windows.GridEX.GridEXPrintDocument GridExPrintDocument1
        {
            get
            {
                return gridEXPrintDocument1;
            }
        }
        public System.Windows.Forms.SaveFileDialog ToExcelFileDialog
        {
            get
            {
                return saveExcelTo;
            }
        }
        public Label StatusLabel
        {
            get
            {
                return statusLabel;
            }
        }
        public UIButton BtnCreatePartners
        {
            get
            {
                return btnCreatePartners;
            }
        }
        public ListBox ListBoxResults
        {
            get
            {
                return listBoxResults;
            }
        }

        /// <summary>
        /// Read by index in step with listBoxResults: list item i stands for results[i].
        /// </summary>
        private SearchResult[] results;
        public SearchResult[] Results
        {
            get
            {
                return results;
            }

            set
            {
                results = value;
            }
        }

		#region Windows Form Designer generated code

		/// <summary>
		///  Constructor. Initializes a new instance of the <see cref="HistoryForm"/> class. 
		/// </summary>
		public HistoryForm()
		{
            // The controller is obtained before InitializeComponent wires the event handlers that
            // call it. FillList comes last because the controls are null until InitializeComponent
            // has created them.
            InitController();
			InitializeComponent();
            FillList();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(HistoryForm));
			Janus.Windows.GridEX.GridEXLayout gridResult_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
			this.uiGroupBox1 = new UIGroupBox();
			this.btnRemove = new UIButton();
			this.listBoxResults = new ListBox();
			this.label1 = new System.Windows.Forms.Label();
			this.statusLabel = new System.Windows.Forms.Label();
			this.chkOnlyTop = new UICheckBox();
			this.explorerBarContainerControl1 = new Janus.Windows.ExplorerBar.ExplorerBarContainerControl();
			this.uiGroupBox2 = new UIGroupBox();
			this.btnToExcel = new UIButton();
			this.btnToHtml = new UIButton();
			this.btnPrint = new UIButton();
			this.uiGroupBox4 = new UIGroupBox();
			this.gridResult = new Janus.Windows.GridEX.GridEX();
			this.btnCreatePartners = new UIButton();
			this.lblDescr = new System.Windows.Forms.Label();
			this.uiGroupBox3 = new UIGroupBox();
			this.saveHtmlTo = new System.Windows.Forms.SaveFileDialog();
			this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
			this.gridEXPrintDocument1 = new Janus.Windows.GridEX.GridEXPrintDocument();
			this.saveExcelTo = new System.Windows.Forms.SaveFileDialog();
			this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
			this.uiGroupBox2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).BeginInit();
			this.uiGroupBox4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gridResult)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
			this.uiGroupBox3.SuspendLayout();
			this.SuspendLayout();
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.BorderColor = System.Drawing.Color.Gray;
			this.uiGroupBox1.Controls.Add(this.btnRemove);
			this.uiGroupBox1.Controls.Add(this.listBoxResults);
			this.uiGroupBox1.Controls.Add(this.label1);
			this.uiGroupBox1.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
			this.uiGroupBox1.Icon = ((System.Drawing.Icon)(resources.GetObject("uiGroupBox1.Icon")));
			this.uiGroupBox1.Location = new System.Drawing.Point(0, 64);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Size = new System.Drawing.Size(448, 144);
			this.uiGroupBox1.TabIndex = 0;
			this.uiGroupBox1.Text = "Saved results";
			this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
			// 
			// btnRemove
			// 
			this.btnRemove.Image = ((System.Drawing.Image)(resources.GetObject("btnRemove.Image")));
			this.btnRemove.Location = new System.Drawing.Point(280, 48);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(80, 23);
			this.btnRemove.TabIndex = 8;
			this.btnRemove.Text = "Remove";
			this.btnRemove.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// listBoxResults
			// 
			this.listBoxResults.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listBoxResults.ItemHeight = 16;
			this.listBoxResults.Location = new System.Drawing.Point(8, 48);
			this.listBoxResults.Name = "listBoxResults";
			this.listBoxResults.Size = new System.Drawing.Size(264, 82);
			this.listBoxResults.TabIndex = 4;
			this.listBoxResults.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.label1.Location = new System.Drawing.Point(16, 24);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(256, 23);
			this.label1.TabIndex = 2;
			this.label1.Text = "Please select:";
			// 
			// statusLabel
			// 
			this.statusLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
			this.statusLabel.Location = new System.Drawing.Point(272, 184);
			this.statusLabel.Name = "statusLabel";
			this.statusLabel.Size = new System.Drawing.Size(200, 32);
			this.statusLabel.TabIndex = 7;
			// 
			// chkOnlyTop
			// 
			this.chkOnlyTop.Location = new System.Drawing.Point(80, 88);
			this.chkOnlyTop.Name = "chkOnlyTop";
			this.chkOnlyTop.Size = new System.Drawing.Size(160, 23);
			this.chkOnlyTop.TabIndex = 10;
			// 
			// explorerBarContainerControl1
			// 
			this.explorerBarContainerControl1.BackColor = System.Drawing.SystemColors.Window;
			this.explorerBarContainerControl1.Location = new System.Drawing.Point(0, 0);
			this.explorerBarContainerControl1.Name = "explorerBarContainerControl1";
			this.explorerBarContainerControl1.TabIndex = 4;
			// 
			// uiGroupBox2
			// 
			this.uiGroupBox2.BorderColor = System.Drawing.Color.Gray;
			this.uiGroupBox2.Controls.Add(this.btnToExcel);
			this.uiGroupBox2.Controls.Add(this.btnToHtml);
			this.uiGroupBox2.Icon = ((System.Drawing.Icon)(resources.GetObject("uiGroupBox2.Icon")));
			this.uiGroupBox2.Location = new System.Drawing.Point(560, 16);
			this.uiGroupBox2.Name = "uiGroupBox2";
			this.uiGroupBox2.Size = new System.Drawing.Size(184, 52);
			this.uiGroupBox2.TabIndex = 4;
			this.uiGroupBox2.Text = "Exports";
			this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
			// 
			// btnToExcel
			// 
			this.btnToExcel.Enabled = false;
			this.btnToExcel.Icon = ((System.Drawing.Icon)(resources.GetObject("btnToExcel.Icon")));
			this.btnToExcel.Location = new System.Drawing.Point(8, 24);
			this.btnToExcel.Name = "btnToExcel";
			this.btnToExcel.Size = new System.Drawing.Size(80, 23);
			this.btnToExcel.TabIndex = 0;
			this.btnToExcel.Text = "To Excel";
			this.btnToExcel.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
			this.btnToExcel.Click += new System.EventHandler(this.btnExcel_Click);
			// 
			// btnToHtml
			// 
			this.btnToHtml.Enabled = false;
			this.btnToHtml.Icon = ((System.Drawing.Icon)(resources.GetObject("btnToHtml.Icon")));
			this.btnToHtml.Location = new System.Drawing.Point(96, 24);
			this.btnToHtml.Name = "btnToHtml";
			this.btnToHtml.Size = new System.Drawing.Size(80, 23);
			this.btnToHtml.TabIndex = 1;
			this.btnToHtml.Text = "To HTML";
			this.btnToHtml.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
			this.btnToHtml.Click += new System.EventHandler(this.btnHtml_Click);
			// 
			// btnPrint
			// 
			this.btnPrint.Enabled = false;
			this.btnPrint.Icon = ((System.Drawing.Icon)(resources.GetObject("btnPrint.Icon")));
			this.btnPrint.Location = new System.Drawing.Point(448, 41);
			this.btnPrint.Name = "btnPrint";
			this.btnPrint.Size = new System.Drawing.Size(80, 23);
			this.btnPrint.TabIndex = 5;
			this.btnPrint.Text = "Print";
			this.btnPrint.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
			this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
			// 
			// uiGroupBox4
			// 
			this.uiGroupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.uiGroupBox4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(144)), ((System.Byte)(156)), ((System.Byte)(187)));
			this.uiGroupBox4.BorderColor = System.Drawing.Color.Gray;
			this.uiGroupBox4.Controls.Add(this.gridResult);
			this.uiGroupBox4.Controls.Add(this.btnCreatePartners);
			this.uiGroupBox4.Controls.Add(this.uiGroupBox2);
			this.uiGroupBox4.Controls.Add(this.btnPrint);
			this.uiGroupBox4.DockPadding.All = 5;
			this.uiGroupBox4.FormatStyle.FontBold = Janus.Windows.UI.TriState.True;
			this.uiGroupBox4.FormatStyle.FontSize = 10F;
			this.uiGroupBox4.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
			this.uiGroupBox4.Icon = ((System.Drawing.Icon)(resources.GetObject("uiGroupBox4.Icon")));
			this.uiGroupBox4.Image = ((System.Drawing.Image)(resources.GetObject("uiGroupBox4.Image")));
			this.uiGroupBox4.Location = new System.Drawing.Point(0, 224);
			this.uiGroupBox4.Name = "uiGroupBox4";
			this.uiGroupBox4.Size = new System.Drawing.Size(752, 440);
			this.uiGroupBox4.TabIndex = 10;
			this.uiGroupBox4.Text = "Results";
			this.uiGroupBox4.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
			// 
			// gridResult
			// 
			this.gridResult.AlternatingColors = true;
			this.gridResult.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.gridResult.ColumnAutoResize = true;
			gridResult_DesignTimeLayout.LayoutString = "<GridEXLayoutData><RootTable><AllowAddNew>False</AllowAddNew><AllowDelete>False</AllowDelete><AllowRemoveColumns>False</AllowRemoveColumns><CellLayoutMode>UseColumnSets</CellLayoutMode><ColumnSets Collection=\"true\"><ColumnSet0 ID=\"\"><Caption>Website</Caption><ColumnCount>4</ColumnCount><Position>0</Position><ColumnWidth0>143</ColumnWidth0><ColumnWidth1>135</ColumnWidth1><ColumnWidth2>134</ColumnWidth2><ColumnWidth3>115</ColumnWidth3><EntriesCount>4</EntriesCount><ColIndex0>1</ColIndex0><Row0>0</Row0><Col0>1</Col0><RowSpan0>1</RowSpan0><ColSpan0>1</ColSpan0><ColIndex1>2</ColIndex1><Row1>0</Row1><Col1>2</Col1><RowSpan1>1</RowSpan1><ColSpan1>1</ColSpan1><ColIndex2>3</ColIndex2><Row2>0</Row2><Col2>0</Col2><RowSpan2>1</RowSpan2><ColSpan2>1</ColSpan2><ColIndex3>4</ColIndex3><Row3>0</Row3><Col3>3</Col3><RowSpan3>1</RowSpan3><ColSpan3>1</ColSpan3></ColumnSet0><ColumnSet1 ID=\"\"><Caption>Links</Caption><Position>1</Position><ColumnWidth0>45</ColumnWidth0><ColumnWidth1>42</ColumnWidth1><EntriesCount>2</EntriesCount><ColIndex0>5</ColIndex0><Row0>0</Row0><Col0>0</Col0><RowSpan0>1</RowSpan0><ColSpan0>1</ColSpan0><ColIndex1>6</ColIndex1><Row1>0</Row1><Col1>1</Col1><RowSpan1>1</RowSpan1><ColSpan1>1</ColSpan1></ColumnSet1><ColumnSet2 ID=\"\"><ColumnCount>1</ColumnCount><Position>2</Position><ColumnWidth0>48</ColumnWidth0><EntriesCount>1</EntriesCount><ColIndex0>0</ColIndex0><Row0>0</Row0><Col0>0</Col0><RowSpan0>1</RowSpan0><ColSpan0>1</ColSpan0></ColumnSet2><ColumnSet3 ID=\"\"><ColumnCount>1</ColumnCount><Position>3</Position><ColumnWidth0>68</ColumnWidth0><EntriesCount>1</EntriesCount><ColIndex0>7</ColIndex0><Row0>0</Row0><Col0>0</Col0><RowSpan0>1</RowSpan0><ColSpan0>1</ColSpan0></ColumnSet3><ColumnSet4 ID=\"\"><ColumnCount>1</ColumnCount><Position>4</Position><ColumnWidth0>20</ColumnWidth0><EntriesCount>1</EntriesCount><ColIndex0>8</ColIndex0><Row0>0</Row0><Col0>0</Col0><RowSpan0>1</RowSpan0><ColSpan0>1</ColSpan0></ColumnSet4></ColumnSets><Columns Collection=\"true\"><Column0 ID=\"pr\"><Caption>PR</Caption><DataMember>pr</DataMember><EditType>NoEdit</EditType><Key>pr</Key><Position>0</Position><Width>48</Width></Column0><Column1 ID=\"site_URL\"><Caption>Address</Caption><ColumnType>Link</ColumnType><DataMember>site_URL</DataMember><EditType>NoEdit</EditType><Key>site_URL</Key><Position>1</Position><Width>135</Width><Trimming>NoTrimming</Trimming></Column1><Column2 ID=\"email\"><Caption>Email</Caption><ColumnType>Link</ColumnType><DataMember>email</DataMember><EditType>NoEdit</EditType><Key>email</Key><Position>2</Position><Width>134</Width></Column2><Column3 ID=\"title\"><Caption>Title</Caption><CellToolTip>TruncatedText</CellToolTip><DataMember>title</DataMember><EditType>NoEdit</EditType><Key>title</Key><MaxLines>2</MaxLines><Position>3</Position><Width>143</Width></Column3><Column4 ID=\"description\"><Caption>Description</Caption><CellToolTip>TruncatedText</CellToolTip><DataMember>description</DataMember><EditType>NoEdit</EditType><Key>description</Key><Position>4</Position><Width>115</Width></Column4><Column5 ID=\"outbound\"><Caption>Out</Caption><DataMember>outbound</DataMember><EditType>NoEdit</EditType><Key>outbound</Key><Position>5</Position><Width>45</Width></Column5><Column6 ID=\"inbound\"><Caption>Back</Caption><DataMember>inbound</DataMember><EditType>NoEdit</EditType><Key>inbound</Key><Position>6</Position><Width>42</Width></Column6><Column7 ID=\"our_rank\"><Caption>Our Rank</Caption><ColumnType>ImageAndText</ColumnType><DataMember>our_rank</DataMember><EditType>NoEdit</EditType><Key>our_rank</Key><Position>7</Position><Width>68</Width></Column7><Column8 ID=\"Selector\"><Key>Selector</Key><Position>8</Position><Width>20</Width><ActAsSelector>True</ActAsSelector></Column8></Columns><ColumnSetRowCount>1</ColumnSetRowCount><GroupCondition ID=\"\" /></RootTable></GridEXLayoutData>";
			this.gridResult.DesignTimeLayout = gridResult_DesignTimeLayout;
			this.gridResult.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
			this.gridResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
			this.gridResult.Location = new System.Drawing.Point(0, 72);
			this.gridResult.Name = "gridResult";
			this.gridResult.Size = new System.Drawing.Size(752, 360);
			this.gridResult.TabIndex = 10;
			this.gridResult.VisualStyle = Janus.Windows.GridEX.VisualStyle.VS2005;
			// 
			// btnCreatePartners
			// 
			this.btnCreatePartners.ButtonStyle = Janus.Windows.EditControls.ButtonStyle.DropDownButton;
			this.btnCreatePartners.Enabled = false;
			this.btnCreatePartners.Image = ((System.Drawing.Image)(resources.GetObject("btnCreatePartners.Image")));
			this.btnCreatePartners.Location = new System.Drawing.Point(8, 40);
			this.btnCreatePartners.Name = "btnCreatePartners";
			this.btnCreatePartners.Size = new System.Drawing.Size(216, 23);
			this.btnCreatePartners.TabIndex = 9;
			this.btnCreatePartners.Text = "Create new partners for selected";
			this.btnCreatePartners.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
			this.btnCreatePartners.Click += new System.EventHandler(this.btnCreatePartners_Click);
			// 
			// lblDescr
			// 
			this.lblDescr.Location = new System.Drawing.Point(16, 24);
			this.lblDescr.Name = "lblDescr";
			this.lblDescr.Size = new System.Drawing.Size(248, 96);
			this.lblDescr.TabIndex = 11;
			// 
			// uiGroupBox3
			// 
			this.uiGroupBox3.Controls.Add(this.lblDescr);
			this.uiGroupBox3.Location = new System.Drawing.Point(464, 64);
			this.uiGroupBox3.Name = "uiGroupBox3";
			this.uiGroupBox3.Size = new System.Drawing.Size(280, 128);
			this.uiGroupBox3.TabIndex = 12;
			this.uiGroupBox3.Text = "Description";
			this.uiGroupBox3.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.VS2005;
			// 
			// printPreviewDialog1
			// 
			this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
			this.printPreviewDialog1.Document = this.gridEXPrintDocument1;
			this.printPreviewDialog1.Enabled = true;
			this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
			this.printPreviewDialog1.Location = new System.Drawing.Point(27, 27);
			this.printPreviewDialog1.MinimumSize = new System.Drawing.Size(375, 250);
			this.printPreviewDialog1.Name = "printPreviewDialog1";
			this.printPreviewDialog1.TransparencyKey = System.Drawing.Color.Empty;
			this.printPreviewDialog1.Visible = false;
			// 
			// panelEx1
			// 
			this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
			this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEx1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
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
			this.panelEx1.Text = "Archive";
			// 
			// HistoryForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(752, 672);
			this.Controls.Add(this.statusLabel);
			this.Controls.Add(this.panelEx1);
			this.Controls.Add(this.uiGroupBox3);
			this.Controls.Add(this.uiGroupBox4);
			this.Controls.Add(this.uiGroupBox1);
			this.Name = "HistoryForm";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Load += new System.EventHandler(this.HistoryForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
			this.uiGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
			this.uiGroupBox2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).EndInit();
			this.uiGroupBox4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gridResult)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
			this.uiGroupBox3.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		private void HistoryForm_Load(object sender, System.EventArgs e)
		{  
		}


		/// <summary>
		/// Id of the most recently selected search, used by btnRemove_Click. It is 0 until the
		/// first selection and is not cleared after a removal.
		/// </summary>
		int id;
		
		private void listBox1_SelectedIndexChanged ( object sender, EventArgs e )
		{
            // Skips a null Results array, an empty selection (-1), or a list that holds more items
            // than Results. For example, index 3 with only three results would overrun the array.
            if (results == null || listBoxResults.SelectedIndex < 0 || listBoxResults.SelectedIndex >= results.Length)
                return;
            SearchResult current = results[listBoxResults.SelectedIndex];
			id = current.Id;
			// Passed by ref, so the controller can replace the local copy, but it does not alter
			// the array slot.
			m_Controller.FillGrid(ref current);
		}

		private void btnPrint_Click ( object sender, EventArgs e )
		{
            // printPreviewDialog1.Document is gridEXPrintDocument1, so the preview shows the
            // grid's print document.
            ControllerHelper.Instance.PrintGrid(ref printPreviewDialog1);
		}

		private void btnExcel_Click ( object sender, EventArgs e )
		{
            // The cast expects the grid to be bound to a DataTable. Copy gives the exporter its
            // own table with the same schema and rows, so changes made during export do not reach
            // the grid.
            DataTable curr = ((DataTable)gridResult.DataSource).Copy();
            ControllerHelper.Instance.ExportToExcel(ref saveExcelTo, ref curr, new ResultsExcelExporter());
		}

		private void btnHtml_Click ( object sender, EventArgs e )
		{
            // Same snapshot as the Excel export, handed to the HTML exporter instead.
            DataTable curr = ((DataTable)gridResult.DataSource).Copy();
            ControllerHelper.Instance.ExportToHTML(ref saveHtmlTo, ref curr, new ResultsHtmlExporter());
		}

		private void btnCreatePartners_Click ( object sender, EventArgs e )
		{
            m_Controller.CreateNewPartners();
		}

		void btnRemove_Click(object sender, EventArgs e)
		{
			// Nothing is removed unless a search is selected and the user confirms.
			if (listBoxResults.SelectedIndex >= 0 && Common.UI.MessageBoxes.RemoveConfirm("search result"))
			{
                // Uses the Id stored at the last selection, not the list index, so the controller
                // receives the search's own identifier.
                m_Controller.RemoveSearchResult(id);
			}
		}

	}
}
