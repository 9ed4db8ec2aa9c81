using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using NUnit.Framework;
using ZenbeDor.Common;
using ZenbeDor.Model;
using ZenbeDor.Services;

namespace ZenbeDor.Tests.Data
{
    // The rules the data services keep. The partner limit shows a message box: a timer closes each
    // dialog and writes down its text (needs a display, e.g. xvfb-run).
    [TestFixture]
    public class DataRulesTest : DataFixture
    {
        private ArrayList shown = new ArrayList();

        [Test]
        public void UnregisteredCopyKeepsAtMostFivePartners()
        {
            ManagePartnersService service = ServiceManager.getManagePartnersService();
            // Four partners are saved here, so the batch of two below fits only one more before
            // the count reaches five.
            for (int i = 0; i < 4; i++)
            {
                Assert.IsTrue(service.SavePartner(NewPartner("P" + i, PartnerStatus.New)));
            }
            // A message box blocks this thread, but its own message loop still fires the timer's
            // ticks, and they close it.
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += new EventHandler(this.CloseDialogs);
            timer.Start();
            try
            {
                // The batch returns false, yet the count is five: one of the two is kept before
                // the limit stops it.
                Assert.IsFalse(service.SaveNewPartners(new Partner[] { NewPartner("Five", PartnerStatus.New), NewPartner("Six", PartnerStatus.New) }, 1, 1));
                Assert.AreEqual(5, service.GetNumberOfPartners());
                Assert.IsFalse(service.SavePartner(NewPartner("Seven", PartnerStatus.New)));
                Assert.AreEqual(5, service.GetNumberOfPartners());
            }
            finally
            {
                timer.Stop();
            }
            // Exactly two dialogs are shown: one for the batch that went over, one for Seven.
            Assert.AreEqual(new string[] { Const.WM4, Const.WM4 }, this.shown.ToArray(typeof(string)));

            // With rok set, the limit no longer applies and a sixth partner is saved.
            EmailSettings.rok = true;
            Assert.IsTrue(service.SavePartner(NewPartner("Eight", PartnerStatus.New)));
            Assert.AreEqual(6, service.GetNumberOfPartners());
        }

        private void CloseDialogs(object sender, EventArgs e)
        {
            // This walks backwards because closing a form takes it out of OpenForms.
            for (int i = Application.OpenForms.Count - 1; i >= 0; i--)
            {
                Form dialog = Application.OpenForms[i];
                // Mono's message box keeps its text in msgbox_text.
                this.shown.Add(dialog.GetType().GetField("msgbox_text",
                    BindingFlags.NonPublic | BindingFlags.Instance).GetValue(dialog));
                dialog.Close();
            }
        }
    }
}
