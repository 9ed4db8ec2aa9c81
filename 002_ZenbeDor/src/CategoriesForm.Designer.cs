namespace ZenbeDor
{
    using System;
    using System.Data;
    using System.Drawing;
    using System.Resources;
    using System.ComponentModel;
    using System.Windows.Forms;
    using DevComponents.DotNetBar;
    using Janus.Windows.CalendarCombo;
    using ZenbeDor.Controllers;
    using m_editors = Janus.Windows.GridEX.EditControls;
	
    public class CategoriesForm : System.Windows.Forms.Form
    {
        private DevComponents.DotNetBar.PanelEx panelEx1;
		private Janus.Windows.EditControls.UIGroupBox uiGroupBox1;
		private Janus.Windows.EditControls.UIButton btnCancel;
		private System.Windows.Forms.ListBox listCategories;
		private System.Data.DataTable m_categories;
        private bool m_bEdit;
		private Janus.Windows.EditControls.UIGroupBox uiGroupBox2;
		private Janus.Windows.GridEX.EditControls.EditBox txtNew;
		private PartnerFormController m_controller;
		private Janus.Windows.EditControls.UIButton btnAdd;
		private Janus.Windows.EditControls.UIGroupBox pnlEdit;
		private Janus.Windows.GridEX.EditControls.EditBox txtEdit;
		private Janus.Windows.EditControls.UIButton btnUpdate;
		private Janus.Windows.EditControls.UIButton btnRemove;
		private System.Windows.Forms.Label lblStatus;
		private int m_nSelectedId;
		private System.ComponentModel.Container components = null;

        public CategoriesForm()
        {
			m_controller = PartnerFormController.GetInstance();
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager rsm = new System.Resources.ResourceManager(typeof(CategoriesForm));

			this.panelEx1 = new DevComponents.DotNetBar.PanelEx();
			this.uiGroupBox1 = new Janus.Windows.EditControls.UIGroupBox();
			this.lblStatus = new System.Windows.Forms.Label();
			this.pnlEdit = new Janus.Windows.EditControls.UIGroupBox();
			this.btnRemove = new Janus.Windows.EditControls.UIButton();
			this.txtEdit = new Janus.Windows.GridEX.EditControls.EditBox();
			this.btnUpdate = new Janus.Windows.EditControls.UIButton();
			this.uiGroupBox2 = new Janus.Windows.EditControls.UIGroupBox();
			this.btnAdd = new Janus.Windows.EditControls.UIButton();
			this.txtNew = new Janus.Windows.GridEX.EditControls.EditBox();
			this.listCategories = new System.Windows.Forms.ListBox();
			this.btnCancel = new Janus.Windows.EditControls.UIButton();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).BeginInit();
			this.uiGroupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pnlEdit)).BeginInit();
			this.pnlEdit.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).BeginInit();
			this.uiGroupBox2.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelEx1
			// 
			this.panelEx1.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2003;
			this.panelEx1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelEx1.Font = new System.Drawing.Font("Microsoft Sans Serif", 10.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(204)));
			this.panelEx1.Location = new System.Drawing.Point(0, 0);
			this.panelEx1.Name = "panelEx1";
			this.panelEx1.Size = new System.Drawing.Size(498, 48);
			this.panelEx1.Style.Alignment = System.Drawing.StringAlignment.Center;
			this.panelEx1.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.Office2003MenuBackground;
			this.panelEx1.Style.BackColor2.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
			this.panelEx1.Style.BackgroundImagePosition = DevComponents.DotNetBar.eBackgroundImagePosition.Right;
			this.panelEx1.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
			this.panelEx1.Style.GradientAngle = 90;
			this.panelEx1.TabIndex = 32;
			this.panelEx1.Text = "Categories";
			// 
			// uiGroupBox1
			// 
			this.uiGroupBox1.BackColor = System.Drawing.SystemColors.Control;
			this.uiGroupBox1.Controls.Add(this.lblStatus);
			this.uiGroupBox1.Controls.Add(this.pnlEdit);
			this.uiGroupBox1.Controls.Add(this.uiGroupBox2);
			this.uiGroupBox1.Controls.Add(this.listCategories);
			this.uiGroupBox1.FormatStyle.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(144)), ((System.Byte)(156)), ((System.Byte)(187)));
			this.uiGroupBox1.FormatStyle.BackColorGradient = System.Drawing.Color.White;
			this.uiGroupBox1.FormatStyle.BackgroundGradientMode = Janus.Windows.UI.BackgroundGradientMode.Vertical;
			this.uiGroupBox1.Location = new System.Drawing.Point(0, 56);
			this.uiGroupBox1.Name = "uiGroupBox1";
			this.uiGroupBox1.Size = new System.Drawing.Size(536, 352);
			this.uiGroupBox1.TabIndex = 31;
			this.uiGroupBox1.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
			// 
			// lblStatus
			// 
			this.lblStatus.BackColor = System.Drawing.Color.Transparent;
			this.lblStatus.Location = new System.Drawing.Point(96, 8);
			this.lblStatus.Name = "lblStatus";
			this.lblStatus.Size = new System.Drawing.Size(360, 23);
			this.lblStatus.TabIndex = 4;
			// 
			// pnlEdit
			// 
			this.pnlEdit.BackColor = System.Drawing.Color.Transparent;
			this.pnlEdit.Controls.Add(this.btnRemove);
			this.pnlEdit.Controls.Add(this.txtEdit);
			this.pnlEdit.Controls.Add(this.btnUpdate);
			this.pnlEdit.Location = new System.Drawing.Point(216, 112);
			this.pnlEdit.Name = "pnlEdit";
			this.pnlEdit.Size = new System.Drawing.Size(272, 136);
			this.pnlEdit.TabIndex = 2;
			this.pnlEdit.Text = "Edit";
			this.pnlEdit.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
			// 
			// btnRemove
			// 
			this.btnRemove.Image = ((System.Drawing.Image)(rsm.GetObject("btnRemove.Image")));
			this.btnRemove.Location = new System.Drawing.Point(176, 104);
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Size = new System.Drawing.Size(80, 23);
			this.btnRemove.TabIndex = 3;
			this.btnRemove.Text = "Remove";
			this.btnRemove.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// txtEdit
			// 
			this.txtEdit.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.txtEdit.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.txtEdit.Location = new System.Drawing.Point(16, 32);
			this.txtEdit.Name = "txtEdit";
			this.txtEdit.Size = new System.Drawing.Size(240, 22);
			this.txtEdit.TabIndex = 2;
			this.txtEdit.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
			this.txtEdit.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			// 
			// btnUpdate
			// 
			this.btnUpdate.Image = ((System.Drawing.Image)(rsm.GetObject("btnUpdate.Image")));
			this.btnUpdate.Location = new System.Drawing.Point(176, 56);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(80, 23);
			this.btnUpdate.TabIndex = 2;
			this.btnUpdate.Text = "Update";
			this.btnUpdate.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
			this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
			// 
			// uiGroupBox2
			// 
			this.uiGroupBox2.BackColor = System.Drawing.Color.Transparent;
			this.uiGroupBox2.Controls.Add(this.btnAdd);
			this.uiGroupBox2.Controls.Add(this.txtNew);
			this.uiGroupBox2.Location = new System.Drawing.Point(96, 32);
			this.uiGroupBox2.Name = "uiGroupBox2";
			this.uiGroupBox2.Size = new System.Drawing.Size(360, 72);
			this.uiGroupBox2.TabIndex = 1;
			this.uiGroupBox2.Text = "New Category";
			this.uiGroupBox2.VisualStyle = Janus.Windows.UI.Dock.PanelVisualStyle.Office2003;
			// 
			// btnAdd
			// 
			this.btnAdd.Image = ((System.Drawing.Image)(rsm.GetObject("btnAdd.Image")));
			this.btnAdd.Location = new System.Drawing.Point(264, 32);
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Size = new System.Drawing.Size(80, 23);
			this.btnAdd.TabIndex = 1;
			this.btnAdd.Text = "Add";
			this.btnAdd.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// txtNew
			// 
			this.txtNew.AutoScrollMargin = new System.Drawing.Size(0, 0);
			this.txtNew.AutoScrollMinSize = new System.Drawing.Size(0, 0);
			this.txtNew.Location = new System.Drawing.Point(16, 32);
			this.txtNew.Name = "txtNew";
			this.txtNew.Size = new System.Drawing.Size(240, 22);
			this.txtNew.TabIndex = 1;
			this.txtNew.TextAlignment = Janus.Windows.GridEX.TextAlignment.Center;
			this.txtNew.VisualStyle = Janus.Windows.GridEX.VisualStyle.Office2003;
			// 
			// listCategories
			// 
			this.listCategories.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listCategories.ItemHeight = 16;
			this.listCategories.Location = new System.Drawing.Point(8, 112);
			this.listCategories.Name = "listCategories";
			this.listCategories.Size = new System.Drawing.Size(184, 226);
			this.listCategories.TabIndex = 3;
			this.listCategories.SelectedIndexChanged += new System.EventHandler(this.listCategories_SelectedIndexChanged);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(328, 416);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(160, 23);
			this.btnCancel.TabIndex = 30;
			this.btnCancel.Text = "OK";
			this.btnCancel.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
			// 
			// CategoriesForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(498, 450);
			this.Controls.Add(this.panelEx1);
			this.Controls.Add(this.uiGroupBox1);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "CategoriesForm";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Categories";
			this.Load += new System.EventHandler(this.CategoriesForm_Load);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox1)).EndInit();
			this.uiGroupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pnlEdit)).EndInit();
			this.pnlEdit.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.uiGroupBox2)).EndInit();
			this.uiGroupBox2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		void CategoriesForm_Load(object sender, EventArgs e)
		{
			this.pnlEdit.Visible = false;
			this.txtNew.Focus();
			SetCategories();
		}
		void SetCategories()
		{
			m_categories = m_controller.GetCategoriesExceptCommon();
			this.listCategories.DataSource = m_categories;
			this.listCategories.DisplayMember = "name";
			this.listCategories.ValueMember = "id";
			if (m_categories.Rows.Count == 0)
				this.pnlEdit.Visible = false;
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			m_controller.AddCategory(this.txtNew.Text);
			this.lblStatus.Text = "Category \"" + this.txtNew.Text + "\" was added.";
			this.txtNew.Text = "";
			SetCategories();
		}

		private void btnUpdate_Click(object sender, EventArgs e)
		{
			m_controller.UpdateCategory(m_nSelectedId, this.txtEdit.Text);
			this.lblStatus.Text = "Category \"" + this.txtEdit.Text + "\" was updated.";
			SetCategories();
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			m_controller.RemoveCategory(m_nSelectedId);
			this.lblStatus.Text = "Category \"" + this.txtEdit.Text + "\" was removed";
			SetCategories();
		}

		private void listCategories_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (this.listCategories.SelectedIndex < 0 || m_categories == null)
				return;
			object obj = m_categories.Rows[this.listCategories.SelectedIndex]["id"];
			if (obj != null)
				m_nSelectedId = int.Parse(obj.ToString());
			else
				m_nSelectedId = 1;
			this.txtEdit.Text = m_categories.Rows[this.listCategories.SelectedIndex]["name"] as string;
			this.pnlEdit.Visible = true;
		}
	}
}
