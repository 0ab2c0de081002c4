// Stand-in for ODP.NET: it replaces an Oracle server that can't be had on these machines.
// It holds only the members Program.cs calls and hands every statement unchanged to SQLite.
// The database of a service (SERVICE_NAME= in the connect descriptor) is the file
// "<service>.db" in the working folder, attached under the connection's User Id as its schema.
using System;
using System.Data;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace Oracle.ManagedDataAccess.Client
{
    public class OracleConnection : IDisposable
    {
        internal readonly SqliteConnection Sqlite = new SqliteConnection("Data Source=:memory:");
        private readonly string schema;
        private readonly string service;

        public OracleConnection(string connectionString)
        {
            schema = Regex.Match(connectionString, "User Id=([^;]+)", RegexOptions.IgnoreCase).Groups[1].Value;
            service = Regex.Match(connectionString, "SERVICE_NAME=([^)]+)").Groups[1].Value;
        }

        public string ServerVersion => Sqlite.ServerVersion;

        public void Open()
        {
            Sqlite.Open();
            using var attach = Sqlite.CreateCommand();
            attach.CommandText = "ATTACH DATABASE $file AS " + schema;
            attach.Parameters.AddWithValue("$file", service + ".db");
            attach.ExecuteNonQuery();
        }

        public void Close() => Sqlite.Close();

        public void Dispose() => Sqlite.Dispose();
    }

    public class OracleParameter
    {
        internal readonly SqliteParameter Sqlite;

        public OracleParameter(string parameterName, object obj)
        {
            Sqlite = new SqliteParameter(parameterName, obj);
        }
    }

    public class OracleParameterCollection
    {
        private readonly SqliteCommand command;

        internal OracleParameterCollection(SqliteCommand command)
        {
            this.command = command;
        }

        public void Add(OracleParameter parameter) => command.Parameters.Add(parameter.Sqlite);
    }

    public class OracleCommand : IDisposable
    {
        internal readonly OracleConnection Connection;
        internal readonly SqliteCommand Sqlite;

        public OracleCommand(string cmdText, OracleConnection conn)
        {
            Connection = conn;
            Sqlite = new SqliteCommand(cmdText, conn.Sqlite);
            Parameters = new OracleParameterCollection(Sqlite);
        }

        public OracleParameterCollection Parameters { get; }

        public OracleDataReader ExecuteReader() => new OracleDataReader(Sqlite.ExecuteReader());

        public void Dispose() => Sqlite.Dispose();
    }

    public class OracleDataReader : IDisposable
    {
        internal readonly SqliteDataReader Sqlite;

        internal OracleDataReader(SqliteDataReader reader)
        {
            Sqlite = reader;
        }

        public bool Read() => Sqlite.Read();

        public string GetString(int i) => Sqlite.GetString(i);

        public void Dispose() => Sqlite.Dispose();
    }

    public class OracleDataAdapter
    {
        private readonly OracleCommand command;

        // Like the real adapter, this one opens a connection of its own for each Fill.
        public OracleDataAdapter(string selectCommandText, string selectConnectionString)
            : this(new OracleCommand(selectCommandText, new OracleConnection(selectConnectionString)))
        {
        }

        public OracleDataAdapter(OracleCommand selectCommand)
        {
            command = selectCommand;
        }

        // Opens the command's connection when it is closed, and closes it again afterwards.
        public void Fill(DataTable dataTable)
        {
            bool opened = command.Connection.Sqlite.State != ConnectionState.Open;
            if (opened)
                command.Connection.Open();
            try
            {
                using var reader = command.ExecuteReader().Sqlite;
                dataTable.Load(reader);
            }
            finally
            {
                if (opened)
                    command.Connection.Close();
            }
        }
    }
}
