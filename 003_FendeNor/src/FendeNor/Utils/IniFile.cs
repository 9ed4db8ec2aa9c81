using System.Text; 
using System.Runtime.InteropServices;

namespace FendeNor.Utils
{
	public class IniFile
	{
		public string path;

		/// <summary>
		/// Thin wrapper over the Win32 private profile functions; every call reads or writes the
		/// file at path directly.
		/// </summary>
		[DllImport("kernel32")]
		private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);

		[DllImport("kernel32")]
		private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);

		/// <summary>
		/// INIFile Constructor.
		/// </summary>
		/// <param name="INIPath"></param>
		public IniFile(string INIPath)
		{
			path = INIPath;
		}

		/// <summary> 
		/// Write Data to the INI File 
		/// </summary> 
		/// <PARAM name="Section"></PARAM> 
		/// Section name 
		/// <PARAM name="Key"></PARAM> 
		/// Key Name 
		/// <PARAM name="Value"></PARAM> 
		/// Value Name 
		public void IniWriteValue(string Section, string Key, string Value)
		{
			WritePrivateProfileString(Section, Key, Value, path);
		}

		/// <summary> 
		/// Read Data Value From the Ini File 
		/// </summary> 
		/// <PARAM name="Section"></PARAM> 
		/// 
		/// <PARAM name="Key"></PARAM> 
		/// 
		public string IniReadValue(string Section, string Key)
		{
			// Values are read into a 555-character buffer, so longer values come back cut short. A
			// missing section or key yields an empty string.
			StringBuilder temp = new StringBuilder(555);
			GetPrivateProfileString(Section, Key, "", temp, 555, path);
			return temp.ToString();
		}
	}
}
