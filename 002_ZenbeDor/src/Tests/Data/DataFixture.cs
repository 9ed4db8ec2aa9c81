using System;
using System.IO;
using FendeNor.Utils;
using NUnit.Framework;
using ZenbeDor.Common;
using ZenbeDor.Model;

namespace ZenbeDor.Tests.Data
{
    // Points AppSettings at a new INI file and database in a temporary folder for each test.
    public class DataFixture
    {
        protected string folder;
        private IniFile oldIni;
        private string oldDb;

        [SetUp]
        public void PointAtTempFolder()
        {
            this.folder = Path.Combine(Path.GetTempPath(), "zenbedor_" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(this.folder);
            // Ini and DbFile are static, so the previous values are kept here and put back in
            // TearDown; otherwise later fixtures would keep using this temporary folder.
            this.oldIni = AppSettings.Ini;
            this.oldDb = AppSettings.DbFile;
            AppSettings.Ini = new IniFile(Path.Combine(this.folder, "ZenbeDor.ini"));
            AppSettings.DbFile = Path.Combine(this.folder, "ZenbeDor.db");
        }

        [TearDown]
        public void RemoveTempFolder()
        {
            AppSettings.Ini = this.oldIni;
            AppSettings.DbFile = this.oldDb;
            // A test sets rok to true. It is reset here so that value does not carry into later
            // tests.
            EmailSettings.rok = false;
            Directory.Delete(this.folder, true);
        }

        protected static Partner NewPartner(string name, PartnerStatus status)
        {
            Partner partner = new Partner();
            partner.Name = name;
            partner.Email = name.ToLower() + "@example.org";
            partner.Site = "http://" + name.ToLower() + ".example.org";
            partner.Title = name + " links";
            partner.Pr = 4;
            partner.Status = status;
            return partner;
        }
    }
}
