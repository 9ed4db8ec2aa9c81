// Stands in for Finisar.SQLite, the ADO.NET provider for SQLite the program was built on.
// Each class hands its work on to Debian's Mono.Data.Sqlite; those classes are sealed, so they
// are wrapped, not derived from.
using System.Data.Common;
using Mono.Data.Sqlite;

namespace Finisar.SQLite
{
    /// <summary>
    /// A connection to an SQLite file, given as "Data Source=FILE;Version=3;New=True;...".
    /// </summary>
    public class SQLiteConnection
    {
        private readonly SqliteConnection connection;

        public SQLiteConnection(string connectionString)
        {
            this.connection = new SqliteConnection(connectionString);
        }

        public void Open()
        {
            this.connection.Open();
        }

        public void Close()
        {
            this.connection.Close();
        }

        public SQLiteCommand CreateCommand()
        {
            return new SQLiteCommand(this.connection.CreateCommand());
        }
    }

    /// <summary>
    /// SQL text run on its connection; the text may hold several statements.
    /// </summary>
    public class SQLiteCommand
    {
        internal readonly SqliteCommand command;

        internal SQLiteCommand(SqliteCommand command)
        {
            this.command = command;
        }

        public string CommandText
        {
            get { return this.command.CommandText; }
            set { this.command.CommandText = value; }
        }

        public int ExecuteNonQuery()
        {
            return this.command.ExecuteNonQuery();
        }

        public SQLiteParameterCollection Parameters
        {
            get { return new SQLiteParameterCollection(this.command.Parameters); }
        }

        public SQLiteDataReader ExecuteReader()
        {
            return new SQLiteDataReader(this.command.ExecuteReader());
        }

        public void Dispose()
        {
            this.command.Dispose();
        }
    }

    /// <summary>
    /// The values a command's SQL names as @parameters.
    /// </summary>
    public class SQLiteParameterCollection
    {
        private readonly SqliteParameterCollection parameters;

        internal SQLiteParameterCollection(SqliteParameterCollection parameters)
        {
            this.parameters = parameters;
        }

        public void AddWithValue(string parameterName, object value)
        {
            this.parameters.AddWithValue(parameterName, value);
        }
    }

    /// <summary>
    /// Reads the rows of a query forward only.
    /// </summary>
    public class SQLiteDataReader
    {
        private readonly SqliteDataReader reader;

        internal SQLiteDataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public bool Read()
        {
            return this.reader.Read();
        }

        public int GetInt32(int i)
        {
            return this.reader.GetInt32(i);
        }

        public void Close()
        {
            this.reader.Close();
        }
    }

    /// <summary>
    /// Fills a DataSet from a command's query, through the framework's DbDataAdapter.
    /// </summary>
    public class SQLiteDataAdapter : DbDataAdapter
    {
        public SQLiteDataAdapter(SQLiteCommand command)
        {
            this.SelectCommand = command.command;
        }
    }
}
