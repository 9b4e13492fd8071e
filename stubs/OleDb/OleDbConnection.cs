// Stand-in for OLE DB and the Access (Jet) engine, which Mono does not implement: declares the
// System.Data.OleDb members that Solsabex.DBUtility.OleDbHelper calls and hands the work on to
// SQLite through Mono.Data.Sqlite. Compiled into the DAL assembly when not on Windows.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// 连接：取连接字符串中的 Data Source(可含 |DataDirectory|)，打开同一个 SQLite 文件
    /// </summary>
    public sealed class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Sqlite;

        public OleDbConnection(string connectionString)
        {
            Sqlite = new SqliteConnection("Data Source=" + DataSource(connectionString));
        }

        public ConnectionState State
        {
            get { return Sqlite.State; }
        }

        public void Open()
        {
            Sqlite.Open();
        }

        public void Dispose()
        {
            Sqlite.Dispose();
        }

        private static string DataSource(string connectionString)
        {
            foreach (string part in connectionString.Split(';'))
            {
                string[] pair = part.Split(new[] { '=' }, 2);
                if (pair.Length == 2 && pair[0].Trim().Equals("Data Source", StringComparison.OrdinalIgnoreCase))
                {
                    string dataDirectory = AppDomain.CurrentDomain.GetData("DataDirectory") as string ?? AppDomain.CurrentDomain.BaseDirectory;
                    return pair[1].Trim().Replace("|DataDirectory|", dataDirectory.TrimEnd('/', '\\') + "/");
                }
            }
            throw new ArgumentException("Data Source is missing from the connection string.");
        }
    }
}
