using System;
using System.IO;
using Finisar.SQLite;
using ZenbeDor.Common;

namespace ZenbeDor.Services.DAO
{
    public class DAOHelper
    {
        /// <summary>
        /// Returns an open connection to the database file AppSettings names; a missing file is
        /// made from schema.sql, shipped beside the program.
        /// </summary>
        public static SQLiteConnection GetDB()
        {
            bool isNew = !File.Exists(AppSettings.DbFile);
            SQLiteConnection connection = new SQLiteConnection("Data Source=" + AppSettings.DbFile
                + ";Version=3;New=" + (isNew ? "True" : "False") + ";Compress=True");
            connection.Open();
            if (isNew)
            {
                string schema = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql"));
                SQLiteCommand command = connection.CreateCommand();
                command.CommandText = schema;
                command.ExecuteNonQuery();
            }
            return connection;
        }

        /// <summary>
        /// Text for a quoted SQL literal: quotes doubled, null as empty.
        /// </summary>
        public static string PrepareText(string text)
        {
            if (text == null)
            {
                return "";
            }
            return text.Replace("'", "''");
        }

        /// <summary>
        /// Text read from the database for display: a NULL column (null here) becomes empty.
        /// </summary>
        public static string PrepareTextFromDb(string text)
        {
            if (text == null)
            {
                return "";
            }
            return text;
        }
    }
}
