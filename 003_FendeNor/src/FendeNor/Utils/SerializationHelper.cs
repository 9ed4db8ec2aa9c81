/*
 * Saves an object graph to a file as BinaryFormatter bytes, which are Base64-encoded and then
 * passed through DataProtection.Encrypt for the user store. Deserialize undoes these steps in
 * reverse order.
 */
using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace FendeNor.Utils
{
	public class SerializationHelper
	{
		/// <summary>
		/// Writes the object as binary-serialized, Base64-encoded text protected for the current
		/// user. The file is opened only once the data is ready, and a failure reaches the caller.
		/// </summary>
		public static void Serialize(object data, string filePath)
		{
		    try
		    {
				MemoryStream ms = new MemoryStream();
                BinaryFormatter binaryFormatter = new BinaryFormatter();
                binaryFormatter.Serialize(ms, data);					
				// GetBuffer returns the stream's whole underlying array, which can run past the
				// written bytes. Those extra bytes come after the serialized graph.
				string serializedData = System.Convert.ToBase64String(ms.GetBuffer());
				string encryptedData = DataProtection.Encrypt(serializedData, DataProtection.Store.User);
		        StreamWriter sw = new StreamWriter(filePath, false);
		        try
		        {
					sw.Write(encryptedData);
					
				}
				finally
				{
		            sw.Flush();
		            sw.Close();
				}
		    }
		    catch
		    {
		        throw;
		    }
		}

		public static object Deserialize(string filePath)
		{
			object deserializedData = new Object();
		    try
		    {
		        // A missing or unreadable file throws here, and the outer catch returns null.
		        // Decryption, Base64 and format errors are caught inside, so any failure returns
		        // null and nothing is thrown.
		        StreamReader sw = new StreamReader(filePath);
		        try
		        {
                    BinaryFormatter binaryFormatter = new BinaryFormatter();
					string encryptedData = sw.ReadToEnd();
					string serializedData = DataProtection.Decrypt(encryptedData, DataProtection.Store.User);
					byte[] b = System.Convert.FromBase64String(serializedData);
               		MemoryStream stream = new MemoryStream(b);
                  	deserializedData = binaryFormatter.Deserialize(stream);												
				}
				catch
				{
					deserializedData = null;
				}
				finally
				{
		            sw.Close();
				}
			}
			catch
			{
				deserializedData = null;
			}

			return deserializedData;
		}
	}
}
