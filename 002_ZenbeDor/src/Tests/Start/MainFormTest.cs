using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Janus.Windows.ButtonBar;
using NUnit.Framework;
using ZenbeDor.Common;
using ZenbeDor.Model;
using ZenbeDor.Services;
using ZenbeDor.Tests.Data;
using ZenbeDor.Tests.Partners;

namespace ZenbeDor.Tests.Start
{
    /// <summary>
    /// Clicks the items of the main form's button bar and checks the window or dialog each one
    /// opens.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public class MainFormTest : DataFixture
    {
        private MainForm main;

        [SetUp]
        public void ShowMain()
        {
            this.main = new MainForm();
            this.main.Show();
            // Lets the form finish showing before items are clicked.
            Application.DoEvents();
        }

        [TearDown]
        public void CloseMain()
        {
            this.main.Dispose();
        }

        // Raises the bar's ItemClick for the item with this key, as a click on it does.
        private void Click(string key)
        {
            ButtonBar bar = (ButtonBar)this.main.Controls.Find("buttonBar1", true)[0];
            foreach (ButtonBarGroup group in bar.Groups)
            {
                foreach (ButtonBarItem item in group.Items)
                {
                    if (item.Key == key)
                    {
                        // OnItemClick is not public, so it is raised through reflection, as a real
                        // click would.
                        typeof(ButtonBar).GetMethod("OnItemClick", BindingFlags.NonPublic | BindingFlags.Instance)
                            .Invoke(bar, new object[] { new ItemEventArgs(item) });
                        return;
                    }
                }
            }
            Assert.Fail("no item " + key);
        }

        [Test]
        public void ItemsOpenOneWindowOfEachScreen()
        {
            Click("find");
            Click("history");
            Click("partners");
            Assert.IsInstanceOf<PartnersForm>(this.main.ActiveMdiChild);
            // An item whose window is already open brings that window forward and opens no second
            // one, so three children remain.
            Click("find");
            Assert.IsInstanceOf<FindPartnersForm>(this.main.ActiveMdiChild);
            Click("partners");
            Assert.AreEqual(3, this.main.MdiChildren.Length);

            // The dialog is closed from the handler as soon as it shows, so that Click returns.
            OnDialog categories = new OnDialog(typeof(CategoriesForm), delegate(Form f) { f.Close(); });
            Click("categories");
            Assert.IsNotNull(categories.Seen);

            ServiceManager.getManagePartnersService().SavePartner(NewPartner("Ann", PartnerStatus.New));
            ServiceManager.getSettingsService().SaveUserSite(-1, "mysite.example", "", "", "", "");
            OnDialog links = new OnDialog(typeof(CheckUrlsForm), delegate(Form f) { f.Close(); });
            Click("links");
            // One saved partner gives one line in the links dialog.
            Assert.AreEqual(new string[] { "http://ann.example.org" }, ((CheckUrlsForm)links.Seen).lines);
        }

        [Test]
        public void RuleIsKeptOnOkAndShownAgain()
        {
            new OnDialog(typeof(RuleForm), delegate(Form f)
            {
                RuleForm rule = (RuleForm)f;
                // Status index 2 is stored as 1, while category index 1 stays 1. The second dialog
                // reads them back as 2 and 1.
                rule.listStatuses.SelectedIndex = 2;
                rule.ListCategories.SelectedIndex = 1;
                rule.TxtName.Text = "Bob";
                rule.TxtPr2.Text = "7";
                OnDialog.Click(f, "btnSave");
            });
            Click("rule");
            Assert.AreEqual("1", AppSettings.Ini.IniReadValue("rule", "status"));
            Assert.AreEqual("1", AppSettings.Ini.IniReadValue("rule", "category"));
            Assert.AreEqual("Bob", AppSettings.Ini.IniReadValue("rule", "name"));
            Assert.AreEqual("7", AppSettings.Ini.IniReadValue("rule", "pr2"));

            string shown = null;
            new OnDialog(typeof(RuleForm), delegate(Form f)
            {
                RuleForm rule = (RuleForm)f;
                shown = rule.listStatuses.SelectedIndex + " " + rule.ListCategories.SelectedIndex + " " + rule.TxtName.Text;
                rule.TxtName.Text = "Carl";
                // Cancel drops the change to Carl, so the INI keeps Bob.
                OnDialog.Click(f, "btnCancel");
            });
            Click("rule");
            Assert.AreEqual("2 1 Bob", shown);
            Assert.AreEqual("Bob", AppSettings.Ini.IniReadValue("rule", "name"));
        }
    }
}
