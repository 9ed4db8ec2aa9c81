using System;
using System.Data;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;
using ZenbeDor.Controllers;
using ZenbeDor.Model;
using ZenbeDor.Services;
using ZenbeDor.Tests.Data;

namespace ZenbeDor.Tests.Partners
{
    /// <summary>
    /// Acts on the next shown form of a type once the message loop is idle (a modal dialog).
    /// </summary>
    public class OnDialog
    {
        private Type type;
        private Action<Form> action;
        public Form Seen;

        public OnDialog(Type type, Action<Form> action)
        {
            this.type = type;
            this.action = action;
            // It subscribes before the dialog opens; Idle also fires inside the dialog's modal
            // loop once that loop is waiting.
            Application.Idle += new EventHandler(this.Idle);
        }

        private void Idle(object sender, EventArgs e)
        {
            foreach (Form f in Application.OpenForms)
            {
                // Visible is checked so a form that exists but is not yet shown is skipped.
                if (f.GetType() == this.type && f.Visible)
                {
                    // Unsubscribing before acting makes the action run once. A new delegate on the
                    // same target and method removes the earlier one.
                    Application.Idle -= new EventHandler(this.Idle);
                    this.Seen = f;
                    this.action(f);
                    return;
                }
            }
        }

        public static Control Find(Form form, string name)
        {
            // This searches nested controls too, and throws if no control has the name.
            return form.Controls.Find(name, true)[0];
        }

        public static void Click(Form form, string name)
        {
            ((Button)Find(form, name)).PerformClick();
        }
    }

    /// <summary>
    /// Forms and modal dialogs need an STA thread.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public class PartnersTest : DataFixture
    {
        private ManagePartnersService service;
        private PartnersForm form;

        [SetUp]
        public void ShowPartners()
        {
            this.service = ServiceManager.getManagePartnersService();
            // Bob is put in Blogs by id 2; the test relies on this new category getting that id,
            // after Common.
            this.service.SaveCategory(-1, "Blogs");
            Partner bob = NewPartner("Bob", PartnerStatus.Active);
            bob.CategoryId = 2;
            this.service.SavePartner(NewPartner("Ann", PartnerStatus.New));
            this.service.SavePartner(bob);
            this.form = new PartnersForm();
            this.form.Show();
            // DoEvents lets the form finish loading before the tests read its grid.
            Application.DoEvents();
        }

        [TearDown]
        public void ClosePartners()
        {
            this.form.Dispose();
        }

        private DataTable Grid()
        {
            return (DataTable)this.form.GridResult.DataSource;
        }

        [Test]
        public void ListShowsEveryPartnerWithItsCategoryAndRemoveTakesOnlyOne()
        {
            Assert.AreEqual(2, Grid().Rows.Count);
            Assert.AreEqual("Bob links", Grid().Rows[1]["title"]);
            Assert.AreEqual("Blogs", Grid().Rows[1]["category"]);
            Assert.AreEqual("Active", Grid().Rows[1]["status"]);

            // Remove takes a partner id and reloads the grid.
            PartnersFormController.GetInstance(this.form).Remove(Convert.ToInt32(Grid().Rows[0]["id"]));
            Assert.AreEqual(1, Grid().Rows.Count);
            Assert.AreEqual("Bob links", Grid().Rows[0]["title"]);
        }

        [Test]
        public void EditKeepsThePartnersIdAndNewAddsOne()
        {
            int id = Convert.ToInt32(Grid().Rows[1]["id"]);
            string shown = null;
            // This is registered before ToEdit, which returns only after the dialog is closed.
            new OnDialog(typeof(PartnerForm), delegate(Form f)
            {
                shown = OnDialog.Find(f, "txtTitle").Text;
                OnDialog.Find(f, "txtTitle").Text = "Bob's garden";
                OnDialog.Click(f, "btnSave");
            });
            PartnersFormController.GetInstance(this.form).ToEdit(id);
            Assert.AreEqual("Bob links", shown);
            Assert.AreEqual(2, this.service.GetNumberOfPartners());
            Partner bob = this.service.FindPartnerById(id);
            Assert.AreEqual("Bob's garden", bob.Title);
            Assert.AreEqual("Bob", bob.Name);
            // Editing the title keeps the Name and CategoryId that the dialog did not touch.
            Assert.AreEqual(2, bob.CategoryId);
            Assert.AreEqual("Bob's garden", Grid().Rows[1]["title"]);

            new OnDialog(typeof(PartnerForm), delegate(Form f)
            {
                OnDialog.Find(f, "txtTitle").Text = "Carl";
                OnDialog.Click(f, "btnSave");
            });
            PartnersFormController.GetInstance(this.form).ToNew();
            Assert.AreEqual(3, Grid().Rows.Count);
            Assert.AreEqual("Carl", Grid().Rows[2]["title"]);
            // A new partner gets category Common and status New.
            Assert.AreEqual("Common", Grid().Rows[2]["category"]);
            Assert.AreEqual("New", Grid().Rows[2]["status"]);
        }

        [Test]
        public void CategoriesAreAddedRenamedAndRemovedWithoutCommon()
        {
            CategoriesForm categories = new CategoriesForm();
            categories.Show();
            ListBox list = (ListBox)OnDialog.Find(categories, "listCategories");
            OnDialog.Find(categories, "txtNew").Text = "Travel";
            OnDialog.Click(categories, "btnAdd");
            // Common is not listed: only Blogs and Travel are.
            Assert.AreEqual(2, list.Items.Count);
            Assert.AreEqual("Blogs", list.GetItemText(list.Items[0]));
            Assert.AreEqual("Travel", list.GetItemText(list.Items[1]));

            list.SelectedIndex = 1;
            OnDialog.Find(categories, "txtEdit").Text = "Sports";
            OnDialog.Click(categories, "btnUpdate");
            Assert.AreEqual("Sports", list.GetItemText(list.Items[1]));
            // Index 2 is used because GetAllCategories also returns Common first.
            Assert.AreEqual("Sports", PartnerFormController.GetInstance().GetAllCategories().Rows[2]["name"]);

            list.SelectedIndex = 0;
            OnDialog.Click(categories, "btnRemove");
            Assert.AreEqual(1, list.Items.Count);
            Assert.AreEqual("Sports", list.GetItemText(list.Items[0]));
            // Removing Blogs leaves Common in place.
            Assert.AreEqual("Common", PartnerFormController.GetInstance().GetAllCategories().Rows[0]["name"]);
            categories.Dispose();
        }

        /// <summary>
        /// a.html serves these links; the first link's host differs from mysite.example only in
        /// case.
        /// </summary>
        private const string LINKING = "<a href=\"HTTP://MySite.example/#top\">us</a> <a href=\"mailto:x@mysite.example\">mail</a>";
        /// <summary>
        /// Neither link has mysite.example as its host: one has a longer host and one is a relative
        /// path.
        /// </summary>
        private const string NOT_LINKING = "<a href=\"http://mysite.example.org/\">near</a> <a href=\"/mysite.example\">local</a>";

        [Test]
        public void CheckYourLinksFindsOnlyPagesLinkingToTheSite()
        {
            // Binding to port 0 and stopping at once finds a free port for the HttpListener
            // prefix.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            string root = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(root);
            listener.Start();
            new Thread(delegate()
            {
                try
                {
                    // This serves until listener.Close makes GetContext throw, which ends the
                    // thread.
                    while (true)
                    {
                        HttpListenerContext c = listener.GetContext();
                        byte[] page = Encoding.UTF8.GetBytes(c.Request.Url.AbsolutePath == "/a.html" ? LINKING : NOT_LINKING);
                        c.Response.OutputStream.Write(page, 0, page.Length);
                        c.Response.Close();
                    }
                }
                catch (Exception)
                {
                }
            }).Start();
            try
            {
                CheckUrlsForm check = new CheckUrlsForm(new string[] { root + "a.html", root + "b.html" }, "mysite.example");
                check.Show();
                // The check runs inside the click, so the results can be read straight after.
                OnDialog.Click(check, "btnStart");
                ListView result = (ListView)OnDialog.Find(check, "listResult");
                Assert.AreEqual(2, result.Items.Count);
                Assert.AreEqual(root + "a.html", result.Items[0].SubItems[0].Text);
                Assert.AreEqual("Found", result.Items[0].SubItems[1].Text);
                // b.html was served, so Failed here means the page has no link to the site.
                Assert.AreEqual("Failed", result.Items[1].SubItems[1].Text);
                check.Dispose();
            }
            finally
            {
                listener.Close();
            }
        }
    }
}
