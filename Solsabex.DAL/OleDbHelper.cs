/*
 * Static data-access helpers for the site's Access database over OLE DB. Each public method opens
 * its own connection, lets PrepareCommand open it and attach the text and parameters, runs one
 * command, and disposes the connection before returning. The DAL classes build the SQL and
 * parameter arrays and pass them here. Query and ExecutePagedDataSource load whole result sets
 * into memory, and the latter then pages them through a PagedDataSource.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web.UI.WebControls;
using Solsabex.Common;

namespace Solsabex.DBUtility
{
    /// <summary>
    /// Access数据库访问类(OLE DB)
    /// </summary>
    public abstract class OleDbHelper
    {
        /// <summary>
        /// 数据库连接字符串(站点配置 ConnectionString)
        /// </summary>
        public static string Conn = ConfigHelper.GetConfigString("ConnectionString");

        /// <summary>
        /// 得到字段最大值加1，空表为1
        /// </summary>
        public static int GetMaxID(string FieldName, string TableName)
        {
            // max()+1 yields NULL on an empty table, which becomes 1; IDs 1 to 7 give 8.
            object obj = ExecuteScalar(Conn, CommandType.Text, "select max(" + FieldName + ")+1 from " + TableName, null);
            return (obj == null || obj == DBNull.Value) ? 1 : Convert.ToInt32(obj);
        }

        /// <summary>
        /// 查询结果(如count)是否大于0
        /// </summary>
        public static bool Exists(string strSql, params OleDbParameter[] cmdParms)
        {
            object obj = ExecuteScalar(Conn, CommandType.Text, strSql, cmdParms);
            // Null or DBNull counts as not existing; any positive scalar, such as a count of 3,
            // gives true.
            return (obj != null && obj != DBNull.Value) && Convert.ToInt32(obj) > 0;
        }

        /// <summary>
        /// 执行SQL语句，返回影响的记录数
        /// </summary>
        public static int ExecuteSql(string SQLString, params OleDbParameter[] cmdParms)
        {
            using (OleDbConnection connection = new OleDbConnection(Conn))
            using (OleDbCommand cmd = new OleDbCommand())
            {
                PrepareCommand(cmd, connection, CommandType.Text, SQLString, cmdParms);
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// 执行查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString)
        {
            // Passes a null array, which PrepareCommand treats as no parameters.
            return Query(SQLString, null);
        }

        /// <summary>
        /// 执行带参数的查询语句，返回DataSet
        /// </summary>
        public static DataSet Query(string SQLString, params OleDbParameter[] cmdParms)
        {
            using (OleDbConnection connection = new OleDbConnection(Conn))
            using (OleDbCommand cmd = new OleDbCommand())
            {
                PrepareCommand(cmd, connection, CommandType.Text, SQLString, cmdParms);
                using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
                {
                    DataSet ds = new DataSet();
                    // The DataSet is disconnected, so it stays valid after the connection and
                    // command are disposed.
                    da.Fill(ds);
                    return ds;
                }
            }
        }

        /// <summary>
        /// 执行查询，返回第一行第一列
        /// </summary>
        public static object ExecuteScalar(string connectionString, CommandType cmdType, string cmdText, params OleDbParameter[] commandParameters)
        {
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            using (OleDbCommand cmd = new OleDbCommand())
            {
                PrepareCommand(cmd, connection, cmdType, cmdText, commandParameters);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// 执行查询，返回分页数据源(当前页为page，从0开始)
        /// </summary>
        public static PagedDataSource ExecutePagedDataSource(string connectionString, string cmdText, int pageSize, int page, params OleDbParameter[] commandParameters)
        {
            DataSet ds = new DataSet();
            using (OleDbConnection connection = new OleDbConnection(connectionString))
            using (OleDbCommand cmd = new OleDbCommand())
            {
                PrepareCommand(cmd, connection, CommandType.Text, cmdText, commandParameters);
                using (OleDbDataAdapter da = new OleDbDataAdapter(cmd))
                {
                    da.Fill(ds);
                }
            }
            PagedDataSource pds = new PagedDataSource();
            // Every row is fetched, and the PagedDataSource exposes only the rows of page index
            // page; for example, 25 rows with size 10 and page 2 give rows 21 to 25.
            pds.DataSource = ds.Tables[0].DefaultView;
            pds.AllowPaging = true;
            pds.PageSize = pageSize;
            pds.CurrentPageIndex = page;
            return pds;
        }

        /// <summary>
        /// Opens the connection only when it is not already open, then sets the text and type and
        /// adds the parameters in array order. The DAL arrays list parameters in the order their
        /// placeholders appear in the SQL.
        /// </summary>
        private static void PrepareCommand(OleDbCommand cmd, OleDbConnection conn, CommandType cmdType, string cmdText, OleDbParameter[] cmdParms)
        {
            if (conn.State != ConnectionState.Open)
                conn.Open();
            cmd.Connection = conn;
            cmd.CommandText = cmdText;
            cmd.CommandType = cmdType;
            if (cmdParms != null)
            {
                foreach (OleDbParameter parm in cmdParms)
                    cmd.Parameters.Add(parm);
            }
        }
    }
}
