using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using FendeNor.Utils;
using FendeNor.Utils.Email;
using NUnit.Framework;
using ZenbeDor.Common;
using ZenbeDor.Model;
using ZenbeDor.Services;

namespace ZenbeDor.Tests.Data
{
    /// <summary>
    /// Picks partners by a rule, fills a template from one of them, and sends the result to a local
    /// SMTP listener.
    /// </summary>
    [TestFixture]
    public class MailBlastTest : DataFixture
    {
        private StringBuilder received = new StringBuilder();

        [Test]
        public void PartnersByRuleGetAMessageFromATemplateSentOverSmtp()
        {
            ServiceManager.getManagePartnersService().SavePartner(NewPartner("Ann", PartnerStatus.New));
            Partner bob = NewPartner("Bob", PartnerStatus.Active);
            bob.Pr = 7;
            ServiceManager.getManagePartnersService().SavePartner(bob);

            MailBlastService service = ServiceManager.getMailBlastService();
            // Ann fails pr >= 5 with the default Pr of 4, so only Bob (Pr 7) is left.
            ArrayList chosen = service.GetPartnersByRule("status = 1 AND pr >= 5");
            Assert.AreEqual(1, chosen.Count);
            Partner partner = (Partner)chosen[0];
            string subject = "Links for ${Site}";
            string body = "Dear ${Name}: ${Title}, PR ${Pr}";
            string from = "me@example.org";
            // Each ${Field} is replaced by the partner's property of that name. To takes the form
            // "Name <Email>".
            Message message = service.BuildMessage(ref subject, ref body, ref from, ref partner);
            Assert.AreEqual("Bob <bob@example.org>", message.To);
            Assert.AreEqual("Dear Bob: Bob links, PR 7", message.Body);

            // Port 0 lets the system pick a free port, which is read back into the INI below.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Thread server = new Thread(new ParameterizedThreadStart(this.Serve));
            server.Start(listener);
            // The settings are written before GetMailer is called, so the mailer built there sees
            // them.
            IniFile ini = AppSettings.Ini;
            ini.IniWriteValue("smtp", "server", "127.0.0.1");
            ini.IniWriteValue("smtp", "port", ((IPEndPoint)listener.LocalEndpoint).Port.ToString());
            ini.IniWriteValue("smtp", "connectionType", "0");
            ini.IniWriteValue("smtp", "user", "me");
            // The password is stored protected; the AUTH exchange must still carry "pass", which
            // is checked as base64 below.
            ini.IniWriteValue("smtp", "password", Crypter.ProtectData("pass"));
            service.GetMailer().Send(message);
            // The join has a timeout so a stuck exchange fails the asserts instead of hanging the
            // run.
            server.Join(5000);
            listener.Stop();

            string text = this.received.ToString();
            StringAssert.Contains(Convert.ToBase64String(Encoding.ASCII.GetBytes("pass")), text);
            StringAssert.Contains("RCPT TO:<bob@example.org>", text);
            StringAssert.Contains("Subject: Links for http://bob.example.org", text);
        }

        [Test]
        public void PartnerWithoutNameIsMailedAtTheBareAddress()
        {
            Partner partner = NewPartner("Ann", PartnerStatus.New);
            // An empty name makes To the bare address. ${Status} comes out as the enum name.
            partner.Name = "";
            string subject = "";
            string body = "${Site} ${Status}";
            string from = "me@example.org";
            Message message = ServiceManager.getMailBlastService().BuildMessage(ref subject, ref body, ref from, ref partner);
            Assert.AreEqual("ann@example.org", message.To);
            Assert.AreEqual("http://ann.example.org New", message.Body);
        }

        [Test]
        public void MailerPortDefaultsTo25()
        {
            AppSettings.Ini.IniWriteValue("smtp", "connectionType", "0");
            SmtpClient mailer = ServiceManager.getMailBlastService().GetMailer();
            // With connectionType set and no port in the INI, the private port field reads 25.
            Assert.AreEqual(25, typeof(SmtpClient).GetField("smtpServerPort",
                BindingFlags.NonPublic | BindingFlags.Instance).GetValue(mailer));
        }

        // A one-message SMTP server: accepts every command, writes down the lines sent.
        private void Serve(object state)
        {
            TcpClient client = ((TcpListener)state).AcceptTcpClient();
            StreamReader reader = new StreamReader(client.GetStream());
            StreamWriter writer = new StreamWriter(client.GetStream());
            writer.AutoFlush = true;
            writer.Write("220 ready\r\n");
            bool inData = false;
            string line;
            // QUIT ends the loop and is not logged.
            while ((line = reader.ReadLine()) != null && line != "QUIT")
            {
                this.received.AppendLine(line);
                // Outside DATA every line is answered: DATA gets 354 and the rest get 250. Inside
                // DATA only the closing "." is answered.
                if (!inData || line == ".")
                {
                    inData = !inData && line == "DATA";
                    writer.Write(inData ? "354 go on\r\n" : "250 ok\r\n");
                }
            }
            writer.Write("221 bye\r\n");
            client.Close();
        }
    }
}
