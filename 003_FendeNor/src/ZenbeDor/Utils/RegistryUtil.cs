using System;
using Microsoft.Win32;

namespace ZenbeDor.Utils{

	/// <summary>
	/// Used for writing and reading from the registry
	/// </summary>
	//The .Net Framework has a version of this already in the
	//Microsoft.Win32 name space.  However, this one adds one feature
	//which makes it well worth it, and that is this class can
	//handle multiple sub keys.
	public class RegistryUtil{

		private RegistryUtil(){

		}

		/// <summary>
		/// Opens an existing key, or creates a new one and sets a value. Exceptions are generated from being unable to open a key or set a value.
		/// </summary>
		public static void WriteToRegistry(RegistryKey RegHive, string RegPath, string KeyName, string KeyValue){
			//open the key and all sub keys to the location we want to write the key value
			//if the keys don't exist, they will be created
			RegistryKey[] RegKeys;
			// A path such as "A\B\C" splits into three names, so RegKeys holds the hive plus one
			// key per level: four entries.
			string[] sSubs = RegPath.Split('\\');
			RegKeys = new RegistryKey[sSubs.Length + 1];
			RegKeys[0] = RegHive;
			for(int i = 0; i < sSubs.Length; i++){
				// Each level is opened writable and created when missing, so the whole path exists
				// after the loop.
				RegKeys[i+1] = RegKeys[i].OpenSubKey(sSubs[i],true);
				if(RegKeys[i+1] == null){
					RegKeys[i+1] = RegKeys[i].CreateSubKey(sSubs[i]);					
				}
				// Each key but the hive is closed once the next level is open.
				if(i > 0){
					RegKeys[i].Close();
				}
			}

			//set the key value in the last sub key
			try{
				// The value always lands in the deepest key of the path.
				RegKeys[sSubs.Length].SetValue(KeyName, KeyValue);
			}
			catch(NullReferenceException){
				//just throw one exception, to make it simpler
				throw new Exception("Null Reference");
			}
			catch(UnauthorizedAccessException){
				// Callers see a plain Exception whose message names the cause rather than the
				// original exception type.
				throw new Exception("Unauthorized Access");
			}
			finally{
				if(RegKeys[sSubs.Length] != null){
					RegKeys[sSubs.Length].Close();
				}
			}
		}
		/// <summary>
		/// Attempts to read a key from the registry.  Returns the DefaultValue if the RegHive, RegPath or KeyName do not exist.
		/// </summary>
		public static string ReadFromRegistry(RegistryKey RegHive, string RegPath, string KeyName, string DefaultValue){
			// Stays empty only when the path splits into nothing, which Split never produces.
			string sDefault = "";

			//open the key and all sub keys to the location we want to read the key value
			string[] sSubs = RegPath.Split('\\');
			RegistryKey[] RegKeys;
			RegKeys = new RegistryKey[sSubs.Length + 1];
			RegKeys[0] = RegHive;
			for(int i = 0; i < sSubs.Length; i++){
				if(RegKeys[i] == null){
					return DefaultValue;
				}
				RegKeys[i+1] = RegKeys[i].OpenSubKey(sSubs[i]);
				// Each key but the hive is closed once the next level is open or found missing.
				if(i > 0){
					RegKeys[i].Close();
				}
				if(RegKeys[i+1] == null){
					return DefaultValue;
				}
				//if we're at the end, and we've got the key, read it.
				if(i == sSubs.Length - 1){
					// Throws InvalidCastException when the stored value is not a string.
					sDefault = (string) RegKeys[i + 1].GetValue(KeyName, DefaultValue);
					RegKeys[i + 1].Close();
				}
			}
			
			//return the string value
			return sDefault;
		}
	}
}
