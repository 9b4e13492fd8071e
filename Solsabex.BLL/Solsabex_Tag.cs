/*
 * Forwards tag operations unchanged to a single data-access object created with this instance,
 * returning its results as is. Tags are checked for existence by their text but are fetched and
 * deleted by numeric ID. Lists come back either paged, as a PagedDataSource, or whole, as a
 * DataSet.
 */
using System.Data;
using System.Web.UI.WebControls;
using Solsabex.Model;
using Solsabex.DAL;
namespace Solsabex.BLL
{
	public class Solsabex_Tag
	{
		private readonly Solsabex.DAL.Solsabex_Tag dal = new Solsabex.DAL.Solsabex_Tag();
		public Solsabex_Tag()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string Tag)
		{
			// Looks a tag up by its text rather than by numeric ID, unlike Delete and GetModel.
			return dal.Exists(Tag);
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Solsabex.Model.Solsabex_Tag model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Solsabex.Model.Solsabex_Tag model)
		{
			dal.Update(model);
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
		public Solsabex.Model.Solsabex_Tag GetModel(int ID)
		{
			return dal.GetModel(ID);
		}

		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public PagedDataSource GetList(string where, int pagesize, int page)
		{
			return dal.GetList(where, pagesize, page);
		}
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string where)
        {
            // Unpaged counterpart of the overload above: the same where text goes to the data
            // layer, and the full result returns as a DataSet.
            return dal.GetList(where);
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
