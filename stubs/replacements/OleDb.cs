// Replaces System.Data.OleDb (Mono's throws in its constructor) for SongBase.Data: hands each call on to
// MySqlConnector talking to MariaDB. Only the members Data.cs calls exist; no OLE DB provider is loaded.
using MySqlConnector;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        internal readonly MySqlConnection Connection;

        public OleDbConnection(string connectionString)
        {
            Connection = new MySqlConnection(Translate(connectionString));
        }

        /// <summary>
        /// OLE DB keys to MySqlConnector ones: Provider and unknown keys are dropped, Data Source or
        /// Server gives Server, Initial Catalog/Database, User ID/Uid, Password/Pwd and Port carry over.
        /// </summary>
        private static string Translate(string ole)
        {
            MySqlConnectionStringBuilder b = new MySqlConnectionStringBuilder();
            foreach (string part in ole.Split(';'))
            {
                int i = part.IndexOf('=');
                if (i < 0)
                {
                    continue;
                }
                string value = part.Substring(i + 1).Trim();
                switch (part.Substring(0, i).Trim().ToLowerInvariant())
                {
                    case "data source": case "server": b.Server = value; break;
                    case "initial catalog": case "database": b.Database = value; break;
                    case "user id": case "uid": b.UserID = value; break;
                    case "password": case "pwd": b.Password = value; break;
                    case "port": b.Port = uint.Parse(value); break;
                }
            }
            return b.ConnectionString;
        }

        public void Open()
        {
            Connection.Open();
        }

        public void Close()
        {
            Connection.Close();
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(null, this);
        }
    }

    public class OleDbCommand
    {
        internal readonly MySqlCommand Command;

        public OleDbCommand(string cmdText, OleDbConnection connection)
        {
            Command = new MySqlCommand(cmdText, connection.Connection);
        }

        public string CommandText
        {
            get { return Command.CommandText; }
            set { Command.CommandText = value; }
        }

        public int ExecuteNonQuery()
        {
            return Command.ExecuteNonQuery();
        }
    }

    public class OleDbDataAdapter
    {
        public OleDbCommand SelectCommand;

        /// <summary>Fills dataSet's table srcTable; a closed connection is opened and closed again.</summary>
        public int Fill(DataSet dataSet, string srcTable)
        {
            return new MySqlDataAdapter(SelectCommand.Command).Fill(dataSet, srcTable);
        }
    }
}
