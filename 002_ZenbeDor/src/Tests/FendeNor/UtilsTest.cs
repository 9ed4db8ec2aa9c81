using System;
using System.IO;
using System.Collections;
using Microsoft.Win32;
using NUnit.Framework;
using FendeNor.Utils;
using ZenbeDor.Utils;

namespace ZenbeDor.Tests.Library
{
	[TestFixture]
	public class UtilsTest
	{
		private string dir;

		[SetUp]
		public void SetUp()
		{
			dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
			Directory.CreateDirectory(dir);
		}

		[TearDown]
		public void TearDown()
		{
			Directory.Delete(dir, true);
		}

		[Test]
		public void IniFileWritesThenReadsBack()
		{
			IniFile ini = new IniFile(Path.Combine(dir, "app.ini"));
			ini.IniWriteValue("smtp", "server", "mail.test");
			ini.IniWriteValue("rule", "status", "1");
			ini.IniWriteValue("smtp", "port", "2525");
			ini.IniWriteValue("SMTP", "Server", "127.0.0.1");
			Assert.AreEqual("[smtp]\r\nserver=127.0.0.1\r\nport=2525\r\n[rule]\r\nstatus=1\r\n", File.ReadAllText(ini.path));
			Assert.AreEqual("127.0.0.1", ini.IniReadValue("smtp", "server"));
			Assert.AreEqual("1", ini.IniReadValue("Rule", "STATUS"));
		}

		[Test]
		public void IniFileReadsEmptyForMissingAndCutsLongValues()
		{
			IniFile ini = new IniFile(Path.Combine(dir, "none.ini"));
			Assert.AreEqual("", ini.IniReadValue("smtp", "server"));
			File.WriteAllText(ini.path, "; note\n[smtp]\n port = 25 \n[reg]\nkey=\"" + new string('k', 600) + "\"\n");
			Assert.AreEqual("25", ini.IniReadValue("smtp", "port"));
			Assert.AreEqual("", ini.IniReadValue("smtp", "user"));
			Assert.AreEqual("", ini.IniReadValue("reg", "port"));
			Assert.AreEqual(new string('k', 554), ini.IniReadValue("reg", "key"));
		}

		[Test]
		public void SerializationHelperGivesTheObjectBackOrNull()
		{
			string file = Path.Combine(dir, "data.bin");
			Hashtable data = new Hashtable();
			data["site"] = "http://site.test/";
			SerializationHelper.Serialize(data, file);
			StringAssert.DoesNotContain("site.test", File.ReadAllText(file));
			Assert.AreEqual("http://site.test/", ((Hashtable)SerializationHelper.Deserialize(file))["site"]);
			File.WriteAllText(file, File.ReadAllText(file).Substring(8));
			Assert.IsNull(SerializationHelper.Deserialize(file));
			Assert.IsNull(SerializationHelper.Deserialize(Path.Combine(dir, "missing.bin")));
		}

		public class Entity
		{
			public string Name { get { return "Ann"; } }
			public string Url { get { return null; } }
		}

		[Test]
		public void TemplateProcessorReplacesKnownNames()
		{
			string text = new TemplateProcessor("Dear ${Name}, ${Url}${Site} ${ Name}", new Entity()).Parse();
			Assert.AreEqual("Dear Ann, ${Site} ${ Name}", text);
		}

		[Test]
		public void RegistryUtilWritesAndReadsUnderSeveralKeys()
		{
			string path = "Software\\FendeNorTest\\" + Path.GetFileName(dir) + "\\Settings";
			try
			{
				RegistryUtil.WriteToRegistry(Registry.CurrentUser, path, "Site", "http://site.test/");
				Assert.AreEqual("http://site.test/", RegistryUtil.ReadFromRegistry(Registry.CurrentUser, path, "Site", "none"));
				Assert.AreEqual("none", RegistryUtil.ReadFromRegistry(Registry.CurrentUser, path, "Other", "none"));
				Assert.AreEqual("none", RegistryUtil.ReadFromRegistry(Registry.CurrentUser, path + "\\Missing", "Site", "none"));
			}
			finally
			{
				Registry.CurrentUser.DeleteSubKeyTree("Software\\FendeNorTest");
			}
		}
	}
}
