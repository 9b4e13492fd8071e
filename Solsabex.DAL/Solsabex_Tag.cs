/*
 * Data access for custom tags: an existence check by tag name, insert, update and delete by ID,
 * loading one tag, and listing tags in full, paged or as a count. The list and count methods
 * append the caller's strWhere directly after the table name, so it must be empty or a complete
 * clause such as a where or order by. The paged GetList and GetCount need the same filter for the
 * page count to agree.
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
	/// 数据访问类:Solsabex_Tag
	/// </summary>
	public class Solsabex_Tag
	{
		public Solsabex_Tag()
		{}

		/// <summary>
		/// 是否存在该标签
		/// </summary>
        public bool Exists(string Tag)
        {
            StringBuilder strSql = new StringBuilder();
            // count(1) always returns one row, and Exists treats any count above zero as true, so
            // duplicate tags also give true.
            strSql.Append("select count(1) from Solsabex_Tag ");
            strSql.Append(" where Tag=@Tag");
            OleDbParameter[] parameters = {
					new OleDbParameter("@Tag", OleDbType.VarChar,50)};
            parameters[0].Value = Tag;

            return OleDbHelper.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add(Solsabex.Model.Solsabex_Tag model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into Solsabex_Tag (");
            // ID is left to the database. Add does not call Exists itself, so callers that want
            // unique tag names must check first.
            strSql.Append("Tag,Title,Content)");
            strSql.Append(" values (");
            strSql.Append("@Tag,@Title,@Content)");
            OleDbParameter[] parameters = {
					new OleDbParameter("@Tag", OleDbType.VarChar,50),
					new OleDbParameter("@Title", OleDbType.VarChar,100),
					new OleDbParameter("@Content", OleDbType.LongVarWChar)};
            parameters[0].Value = model.Tag;
            parameters[1].Value = model.Title;
            parameters[2].Value = model.Content;

            OleDbHelper.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Solsabex.Model.Solsabex_Tag model)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Solsabex_Tag set ");
            strSql.Append("Tag=@Tag,Title=@Title,Content=@Content");
            // Every column is overwritten from the model, so a caller changing one field should
            // start from a model loaded by GetModel.
            strSql.Append(" where ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@Tag", OleDbType.VarChar,50),
					new OleDbParameter("@Title", OleDbType.VarChar,100),
					new OleDbParameter("@Content", OleDbType.LongVarWChar),
					new OleDbParameter("@ID", OleDbType.Integer,4)};
            parameters[0].Value = model.Tag;
            parameters[1].Value = model.Title;
            parameters[2].Value = model.Content;
            // ID is bound last because its placeholder comes last in the statement.
            parameters[3].Value = model.ID;

            OleDbHelper.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from Solsabex_Tag ");
            strSql.Append(" where ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)};
            parameters[0].Value = ID;

            // A missing ID affects no rows and gives no sign, because the row count is discarded.
            OleDbHelper.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Solsabex.Model.Solsabex_Tag GetModel(int ID)
        {
            StringBuilder strSql = new StringBuilder();
            // Columns are listed explicitly and match the four read below.
            strSql.Append("select ID,Tag,Title,Content from Solsabex_Tag ");
            strSql.Append(" where ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)};
            parameters[0].Value = ID;

            DataSet ds = OleDbHelper.Query(strSql.ToString(), parameters);
            // No matching row gives null.
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];
                Solsabex.Model.Solsabex_Tag model = new Solsabex.Model.Solsabex_Tag();
                // ID must come back as a 32-bit int for this unboxing cast; DBNull in the text
                // columns becomes an empty string through ToString.
                model.ID = (int)dr["ID"];
                model.Tag = dr["Tag"].ToString();
                model.Title = dr["Title"].ToString();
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
        public DataSet GetList(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ID,Tag,Title,Content ");
            strSql.Append(" FROM [Solsabex_Tag] ");
            strSql.Append(strWhere);
            // Runs with no parameters, so any values in strWhere must already be written into the
            // SQL text.
            return OleDbHelper.Query(strSql.ToString());
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public PagedDataSource GetList(string strWhere, int pagesize, int page)
        {
            StringBuilder strSql = new StringBuilder();
            // Unlike the unpaged GetList, this selects every column.
            strSql.Append("select * ");
            strSql.Append(" FROM [Solsabex_Tag] ");
            strSql.Append(strWhere);
            // No parameters are passed and no order is added here, so row order and each page's
            // contents depend on strWhere.
            return OleDbHelper.ExecutePagedDataSource(OleDbHelper.Conn, strSql.ToString(), pagesize, page);
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetCount(string strWhere)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(*) as num ");
            strSql.Append(" FROM [Solsabex_Tag] ");
            strSql.Append(strWhere);
            // count(*) returns one row even when nothing matches, so the result is 0 rather than
            // null.
            return Convert.ToInt32(OleDbHelper.ExecuteScalar(OleDbHelper.Conn, CommandType.Text, strSql.ToString(), null));
        }
	}
}
