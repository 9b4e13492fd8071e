/*
 * Reads and writes the Solsabex_Admin table for the business layer through OleDbHelper. The
 * single-row methods build their SQL in a StringBuilder, put every value in an OleDbParameter
 * array and hand both to one helper call. The list and count methods append caller-built SQL text
 * instead. Lookups by name (both Exists overloads and UpdateIp) and by numeric ID (Update, Delete
 * and GetModel) match on different columns, so a caller holding only one of the two has to pick
 * the matching method.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;
using System.Web.UI.WebControls;
using Solsabex.DBUtility;

namespace Solsabex.DAL
{
	/// <summary>
	/// 数据访问类:Solsabex_Admin
	/// </summary>
	public class Solsabex_Admin
	{
		public Solsabex_Admin()
		{}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
        public bool Exists(string AdminName)
        {
            // Counts the rows that carry this exact AdminName. The name goes in as a parameter, so
            // it never becomes part of the SQL text.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1)  from Solsabex_Admin ");
            strSql.Append(" where AdminName=@AdminName");
            OleDbParameter[] parameters = {
					new OleDbParameter("@AdminName", OleDbType.VarChar,10)			};
            parameters[0].Value = AdminName;

            return OleDbHelper.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public DataSet Exists(string AdminName, string PassWord)
        {
            // Returns the ID, the name and the stored AdminPass of each row with this name, rather
            // than a yes or no. An unknown name gives no rows.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ID,AdminName,AdminPass from Solsabex_Admin ");
            strSql.Append(" where AdminName=@AdminName");
            OleDbParameter[] parameters = {
					new OleDbParameter("@AdminName", OleDbType.VarChar,10)			};
            parameters[0].Value = AdminName;

            return OleDbHelper.Query(strSql.ToString(), parameters);


        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add(Solsabex.Model.Solsabex_Admin model)
        {
            // Add does not check for an existing name; Exists(AdminName) is the separate check for
            // that. ID and the login columns are not in the column list, so the table supplies
            // them.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into Solsabex_Admin (");
            strSql.Append("AdminName,AdminPass)");
            strSql.Append(" values (");
            strSql.Append("@AdminName,@AdminPass)");
            // The parameter order follows the placeholders in the statement. OLE DB binds
            // parameters by position, while the SQLite-backed OleDbCommand shown binds them by
            // name, so the order and the names must both stay in step with the SQL.
            OleDbParameter[] parameters = {
					new OleDbParameter("@AdminName", OleDbType.VarChar,10),
					new OleDbParameter("@AdminPass", OleDbType.VarChar,32)};
            parameters[0].Value = model.AdminName;
            parameters[1].Value = model.AdminPass;

            OleDbHelper.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Solsabex.Model.Solsabex_Admin model)
        {
            // Only AdminPass changes, and the row is matched by ID. The name and the login columns
            // stay as they are, and an ID with no row matches nothing.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Solsabex_Admin set ");
            strSql.Append("AdminPass=@AdminPass");
            strSql.Append(" where ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@AdminPass", OleDbType.VarChar,32),
					new OleDbParameter("@ID", OleDbType.Integer,4)};
            parameters[0].Value = model.AdminPass;
            parameters[1].Value = model.ID;

            OleDbHelper.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// Writes the login address and time to the row whose AdminName matches, not to a row
        /// chosen by ID. LoginIp is sized for 15 characters, which holds a dotted address such as
        /// 255.255.255.255.
        /// </summary>
        public void UpdateIp(Solsabex.Model.Solsabex_Admin model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Solsabex_Admin set ");
            strSql.Append("LoginIp=@LoginIp,LoginTime=@LoginTime");
            strSql.Append(" where AdminName=@AdminName ");
            // The order here is LoginIp, LoginTime, AdminName, which follows the SET list and then
            // the WHERE clause.
            OleDbParameter[] parameters = {
					new OleDbParameter("@LoginIp", OleDbType.VarChar,15),
					new OleDbParameter("@LoginTime", OleDbType.Date),
					new OleDbParameter("@AdminName", OleDbType.VarChar,15)};
            parameters[0].Value = model.LoginIp;
            parameters[1].Value = model.LoginTime;
            parameters[2].Value = model.AdminName;

            OleDbHelper.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int ID)
        {

            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from Solsabex_Admin ");
            strSql.Append(" where ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)
			};
            parameters[0].Value = ID;

            OleDbHelper.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Solsabex.Model.Solsabex_Admin GetModel(int ID)
        {

            // Only AdminName is selected, so the returned model has just that property set. Its ID
            // and other properties keep their defaults, even though the row was found by ID.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select AdminName from Solsabex_Admin ");
            strSql.Append(" where ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)
			};
            parameters[0].Value = ID;

            Solsabex.Model.Solsabex_Admin model = new Solsabex.Model.Solsabex_Admin();
            DataSet ds = OleDbHelper.Query(strSql.ToString(), parameters);
            // When no row is found, the method returns null rather than an empty model, so callers
            // must test for null before reading AdminName.
            if (ds.Tables[0].Rows.Count > 0)
            {
                model.AdminName = ds.Tables[0].Rows[0]["AdminName"].ToString();

                return model;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strSql)
        {

            // Runs the caller's full statement unchanged, so the caller chooses the table, the
            // columns and the order.
            return OleDbHelper.Query(strSql);
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public PagedDataSource GetList(string strWhere, int pagesize, int page)
        {
            // strWhere is appended right after " FROM [Solsabex_Admin] ", so it must be empty or a
            // complete clause. For example, "where ID>1 order by ID" gives "select *  FROM
            // [Solsabex_Admin] where ID>1 order by ID".
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM [Solsabex_Admin] ");
            strSql.Append(strWhere);
            return OleDbHelper.ExecutePagedDataSource(OleDbHelper.Conn, strSql.ToString(), pagesize, page);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public int GetCount(string strWhere)
        {
            // Built like the paged query, so the same filter gives the matching total.
            // Convert.ToInt32 accepts whatever integer type the provider returns for count(*), and
            // it gives 0 for a null reference.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(*) as num ");
            strSql.Append(" FROM [Solsabex_Admin] ");
            strSql.Append(strWhere);
            return Convert.ToInt32(OleDbHelper.ExecuteScalar(OleDbHelper.Conn, CommandType.Text, strSql.ToString(), null));
        }

	}
}
