/*
 * Passes column (category) operations straight to the matching data-access class, returning each
 * result untouched. These operations cover adding, deleting, showing or hiding, ordering, template
 * changes and lookups for lists and earlier columns. IDs arrive as strings for some methods and as
 * ints for others, and are forwarded in whatever form they arrive. One data-access object, created
 * with this instance, handles every call.
 */
using System.Data;
using System.Web.UI.WebControls;
using Solsabex.Model;
using Solsabex.DAL;
namespace Solsabex.BLL
{
	public class Solsabex_Class
	{
		/// <summary>
		/// Created once per business object and never replaced, so every method below goes through
		/// the same data-access instance.
		/// </summary>
		private readonly Solsabex.DAL.Solsabex_Class dal = new Solsabex.DAL.Solsabex_Class();
		public Solsabex_Class()
		{}
		#region  BasicMethod

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Solsabex.Model.Solsabex_Class model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 删除一条数据 
		/// </summary>
		public void Delete(string ID)
		{
			// Takes the ID as a string while Exists takes an int; the string is handed on as is,
			// without parsing or checking.
			dal.Delete(ID);
		}
		/// <summary>
		/// 是否显示
		/// </summary>
        public void IsShow(string ID, byte show)
        {
            // The show flag is a byte passed through with no range check here, so any value the
            // caller gives reaches the data layer.
            dal.IsShow(ID, show);
            
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(int id)
        {
            return dal.Exists(id);
        }

        /// <summary>
        /// 得到最大值
        /// </summary>
        public int GetMaxID(string FieldName, string TableName)
        {
            // Field and table names are forwarded exactly as given; the maximum returned is
            // whatever the data layer computes for them.
            return dal.GetMaxID(FieldName, TableName);
        }
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string where)
		{
			return dal.GetList(where);
		}
        /// <summary>
        /// 获得栏目名称
        /// </summary>
        public DataSet GetClassName(string classid)
        {
            return dal.GetClassName(classid);
        }
        /// <summary>
        /// 查询下拉列表
        /// </summary>
        public DataSet GetClassListByClassId(string ClassId)
        {
            return dal.GetClassListByClassId(ClassId);
        }
        /// <summary>
        /// 根据Id查询下拉列表
        /// </summary>
        public DataSet GetClassListById(int ClassId)
        {
            // Differs from GetClassListByClassId only in taking an int instead of a string and in
            // which data-layer method it calls.
            return dal.GetClassListById(ClassId);
        }
        /// <summary>
        /// 更新栏目
        /// </summary>
        public void ClassSave(Solsabex.Model.Solsabex_Class model)
        {
            dal.ClassSave(model);
        }
        /// <summary>
        /// 获得上一个栏目ID
        /// </summary>
        public string GetPreClassId(string ClassId)
        {
            return dal.GetPreClassId(ClassId);
        }
        /// <summary>
        /// 获得上几个栏目ID
        /// </summary>
        public DataSet GetPreFirst(int n, string where)
        {
            // n and the where text go to the data layer unchanged; how many rows come back is
            // decided there, not here.
            return dal.GetPreFirst(n, where);
        }
        /// <summary>
        /// 修改栏目顺序
        /// </summary>
        public void UpdateClassOrder(string ClassId, int ClassOrder)
        {
            dal.UpdateClassOrder(ClassId, ClassOrder);
        }
        /// <summary>
        /// 修改栏目模板
        /// </summary>
        public void UpdateClassTemp(string ClassId, string ClassTemp)
        {
            dal.UpdateClassTemp(ClassId, ClassTemp);
        }
        /// <summary>
        /// 修改栏目模板
        /// </summary>
        public void UpdateContentTemp(string ClassId, string ContentTemp)
        {
            // Changes the content template rather than the column template set by UpdateClassTemp;
            // the two differ only in the data-layer method they call.
            dal.UpdateContentTemp(ClassId, ContentTemp);
        }
		#endregion  BasicMethod
	}
}
