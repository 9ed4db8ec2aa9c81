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
			// 600 characters are written, but only 554 come back.
			ini.IniWriteValue("reg", "key", new string('k', 600));
			Assert.AreEqual("mail.test", ini.IniReadValue("smtp", "server"));
			// A missing key reads as an empty string.
			Assert.AreEqual("", ini.IniReadValue("smtp", "port"));
			Assert.AreEqual(new string('k', 554), ini.IniReadValue("reg", "key"));
		}

		[Test]
		public void SerializationHelperGivesTheObjectBackOrNull()
		{
			string file = Path.Combine(dir, "data.bin");
			Hashtable data = new Hashtable();
			data["site"] = "http://site.test/";
			SerializationHelper.Serialize(data, file);
			// The values are not stored as plain text.
			StringAssert.DoesNotContain("site.test", File.ReadAllText(file));
			Assert.AreEqual("http://site.test/", ((Hashtable)SerializationHelper.Deserialize(file))["site"]);
			// An object that can't be serialized fails and leaves the saved file as it was.
			Assert.Throws<System.Runtime.Serialization.SerializationException>(delegate { SerializationHelper.Serialize(new Entity(), file); });
			Assert.AreEqual("http://site.test/", ((Hashtable)SerializationHelper.Deserialize(file))["site"]);
			// Dropping the first 8 characters spoils the file; Deserialize then returns null, as
			// it does for a missing file.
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
			// ${Url} is null and becomes empty. ${Site} has no matching property and ${ Name} has
			// a space, so both are left as they are.
			string text = new TemplateProcessor("Dear ${Name}, ${Url}${Site} ${ Name}", new Entity()).Parse();
			Assert.AreEqual("Dear Ann, ${Site} ${ Name}", text);
		}

		[Test]
		public void RegistryUtilWritesAndReadsUnderSeveralKeys()
		{
			// The key is unique to this run and sits under one parent, which is deleted as a tree
			// afterwards.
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
