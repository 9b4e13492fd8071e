// Stand-in for OLE DB and the Access (Jet) engine, which Mono does not implement: declares the
// System.Data.OleDb members that Solsabex.DBUtility.OleDbHelper calls and hands the work on to
// SQLite through Mono.Data.Sqlite. Compiled into the DAL assembly when not on Windows.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// 数据适配器：把查询结果填入 DataSet，64位整数列改为 int 列
    /// </summary>
    public sealed class OleDbDataAdapter : IDisposable
    {
        private readonly OleDbCommand _command;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            _command = selectCommand;
        }

        public int Fill(DataSet dataSet)
        {
            using (SqliteCommand command = _command.ToSqlite())
            using (SqliteDataReader reader = command.ExecuteReader())
            {
                if (reader.FieldCount == 0) return 0;
                DataTable table = dataSet.Tables.Add(dataSet.Tables.Count == 0 ? "Table" : "Table" + dataSet.Tables.Count);
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    Type type = reader.GetFieldType(i);
                    table.Columns.Add(reader.GetName(i), type == typeof(long) ? typeof(int) : type);
                }
                object[] values = new object[reader.FieldCount];
                while (reader.Read())
                {
                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = reader.IsDBNull(i) ? DBNull.Value : OleDbCommand.JetValue(reader.GetValue(i));
                    }
                    table.Rows.Add(values);
                }
                return table.Rows.Count;
            }
        }

        public void Dispose()
        {
        }
    }
}
