using System;
using System.IO;
using System.Collections;
using Microsoft.Win32;
using FendeNor.Utils;
using ZenbeDor.Utils;

namespace FendeNor.Example
{
	/// <summary>
	/// Shows the two FendeNor helpers the program itself does not call: SerializationHelper keeps
	/// a list in a protected file, RegistryUtil keeps a value under a path of several keys.
	/// </summary>
	class Program
	{
		static void Main(string[] args)
		{
			string file = Path.Combine(Path.GetTempPath(), "fendenor-example.dat");
			ArrayList sites = new ArrayList();
			sites.Add("http://example.org/");
			sites.Add("http://example.net/links.html");
			SerializationHelper.Serialize(sites, file);
			ArrayList restored = (ArrayList)SerializationHelper.Deserialize(file);
			Console.WriteLine("Serialized " + sites.Count + " sites to " + file + ", read back " + restored.Count + ": " + restored[1]);
			File.Delete(file);

			string path = "Software\\FendeNor\\Example";
			RegistryUtil.WriteToRegistry(Registry.CurrentUser, path, "LastRun", DateTime.Now.ToString("s"));
			Console.WriteLine("Registry HKCU\\" + path + "\\LastRun = " + RegistryUtil.ReadFromRegistry(Registry.CurrentUser, path, "LastRun", "(none)"));
			Console.WriteLine("Registry HKCU\\" + path + "\\Missing = " + RegistryUtil.ReadFromRegistry(Registry.CurrentUser, path, "Missing", "(none)"));
		}
	}
}
