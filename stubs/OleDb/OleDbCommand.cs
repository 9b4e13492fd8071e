// Stand-in for OLE DB and the Access (Jet) engine, which Mono does not implement: declares the
// System.Data.OleDb members that Solsabex.DBUtility.OleDbHelper calls and hands the work on to
// SQLite through Mono.Data.Sqlite. Compiled into the DAL assembly when not on Windows.
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// 命令：Jet 的 select top N 改写为 SQLite 的 limit N，@参数按名称绑定
    /// </summary>
    public sealed class OleDbCommand : IDisposable
    {
        private static readonly Regex Top = new Regex(@"^\s*select\s+top\s+(\d+)\s+", RegexOptions.IgnoreCase);
        private readonly OleDbParameterCollection _parameters = new OleDbParameterCollection();

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public CommandType CommandType { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return _parameters; }
        }

        public int ExecuteNonQuery()
        {
            using (SqliteCommand command = ToSqlite())
            {
                return command.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand command = ToSqlite())
            {
                return JetValue(command.ExecuteScalar());
            }
        }

        public void Dispose()
        {
        }

        internal SqliteCommand ToSqlite()
        {
            string sql = CommandText;
            Match top = Top.Match(sql);
            if (top.Success)
            {
                sql = "select " + sql.Substring(top.Length) + " limit " + top.Groups[1].Value;
            }
            SqliteCommand command = new SqliteCommand(sql, Connection.Sqlite);
            foreach (OleDbParameter parameter in _parameters)
            {
                command.Parameters.Add(new SqliteParameter(parameter.ParameterName, parameter.Value ?? DBNull.Value));
            }
            return command;
        }

        /// <summary>
        /// Jet 没有64位整数：SQLite 的 long 以 int 交回
        /// </summary>
        internal static object JetValue(object value)
        {
            return value is long ? (object)Convert.ToInt32(value) : value;
        }
    }

    public sealed class OleDbParameterCollection : List<OleDbParameter>
    {
    }
}
