/*
 * Reads and writes the Solsabex_Content article table for the business layer through OleDbHelper.
 * Add and Update share the Parameters builder, so the fourteen article fields are bound the same
 * way in both, and Update only appends the @ID key. IsRecommend and IsShow share UpdateFlag, which
 * writes one tinyint column by ID. GetModel maps a single row into a model with direct casts,
 * while GetClassId and QueryClassId return raw DataSets of one or two columns. The list and count
 * methods append caller-built SQL text after the table name instead of using parameters.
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
	/// 数据访问类:Solsabex_Content
	/// </summary>
	public class Solsabex_Content
	{
		public Solsabex_Content()
		{}

		/// <summary>
		/// 是否存在该记录
		/// </summary>
        public bool Exists(int ID)
        {
            // Counts the rows with this ID, bound as an Integer parameter.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1) from Solsabex_Content ");
            strSql.Append(" where ID=@ID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)};
            parameters[0].Value = ID;

            return OleDbHelper.Exists(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add(Solsabex.Model.Solsabex_Content model)
        {
            // ID is not in the column list, so the table assigns it. Hits, IsShow and IsRecommend
            // are written from the model as given, so a new article starts with whatever count and
            // flags the caller set.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into Solsabex_Content (");
            strSql.Append("ClassId,Title,Keyword,Description,SubTitle,Author,Introduction,Content,BigPic,RedirectUrl,Hits,IsShow,IsRecommend,PostTime)");
            strSql.Append(" values (");
            strSql.Append("@ClassId,@Title,@Keyword,@Description,@SubTitle,@Author,@Introduction,@Content,@BigPic,@RedirectUrl,@Hits,@IsShow,@IsRecommend,@PostTime)");
            // The column list here and the array from Parameters must stay in the same order,
            // because OLE DB binds parameters by position. The SQLite-backed OleDbCommand shown
            // binds them by name instead, so the names must keep matching too.
            OleDbHelper.ExecuteSql(strSql.ToString(), Parameters(model));
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public void Update(Solsabex.Model.Solsabex_Content model)
        {
            // Every article field is rewritten from the model, Hits and PostTime included. The
            // model must therefore carry current values for those fields as well as for the edited
            // ones.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Solsabex_Content set ");
            strSql.Append("ClassId=@ClassId,Title=@Title,Keyword=@Keyword,Description=@Description,SubTitle=@SubTitle,Author=@Author,");
            strSql.Append("Introduction=@Introduction,Content=@Content,BigPic=@BigPic,RedirectUrl=@RedirectUrl,Hits=@Hits,");
            strSql.Append("IsShow=@IsShow,IsRecommend=@IsRecommend,PostTime=@PostTime");
            strSql.Append(" where ID=@ID ");
            OleDbParameter[] parameters = Parameters(model);
            // The shared array holds 14 parameters. Resizing it to 15 puts @ID last, which matches
            // "where ID=@ID" after the SET list, the order that positional binding needs.
            Array.Resize(ref parameters, parameters.Length + 1);
            parameters[parameters.Length - 1] = new OleDbParameter("@ID", OleDbType.Integer, 4);
            parameters[parameters.Length - 1].Value = model.ID;

            OleDbHelper.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 新增和更新共用的字段参数，顺序与语句中的字段一致
        /// </summary>
        private OleDbParameter[] Parameters(Solsabex.Model.Solsabex_Content model)
        {
            // Each call builds new parameter objects, so Add and Update never share instances.
            // Introduction and Content use LongVarWChar with no size. The other text fields carry
            // sizes of 255, or 50 for Author.
            OleDbParameter[] parameters = {
					new OleDbParameter("@ClassId", OleDbType.SmallInt),
					new OleDbParameter("@Title", OleDbType.VarChar,255),
					new OleDbParameter("@Keyword", OleDbType.VarChar,255),
					new OleDbParameter("@Description", OleDbType.VarChar,255),
					new OleDbParameter("@SubTitle", OleDbType.VarChar,255),
					new OleDbParameter("@Author", OleDbType.VarChar,50),
					new OleDbParameter("@Introduction", OleDbType.LongVarWChar),
					new OleDbParameter("@Content", OleDbType.LongVarWChar),
					new OleDbParameter("@BigPic", OleDbType.VarChar,255),
					new OleDbParameter("@RedirectUrl", OleDbType.VarChar,255),
					new OleDbParameter("@Hits", OleDbType.Integer,4),
					new OleDbParameter("@IsShow", OleDbType.TinyInt),
					new OleDbParameter("@IsRecommend", OleDbType.TinyInt),
					new OleDbParameter("@PostTime", OleDbType.Date)};
            // A null string property goes in as a null Value, and the SQLite-backed OleDbCommand
            // shown turns that into DBNull when it binds the parameter.
            parameters[0].Value = model.ClassId;
            parameters[1].Value = model.Title;
            parameters[2].Value = model.Keyword;
            parameters[3].Value = model.Description;
            parameters[4].Value = model.SubTitle;
            parameters[5].Value = model.Author;
            parameters[6].Value = model.Introduction;
            parameters[7].Value = model.Content;
            parameters[8].Value = model.BigPic;
            parameters[9].Value = model.RedirectUrl;
            parameters[10].Value = model.Hits;
            parameters[11].Value = model.IsShow;
            parameters[12].Value = model.IsRecommend;
            parameters[13].Value = model.PostTime;
            return parameters;
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public void Delete(int ID)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from Solsabex_Content ");
            strSql.Append(" where ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)};
            parameters[0].Value = ID;

            OleDbHelper.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 设置是否推荐
        /// </summary>
        public void IsRecommend(int ID, byte Recommend)
        {
            UpdateFlag("IsRecommend", ID, Recommend);
        }

        /// <summary>
        /// 设置是否显示
        /// </summary>
        public void IsShow(int ID, byte Show)
        {
            UpdateFlag("IsShow", ID, Show);
        }

        private void UpdateFlag(string field, int ID, byte value)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Solsabex_Content set ");
            strSql.Append(field + "=@" + field);
            strSql.Append(" where ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@" + field, OleDbType.TinyInt),
					new OleDbParameter("@ID", OleDbType.Integer,4)};
            // The byte is stored unchanged, so any value from 0 to 255 reaches the column, not
            // only 0 or 1.
            parameters[0].Value = value;
            parameters[1].Value = ID;

            OleDbHelper.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 点击数加一：hits为当前点击数
        /// </summary>
        public void UpdateHits(int id, int hits)
        {
            // The new count is worked out from the caller's hits, not read from the table: hits 41
            // writes 42, whatever the row holds now. Unless the project compiles with overflow
            // checking, hits int.MaxValue wraps to int.MinValue.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Solsabex_Content set ");
            strSql.Append("Hits=@Hits");
            strSql.Append(" where ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@Hits", OleDbType.Integer,4),
					new OleDbParameter("@ID", OleDbType.Integer,4)};
            parameters[0].Value = hits + 1;
            parameters[1].Value = id;

            OleDbHelper.ExecuteSql(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Solsabex.Model.Solsabex_Content GetModel(int ID)
        {
            // select * fetches every column, and the mapping below reads them by name, so a
            // renamed column throws at its line rather than leaving a property empty.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * from Solsabex_Content ");
            strSql.Append(" where ID=@ID ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)};
            parameters[0].Value = ID;

            DataSet ds = OleDbHelper.Query(strSql.ToString(), parameters);
            if (ds.Tables[0].Rows.Count > 0)
            {
                DataRow dr = ds.Tables[0].Rows[0];
                Solsabex.Model.Solsabex_Content model = new Solsabex.Model.Solsabex_Content();
                // These unboxing casts need exact CLR types: Int32 for ID and Hits, Int16 for
                // ClassId, and Byte for IsShow and IsRecommend. A DBNull in any of them throws
                // InvalidCastException.
                model.ID = (int)dr["ID"];
                model.ClassId = (short)dr["ClassId"];
                model.Title = dr["Title"].ToString();
                model.Keyword = dr["Keyword"].ToString();
                model.Description = dr["Description"].ToString();
                model.SubTitle = dr["SubTitle"].ToString();
                model.Author = dr["Author"].ToString();
                model.Introduction = dr["Introduction"].ToString();
                model.Content = dr["Content"].ToString();
                model.BigPic = dr["BigPic"].ToString();
                model.RedirectUrl = dr["RedirectUrl"].ToString();
                model.Hits = (int)dr["Hits"];
                model.IsShow = (byte)dr["IsShow"];
                model.IsRecommend = (byte)dr["IsRecommend"];
                // PostTime is the only column checked for DBNull; a null leaves the model's
                // default time.
                if (dr["PostTime"] != DBNull.Value)
                {
                    model.PostTime = (DateTime)dr["PostTime"];
                }
                return model;
            }
            else
            {
                // A missing ID returns null rather than an empty model.
                return null;
            }
        }

        /// <summary>
        /// 根据ID查询栏目编号和点击数
        /// </summary>
        public DataSet GetClassId(int id)
        {
            // Returns only ClassId and Hits for one article. The Hits value is the current count
            // that UpdateHits expects as its hits argument. An unknown ID gives no rows.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ClassId,Hits from Solsabex_Content ");
            strSql.Append(" where ID=@ID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ID", OleDbType.Integer,4)};
            parameters[0].Value = id;
            return OleDbHelper.Query(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 查询栏目下的内容
        /// </summary>
        public DataSet QueryClassId(int id)
        {
            // The int argument is bound as a SmallInt ClassId, and the result lists the ID of
            // every article in that category. An empty category gives no rows.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ID from Solsabex_Content ");
            strSql.Append(" where ClassId=@ClassId");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ClassId", OleDbType.SmallInt)};
            parameters[0].Value = id;
            return OleDbHelper.Query(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string strSql)
        {
            // The statement runs as given. Through the SQLite-backed OleDbCommand shown, a leading
            // "select top N" is rewritten: for example, "select top 5 * from Solsabex_Content
            // order by ID desc" becomes "select * from Solsabex_Content order by ID desc limit 5".
            return OleDbHelper.Query(strSql);
        }

        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public PagedDataSource GetList(string strWhere, int pagesize, int page)
        {
            // strWhere is appended directly after " FROM [Solsabex_Content] ", so it must be empty
            // or a complete clause, such as "where IsShow=1 order by PostTime desc".
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select * ");
            strSql.Append(" FROM [Solsabex_Content] ");
            strSql.Append(strWhere);
            return OleDbHelper.ExecutePagedDataSource(OleDbHelper.Conn, strSql.ToString(), pagesize, page);
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetCount(string strWhere)
        {
            // Built like the paged list, so one filter gives both the rows and their total.
            // Convert.ToInt32 takes whatever integer type the provider returns for count(*).
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(*) as num ");
            strSql.Append(" FROM [Solsabex_Content] ");
            strSql.Append(strWhere);
            return Convert.ToInt32(OleDbHelper.ExecuteScalar(OleDbHelper.Conn, CommandType.Text, strSql.ToString(), null));
        }
	}
}
