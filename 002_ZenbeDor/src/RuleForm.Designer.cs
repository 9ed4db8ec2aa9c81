using ZenbeDor.Common;
using ZenbeDor.Model;
using ZenbeDor.Services;
using FendeNor.Utils;
using Janus.Windows.EditControls;
using Janus.Windows.GridEX.EditControls;

namespace ZenbeDor
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;

    /// <summary>
    /// The <see cref="RuleForm"/> class.
    /// Contains the rule settings: partner status, partner category,
    /// name, website, title, email and PR range.
    /// </summary>
    public class RuleForm : System.Windows.Forms.Form
    {
        #region {Public.Components}

        public Janus.Windows.EditControls.UIComboBox ListCategories
        {
            get
            {
                return listCategories;
            }
        }

        public Janus.Windows.GridEX.EditControls.EditBox TxtName
        {
            get
            {
                return txtName;
            }
        }

        public Janus.Windows.GridEX.EditControls.EditBox TxtEmail
        {
            get
            {
                return txtEmail;
            }
        }

        public Janus.Windows.GridEX.EditControls.EditBox TxtWebsite
        {
            get
            {
                return txtWebsite;
            }
        }

        public Janus.Windows.GridEX.EditControls.EditBox TxtTitle
        {
            get
            {
                return txtTitle;
            }
        }

        public NumericEditBox TxtPr1
        {
            get
            {
                return txtPr1;
            }
        }

        public NumericEditBox TxtPr2
        {
            get
            {
                return txtPr2;
            }
        }

        #endregion

        public RuleForm() { InitComponents(); }

        protected override void Dispose(bool disposing)
        { if (disposing && (components != null)) components.Dispose(); base.Dispose(disposing); }

        private void frmRuleMassMailing_Load(object sender, EventArgs e)
        {
            string rulecat = AppSettings.Ini.IniReadValue("rule", "category");
            string rulestatus = AppSettings.Ini.IniReadValue("rule", "status");

            listStatuses.Items.Add("Please select", -1);
            Array ss = Enum.GetValues(typeof(PartnerStatus));
            int t = 0;
            for (int i = 0; i < ss.Length; i++)
            {
                PartnerStatus p = (PartnerStatus)ss.GetValue(i);
                listStatuses.Items.Add(p.ToString(), p.ToString("D"));
                if (!BaseUtils.isEmpty(rulestatus)
                    && rulestatus.Equals(p.ToString("D")))
                {
                    t = i + 1;
                }
            }
            listStatuses.SelectedIndex = t;

            DataTable dt = ServiceManager.getManagePartnersService().GetAllCategories();
            listCategories.Items.Add("Please select", -1);
            int o = 0;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                DataRow dr = dt.Rows[i];
                object id = dr["id"];
                if (!BaseUtils.isEmpty(rulecat) && rulecat.Equals(id.ToString()))
                {
                    o = i + 1;
                }
                listCategories.Items.Add((dr["name"] as string), id);
            }
            listCategories.SelectedIndex = o;

            string email = AppSettings.Ini.IniReadValue("rule", "email");
            txtEmail.Text = email;

            string title = AppSettings.Ini.IniReadValue("rule", "title");
            txtTitle.Text = title;

            string name = AppSettings.Ini.IniReadValue("rule", "name");
            txtName.Text = name;

            string mask = AppSettings.Ini.IniReadValue("rule", "website");
            txtWebsite.Text = mask;

            string pr1 = AppSettings.Ini.IniReadValue("rule", "pr1");
            txtPr1.Text = pr1;

            string pr2 = AppSettings.Ini.IniReadValue("rule", "pr2");
            txtPr2.Text = pr2;
        }

        /// <summary> Required designer variable. </summary>
        private System.ComponentModel.Container components = null;

        private void InitComponents()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(RuleForm));
            this.btnSave = new Janus.Windows.EditControls.UIButton();
            this.errorProvider1 = new System.Windows.Forms.ErrorProvider();
            this.txtName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtEmail = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtWebsite = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtTitle = new Janus.Windows.GridEX.EditControls.EditBox();
            this.listCategories = new Janus.Windows.EditControls.UIComboBox();
            this.btnCancel = new Janus.Windows.EditControls.UIButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.labelTo = new System.Windows.Forms.Label();
            this.labelFrom = new System.Windows.Forms.Label();
            this.txtPr2 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.txtPr1 = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.label6 = new System.Windows.Forms.Label();
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.listStatuses = new Janus.Windows.EditControls.UIComboBox();
            this.label9 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSave
            // 
            this.btnSave.Image = ((System.Drawing.Image)(resources.GetObject("btnSave.Image")));
            this.btnSave.Location = new System.Drawing.Point(232, 376);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(160, 23);
            this.btnSave.TabIndex = 2;
            this.btnSave.Text = "OK";
            this.btnSave.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // errorProvider1
            // 
            this.errorProvider1.ContainerControl = this;
            // 
            // txtName
            // 
            this.txtName.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.txtName.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.errorProvider1.SetIconAlignment(this.txtName, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtName.Location = new System.Drawing.Point(160, 96);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(384, 22);
            this.txtName.TabIndex = 7;
            this.txtName.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // txtEmail
            // 
            this.txtEmail.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.txtEmail.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.errorProvider1.SetIconAlignment(this.txtEmail, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtEmail.Location = new System.Drawing.Point(160, 216);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(384, 22);
            this.txtEmail.TabIndex = 9;
            this.txtEmail.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtEmail.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // txtWebsite
            // 
            this.txtWebsite.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.txtWebsite.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.errorProvider1.SetIconAlignment(this.txtWebsite, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtWebsite.Location = new System.Drawing.Point(160, 136);
            this.txtWebsite.Name = "txtWebsite";
            this.txtWebsite.Size = new System.Drawing.Size(384, 22);
            this.txtWebsite.TabIndex = 11;
            this.txtWebsite.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtWebsite.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // txtTitle
            // 
            this.txtTitle.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.txtTitle.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.errorProvider1.SetIconAlignment(this.txtTitle, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.txtTitle.Location = new System.Drawing.Point(160, 176);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(384, 22);
            this.txtTitle.TabIndex = 13;
            this.txtTitle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtTitle.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // listCategories
            // 
            this.listCategories.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.listCategories.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.errorProvider1.SetIconAlignment(this.listCategories, System.Windows.Forms.ErrorIconAlignment.MiddleLeft);
            this.listCategories.Location = new System.Drawing.Point(160, 56);
            this.listCategories.Name = "listCategories";
            this.listCategories.Size = new System.Drawing.Size(384, 22);
            this.listCategories.TabIndex = 26;
            this.listCategories.Text = "select...";
            this.listCategories.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
            this.btnCancel.Location = new System.Drawing.Point(416, 376);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(160, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(24, 96);
            this.label1.Name = "label1";
            this.label1.TabIndex = 6;
            this.label1.Text = "Name:";
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(24, 216);
            this.label2.Name = "label2";
            this.label2.TabIndex = 8;
            this.label2.Text = "Email:";
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(24, 136);
            this.label3.Name = "label3";
            this.label3.TabIndex = 10;
            this.label3.Text = "Website:";
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(24, 176);
            this.label4.Name = "label4";
            this.label4.TabIndex = 12;
            this.label4.Text = "Title:";
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(24, 56);
            this.label5.Name = "label5";
            this.label5.TabIndex = 14;
            this.label5.Text = "Category:";
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.uiGroupBox1.Controls.Add(this.label9);
            this.uiGroupBox1.Controls.Add(this.listStatuses);
            this.uiGroupBox1.Controls.Add(this.labelTo);
            this.uiGroupBox1.Controls.Add(this.labelFrom);
            this.uiGroupBox1.Controls.Add(this.txtPr2);
            this.uiGroupBox1.Controls.Add(this.txtPr1);
            this.uiGroupBox1.Controls.Add(this.label6);
            this.uiGroupBox1.Controls.Add(this.label1);
            this.uiGroupBox1.Controls.Add(this.txtName);
            this.uiGroupBox1.Controls.Add(this.txtEmail);
            this.uiGroupBox1.Controls.Add(this.label2);
            this.uiGroupBox1.Controls.Add(this.txtWebsite);
            this.uiGroupBox1.Controls.Add(this.label3);
            this.uiGroupBox1.Controls.Add(this.txtTitle);
            this.uiGroupBox1.Controls.Add(this.label4);
            this.uiGroupBox1.Controls.Add(this.label5);
            this.uiGroupBox1.Controls.Add(this.listCategories);
            this.uiGroupBox1.FormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(156)))), ((int)(((byte)(187)))));
            this.uiGroupBox1.FormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.uiGroupBox1.FormatStyle.BackgroundGradientMode = Janus.Windows.UI.BackgroundGradientMode.Vertical;
            this.uiGroupBox1.Image = ((System.Drawing.Image)(resources.GetObject("uiGroupBox1.Image")));
            this.uiGroupBox1.Location = new System.Drawing.Point(8, 72);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.Size = new System.Drawing.Size(568, 288);
            this.uiGroupBox1.TabIndex = 27;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // labelTo
            // 
            this.labelTo.BackColor = System.Drawing.Color.Transparent;
            this.labelTo.Location = new System.Drawing.Point(296, 256);
            this.labelTo.Name = "label8";
            this.labelTo.Size = new System.Drawing.Size(24, 24);
            this.labelTo.TabIndex = 33;
            this.labelTo.Text = "To";
            // 
            // labelFrom
            // 
            this.labelFrom.BackColor = System.Drawing.Color.Transparent;
            this.labelFrom.Location = new System.Drawing.Point(160, 256);
            this.labelFrom.Name = "label7";
            this.labelFrom.Size = new System.Drawing.Size(48, 24);
            this.labelFrom.TabIndex = 32;
            this.labelFrom.Text = "From";
            // 
            // txtPr2
            // 
            this.txtPr2.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.txtPr2.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.txtPr2.Location = new System.Drawing.Point(344, 256);
            this.txtPr2.MaxLength = 2;
            this.txtPr2.Name = "txtPr2";
            this.txtPr2.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MinValue;
            this.txtPr2.Size = new System.Drawing.Size(32, 22);
            this.txtPr2.TabIndex = 31;
            this.txtPr2.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtPr2.ValueType = Janus.Windows.GridEX.NumericEditValueType.Integer;
            this.txtPr2.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // txtPr1
            // 
            this.txtPr1.AutoScrollMargin = new System.Drawing.Size(0, 0);
            this.txtPr1.AutoScrollMinSize = new System.Drawing.Size(0, 0);
            this.txtPr1.Location = new System.Drawing.Point(232, 256);
            this.txtPr1.MaxLength = 2;
            this.txtPr1.Name = "txtPr1";
            this.txtPr1.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MinValue;
            this.txtPr1.Size = new System.Drawing.Size(32, 22);
            this.txtPr1.TabIndex = 30;
            this.txtPr1.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtPr1.ValueType = Janus.Windows.GridEX.NumericEditValueType.Integer;
            this.txtPr1.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(24, 256);
            this.label6.Name = "label6";
            this.label6.TabIndex = 27;
            this.label6.Text = "PR:";
            // 
            // panelEx1
            // 
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(586, 48);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.BarBackground2;
            this.panelEx1.Style.BackgroundImagePosition = DevComponents.DotNetBar.eBackgroundImagePosition.Center;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 28;
            this.panelEx1.Text = "Rule for sending";
            // 
            // listStatuses
            // 
            this.listStatuses.Location = new System.Drawing.Point(160, 16);
            this.listStatuses.Name = "listStatuses";
            this.listStatuses.Size = new System.Drawing.Size(304, 22);
            this.listStatuses.TabIndex = 34;
            this.listStatuses.Text = "select...";
            this.listStatuses.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            // 
            // label9
            // 
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Location = new System.Drawing.Point(24, 16);
            this.label9.Name = "label9";
            this.label9.TabIndex = 35;
            this.label9.Text = "Status:";
            // 
            // RuleForm
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.AutoScroll = true;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(586, 416);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnSave);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "RuleForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Rule for sending";
            this.Load += new System.EventHandler(this.frmRuleMassMailing_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #region {Events.KV}

        private void btnSave_Click(object sender, System.EventArgs e)
        {
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
        }

        #endregion

        #region {Components.KV}

        private UIButton btnSave;

        private UIButton btnCancel;

        private Label label1;

        private Label label2;

        private Label label3;

        private Label label4;

        private Label label5;

        private UIComboBox listCategories;

        private UIGroupBox uiGroupBox1;

        private PanelEx panelEx1;

        private EditBox txtName;

        private EditBox txtEmail;

        private EditBox txtWebsite;

        private Label label6;

        private NumericEditBox txtPr1;

        private Label labelFrom;

        private NumericEditBox txtPr2;

        private Label labelTo;

        private ErrorProvider errorProvider1;

        public UIComboBox listStatuses;

        private Label label9;

        private EditBox txtTitle;

        #endregion
    }
}
