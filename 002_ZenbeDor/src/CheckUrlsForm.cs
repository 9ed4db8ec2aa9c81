/*
 * Dialog that checks a set of links against the user's site. On Start, if a connection check
 * passes, it passes the site and the line array to ManagePartnersService.OneTimeCheckingLinks and
 * lists each returned link as "Found" or "Failed". The busy bar runs and Start stays disabled
 * during the call, and a finally block restores both. The Ok button carries a Cancel dialog
 * result, so it closes the dialog when shown modally.
 */
#pragma warning disable 1591

namespace ZenbeDor
{
    using System;
    using System.Windows.Forms;
    using System.Resources;
    using System.ComponentModel;
    using System.Collections;
    using System.Collections.Generic;
    using FendeNor.Utils;
    using ZenbeDor.Services;

    /// <summary>
    /// Dialog that verifies a list of links on the user's site.
    /// </summary>
    public class CheckUrlsForm : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListView listResult;
        private System.Windows.Forms.ColumnHeader colLink;
        private System.Windows.Forms.ColumnHeader colResult;
        private System.Windows.Forms.BusyBar.ColorFadeBusyBar busyBar;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private Janus.Windows.EditControls.UIButton btnCancel;
        private Janus.Windows.EditControls.UIButton btnStart;
        private DevComponents.DotNetBar.PanelEx panelEx1;
        public string[] lines;
        private readonly string _usersite;

        /// <summary>
        /// Both arguments are stored before InitializeComponent runs; lines is public and only read
        /// on Start, so a caller can replace it until then.
        /// </summary>
        public CheckUrlsForm(string[] lines, string usersite)
        {
            this.lines = lines;
            _usersite = usersite;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        private void btnStart_Click(object sender, System.EventArgs e)
        {
            // If the connection check fails, the click does nothing: no message is shown and the
            // list stays as it is.
            if (BaseUtils.CheckConnection())
            {
                // Disabled before the check starts so a second click cannot start another check
                // while this one runs.
                btnStart.Enabled = false;
                try
                {

                    // start busy bar
                    busyBar.Start();

                    // display status while working
                    string msg = Msg.Get("WaitCheckLinks");
                    busyBar.Text = msg;

                    ManagePartnersService mService = new ManagePartnersService();

                    // Each entry must be an object array with the link string at index 0 and a
                    // found flag at index 1; any other shape fails the casts below.
                    ArrayList list = mService.OneTimeCheckingLinks(_usersite, lines);
                    for (int i = 0; i < list.Count; i++)
                    {
                        object[] item = (object[])list[i];
                        string partnerUrl = (string)item[0];
                        bool isFound = (bool)item[1];
                        // Rows are appended, so a second run adds its results after the earlier
                        // ones; e.g. a true flag gives the row (link, "Found").
                        listResult.Items.Add(new ListViewItem(new string[]{partnerUrl,
						(isFound? "Found" : "Failed")}));
                    }
                }
                finally
                {
                    // Runs even when the service call or a cast throws, so the bar stops and Start
                    // is re-enabled before the exception propagates.
                    busyBar.Text = "";
                    busyBar.Stop();                    
                    btnStart.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(CheckUrlsForm));
            this.btnCancel = new Janus.Windows.EditControls.UIButton();
            this.listResult = new System.Windows.Forms.ListView();
            this.colLink = new System.Windows.Forms.ColumnHeader();
            this.colResult = new System.Windows.Forms.ColumnHeader();
            this.busyBar = new System.Windows.Forms.BusyBar.ColorFadeBusyBar();
            this.btnStart = new Janus.Windows.EditControls.UIButton();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.SuspendLayout();
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(208, 304);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(160, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Ok";
            this.btnCancel.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            // 
            // listResult
            // 
            this.listResult.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.listResult.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listResult.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colLink,
            this.colResult});
            this.listResult.FullRowSelect = true;
            this.listResult.GridLines = true;
            this.listResult.HoverSelection = true;
            this.listResult.Location = new System.Drawing.Point(8, 160);
            this.listResult.Name = "listResult";
            this.listResult.Size = new System.Drawing.Size(360, 128);
            this.listResult.TabIndex = 4;
            this.listResult.View = System.Windows.Forms.View.Details;
            this.listResult.DoubleClick += new EventHandler(this.OnDoubleClickListitem);
            // 
            // colLink
            // 
            this.colLink.Text = "Link";
            this.colLink.Width = 255;
            // 
            // colResult
            // 
            this.colResult.Text = "Result";
            this.colResult.Width = 81;
            // 
            // busyBar
            // 
            this.busyBar.BackColor = System.Drawing.Color.FromArgb(((byte)(144)), ((byte)(156)), ((byte)(187)));
            this.busyBar.BorderStyle3D = System.Windows.Forms.Border3DStyle.SunkenInner;
            this.busyBar.Color2 = System.Drawing.Color.FromArgb(((byte)(144)), ((byte)(156)), ((byte)(187)));
            this.busyBar.FadeLength = -1;
            this.busyBar.ForeColor = System.Drawing.SystemColors.Highlight;
            this.busyBar.Location = new System.Drawing.Point(8, 120);
            this.busyBar.Name = "busyBar";
            this.busyBar.PingPong = false;
            this.busyBar.ShowBorder = true;
            this.busyBar.Size = new System.Drawing.Size(360, 25);
            this.busyBar.StepSize = 5;
            this.busyBar.StepTimeout = 50;
            this.busyBar.TabIndex = 5;
            this.busyBar.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // btnStart
            // 
            this.btnStart.Image = ((System.Drawing.Image)(resources.GetObject("btnStart.Image")));
            this.btnStart.Location = new System.Drawing.Point(13, 72);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(160, 23);
            this.btnStart.TabIndex = 12;
            this.btnStart.Text = "Start";
            this.btnStart.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // panelEx1
            // 
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(378, 48);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.BackgroundImagePosition = DevComponents.DotNetBar.eBackgroundImagePosition.Right;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 33;
            this.panelEx1.Text = "Your links verification";
            // 
            // CheckUrlsForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.CancelButton = this.btnCancel;
            this.CausesValidation = false;
            this.ClientSize = new System.Drawing.Size(378, 338);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.btnStart);
            this.Controls.Add(this.busyBar);
            this.Controls.Add(this.listResult);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CheckUrlsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Checking your links";
            this.ResumeLayout(false);

        }
        #endregion

        private void OnclickBtnOk(object sender, System.EventArgs e)
        {
            // Setting DialogResult closes a modally shown form with a Cancel result.
            DialogResult = DialogResult.Cancel;
        }

        private void OnDoubleClickListitem(object sender, System.EventArgs e)
        {

        }

        private void btnStart_Click_1(object sender, EventArgs e)
        {
            btnStart.Enabled = false;
        }
    }
}
#pragma warning restore 1591
