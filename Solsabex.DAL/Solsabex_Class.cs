/*
 * Reads and writes rows of the Solsabex_Class table through the static OleDbHelper. Each method
 * builds one SQL statement in a StringBuilder and sends it either with an OleDbParameter array or
 * as plain text. Most methods find rows by the ClassId text column, while GetClassListById matches
 * on the numeric id column. Lookups return a DataSet or a string, and writes return nothing. The
 * class holds no fields, so its methods can be called in any order.
 */
using System;
using System.Data;
using System.Text;
using System.Data.OleDb;//AccessHelper需要引入的命名空间
using Solsabex.DBUtility;


namespace Solsabex.DAL
{
    /// <summary>
    /// 数据访问类:Solsabex_Class
    /// </summary>
    public class Solsabex_Class
    {
        /// <summary>
        /// Empty constructor; every method works only through OleDbHelper's static members.
        /// </summary>
        public Solsabex_Class()
        { }

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxID(string FieldName, string TableName)
        {
            // Both names go straight to OleDbHelper.GetMaxID, which builds the query and shapes
            // the result.
            return OleDbHelper.GetMaxID(FieldName, TableName);
        }
        /// <summary>
        /// 增加一条数据
        /// </summary>
        public void Add(Solsabex.Model.Solsabex_Class model)
        {
            // ClassShow, ClassTemp and ContentTemp are left out of the column list, so a new row
            // gets whatever the table supplies for them.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("insert into Solsabex_Class(");
            strSql.Append("ClassId,ClassName,ClassList,ClassPre,ClassSd,ClassOrder)");
            strSql.Append(" values (");
            strSql.Append("@ClassId,@ClassName,@ClassList,@ClassPre,@ClassSd,@ClassOrder)");
            // The OleDb provider binds parameters by position rather than by name, so this array
            // must follow the order of the placeholders in the SQL text. The declared sizes are 20
            // for ClassId and ClassName and 255 for ClassList and ClassPre.
            OleDbParameter[] parameters = {
					new OleDbParameter("@ClassId", OleDbType.VarChar,20),
					new OleDbParameter("@ClassName", OleDbType.VarChar,20),
					new OleDbParameter("@ClassList", OleDbType.VarChar,255),
					new OleDbParameter("@ClassPre", OleDbType.VarChar,255),
					new OleDbParameter("@ClassSd", OleDbType.Integer),
					new OleDbParameter("@ClassOrder", OleDbType.SmallInt)};
            parameters[0].Value = model.ClassId;
            parameters[1].Value = model.ClassName;
            parameters[2].Value = model.ClassList;
            parameters[3].Value = model.ClassPre;
            parameters[4].Value = model.ClassSd;
            parameters[5].Value = model.ClassOrder;

            OleDbHelper.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 删除单条数据
        /// </summary>
        public void Delete(string ID)
        {
            // Removes every row whose ClassId equals ID, whether that is none, one or several.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("delete from Solsabex_Class ");
            strSql.Append(" where ClassId=@ClassId ");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ClassId", OleDbType.VarChar,20)
			};
            parameters[0].Value = ID;

            OleDbHelper.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// Flips visibility: Show is the current value, not the new one. For example, 1 is written
        /// as 0, while 0 or any other byte, such as 2, is written as 1.
        /// </summary>
        public void IsShow(string ID, byte Show)
        {
            Show = (byte)(Show == 1 ? 0 : 1);
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Solsabex_Class set ");
            strSql.Append("ClassShow=@ClassShow");
            strSql.Append(" where ClassId=@ClassId ");
            // ClassShow comes before ClassId here because it appears first in the SQL text, as
            // positional binding needs.
            OleDbParameter[] parameters = {
					new OleDbParameter("@ClassShow", OleDbType.TinyInt),
					new OleDbParameter("@ClassId", OleDbType.VarChar,20)};
            parameters[0].Value = Show;
            parameters[1].Value = ID;

            OleDbHelper.ExecuteSql(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int Id)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select count(1)  from Solsabex_Class ");
            strSql.Append(" where ClassId=@ClassId");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ClassId", OleDbType.VarChar,20)			};
            // The int is turned to text so that it can be compared with the text ClassId column,
            // so 12 becomes "12".
            parameters[0].Value = Id.ToString();

            return OleDbHelper.Exists(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 获得栏目名称
        /// </summary>
        public DataSet GetClassName(string classid)
        {
            // Returns every matching row with the template and ClassList/ClassPre columns as well
            // as the name, not a single string.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ClassID,ClassName,ClassTemp,ContentTemp,ClassList,ClassPre from Solsabex_Class");
            strSql.Append(" where ClassID=@ClassID");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ClassID", OleDbType.VarChar,20)};
            parameters[0].Value = classid;
            return OleDbHelper.Query(strSql.ToString(), parameters);
        }
        /// <summary>
        /// 获得栏目列表
        /// </summary>
        public DataSet GetList(string where)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ID,ClassId,ClassName,ClassList,ClassPre,ClassSd,ClassOrder,ClassShow,ClassTemp,ContentTemp ");
            strSql.Append(" FROM Solsabex_Class ");
            // The filter is raw SQL text placed after " where ", so callers pass only the
            // condition. Only null skips the filter, and an empty string still appends the
            // keyword. Filtered lists sort by ClassOrder then ClassList, while the full list sorts
            // by ClassList then ClassOrder.
            if (where != null)
            {
                strSql.Append(" where " + where);
                strSql.Append(" Order By ClassOrder Asc,  ClassList Asc");
            }
            else
            {

                strSql.Append(" Order By ClassList  Asc,  ClassOrder Asc");
            }


            return OleDbHelper.Query(strSql.ToString());
        }
        /// <summary>
        /// 获得栏目列表
        /// </summary>
        public DataSet GetClassListByClassId(string ClassId)
        {
            // Matches the text ClassId. Unlike GetClassListById, this also returns the Id and
            // ClassSd columns.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select Id,ClassId,ClassList,ClassSd,ClassName,ClassShow,ClassPre,ClassTemp,ContentTemp from Solsabex_Class");
            strSql.Append(" where ClassId=@ClassId");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ClassId", OleDbType.VarChar,20)};
            parameters[0].Value = ClassId;
            return OleDbHelper.Query(strSql.ToString(), parameters);
        }

        /// <summary>
        /// 获得栏目列表
        /// </summary>
        public DataSet GetClassListById(int ClassId)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("select ClassId,ClassList,ClassName,ClassPre,ClassShow,ClassTemp,ContentTemp from Solsabex_Class");
            // Matches the numeric id column, not ClassId. For example, 7 gives "where id=7".
            strSql.Append(" where id=" + ClassId);
            return OleDbHelper.Query(strSql.ToString());
        }
        /// <summary>
        /// 栏目编辑保存
        /// </summary>
        public void ClassSave(Solsabex.Model.Solsabex_Class model)
        {
            // Changes ClassName, ClassList, ClassPre and ClassSd for one ClassId and leaves
            // ClassOrder, ClassShow and both templates as they were. ClassSd is written into the
            // SQL text, while the others go as parameters.
            StringBuilder strSql = new StringBuilder();
            strSql.Append("update Solsabex_Class set ");
            strSql.Append("ClassName=@ClassName,");
            strSql.Append("ClassList=@ClassList,");
            strSql.Append("ClassPre=@ClassPre,");
            strSql.Append("ClassSd=" + model.ClassSd);
            strSql.Append(" where ClassId=@ClassId ");
            // The order here is ClassName, ClassList, ClassPre, ClassId, which follows the
            // placeholders because ClassSd takes no parameter.
            OleDbParameter[] parameters = {
					new OleDbParameter("@ClassName", OleDbType.VarChar,20),
					new OleDbParameter("@ClassList", OleDbType.VarChar,255),
					new OleDbParameter("@ClassPre", OleDbType.VarChar,255),
					new OleDbParameter("@ClassId", OleDbType.VarChar,20)};
            parameters[0].Value = model.ClassName;
            parameters[1].Value = model.ClassList;
            parameters[2].Value = model.ClassPre;
            parameters[3].Value = model.ClassId;

            OleDbHelper.Query(strSql.ToString(), parameters);
        }//end

        /// <summary>
        /// 获得上级编号
        /// </summary>
        public string GetPreClassId(string ClassId)
        {
            StringBuilder strSql = new StringBuilder();
            // "top 1" takes the ClassPre of the first matching row even if ClassId repeats.
            strSql.Append("Select top 1 ClassPre From Solsabex_Class");
            strSql.Append(" Where ClassId=@ClassId");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ClassId", OleDbType.VarChar,20)};
            parameters[0].Value = ClassId;
            // Runs on OleDbHelper.Conn. Convert.ToString turns a null or DBNull result into an
            // empty string, so callers get "" rather than null when there is no value.
            return Convert.ToString(OleDbHelper.ExecuteScalar(OleDbHelper.Conn, CommandType.Text, strSql.ToString(), parameters));

        }
        /// <summary>
        /// 更新栏目排序
        /// </summary>
        public void UpdateClassOrder(string ClassId, int ClassOrder)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Update Solsabex_Class Set ");
            // The order number goes into the SQL text, so ClassId is the only parameter. For
            // example, 3 gives "ClassOrder=3 ".
            strSql.Append("ClassOrder=" + ClassOrder + " ");
            strSql.Append(" where ClassId=@ClassId");
            OleDbParameter[] parameters = {
					new OleDbParameter("@ClassId", OleDbType.VarChar,20)};
            parameters[0].Value = ClassId;
            OleDbHelper.Query(strSql.ToString(), parameters);
        }//end

        /// <summary>
        /// 更新栏目模板
        /// </summary>
        public void UpdateClassTemp(string ClassId, string ClassTemp)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Update Solsabex_Class Set ");
            strSql.Append("ClassTemp=@ClassTemp");
            strSql.Append(" where ClassId=@ClassId");
            // The template parameter has no declared size, unlike the 255 used for other text
            // columns.
            OleDbParameter[] parameters = {
					new OleDbParameter("@ClassTemp", OleDbType.VarChar),
					new OleDbParameter("@ClassId", OleDbType.VarChar,20)};
            parameters[0].Value = ClassTemp;
            parameters[1].Value = ClassId;
            OleDbHelper.Query(strSql.ToString(), parameters);

        }//end
        /// <summary>
        /// 更新内容模板
        /// </summary>
        public void UpdateContentTemp(string ClassId, string ContentTemp)
        {
            StringBuilder strSql = new StringBuilder();
            strSql.Append("Update Solsabex_Class Set ");
            strSql.Append("ContentTemp=@ContentTemp");
            strSql.Append(" where ClassId=@ClassId");
            // ContentTemp is first in both the SQL text and the array, as positional binding
            // needs.
            OleDbParameter[] parameters = {
					new OleDbParameter("@ContentTemp", OleDbType.VarChar),
					new OleDbParameter("@ClassId", OleDbType.VarChar,20)};
            parameters[0].Value = ContentTemp;
            parameters[1].Value = ClassId;
            OleDbHelper.Query(strSql.ToString(), parameters);
        }//end

        /// <summary>
        /// 主菜单
        /// </summary>
        public DataSet GetPreFirst(int n, string where)
        {
            StringBuilder strSql = new StringBuilder();
            // When n is 0, all matching rows are returned. When n is positive, the query is
            // limited, so 5 gives "Select top 5 * From Solsabex_Class Where ...".
            if (n == 0)
            {
                strSql.Append("Select  * From Solsabex_Class");
            }
            else
            {
                strSql.Append("Select top " + n + " * From Solsabex_Class");
            }
            // Unlike GetList, the Where keyword is always added, so callers must pass a condition.
            // No Order By is added, so the database decides which rows "top" keeps.
            strSql.Append(" Where " + where);
            return OleDbHelper.Query(strSql.ToString());
        }
    }
}
