using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using ZenbeDor.Model;
using ZenbeDor.Services;

namespace ZenbeDor.Controllers
{
    /// <summary>
    /// Controller of PartnersForm: fills its grid and opens the partner editor.
    /// </summary>
    public class PartnersFormController
    {
        private static PartnersFormController instance;

        private PartnersForm form;

        private PartnersFormController()
        {
        }

        /// <summary>
        /// The form passes itself before InitializeComponent, so only the reference is kept here.
        /// </summary>
        public static PartnersFormController GetInstance(PartnersForm form)
        {
            if (instance == null)
            {
                instance = new PartnersFormController();
            }
            // The form is replaced on every call, so the kept controller always acts on the form
            // passed last.
            instance.form = form;
            return instance;
        }

        /// <summary>
        /// Binds every partner to the grid: id, title, site, email, pr, status and category name.
        /// </summary>
        public void FillGrid()
        {
            ManagePartnersService service = ServiceManager.getManagePartnersService();

            // Category names by id. A partner whose category id has no entry gets null from the
            // Hashtable in its category cell.
            Hashtable categories = new Hashtable();
            DataTable cats = service.GetAllCategories();
            for (int i = 0; i < cats.Rows.Count; i++)
            {
                // Convert.ToInt32 makes the keys boxed Int32 to match p.CategoryId in the lookup.
                // A key of another numeric type would never be found.
                categories[Convert.ToInt32(cats.Rows[i]["id"])] = cats.Rows[i]["name"];
            }

            DataTable dt = new DataTable("partners");
            dt.Columns.Add("id", typeof(int));
            dt.Columns.Add("title", typeof(string));
            dt.Columns.Add("site", typeof(string));
            dt.Columns.Add("email", typeof(string));
            dt.Columns.Add("pr", typeof(int));
            dt.Columns.Add("status", typeof(string));
            dt.Columns.Add("category", typeof(string));
            dt.Columns.Add("name", typeof(string));

            ArrayList partners = service.GetAllPartners();
            for (int i = 0; i < partners.Count; i++)
            {
                Partner p = (Partner)partners[i];
                // Values follow the column order declared above. The status is shown as its enum
                // name.
                dt.Rows.Add(new object[] { p.Id, p.Title, p.Site, p.Email, p.Pr,
                    p.Status.ToString(), categories[p.CategoryId], p.Name });
            }

            this.form.GridResult.DataSource = dt;
            this.form.BtnToExcel.Enabled = true;
            this.form.BtnToHtml.Enabled = true;
            this.form.BtnPrint.Enabled = true;
        }

        public void ToNew()
        {
            // A new Partner has id -1, so IsNew is true for it.
            this.showEditor(new Partner());
        }

        public void ToEdit(int id)
        {
            Partner partner = ServiceManager.getManagePartnersService().FindPartnerById(id);
            // An id that is no longer found opens nothing.
            if (partner != null)
            {
                this.showEditor(partner);
            }
        }

        public void Remove(int id)
        {
            ServiceManager.getManagePartnersService().RemovePartner(id);
            this.FillGrid();
        }

        private void showEditor(Partner partner)
        {
            PartnerForm editor = new PartnerForm(partner);
            try
            {
                // The grid is refilled only when the editor closes with OK.
                if (editor.ShowDialog(this.form) == DialogResult.OK)
                {
                    this.FillGrid();
                }
            }
            finally
            {
                // A modal form is not disposed when it closes, so it is disposed here, even if the
                // dialog throws.
                editor.Dispose();
            }
        }
    }
}
