/*
 * A Windows Forms screen for running a keyword search with optional restrictions and showing the
 * found sites in a grid. InitializeComponent builds the controls, and read-only properties expose
 * most of them so the controller obtained in the constructor can read the filters and update the
 * grid, progress indicators and buttons. Search, stop, save and create-partner clicks go to that
 * controller. Print and export clicks go to ControllerHelper. The checkbox handlers keep the
 * restriction controls consistent with each other: "Only Top 40" versus a numeric "Limit to", and
 * the two PR bounds, which can only be set while Top 40 is off.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Diagnostics;
using System.ComponentModel;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using UtilityLibrary;
using UtilityLibrary.Combos;
using DevComponents.DotNetBar;
using DevComponents.DotNetBar.Controls;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.ExplorerBar;
using ZenbeDor.Services;
using ZenbeDor.Services.Google;
using ZenbeDor.Services.Export;
using ZenbeDor.Model;
using ZenbeDor.Controllers;


namespace ZenbeDor
{
	/// <summary>
	/// Класс формы поиска по Google и импорста дополнительных данных по найденным сайтам
	/// </summary>
	public class FindPartnersForm : System.Windows.Forms.Form
    {
        #region Form controls

        /// <summary>
        /// Designer-created controls, assigned in InitializeComponent; nothing may touch them
        /// before that call has run.
        /// </summary>
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private Janus.Windows.GridEX.GridEX gridResult;
        private Janus.Windows.GridEX.EditControls.EditBox txtKeywords;
        private Janus.Windows.EditControls.UIButton btnSearch;
        private Janus.Windows.EditControls.UIButton btnStop;
        private Janus.Windows.EditControls.UICheckBox chkOnlyTop;
        private Janus.Windows.ExplorerBar.ExplorerBarContainerControl explorerBarContainerControl1;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
        private Janus.Windows.EditControls.UICheckBox chkOnlyTop40;
        private Janus.Windows.EditControls.UIButton btnToExcel;
        private Janus.Windows.EditControls.UIButton btnToHtml;
        private Janus.Windows.EditControls.UIButton btnPrint;
        private Janus.Windows.EditControls.UIButton btnSaveResults;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox3;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox4;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox5;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox6;
        private Janus.Windows.EditControls.UICheckBox chkLimitLangs;
        private Janus.Windows.EditControls.UICheckBox chkLimitCountries;
        private Janus.Windows.EditControls.UICheckBox chkPRMore;
        private Janus.Windows.EditControls.UICheckBox chkPRLess;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtPRMore;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtPRLess;
        private UtilityLibrary.Combos.CheckCombo selCountries;
        private UtilityLibrary.Combos.CheckCombo selLanguages;
        private System.Windows.Forms.Label statusLabel;
        private Janus.Windows.GridEX.GridEXPrintDocument gridEXPrintDocument1;
        private System.Windows.Forms.PrintPreviewDialog printPreviewDialog1;
        private System.Windows.Forms.SaveFileDialog toExcelFileDialog;
        private System.Windows.Forms.SaveFileDialog toHtmlFileDialog;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private Janus.Windows.EditControls.UIButton btnCreatePartners;
        private Janus.Windows.EditControls.UIProgressBar uiProgressBar;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtLimit;
        private Janus.Windows.EditControls.UICheckBox chkLimitTo;
        private System.Windows.Forms.BusyBar.ColorFadeBusyBar busyBar;
        #endregion

        /// <summary>
        /// Obtained from FindPartnersFormController.GetInstance with this form; search, stop, save
        /// and create-partner work is delegated to it, and Dispose also asks it to stop the search.
        /// </summary>
        private FindPartnersFormController controller;
		private System.ComponentModel.Container components = null;

        #region Properties
        /// <summary>
        /// Read-only accessors hand the designer controls to outside code, such as the controller,
        /// without making the fields themselves public.
        /// </summary>
        public GridEX GridResult
        {
            get { return this.gridResult; }
        }
        public EditBox TxtKeywords
        {
            get { return this.txtKeywords; }
        }
        public UIProgressBar UiProgressBar
        {
            get { return this.uiProgressBar; }
        }
        public UICheckBox ChkOnlyTop40
        {
            get { return this.chkOnlyTop40; }
        }
        public UICheckBox ChkLimitLangs
        {
            get { return this.chkLimitLangs; }
        }
        public UICheckBox ChkLimitCountries
        {
            get { return this.chkLimitCountries; }
        }
        public UICheckBox ChkPRMore
        {
            get { return this.chkPRMore; }
        }
        public UICheckBox ChkPRLess
        {
            get { return this.chkPRLess; }
        }
        public NumericEditBox TxtPRMore
        {
            get { return this.txtPRMore; }
        }
        public NumericEditBox TxtPRLess
        {
            get { return this.txtPRLess; }
        }
        public UtilityLibrary.Combos.CheckCombo SelCountries
        {
            get { return this.selCountries; }
        }
        public UtilityLibrary.Combos.CheckCombo SelLanguages
        {
            get { return this.selLanguages; }
        }
        public UIButton BtnSearch
        {
            get { return this.btnSearch; }
        }
        public UIButton BtnStop
        {
            get { return this.btnStop; }
        }
        public UIButton BtnToExcel
        {
            get { return this.btnToExcel; }
        }
        public UIButton BtnToHtml
        {
            get { return this.btnToHtml; }
        }
        public UIButton BtnPrint
        {
            get { return this.btnPrint; }
        }
        public UIButton BtnSaveResults
        {
            get { return this.btnSaveResults; }
        }
        public System.Windows.Forms.Label StatusLabel
        {
            get { return this.statusLabel; }
        }
        public PrintPreviewDialog PrintPreviewDialog1
        {
            get { return this.printPreviewDialog1; }
        }
        public SaveFileDialog ToExcelFileDialog
        {
            get { return this.toExcelFileDialog; }
        }
        public SaveFileDialog ToHtmlFileDialog
        {
            get { return this.toHtmlFileDialog; }
        }
        public UIButton BtnCreatePartners
        {
            get { return this.btnCreatePartners; }
        }
        public NumericEditBox TxtLimit
        {
            get { return this.txtLimit; }
        }
        public UICheckBox ChkLimitTo
        {
            get { return this.chkLimitTo; }
        }
        #region New controls
        /// <summary>
        /// The busy bar sits in exactly the same rectangle as uiProgressBar (392,200, size 344x23);
        /// both are hidden on load, so whichever one is shown takes that slot.
        /// </summary>
        public System.Windows.Forms.BusyBar.ColorFadeBusyBar BusyBar
        {
            get { return this.busyBar; }
        }
        #endregion
        #endregion

        #region .ctor
        /// <summary>
        /// .ctor
        /// </summary>
        public FindPartnersForm()
		{
			// The controller is requested before InitializeComponent, so at that moment every
			// control field of this form is still null; InitState must follow InitializeComponent
			// because it sets Enabled on controls created there.
			controller = FindPartnersFormController.GetInstance(this);
            this.InitializeComponent();
            this.InitState();
		}
        #endregion

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Stops any running search before the form goes away; exceptions from stopping are
            // swallowed so the components and the base form are still disposed.
            try
            {
                controller.StopSearchAction();
            }
            catch(Exception)
            {
            }
            // The components container is released only on an explicit Dispose, not on the
            // finalizer path.
            if( disposing )
                if (components != null) 
                    components.Dispose();
            base.Dispose( disposing );
        }

        #region InitializeComponent
        /// <summary>
        /// Initialize form
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(FindPartnersForm));
            Janus.Windows.GridEX.GridEXLayout gridResult_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.txtKeywords = new Janus.Windows.GridEX.EditControls.EditBox();
            this.chkOnlyTop40 = new Janus.Windows.EditControls.UICheckBox();
            this.btnSearch = new Janus.Windows.EditControls.UIButton();
            this.btnStop = new Janus.Windows.EditControls.UIButton();
            this.gridResult = new Janus.Windows.GridEX.GridEX();
            this.chkOnlyTop = new Janus.Windows.EditControls.UICheckBox();
            this.explorerBarContainerControl1 = new Janus.Windows.ExplorerBar.ExplorerBarContainerControl();
            this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
            this.btnToExcel = new Janus.Windows.EditControls.UIButton();
            this.btnToHtml = new Janus.Windows.EditControls.UIButton();
            this.btnPrint = new Janus.Windows.EditControls.UIButton();
            this.btnSaveResults = new Janus.Windows.EditControls.UIButton();
            this.uiGroupBox3 = new Janus.Windows.EditControls.UIGroupBox();
            this.uiGroupBox5 = new Janus.Windows.EditControls.UIGroupBox();
            this.chkLimitTo = new Janus.Windows.EditControls.UICheckBox();
            this.txtLimit = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.chkPRLess = new Janus.Windows.EditControls.UICheckBox();
            this.txtPRLess = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.chkPRMore = new Janus.Windows.EditControls.UICheckBox();
            this.txtPRMore = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.uiGroupBox6 = new Janus.Windows.EditControls.UIGroupBox();
            this.selLanguages = new UtilityLibrary.Combos.CheckCombo();
            this.chkLimitLangs = new Janus.Windows.EditControls.UICheckBox();
            this.chkLimitCountries = new Janus.Windows.EditControls.UICheckBox();
            this.selCountries = new UtilityLibrary.Combos.CheckCombo();
            this.uiGroupBox4 = new Janus.Windows.EditControls.UIGroupBox();
            this.btnCreatePartners = new Janus.Windows.EditControls.UIButton();
            this.statusLabel = new System.Windows.Forms.Label();
            this.gridEXPrintDocument1 = new Janus.Windows.GridEX.GridEXPrintDocument();
            this.printPreviewDialog1 = new System.Windows.Forms.PrintPreviewDialog();
            this.toExcelFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.toHtmlFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.uiProgressBar = new Janus.Windows.EditControls.UIProgressBar();
            this.busyBar = new System.Windows.Forms.BusyBar.ColorFadeBusyBar();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridResult)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
            this.uiGroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).BeginInit();
            this.uiGroupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).BeginInit();
            this.uiGroupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox6)).BeginInit();
            this.uiGroupBox6.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).BeginInit();
            this.uiGroupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.BackColor = System.Drawing.Color.Transparent;
            this.uiGroupBox1.BorderColor = System.Drawing.Color.Gray;
            this.uiGroupBox1.Controls.Add(this.txtKeywords);
            this.uiGroupBox1.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            this.uiGroupBox1.Icon = ((System.Drawing.Icon)(resources.GetObject("uiGroupBox1.Icon")));
            this.uiGroupBox1.Location = new System.Drawing.Point(0, 56);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.Size = new System.Drawing.Size(368, 88);
            this.uiGroupBox1.TabIndex = 0;
            this.uiGroupBox1.Text = "Enter keywords:";
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // txtKeywords
            // 
            this.txtKeywords.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.txtKeywords.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.txtKeywords.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.txtKeywords.Location = new System.Drawing.Point(8, 24);
            this.txtKeywords.Multiline = true;
            this.txtKeywords.Name = "txtKeywords";
            this.txtKeywords.Size = new System.Drawing.Size(344, 64);
            this.txtKeywords.TabIndex = 0;
            this.txtKeywords.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.txtKeywords.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // chkOnlyTop40
            // 
            this.chkOnlyTop40.Checked = true;
            this.chkOnlyTop40.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkOnlyTop40.Location = new System.Drawing.Point(16, 16);
            this.chkOnlyTop40.Name = "chkOnlyTop40";
            this.chkOnlyTop40.Size = new System.Drawing.Size(104, 23);
            this.chkOnlyTop40.TabIndex = 10;
            this.chkOnlyTop40.Text = "Only Top 40";
            this.chkOnlyTop40.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            this.chkOnlyTop40.CheckedChanged += new System.EventHandler(this.chkOnlyTop_CheckedChanged);
            // 
            // btnSearch
            // 
            this.btnSearch.Image = ((System.Drawing.Image)(resources.GetObject("btnSearch.Image")));
            this.btnSearch.Location = new System.Drawing.Point(8, 152);
            this.btnSearch.Name = "btnSearch";
            this.btnSearch.Size = new System.Drawing.Size(160, 23);
            this.btnSearch.TabIndex = 1;
            this.btnSearch.Text = "Search";
            this.btnSearch.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.btnSearch.Click += new System.EventHandler(this.StartSearchAction);
            // 
            // btnStop
            // 
            this.btnStop.Enabled = false;
            this.btnStop.Image = ((System.Drawing.Image)(resources.GetObject("btnStop.Image")));
            this.btnStop.Location = new System.Drawing.Point(192, 152);
            this.btnStop.Name = "btnStop";
            this.btnStop.Size = new System.Drawing.Size(160, 23);
            this.btnStop.TabIndex = 9;
            this.btnStop.Text = "Stop";
            this.btnStop.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.btnStop.Click += new System.EventHandler(this.StopSearchAction);
            // 
            // gridResult
            // 
            this.gridResult.AlternatingColors = true;
            this.gridResult.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right));
            this.gridResult.ColumnAutoResize = true;
            gridResult_DesignTimeLayout.LayoutString = @"<GridEXLayoutData><RootTable><AllowAddNew>False</AllowAddNew><AllowDelete>False</AllowDelete><AllowRemoveColumns>False</AllowRemoveColumns><CellLayoutMode>UseColumnSets</CellLayoutMode><ColumnSets Collection=""true""><ColumnSet0 ID=""""><Caption>Website</Caption><ColumnCount>4</ColumnCount><Position>0</Position><ColumnWidth0>145</ColumnWidth0><ColumnWidth1>137</ColumnWidth1><ColumnWidth2>136</ColumnWidth2><ColumnWidth3>113</ColumnWidth3><EntriesCount>4</EntriesCount><ColIndex0>1</ColIndex0><Row0>0</Row0><Col0>1</Col0><RowSpan0>1</RowSpan0><ColSpan0>1</ColSpan0><ColIndex1>2</ColIndex1><Row1>0</Row1><Col1>2</Col1><RowSpan1>1</RowSpan1><ColSpan1>1</ColSpan1><ColIndex2>3</ColIndex2><Row2>0</Row2><Col2>0</Col2><RowSpan2>1</RowSpan2><ColSpan2>1</ColSpan2><ColIndex3>4</ColIndex3><Row3>0</Row3><Col3>3</Col3><RowSpan3>1</RowSpan3><ColSpan3>1</ColSpan3></ColumnSet0><ColumnSet1 ID=""""><Caption>Links</Caption><Position>1</Position><ColumnWidth0>45</ColumnWidth0><ColumnWidth1>51</ColumnWidth1><EntriesCount>2</EntriesCount><ColIndex0>5</ColIndex0><Row0>0</Row0><Col0>0</Col0><RowSpan0>1</RowSpan0><ColSpan0>1</ColSpan0><ColIndex1>6</ColIndex1><Row1>0</Row1><Col1>1</Col1><RowSpan1>1</RowSpan1><ColSpan1>1</ColSpan1></ColumnSet1><ColumnSet2 ID=""""><ColumnCount>1</ColumnCount><Position>2</Position><ColumnWidth0>27</ColumnWidth0><EntriesCount>1</EntriesCount><ColIndex0>0</ColIndex0><Row0>0</Row0><Col0>0</Col0><RowSpan0>1</RowSpan0><ColSpan0>1</ColSpan0></ColumnSet2><ColumnSet3 ID=""""><ColumnCount>1</ColumnCount><Position>3</Position><ColumnWidth0>69</ColumnWidth0><EntriesCount>1</EntriesCount><ColIndex0>7</ColIndex0><Row0>0</Row0><Col0>0</Col0><RowSpan0>1</RowSpan0><ColSpan0>1</ColSpan0></ColumnSet3><ColumnSet4 ID=""""><ColumnCount>1</ColumnCount><Position>4</Position><ColumnWidth0>19</ColumnWidth0><EntriesCount>1</EntriesCount><ColIndex0>8</ColIndex0><Row0>0</Row0><Col0>0</Col0><RowSpan0>1</RowSpan0><ColSpan0>1</ColSpan0></ColumnSet4></ColumnSets><Columns Collection=""true""><Column0 ID=""pr""><Caption>PR</Caption><DataMember>pr</DataMember><EditType>NoEdit</EditType><Key>pr</Key><Position>0</Position><Width>27</Width></Column0><Column1 ID=""site_URL""><Caption>Address</Caption><CellToolTip>TruncatedText</CellToolTip><ColumnType>Link</ColumnType><DataMember>site_URL</DataMember><EditType>NoEdit</EditType><Key>site_URL</Key><Position>1</Position><Width>137</Width><Trimming>NoTrimming</Trimming></Column1><Column2 ID=""email""><Caption>Email</Caption><CellToolTip>TruncatedText</CellToolTip><DataMember>email</DataMember><EditType>NoEdit</EditType><Key>email</Key><Position>2</Position><Width>136</Width></Column2><Column3 ID=""title""><Caption>Title</Caption><CellToolTip>TruncatedText</CellToolTip><DataMember>title</DataMember><EditType>NoEdit</EditType><Key>title</Key><MaxLines>2</MaxLines><Position>3</Position><Width>145</Width></Column3><Column4 ID=""description""><Caption>Description</Caption><CellToolTip>TruncatedText</CellToolTip><DataMember>description</DataMember><EditType>NoEdit</EditType><Key>description</Key><Position>4</Position><Width>113</Width></Column4><Column5 ID=""outbound""><Caption>Out</Caption><DataMember>outbound</DataMember><EditType>NoEdit</EditType><Key>outbound</Key><Position>5</Position><Width>45</Width></Column5><Column6 ID=""inbound""><Caption>Back</Caption><DataMember>inbound</DataMember><EditType>NoEdit</EditType><Key>inbound</Key><Position>6</Position><Width>51</Width></Column6><Column7 ID=""our_rank""><Caption>Our Rank</Caption><ColumnType>ImageAndText</ColumnType><DataMember>our_rank</DataMember><EditType>NoEdit</EditType><Key>our_rank</Key><Position>7</Position><Width>69</Width></Column7><Column8 ID=""Selector""><Key>Selector</Key><Position>8</Position><Width>19</Width><ActAsSelector>True</ActAsSelector></Column8></Columns><ColumnSetRowCount>1</ColumnSetRowCount><GroupCondition ID="""" /></RootTable></GridEXLayoutData>";
            this.gridResult.DesignTimeLayout = gridResult_DesignTimeLayout;
            this.gridResult.EditorsControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.gridResult.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F);
            this.gridResult.Location = new System.Drawing.Point(4, 72);
            this.gridResult.Name = "gridResult";
            this.gridResult.Size = new System.Drawing.Size(744, 336);
            this.gridResult.TabIndex = 1;
            this.gridResult.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            this.gridResult.LinkClicked += new Janus.Windows.GridEX.ColumnActionEventHandler(this.gridResult_LinkClicked);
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
            this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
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
            this.btnToExcel.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.btnToExcel.Click += new System.EventHandler(this.toExcelExportAction);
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
            this.btnToHtml.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.btnToHtml.Click += new System.EventHandler(this.toHtmlExportAction);
            // 
            // btnPrint
            // 
            this.btnPrint.Enabled = false;
            this.btnPrint.Icon = ((System.Drawing.Icon)(resources.GetObject("btnPrint.Icon")));
            this.btnPrint.Location = new System.Drawing.Point(472, 41);
            this.btnPrint.Name = "btnPrint";
            this.btnPrint.Size = new System.Drawing.Size(80, 23);
            this.btnPrint.TabIndex = 5;
            this.btnPrint.Text = "Print";
            this.btnPrint.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
            // 
            // btnSaveResults
            // 
            this.btnSaveResults.ButtonStyle = Janus.Windows.EditControls.ButtonStyle.Button;
            this.btnSaveResults.Enabled = false;
            this.btnSaveResults.Icon = ((System.Drawing.Icon)(resources.GetObject("btnSaveResults.Icon")));
            this.btnSaveResults.Image = ((System.Drawing.Image)(resources.GetObject("btnSaveResults.Image")));
            this.btnSaveResults.Location = new System.Drawing.Point(8, 40);
            this.btnSaveResults.Name = "btnSaveResults";
            this.btnSaveResults.Size = new System.Drawing.Size(160, 23);
            this.btnSaveResults.TabIndex = 6;
            this.btnSaveResults.Text = "Save the Results";
            this.btnSaveResults.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.btnSaveResults.Click += new System.EventHandler(this.btnSaveResults_Click);
            // 
            // uiGroupBox3
            // 
            this.uiGroupBox3.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.uiGroupBox3.BorderColor = System.Drawing.Color.Gray;
            this.uiGroupBox3.Controls.Add(this.uiGroupBox5);
            this.uiGroupBox3.Controls.Add(this.uiGroupBox6);
            this.uiGroupBox3.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            this.uiGroupBox3.Icon = ((System.Drawing.Icon)(resources.GetObject("uiGroupBox3.Icon")));
            this.uiGroupBox3.Location = new System.Drawing.Point(384, 56);
            this.uiGroupBox3.Name = "uiGroupBox3";
            this.uiGroupBox3.Size = new System.Drawing.Size(360, 136);
            this.uiGroupBox3.TabIndex = 1;
            this.uiGroupBox3.Text = "Restrictions";
            this.uiGroupBox3.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // uiGroupBox5
            // 
            this.uiGroupBox5.Controls.Add(this.chkLimitTo);
            this.uiGroupBox5.Controls.Add(this.txtLimit);
            this.uiGroupBox5.Controls.Add(this.chkPRLess);
            this.uiGroupBox5.Controls.Add(this.chkOnlyTop40);
            this.uiGroupBox5.Controls.Add(this.txtPRLess);
            this.uiGroupBox5.Controls.Add(this.chkPRMore);
            this.uiGroupBox5.Controls.Add(this.txtPRMore);
            this.uiGroupBox5.Location = new System.Drawing.Point(8, 16);
            this.uiGroupBox5.Name = "uiGroupBox5";
            this.uiGroupBox5.Size = new System.Drawing.Size(144, 120);
            this.uiGroupBox5.TabIndex = 22;
            this.uiGroupBox5.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // chkLimitTo
            // 
            this.chkLimitTo.Location = new System.Drawing.Point(16, 40);
            this.chkLimitTo.Name = "chkLimitTo";
            this.chkLimitTo.Size = new System.Drawing.Size(68, 23);
            this.chkLimitTo.TabIndex = 19;
            this.chkLimitTo.Text = "Limit to:";
            this.chkLimitTo.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            this.chkLimitTo.CheckedChanged += new System.EventHandler(this.chkLimitTo_CheckedChanged);
            // 
            // txtLimit
            // 
            this.txtLimit.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.txtLimit.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.txtLimit.ButtonEnabled = false;
            this.txtLimit.Location = new System.Drawing.Point(96, 40);
            this.txtLimit.MaxLength = 1000;
            this.txtLimit.Name = "txtLimit";
            this.txtLimit.Size = new System.Drawing.Size(40, 22);
            this.txtLimit.TabIndex = 18;
            this.txtLimit.Text = "100";
            this.txtLimit.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.txtLimit.ValueType = Janus.Windows.GridEX.NumericEditValueType.Double;
            this.txtLimit.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // chkPRLess
            // 
            this.chkPRLess.Location = new System.Drawing.Point(16, 88);
            this.chkPRLess.Name = "chkPRLess";
            this.chkPRLess.Size = new System.Drawing.Size(104, 23);
            this.chkPRLess.TabIndex = 12;
            this.chkPRLess.Text = "PR less then";
            this.chkPRLess.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            this.chkPRLess.CheckedChanged += new System.EventHandler(this.chkPRLess_CheckedChanged);
            // 
            // txtPRLess
            // 
            this.txtPRLess.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.txtPRLess.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.txtPRLess.Location = new System.Drawing.Point(120, 88);
            this.txtPRLess.MaxLength = 10;
            this.txtPRLess.Name = "txtPRLess";
            this.txtPRLess.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Empty;
            this.txtPRLess.Size = new System.Drawing.Size(16, 22);
            this.txtPRLess.TabIndex = 17;
            this.txtPRLess.Text = "0";
            this.txtPRLess.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.txtPRLess.ValueType = Janus.Windows.GridEX.NumericEditValueType.Integer;
            this.txtPRLess.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // chkPRMore
            // 
            this.chkPRMore.Location = new System.Drawing.Point(16, 64);
            this.chkPRMore.Name = "chkPRMore";
            this.chkPRMore.Size = new System.Drawing.Size(104, 23);
            this.chkPRMore.TabIndex = 11;
            this.chkPRMore.Text = "PR more then";
            this.chkPRMore.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            this.chkPRMore.CheckedChanged += new System.EventHandler(this.chkPRMore_CheckedChanged);
            // 
            // txtPRMore
            // 
            this.txtPRMore.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.txtPRMore.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.txtPRMore.Location = new System.Drawing.Point(120, 64);
            this.txtPRMore.MaxLength = 10;
            this.txtPRMore.Name = "txtPRMore";
            this.txtPRMore.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.Empty;
            this.txtPRMore.Size = new System.Drawing.Size(16, 22);
            this.txtPRMore.TabIndex = 16;
            this.txtPRMore.Text = "0";
            this.txtPRMore.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
            this.txtPRMore.ValueType = Janus.Windows.GridEX.NumericEditValueType.Integer;
            this.txtPRMore.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2007;
            // 
            // uiGroupBox6
            // 
            this.uiGroupBox6.Controls.Add(this.selLanguages);
            this.uiGroupBox6.Controls.Add(this.chkLimitLangs);
            this.uiGroupBox6.Controls.Add(this.chkLimitCountries);
            this.uiGroupBox6.Controls.Add(this.selCountries);
            this.uiGroupBox6.Location = new System.Drawing.Point(160, 16);
            this.uiGroupBox6.Name = "uiGroupBox6";
            this.uiGroupBox6.Size = new System.Drawing.Size(192, 120);
            this.uiGroupBox6.TabIndex = 23;
            this.uiGroupBox6.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // selLanguages
            // 
            this.selLanguages.Location = new System.Drawing.Point(16, 40);
            this.selLanguages.Name = "selLanguages";
            this.selLanguages.ReadOnly = true;
            this.selLanguages.Size = new System.Drawing.Size(168, 23);
            this.selLanguages.TabIndex = 21;
            this.selLanguages.Text = "checkCombo1";
            this.selLanguages.TreeImageList = null;
            this.selLanguages.DataFill += new UtilityLibrary.Combos.TreeCombo.FillTreeByDataHandler(this.LanguageSelDataFill);
            // 
            // chkLimitLangs
            // 
            this.chkLimitLangs.Location = new System.Drawing.Point(16, 16);
            this.chkLimitLangs.Name = "chkLimitLangs";
            this.chkLimitLangs.Size = new System.Drawing.Size(132, 23);
            this.chkLimitLangs.TabIndex = 18;
            this.chkLimitLangs.Text = "Limit to Language";
            this.chkLimitLangs.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            this.chkLimitLangs.CheckedChanged += new System.EventHandler(this.chkLimitLangs_CheckedChanged);
            // 
            // chkLimitCountries
            // 
            this.chkLimitCountries.Location = new System.Drawing.Point(16, 64);
            this.chkLimitCountries.Name = "chkLimitCountries";
            this.chkLimitCountries.Size = new System.Drawing.Size(132, 23);
            this.chkLimitCountries.TabIndex = 20;
            this.chkLimitCountries.Text = "Limit to Country";
            this.chkLimitCountries.VisualStyle = Janus.Windows.UI.VisualStyle.Standard;
            this.chkLimitCountries.CheckedChanged += new System.EventHandler(this.chkLimitCountries_CheckedChanged);
            // 
            // selCountries
            // 
            this.selCountries.DropDownHeigth = 150;
            this.selCountries.Location = new System.Drawing.Point(16, 88);
            this.selCountries.Name = "selCountries";
            this.selCountries.ReadOnly = true;
            this.selCountries.Size = new System.Drawing.Size(168, 23);
            this.selCountries.TabIndex = 11;
            this.selCountries.TreeImageList = null;
            this.selCountries.DataFill += new UtilityLibrary.Combos.TreeCombo.FillTreeByDataHandler(this.CountrySelDataFill);
            // 
            // uiGroupBox4
            // 
            this.uiGroupBox4.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
                | System.Windows.Forms.AnchorStyles.Left) 
                | System.Windows.Forms.AnchorStyles.Right)));
            this.uiGroupBox4.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(144)), ((System.Byte)(156)), ((System.Byte)(187)));
            this.uiGroupBox4.BorderColor = System.Drawing.Color.Gray;
            this.uiGroupBox4.Controls.Add(this.btnCreatePartners);
            this.uiGroupBox4.Controls.Add(this.gridResult);
            this.uiGroupBox4.Controls.Add(this.btnSaveResults);
            this.uiGroupBox4.Controls.Add(this.uiGroupBox2);
            this.uiGroupBox4.Controls.Add(this.btnPrint);
            this.uiGroupBox4.DockPadding.All = 5;
            this.uiGroupBox4.FormatStyle.FontBold = Janus.Windows.UI.TriState.True;
            this.uiGroupBox4.FormatStyle.FontSize = 10F;
            this.uiGroupBox4.FrameStyle = Janus.Windows.EditControls.FrameStyle.Top;
            this.uiGroupBox4.Icon = ((System.Drawing.Icon)(resources.GetObject("uiGroupBox4.Icon")));
            this.uiGroupBox4.Image = ((System.Drawing.Image)(resources.GetObject("uiGroupBox4.Image")));
            this.uiGroupBox4.Location = new System.Drawing.Point(0, 232);
            this.uiGroupBox4.Name = "uiGroupBox4";
            this.uiGroupBox4.Size = new System.Drawing.Size(752, 424);
            this.uiGroupBox4.TabIndex = 10;
            this.uiGroupBox4.Text = "Results";
            this.uiGroupBox4.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // btnCreatePartners
            // 
            this.btnCreatePartners.ButtonStyle = Janus.Windows.EditControls.ButtonStyle.Button;
            this.btnCreatePartners.Enabled = false;
            this.btnCreatePartners.Image = ((System.Drawing.Image)(resources.GetObject("btnCreatePartners.Image")));
            this.btnCreatePartners.Location = new System.Drawing.Point(184, 40);
            this.btnCreatePartners.Name = "btnCreatePartners";
            this.btnCreatePartners.Size = new System.Drawing.Size(216, 23);
            this.btnCreatePartners.TabIndex = 7;
            this.btnCreatePartners.Text = "Create new partners for selected";
            this.btnCreatePartners.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            this.btnCreatePartners.Click += new System.EventHandler(this.btnCreatePartners_Click);
            // 
            // statusLabel
            // 
            this.statusLabel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.statusLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.statusLabel.Location = new System.Drawing.Point(16, 192);
            this.statusLabel.Name = "statusLabel";
            this.statusLabel.Size = new System.Drawing.Size(368, 40);
            this.statusLabel.TabIndex = 7;
            // 
            // gridEXPrintDocument1
            // 
            this.gridEXPrintDocument1.GridEX = this.gridResult;
            // 
            // printPreviewDialog1
            // 
            this.printPreviewDialog1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.printPreviewDialog1.ClientSize = new System.Drawing.Size(400, 300);
            this.printPreviewDialog1.Document = this.gridEXPrintDocument1;
            this.printPreviewDialog1.Enabled = true;
            this.printPreviewDialog1.Icon = ((System.Drawing.Icon)(resources.GetObject("printPreviewDialog1.Icon")));
            this.printPreviewDialog1.Location = new System.Drawing.Point(202, 17);
            this.printPreviewDialog1.MinimumSize = new System.Drawing.Size(375, 250);
            this.printPreviewDialog1.Name = "printPreviewDialog1";
            this.printPreviewDialog1.TransparencyKey = System.Drawing.Color.Empty;
            this.printPreviewDialog1.Visible = false;
            // 
            // panelEx1
            // 
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(752, 48);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.panelEx1.Style.BackgroundImagePosition = DevComponents.DotNetBar.eBackgroundImagePosition.Tile;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarDockedText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 13;
            this.panelEx1.Text = "Partner search";
            // 
            // uiProgressBar
            // 
            this.uiProgressBar.Location = new System.Drawing.Point(392, 200);
            this.uiProgressBar.Name = "uiProgressBar";
            this.uiProgressBar.Size = new System.Drawing.Size(344, 23);
            this.uiProgressBar.TabIndex = 2;
            this.uiProgressBar.Text = "uiProgressBar1";
            this.uiProgressBar.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            // 
            // busyBar
            // 
            this.busyBar.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(144)), ((System.Byte)(156)), ((System.Byte)(187)));
            this.busyBar.BorderStyle3D = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.busyBar.Color2 = System.Drawing.Color.FromArgb(((System.Byte)(144)), ((System.Byte)(156)), ((System.Byte)(187)));
            this.busyBar.FadeLength = -1;
            this.busyBar.ForeColor = System.Drawing.SystemColors.Highlight;
            this.busyBar.Location = new System.Drawing.Point(392, 200);
            this.busyBar.Name = "busyBar";
            this.busyBar.PingPong = false;
            this.busyBar.ShowBorder = true;
            this.busyBar.Size = new System.Drawing.Size(344, 23);
            this.busyBar.StepSize = 5;
            this.busyBar.StepTimeout = 50;
            this.busyBar.TabIndex = 14;
            this.busyBar.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // FindPartnersForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(752, 640);
            this.Controls.Add(this.busyBar);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.uiGroupBox4);
            this.Controls.Add(this.uiProgressBar);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.btnSearch);
            this.Controls.Add(this.btnStop);
            this.Controls.Add(this.uiGroupBox3);
            this.Controls.Add(this.statusLabel);
            this.Name = "FindPartnersForm";
            this.Load += new System.EventHandler(this.FindPartnersForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gridResult)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
            this.uiGroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox3)).EndInit();
            this.uiGroupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox5)).EndInit();
            this.uiGroupBox5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox6)).EndInit();
            this.uiGroupBox6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox4)).EndInit();
            this.uiGroupBox4.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        #region InitState (установка начального состояния контролов)
        /// <summary>
        /// Disables both combos, both PR checkboxes and both PR value boxes to match the designer
        /// start state: Only Top 40 is checked and both language and country limits are off. The
        /// matching checkbox handlers re-enable these controls later.
        /// </summary>
        private void InitState()
        {
            this.selCountries.Enabled = false;
            this.selLanguages.Enabled = false;
            this.txtPRLess.Enabled = false;
            this.txtPRMore.Enabled = false;
            this.chkPRLess.Enabled = false;
            this.chkPRMore.Enabled = false;
        }
        #endregion

        #region StartSearchAction (обработчик события клика на кнопке "Search")
        private void StartSearchAction(object sender, EventArgs e) 
		{
            // Stays true unless the PR warning appears and is cancelled. For example, "PR less
            // then" checked with 4 prompts the user; a value of 7, an unchecked box, or an empty
            // field (DBNull, because NullBehavior is Empty) starts the search at once.
            bool searchAccepted = true;
            //предупреждение о том, что при малом PR процесс поиска будет долгим
            if (this.chkPRLess.Checked && !(this.txtPRLess.Value is DBNull) && Convert.ToInt32(this.txtPRLess.Value) < 6)
            {
                DialogResult result = MessageBox.Show("Please note: searching for sites with PR less then 6 can take much time." + Environment.NewLine +
                    "Are you start anyway?", "Start confirmation", MessageBoxButtons.OKCancel, MessageBoxIcon.Question);
                // Only OK proceeds; Cancel or closing the box leaves the search unstarted.
                searchAccepted = (result == DialogResult.OK);
            }
            if (searchAccepted)
            {
                controller.StartSearchAction();
            }
        }
        #endregion

        #region StopSearchAction (обработчик события клика на кнопке "Stop")
        /// <summary>
        /// Same controller call that Dispose makes, but here an exception from it is not caught and
        /// reaches the click handler's caller.
        /// </summary>
        private void StopSearchAction(object sender, EventArgs e) 
		{ 
			//Вызываем стоп-процедуру
            controller.StopSearchAction();
        }
        #endregion

        #region btnSaveResults_Click
        /// <summary>
        /// The save button, like the print, export and create-partner buttons, starts disabled in
        /// the designer.
        /// </summary>
        private void btnSaveResults_Click(object sender, EventArgs e)
        {
            controller.SaveResults();
        }
        #endregion

        #region btnPrint_Click
        private void btnPrint_Click(object sender, EventArgs e)
        {
            // The preview dialog's Document is gridEXPrintDocument1, which is bound to gridResult,
            // so the preview reflects the grid's current rows and layout.
            ControllerHelper.Instance.PrintGrid(ref this.printPreviewDialog1);
        }
        #endregion

        #region toExcelExportAction
        private void toExcelExportAction(object sender, EventArgs e)
        {
            // The export receives a copy of the bound DataTable, so anything the exporter does to
            // the table does not reach the rows shown in the grid. If DataSource is still null,
            // Copy throws.
            System.Data.DataTable tempDataTable = ((System.Data.DataTable)this.gridResult.DataSource).Copy();
            ControllerHelper.Instance.ExportToExcel(ref this.toExcelFileDialog, ref tempDataTable, new ResultsExcelExporter());
        }
        #endregion

        #region toHtmlExportAction
        private void toHtmlExportAction(object sender, EventArgs e)
        {
            // Same copy-then-export path as the Excel button, using the HTML exporter and dialog.
            System.Data.DataTable tempDataTable = ((System.Data.DataTable)this.gridResult.DataSource).Copy();
            ControllerHelper.Instance.ExportToHTML(ref this.toHtmlFileDialog, ref tempDataTable, new ResultsHtmlExporter());
        }
        #endregion

        #region btnHistory_Click
        private void btnHistory_Click(object sender, EventArgs e)
        {
            controller.GoToHistory();
        }
        #endregion

        /// <summary>
        /// Если сняты постранционные ограничения, делаем активными контролы для установки 
        /// ограничений по PR и блокируем контрол для ограничения по странице
        /// </summary>
        private void chkOnlyTop_CheckedChanged(object sender, EventArgs e) 
		{
            // Checking Top 40 clears "Limit to" and disables its value box. Because
            // chkLimitTo_CheckedChanged then sets Top 40 to !false, which is already true, no
            // further event fires. Unchecking Top 40 only re-enables the PR checkboxes; the limit
            // controls are left as they are.
            if (this.chkOnlyTop40.Checked)
            {
                this.chkLimitTo.Checked = false;
                this.txtLimit.Enabled = false;
            }

            if (this.chkOnlyTop40.Checked)
            {
                // Clearing the checkbox fires chkPRLess_CheckedChanged, which also disables
                // txtPRLess, so a hidden PR bound cannot stay active.
                this.chkPRLess.Checked = false;
                this.chkPRLess.Enabled = false;
            }
            else
            {
                this.chkPRLess.Enabled = true;
            }

            if (this.chkOnlyTop40.Checked)
            {
                this.chkPRMore.Checked = false;
                this.chkPRMore.Enabled = false;
            }
            else
            {
                this.chkPRMore.Enabled = true;
            }
		}
        
        /// <summary>
        /// Если сняты ограничения PR, делаем неактивным контрол для ввода значений
        /// и наоборот
        /// </summary>
        private void chkPRMore_CheckedChanged(object sender, EventArgs e)
        {
            // The handler relies on its sender being a UICheckBox; for any other sender the "as"
            // cast gives null and reading Checked throws.
            Janus.Windows.EditControls.UICheckBox chk = sender as Janus.Windows.EditControls.UICheckBox;
            this.txtPRMore.Enabled = chk.Checked;
        }

        /// <summary>
        /// Если сняты ограничения PR, делаем неактивным контрол для ввода значений
        /// и наоборот
        /// </summary>
        private void chkPRLess_CheckedChanged(object sender, EventArgs e)
        {
            // Mirrors chkPRMore_CheckedChanged for the upper PR bound.
            Janus.Windows.EditControls.UICheckBox chk = sender as Janus.Windows.EditControls.UICheckBox;
            this.txtPRLess.Enabled = chk.Checked;
        }

        /// <summary>
        /// Если сняты ограничения по языку страницы, делаем неактивным контрол для ввода значений
        /// и наоборот
        /// </summary>
        private void chkLimitLangs_CheckedChanged(object sender, EventArgs e)
        {
            // The language combo is only editable while its limit checkbox is checked.
            Janus.Windows.EditControls.UICheckBox chk = sender as Janus.Windows.EditControls.UICheckBox;
            this.selLanguages.Enabled = chk.Checked;
        }

        /// <summary>
        /// Если сняты ограничения по происхождению сайта, делаем неактивным контрол для ввода значений
        /// и наоборот
        /// </summary>
        private void chkLimitCountries_CheckedChanged(object sender, EventArgs e)
        {
            // The country combo follows its checkbox the same way.
            Janus.Windows.EditControls.UICheckBox chk = sender as Janus.Windows.EditControls.UICheckBox;
            this.selCountries.Enabled = chk.Checked;
        }

        /// <summary>
        /// Если сняты ограничения по странице, делаем активным контрол для
        /// ограничения результатов по первым 40 результатам
        /// </summary>        
        private void chkLimitTo_CheckedChanged(object sender, EventArgs e)
        {
            this.chkOnlyTop40.Checked = !this.chkLimitTo.Checked;
            this.txtLimit.Enabled = this.chkLimitTo.Checked;
        }

        #region ControlDataFill event handlers
        /// <summary>
        /// Обработчик заполнения данными комбобокса выбора происхождения страниц
        /// </summary>
        private void CountrySelDataFill(object sender, UtilityLibrary.Combos.TreeCombo.EventArgsTreeDataFill e)
        {
            // Each SortedList entry becomes a root node with the value as its text and the key in
            // Tag, so countries appear in key sort order; a non-string key or value becomes null
            // through the "as" casts.
            SortedList resCountries = Restricts.CountryRestricts_;
            foreach (DictionaryEntry pair in resCountries)
            {
                string key = pair.Key as string;
                string value = pair.Value as string;
                //Заполняем основные узлы дерева, а элементы управления
                System.Windows.Forms.TreeNode nd = new System.Windows.Forms.TreeNode(value);
                nd.Tag = key;
                e.BindedControl.Nodes.Add(nd);
            }
        }

        /// <summary>
        /// Обработчик заполнения данными комбобокса выбора языка страниц
        /// </summary>
        private void LanguageSelDataFill(object sender, UtilityLibrary.Combos.TreeCombo.EventArgsTreeDataFill e)
        {
            // Built the same way as the country list, but from a Hashtable, whose enumeration
            // order is not defined, so the languages are not shown in any guaranteed order.
            Hashtable resLanguages = Restricts.LanguageRestricts_;
            foreach (DictionaryEntry pair in resLanguages)
            {
                string key = pair.Key as string;
                string value = pair.Value as string;
                //Заполняем основные узлы дерева, а элементы управления
                System.Windows.Forms.TreeNode nd = new System.Windows.Forms.TreeNode(value);
                nd.Tag = key;
                e.BindedControl.Nodes.Add(nd);
            }
        }
        #endregion

        #region gridResult_LinkClicked (обработчик события нажатия на ссылки в таблице сайтов)

        private void gridResult_LinkClicked(object sender, ColumnActionEventArgs e)
        {
            try
            {
                // Only the site_URL and email columns produce a target. For any other column the
                // path stays empty, and the failing Process.Start is swallowed by the inner catch.
                string path = string.Empty;
                //Если нажали на ссылку URL, то выполняем переход по ссылке
                if (e.Column.Key == "site_URL")
                {
                    // The target is read from the first selected grid item. If nothing is
                    // selected, the indexer throws, and the outer catch writes the exception to
                    // the console.
                    path = e.Column.GridEX.SelectedItems[0].GetRow().Cells["site_URL"].Text;
                }
                //Если нажали на ссылку email, то выполняем отправку сообщения
                else if (e.Column.Key == "email")
                {
                    // Prefixing the cell text with "mailto:" makes Process.Start hand it to the
                    // shell's mail handler instead of treating it as a file or program.
                    path = "mailto:" + e.Column.GridEX.SelectedItems[0].GetRow().Cells["email"].Text;
                }
                try
                {
                    // A failure to launch the browser or mail client is ignored without any
                    // message to the user.
                    Process.Start(path);
                }
                catch (Exception)
                {

                }
            }
            catch (Exception ex)
            {
                Console.Write(ex);
            }
        }
        #endregion

        #region CreateNewPartners (создание новых партнеров из найденных в таблице результатов поиска)
        private void btnCreatePartners_Click(object sender, EventArgs e)
        {
            // Delegated to the controller; the button starts disabled in the designer.
            controller.CreateNewPartners();
        }
        #endregion

        #region FindPartnersForm_Load (обработчик загрузки формы)
        private void FindPartnersForm_Load(object sender, EventArgs e)
        {
            // Both progress indicators start hidden because they share one spot. Focus goes to the
            // keyword box so the user can type immediately.
            this.uiProgressBar.Visible = false;
            this.busyBar.Visible = false;
            this.txtKeywords.Focus();
        }
        #endregion
    }
}
