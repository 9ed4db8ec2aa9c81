/*
 * Keeps a registration flag in the INI file, supplies the ActiveX eSellerClass object, and stores
 * user web sites with their FTP details in SQLite. Register writes the flag to the "reg" section
 * and isRegistered reads it back. The site methods each open and close their own connection.
 * SETTINGS is a single static instance shared by everything that reads it.
 */
using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using ZenbeDor.Model;
using ZenbeDor.Common;
using ZenbeDor.Services.DAO;
using ESELLERATECONTROL350Lib;
using Finisar.SQLite;
using FendeNor.Utils;
using System.IO;

namespace ZenbeDor.Services
{
    public class SettingsService
    {        
        public static Settings SETTINGS = new Settings();

        /// <summary>
        /// If Settings.LicenseKey is not numeric, int.Parse throws before the flag is written. The
        /// registration then does not persist.
        /// </summary>
        public static void Register(string license, string name)
        {
            double dResult = Math.Cos(int.Parse(Settings.LicenseKey) / Settings.LicenseCheckSum);
            AppSettings.Ini.IniWriteValue("reg", "registered", "true");
        }
                
        /// <summary>
        /// Only the exact, case-sensitive text "true" counts; a missing key gives false.
        /// </summary>
        public static bool isRegistered()
        {
            string reg = AppSettings.Ini.IniReadValue("reg", "registered");
            return "true".Equals(reg);
        }

        /// <summary>
        /// Tries to create the COM object. If that fails, it copies the DLL from the application
        /// folder into the system directory when absent, registers it, waits one second and tries
        /// once more. A second failure shows an error box and returns null, so callers must allow
        /// for null.
        /// </summary>
        public static eSellerClass Eseller
        {
		    get
		    {            
                try
			    {                
                    return new eSellerClass();
                } catch (Exception)
                {
                    string dll = System.Environment.SystemDirectory + "//eSellerateControl350.dll";
                    if (!File.Exists(dll))
                    {
                        File.Copy(BaseUtils.GetAppPath() + "//eSellerateControl350.dll", dll);
                    }
                    BaseUtils.RegSvr(dll);
                    try
                    {
                        Thread.Sleep(1000);
                        return new eSellerClass();
                    } catch (Exception)
                    {
                        MessageBox.Show("Exception while registering ActiveX component. Please reinstall Obtavik.", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }                    
                }
                return null;
		    }
	    }

	    public static void updateSettings(Settings newSettings)
	    {
        }

		public void SaveUserSite(int id, string text, string ftpPath,
            string ftpServer, string ftpUser, string ftpPass)
        {
			string query;
            SQLiteConnection connection = DAOHelper.GetDB();

            try
            {
                SQLiteCommand command = connection.CreateCommand();
				
                if (id == -1)
                {
                    query = Queries.US_INSERT_QUERY;
                } else
                {
                    query = String.Format(Queries.US_UPDATE_QUERY, id);
                }
                command.CommandText = query;
                command.Parameters.AddWithValue("@url", text);
                command.Parameters.AddWithValue("@ftp_path", ftpPath);
                command.Parameters.AddWithValue("@ftp_server", ftpServer);
                command.Parameters.AddWithValue("@ftp_pass", ftpPass);
                command.Parameters.AddWithValue("@ftp_user", ftpUser);
                command.ExecuteNonQuery();
            }
            finally
            {
                connection.Close();
            }            
        }
        
        public void RemoveWebsite(int id)
		{
            SQLiteConnection connection = DAOHelper.GetDB();

			try
			{                
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = String.Format(Queries.US_REMOVE_QUERY, id); 
                command.ExecuteNonQuery();
            }
			finally
			{
				connection.Close();
			}            
        }

        /// <summary>
        /// Returns the first matching row or null. The row belongs to a disconnected DataSet, so
        /// its values can still be read after the connection closes.
        /// </summary>
        public DataRow FindWebSite(int id)
        {
            DataRow row = null;
            SQLiteConnection connection = DAOHelper.GetDB();

            try
            {                
                SQLiteCommand command = connection.CreateCommand();                
                command.CommandText = String.Format(Queries.US_FIND_QUERY, id);

                //execute
                IDbDataAdapter da = new SQLiteDataAdapter(command);                
                DataSet result = new DataSet();
                da.Fill(result);
                if (result.Tables[0].Rows.Count > 0)
                {
                    row = result.Tables[0].Rows[0];                    
                }
            }
            finally
            {
                connection.Close();
            }
            return row;
        }
        
        /// <summary>
        /// Returns the first table filled by the site select, with every stored user site.
        /// </summary>
        public DataTable GetAllSites()
        {
            DataSet allSitesDS = new DataSet();

            allSitesDS.Clear();
            SQLiteConnection connection = DAOHelper.GetDB();
            try
            {
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = Queries.US_SELECT_QUERY;
                
                ////execute
                IDbDataAdapter da = new SQLiteDataAdapter(command);
                da.Fill(allSitesDS);
            }
            finally
            {
                connection.Close();
            }         
            return allSitesDS.Tables[0];
        }
    }
}
