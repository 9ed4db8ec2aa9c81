namespace ZenbeDor
{
    using System;
    using System.Data;
    using System.Windows.Forms;
    using ZenbeDor.Controllers;
    using ZenbeDor.Model;
    using ZenbeDor.Services;

    /// <summary>
    /// The partner editor that PartnersFormController opens for a new partner or one to edit.
    /// </summary>
    public class PartnerForm : System.Windows.Forms.Form
    {
        private DevComponents.DotNetBar.PanelEx panelEx1;
        private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private Janus.Windows.GridEX.EditControls.EditBox txtName;
        private Janus.Windows.GridEX.EditControls.EditBox txtEmail;
        private Janus.Windows.GridEX.EditControls.EditBox txtSite;
        private Janus.Windows.GridEX.EditControls.EditBox txtTitle;
        private Janus.Windows.GridEX.EditControls.EditBox txtDescription;
        private Janus.Windows.GridEX.EditControls.NumericEditBox txtPr;
        private Janus.Windows.EditControls.UIComboBox listStatuses;
        private Janus.Windows.EditControls.UIComboBox listCategories;
        private Janus.Windows.EditControls.UIButton btnCategories;
        private Janus.Windows.EditControls.UIButton btnSave;
        private Janus.Windows.EditControls.UIButton btnCancel;
        private System.ComponentModel.Container components = null;

        private Partner m_partner;

        public PartnerForm(Partner partner)
        {
            m_partner = partner;
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
            this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.txtName = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtEmail = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtSite = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtTitle = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtDescription = new Janus.Windows.GridEX.EditControls.EditBox();
            this.txtPr = new Janus.Windows.GridEX.EditControls.NumericEditBox();
            this.listStatuses = new Janus.Windows.EditControls.UIComboBox();
            this.listCategories = new Janus.Windows.EditControls.UIComboBox();
            this.btnCategories = new Janus.Windows.EditControls.UIButton();
            this.btnSave = new Janus.Windows.EditControls.UIButton();
            this.btnCancel = new Janus.Windows.EditControls.UIButton();
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
            this.uiGroupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelEx1
            // 
            this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
            this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panelEx1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
            this.panelEx1.Location = new System.Drawing.Point(0, 0);
            this.panelEx1.Name = "panelEx1";
            this.panelEx1.Size = new System.Drawing.Size(586, 48);
            this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground2;
            this.panelEx1.Style.BackgroundImagePosition = DevComponents.DotNetBar.eBackgroundImagePosition.Right;
            this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.panelEx1.Style.GradientAngle = 90;
            this.panelEx1.TabIndex = 20;
            this.panelEx1.Text = "Partner";
            // 
            // uiGroupBox1
            // 
            this.uiGroupBox1.BackColor = System.Drawing.SystemColors.Control;
            this.uiGroupBox1.Controls.Add(this.label1);
            this.uiGroupBox1.Controls.Add(this.listStatuses);
            this.uiGroupBox1.Controls.Add(this.label2);
            this.uiGroupBox1.Controls.Add(this.listCategories);
            this.uiGroupBox1.Controls.Add(this.btnCategories);
            this.uiGroupBox1.Controls.Add(this.label3);
            this.uiGroupBox1.Controls.Add(this.txtName);
            this.uiGroupBox1.Controls.Add(this.label4);
            this.uiGroupBox1.Controls.Add(this.txtSite);
            this.uiGroupBox1.Controls.Add(this.label5);
            this.uiGroupBox1.Controls.Add(this.txtTitle);
            this.uiGroupBox1.Controls.Add(this.label6);
            this.uiGroupBox1.Controls.Add(this.txtEmail);
            this.uiGroupBox1.Controls.Add(this.label7);
            this.uiGroupBox1.Controls.Add(this.txtPr);
            this.uiGroupBox1.Controls.Add(this.label8);
            this.uiGroupBox1.Controls.Add(this.txtDescription);
            this.uiGroupBox1.FormatStyle.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(144)), ((System.Byte)(156)), ((System.Byte)(187)));
            this.uiGroupBox1.FormatStyle.BackColorGradient = System.Drawing.Color.White;
            this.uiGroupBox1.FormatStyle.BackgroundGradientMode = Janus.Windows.UI.BackgroundGradientMode.Vertical;
            this.uiGroupBox1.Location = new System.Drawing.Point(8, 56);
            this.uiGroupBox1.Name = "uiGroupBox1";
            this.uiGroupBox1.Size = new System.Drawing.Size(568, 360);
            this.uiGroupBox1.TabIndex = 0;
            this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Location = new System.Drawing.Point(24, 16);
            this.label1.Name = "label1";
            this.label1.TabIndex = 0;
            this.label1.Text = "Status:";
            // 
            // listStatuses
            // 
            this.listStatuses.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.listStatuses.Location = new System.Drawing.Point(160, 16);
            this.listStatuses.Name = "listStatuses";
            this.listStatuses.Size = new System.Drawing.Size(384, 22);
            this.listStatuses.TabIndex = 1;
            this.listStatuses.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            // 
            // label2
            // 
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(24, 56);
            this.label2.Name = "label2";
            this.label2.TabIndex = 2;
            this.label2.Text = "Category:";
            // 
            // listCategories
            // 
            this.listCategories.ComboStyle = Janus.Windows.EditControls.ComboStyle.DropDownList;
            this.listCategories.Location = new System.Drawing.Point(160, 56);
            this.listCategories.Name = "listCategories";
            this.listCategories.Size = new System.Drawing.Size(344, 22);
            this.listCategories.TabIndex = 3;
            this.listCategories.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            // 
            // btnCategories
            // 
            this.btnCategories.Location = new System.Drawing.Point(512, 56);
            this.btnCategories.Name = "btnCategories";
            this.btnCategories.Size = new System.Drawing.Size(32, 22);
            this.btnCategories.TabIndex = 4;
            this.btnCategories.Text = "...";
            this.btnCategories.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.btnCategories.Click += new System.EventHandler(this.btnCategories_Click);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(24, 96);
            this.label3.Name = "label3";
            this.label3.TabIndex = 5;
            this.label3.Text = "Name:";
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(160, 96);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(384, 22);
            this.txtName.TabIndex = 6;
            this.txtName.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtName.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Location = new System.Drawing.Point(24, 136);
            this.label4.Name = "label4";
            this.label4.TabIndex = 7;
            this.label4.Text = "Website:";
            // 
            // txtSite
            // 
            this.txtSite.Location = new System.Drawing.Point(160, 136);
            this.txtSite.Name = "txtSite";
            this.txtSite.Size = new System.Drawing.Size(384, 22);
            this.txtSite.TabIndex = 8;
            this.txtSite.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtSite.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // label5
            // 
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Location = new System.Drawing.Point(24, 176);
            this.label5.Name = "label5";
            this.label5.TabIndex = 9;
            this.label5.Text = "Title:";
            // 
            // txtTitle
            // 
            this.txtTitle.Location = new System.Drawing.Point(160, 176);
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Size = new System.Drawing.Size(384, 22);
            this.txtTitle.TabIndex = 10;
            this.txtTitle.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtTitle.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Location = new System.Drawing.Point(24, 216);
            this.label6.Name = "label6";
            this.label6.TabIndex = 11;
            this.label6.Text = "Email:";
            // 
            // txtEmail
            // 
            this.txtEmail.Location = new System.Drawing.Point(160, 216);
            this.txtEmail.Name = "txtEmail";
            this.txtEmail.Size = new System.Drawing.Size(384, 22);
            this.txtEmail.TabIndex = 12;
            this.txtEmail.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtEmail.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Location = new System.Drawing.Point(24, 256);
            this.label7.Name = "label7";
            this.label7.TabIndex = 13;
            this.label7.Text = "PR:";
            // 
            // txtPr
            // 
            this.txtPr.Location = new System.Drawing.Point(160, 256);
            this.txtPr.MaxLength = 2;
            this.txtPr.Name = "txtPr";
            this.txtPr.NullBehavior = Janus.Windows.GridEX.NumericEditNullBehavior.MinValue;
            this.txtPr.Size = new System.Drawing.Size(32, 22);
            this.txtPr.TabIndex = 14;
            this.txtPr.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtPr.ValueType = Janus.Windows.GridEX.NumericEditValueType.Integer;
            this.txtPr.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Location = new System.Drawing.Point(24, 296);
            this.label8.Name = "label8";
            this.label8.TabIndex = 15;
            this.label8.Text = "Description:";
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(160, 296);
            this.txtDescription.Multiline = true;
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Size = new System.Drawing.Size(384, 48);
            this.txtDescription.TabIndex = 16;
            this.txtDescription.TextAlignment = Janus.Windows.GridEX.TextAlignment.Near;
            this.txtDescription.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
            // 
            // btnSave
            // 
            this.btnSave.Location = new System.Drawing.Point(232, 432);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(160, 23);
            this.btnSave.TabIndex = 1;
            this.btnSave.Text = "OK";
            this.btnSave.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(416, 432);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(160, 23);
            this.btnCancel.TabIndex = 2;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.VisualStyle = Janus.Windows.UI.VisualStyle.VS2005;
            // 
            // PartnerForm
            // 
            this.AcceptButton = this.btnSave;
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(586, 468);
            this.Controls.Add(this.panelEx1);
            this.Controls.Add(this.uiGroupBox1);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PartnerForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Partner";
            this.Load += new System.EventHandler(this.PartnerForm_Load);
            ((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
            this.uiGroupBox1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        private void PartnerForm_Load(object sender, EventArgs e)
        {
            Array ss = Enum.GetValues(typeof(PartnerStatus));
            for (int i = 0; i < ss.Length; i++)
            {
                PartnerStatus p = (PartnerStatus)ss.GetValue(i);
                listStatuses.Items.Add(p.ToString(), p);
            }
            // Items carry the enum value itself, so selecting by the partner's status only works
            // after the list is filled.
            listStatuses.SelectedValue = m_partner.Status;

            SetCategories(m_partner.CategoryId);

            txtName.Text = m_partner.Name;
            txtSite.Text = m_partner.Site;
            txtTitle.Text = m_partner.Title;
            txtEmail.Text = m_partner.Email;
            txtPr.Value = m_partner.Pr;
            txtDescription.Text = m_partner.Description;
        }

        /// <summary>
        /// Fills the category list from every category and selects the one with the given id, or
        /// the first one ("Common") when none has it.
        /// </summary>
        private void SetCategories(object selectedId)
        {
            DataTable dt = PartnerFormController.GetInstance().GetAllCategories();
            // Cleared first because this also runs again after the categories dialog closes, and
            // the list would otherwise hold each category twice.
            listCategories.Items.Clear();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Ids are stored as Int32 whatever numeric type the column has, which is what
                // btnSave_Click converts the selection back to.
                listCategories.Items.Add(dt.Rows[i]["name"] as string, Convert.ToInt32(dt.Rows[i]["id"]));
            }
            listCategories.SelectedValue = selectedId;
            // An id no category has, such as a deleted one, leaves the index at -1. On an empty
            // list nothing is selected, and Convert.ToInt32 of the null selection then saves
            // category 0.
            if (listCategories.SelectedIndex < 0 && listCategories.Items.Count > 0)
            {
                listCategories.SelectedIndex = 0;
            }
        }

        private void btnCategories_Click(object sender, EventArgs e)
        {
            // Read before the dialog opens because SetCategories rebuilds the list, and this is
            // the value it tries to select again.
            object selected = listCategories.SelectedValue;
            CategoriesForm form = new CategoriesForm();
            try
            {
                form.ShowDialog(this);
            }
            finally
            {
                // A form shown with ShowDialog is not disposed when it closes.
                form.Dispose();
            }
            SetCategories(selected);
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            // The fields are copied into the caller's partner before the save is tried, so the
            // object holds the edits even when SavePartner refuses them.
            m_partner.Status = (PartnerStatus)listStatuses.SelectedValue;
            m_partner.CategoryId = Convert.ToInt32(listCategories.SelectedValue);
            m_partner.Name = txtName.Text;
            m_partner.Site = txtSite.Text;
            m_partner.Title = txtTitle.Text;
            m_partner.Email = txtEmail.Text;
            m_partner.Pr = Convert.ToInt32(txtPr.Value);
            m_partner.Description = txtDescription.Text;

            // The service warns and refuses past the unregistered copy's limit; the editor then
            // stays open.
            if (ServiceManager.getManagePartnersService().SavePartner(m_partner))
            {
                DialogResult = DialogResult.OK;
            }
        }
    }
}
