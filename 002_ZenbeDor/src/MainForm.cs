namespace ZenbeDor
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Windows.Forms;
    using FendeNor.Utils;
    using Janus.Windows.ButtonBar;
    using ZenbeDor.Common;
    using ZenbeDor.Controllers;
    using ZenbeDor.Model;
    using ZenbeDor.Services;

    /// <summary>
    /// The main window: an MDI container with the ButtonBar as its navigation.
    /// </summary>
    public class MainForm : System.Windows.Forms.Form
    {
        private Janus.Windows.ButtonBar.ButtonBar buttonBar1;
        private System.ComponentModel.Container components = null;

        public MainForm()
        {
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
        private void InitializeComponent()
        {
            ButtonBarGroup searchGroup = new ButtonBarGroup("Search");
            ButtonBarGroup partnersGroup = new ButtonBarGroup("Partners");
            ButtonBarGroup toolsGroup = new ButtonBarGroup("Tools");
            ButtonBarItem findItem = new ButtonBarItem("Find partners");
            ButtonBarItem historyItem = new ButtonBarItem("History");
            ButtonBarItem partnersItem = new ButtonBarItem("Partners");
            ButtonBarItem categoriesItem = new ButtonBarItem("Categories");
            ButtonBarItem ruleItem = new ButtonBarItem("Rule for sending");
            ButtonBarItem linksItem = new ButtonBarItem("Check your links");
            this.buttonBar1 = new Janus.Windows.ButtonBar.ButtonBar();
            ((System.ComponentModel.ISupportInitialize)(this.buttonBar1)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonBar1
            // 
            findItem.Key = "find";
            historyItem.Key = "history";
            partnersItem.Key = "partners";
            categoriesItem.Key = "categories";
            ruleItem.Key = "rule";
            linksItem.Key = "links";
            searchGroup.Items.AddRange(new ButtonBarItem[] { findItem, historyItem });
            partnersGroup.Items.AddRange(new ButtonBarItem[] { partnersItem, categoriesItem });
            toolsGroup.Items.AddRange(new ButtonBarItem[] { ruleItem, linksItem });
            this.buttonBar1.Groups.AddRange(new ButtonBarGroup[] { searchGroup, partnersGroup, toolsGroup });
            this.buttonBar1.Dock = System.Windows.Forms.DockStyle.Left;
            this.buttonBar1.Location = new System.Drawing.Point(0, 0);
            this.buttonBar1.Name = "buttonBar1";
            this.buttonBar1.Size = new System.Drawing.Size(150, 700);
            this.buttonBar1.TabIndex = 0;
            this.buttonBar1.ItemClick += new ItemEventHandler(this.buttonBar1_ItemClick);
            // 
            // MainForm
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(1000, 700);
            this.Controls.Add(this.buttonBar1);
            this.IsMdiContainer = true;
            this.Name = "MainForm";
            this.Text = "ZenbeDor";
            this.MdiChildActivate += new System.EventHandler(this.MainForm_MdiChildActivate);
            ((System.ComponentModel.ISupportInitialize)(this.buttonBar1)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        private void buttonBar1_ItemClick(object sender, ItemEventArgs e)
        {
            // Keys are those set in InitializeComponent. An unknown key does nothing.
            switch (e.Item.Key)
            {
                case "find":
                    ShowChild(typeof(FindPartnersForm));
                    break;
                case "history":
                    ShowChild(typeof(HistoryForm));
                    break;
                case "partners":
                    ShowChild(typeof(PartnersForm));
                    break;
                case "categories":
                    // Categories opens as a new modal dialog each time, unlike the MDI children,
                    // which are kept one per type.
                    ShowDialogForm(new CategoriesForm());
                    break;
                case "rule":
                    ShowRule();
                    break;
                case "links":
                    ShowCheckUrls();
                    break;
            }
        }

        private void MainForm_MdiChildActivate(object sender, EventArgs e)
        {
            // Mono raises Activated on an MDI child only when it is first shown, so the partners
            // list is filled again here each time it comes back to the front.
            PartnersForm partners = this.ActiveMdiChild as PartnersForm;
            if (partners != null)
            {
                PartnersFormController.GetInstance(partners).FillGrid();
            }
        }

        /// <summary>
        /// Brings the one child of this type to the front, making it first if there is none.
        /// </summary>
        private Form ShowChild(Type formType)
        {
            Form parent = this;
            Form child = WinFormsHelper.GetMdiChild(ref parent, formType, true);
            child.Activate();
            return child;
        }

        /// <summary>
        /// Shows the form modally over this window and disposes it afterwards, since ShowDialog
        /// leaves a modal form undisposed.
        /// </summary>
        private DialogResult ShowDialogForm(Form form)
        {
            try
            {
                return form.ShowDialog(this);
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// Shows the rule; OK keeps it in the INI section "rule" under the keys RuleForm reads.
        /// </summary>
        private void ShowRule()
        {
            RuleForm form = new RuleForm();
            try
            {
                // The values are written only on OK; Cancel leaves the "rule" section as it was.
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    // Convert.ToString turns a null SelectedValue into an empty value instead of
                    // throwing.
                    AppSettings.Ini.IniWriteValue("rule", "status", Convert.ToString(form.listStatuses.SelectedValue));
                    AppSettings.Ini.IniWriteValue("rule", "category", Convert.ToString(form.ListCategories.SelectedValue));
                    AppSettings.Ini.IniWriteValue("rule", "name", form.TxtName.Text);
                    AppSettings.Ini.IniWriteValue("rule", "website", form.TxtWebsite.Text);
                    AppSettings.Ini.IniWriteValue("rule", "title", form.TxtTitle.Text);
                    AppSettings.Ini.IniWriteValue("rule", "email", form.TxtEmail.Text);
                    AppSettings.Ini.IniWriteValue("rule", "pr1", form.TxtPr1.Text);
                    AppSettings.Ini.IniWriteValue("rule", "pr2", form.TxtPr2.Text);
                }
            }
            finally
            {
                form.Dispose();
            }
        }

        /// <summary>
        /// Checks the partners' sites for a link to the first user website.
        /// </summary>
        private void ShowCheckUrls()
        {
            ArrayList partners = ServiceManager.getManagePartnersService().GetAllPartners();
            // One line per partner, in the order GetAllPartners returns them.
            string[] lines = new string[partners.Count];
            for (int i = 0; i < partners.Count; i++)
            {
                lines[i] = ((Partner)partners[i]).Site;
            }

            string usersite = String.Empty;
            DataTable sites = ServiceManager.getSettingsService().GetAllSites();
            // Only the first saved site is checked.
            if (sites.Rows.Count > 0)
            {
                // The "as" cast yields null if the url cell is not a string.
                usersite = sites.Rows[0]["url"] as string;
            }
            else
            {
                usersite = Microsoft.VisualBasic.Interaction.InputBox("Your website:", "Check your links", String.Empty, -1, -1);
                // Blank input or Cancel ends the check without saving anything.
                if (usersite.Trim().Length == 0)
                {
                    return;
                }
                // The site is saved with id -1 and empty other fields, then used for this check.
                ServiceManager.getSettingsService().SaveUserSite(-1, usersite, "", "", "", "");
            }
            ShowDialogForm(new CheckUrlsForm(lines, usersite));
        }
    }
}
