/*
 * Gives pages a business-layer entry point for feedback records by forwarding each call, arguments
 * unchanged, to one shared data-access object. This object adds no validation or caching of its
 * own. There is no update or exists method here, so records can only be added, read, counted or
 * deleted.
 */
using System.Data;
using System.Web.UI.WebControls;
using Solsabex.Model;
using Solsabex.DAL;
namespace Solsabex.BLL
{
	public class Solsabex_Feedback
	{
		private readonly Solsabex.DAL.Solsabex_Feedback dal = new Solsabex.DAL.Solsabex_Feedback();
		public Solsabex_Feedback()
		{}
		#region  BasicMethod

		
		/// <summary>
		/// 删除一条数据
		/// </summary>
		public void Delete(int ID)
		{
			
			dal.Delete(ID);
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Solsabex.Model.Solsabex_Feedback model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Solsabex.Model.Solsabex_Feedback GetModel(int ID)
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
            // pagesize and page are forwarded without validation; the data layer returns the
            // requested page as a PagedDataSource, which web controls can bind to.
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
