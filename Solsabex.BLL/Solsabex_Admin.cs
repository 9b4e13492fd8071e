/*
 * Forwards administrator record operations to the data-access class of the same name. Each method
 * passes its arguments on unchanged and returns that call's result, adding no checks, caching or
 * conversion of its own. One data-access object, built along with this one, serves every call.
 */
using System.Data;
using System.Web.UI.WebControls;
using Solsabex.Model;
using Solsabex.DAL;
namespace Solsabex.BLL
{
	public class Solsabex_Admin
	{
		/// <summary>
		/// Built by the field initializer, so each business object owns exactly one data-access
		/// instance that all its methods share.
		/// </summary>
		private readonly Solsabex.DAL.Solsabex_Admin dal = new Solsabex.DAL.Solsabex_Admin();
		public Solsabex_Admin()
		{}
		#region  BasicMethod
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string AdminName)
        {
            return dal.Exists(AdminName);
        }
        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public DataSet Exists(string AdminName, string PassWord)
        {
            // Returns the data layer's DataSet instead of a bool, so the caller must read its rows
            // to decide the result.
            return dal.Exists(AdminName, PassWord);
        }
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Solsabex.Model.Solsabex_Admin model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Solsabex.Model.Solsabex_Admin model)
		{
			dal.Update(model);
		}
        /// <summary>
        /// 更新登陆IP和登陆时间
        /// </summary>
        public void UpdateIp(Solsabex.Model.Solsabex_Admin model)
        {
            dal.UpdateIp(model);
        }
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int ID)
		{
			
			dal.Delete(ID);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Solsabex.Model.Solsabex_Admin GetModel(int ID)
		{
			
			return dal.GetModel(ID);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string strSql)
		{
			return dal.GetList(strSql);
		}
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public PagedDataSource GetList(string where, int pagesize, int page)
        {
            return dal.GetList(where, pagesize, page);
        }
		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetCount(string strWhere)
		{
			return dal.GetCount(strWhere);
		}

		#endregion  BasicMethod
	}
}
