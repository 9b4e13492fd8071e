/*
 * Data access for the feedback table: inserting, deleting and loading single records, and listing
 * them either by raw SQL or paged with an optional keyword search. The paged list and the count
 * share Where and KeywordParameters, so both apply the same filter and the count matches the rows
 * being paged. All SQL runs through OleDbHelper, with a new connection for each call.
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
	/// 数据访问类:Solsabex_Feedback
	/// </summary>
	public class Solsabex_Feedback
	{
		public Solsabex_Feedback()
		{}

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add(Solsabex.Model.Solsabex_Feedback model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into Solsabex_Feedback (");
            strSql.Append("Customer,Company,Address,Zip,Phone,Mobile,Fax,Subject,Content)");
            strSql.Append(" values (");
            // ID is not in the column list, so the database assigns it. The nine placeholders must
            // stay in the same order as the parameter array below.
            strSql.Append("@Customer,@Company,@Address,@Zip,@Phone,@Mobile,@Fax,@Subject,@Content)");
            OleDbParameter[] parameters = {
					new OleDbParameter("@Customer", OleDbType.VarChar,50),
					new OleDbParameter("@Company", OleDbType.VarChar,100),
					new OleDbParameter("@Address", OleDbType.VarChar,255),
					new OleDbParameter("@Zip", OleDbType.VarChar,20),
					new OleDbParameter("@Phone", OleDbType.VarChar,50),
					new OleDbParameter("@Mobile", OleDbType.VarChar,50),
					new OleDbParameter("@Fax", OleDbType.VarChar,50),
					new OleDbParameter("@Subject", OleDbType.VarChar,100),
					new OleDbParameter("@Content", OleDbType.LongVarWChar)};
            // Values are set by index, so index n must match the n-th placeholder in the values
            // list.
            parameters[0].Value = model.Customer;
            parameters[1].Value = model.Company;
            parameters[2].Value = model.Address;
            parameters[3].Value = model.Zip;
            parameters[4].Value = model.Phone;
            parameters[5].Value = model.Mobile;
            parameters[6].Value = model.Fax;
            parameters[7].Value = model.Subject;
            // Content is bound as a long Unicode text type with no size, unlike the sized VarChar
            // fields above.
            parameters[8].Value = model.Content;

            OleDbHelper.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from Solsabex_Feedback ");
            strSql.Append(" where ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)};
            parameters[0].Value = ID;

            // The affected-row count is discarded, so deleting an ID that does not exist passes
            // without any sign.
            OleDbHelper.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Solsabex.Model.Solsabex_Feedback GetModel(int ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from Solsabex_Feedback ");
            strSql.Append(" where ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)};
            parameters[0].Value = ID;

            DataSet ds = OleDbHelper.Query(strSql.ToString(), parameters);
            // No matching row gives null, so callers must check the result before using it.
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];
                Solsabex.Model.Solsabex_Feedback model = new Solsabex.Model.Solsabex_Feedback();
                // The unboxing cast needs ID to come back as a 32-bit int. The other columns use
                // ToString, which turns DBNull into an empty string.
                model.ID = (int)dr["ID"];
                model.Customer = dr["Customer"].ToString();
                model.Company = dr["Company"].ToString();
                model.Address = dr["Address"].ToString();
                model.Zip = dr["Zip"].ToString();
                model.Phone = dr["Phone"].ToString();
                model.Mobile = dr["Mobile"].ToString();
                model.Fax = dr["Fax"].ToString();
                model.Subject = dr["Subject"].ToString();
                model.Content = dr["Content"].ToString();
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
            // The caller supplies the whole SQL text, which runs as given with no parameters.
            return OleDbHelper.Query(strSql);
        }

        /// <summary>
        /// 分页获取数据列表：keyword为空时列出全部，否则按申请类型或客户查找
        /// </summary>
        public PagedDataSource GetList(string keyword, int pagesize, int page)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM [Solsabex_Feedback] ");
            // A null or empty keyword adds no where clause, so every row is listed, newest ID
            // first.
            strSql.Append(Where(keyword));
            strSql.Append(" order by ID desc");
            // KeywordParameters returns null for an empty keyword, which matches the missing where
            // clause.
            return OleDbHelper.ExecutePagedDataSource(OleDbHelper.Conn, strSql.ToString(), pagesize, page, KeywordParameters(keyword));
        }

        /// <summary>
        /// 获取记录总数：keyword为空时统计全部，否则按申请类型或客户查找
        /// </summary>
        public int GetCount(string keyword)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(*) as num ");
            strSql.Append(" FROM [Solsabex_Feedback] ");
            strSql.Append(Where(keyword));
            // count(*) returns one row even when nothing matches, so the scalar converts to 0
            // rather than null.
            return Convert.ToInt32(OleDbHelper.ExecuteScalar(OleDbHelper.Conn, CommandType.Text, strSql.ToString(), KeywordParameters(keyword)));
        }

        private string Where(string keyword)
        {
            // Both columns are tested in one row filter, so a row that matches on both still
            // appears once.
            return string.IsNullOrEmpty(keyword) ? "" : " where Subject like @Subject or Customer like @Customer";
        }

        private OleDbParameter[] KeywordParameters(string keyword)
        {
            if (string.IsNullOrEmpty(keyword)) return null;
            OleDbParameter[] parameters = {
					new OleDbParameter("@Subject", OleDbType.VarChar,100),
					new OleDbParameter("@Customer", OleDbType.VarChar,100)};
            // Wrapping the keyword in % makes a contains search: "abc" becomes "%abc%" and matches
            // "xabcx". Any % or _ inside the keyword also acts as a wildcard.
            parameters[0].Value = "%" + keyword + "%";
            parameters[1].Value = "%" + keyword + "%";
            return parameters;
        }
	}
}
