using System;
using System.Data;
using System.Collections.Generic;
using System.Web.UI.WebControls;
using Solsabex.Model;
using Solsabex.DAL;
namespace Solsabex.BLL
{
	/// <summary>
	/// Business wrapper for articles; adds a cached read and a DataTable-to-model mapper on top of
	/// the data layer.
	/// </summary>
	public class Solsabex_Content
	{
		private readonly Solsabex.DAL.Solsabex_Content dal = new Solsabex.DAL.Solsabex_Content();
		public Solsabex_Content()
		{}
		#region  BasicMethod

		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(int id)
		{
			return dal.Exists(id);
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public void Add(Solsabex.Model.Solsabex_Content model)
		{
			dal.Add(model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public void Update(Solsabex.Model.Solsabex_Content model)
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
		/// 是否推荐
		/// </summary>
        public void IsRecommend(int ID, byte Recommend)
        {
            dal.IsRecommend(ID, Recommend);
        }
        /// <summary>
        /// 是否显示
        /// </summary>
        public void IsShow(int ID, byte Show)
        {
            dal.IsShow(ID, Show);
        } 
		/// <summary>
		/// 增加点击数
		/// </summary>
		public void UpdateHits(int id, int hits)
		{
			dal.UpdateHits(id,hits);
		}
		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Solsabex.Model.Solsabex_Content GetModel(int ID)
		{
			return dal.GetModel(ID);
		}

		/// <summary>
		/// 得到一个对象实体，从缓存中
		/// </summary>
		public Solsabex.Model.Solsabex_Content GetModelByCache(int ID)
		{			
			// One cache entry per article ID, for example ID 42 gives key
			// "Solsabex_ContentModel-42".
			string CacheKey = "Solsabex_ContentModel-" + ID;
			object objModel = Solsabex.Common.DataCache.GetCache(CacheKey);
			if (objModel == null)
			{
				// A failure in reading the config is swallowed (the article is returned uncached);
				// a failed fetch is thrown, so it is not taken for a missing article.
				try
				{
					objModel = dal.GetModel(ID);
					// A null result is not cached, so a missing ID is looked up again on every
					// call.
					if (objModel != null)
					{
						// The lifetime in minutes is read on every cache miss; a value of 10 keeps
						// the entry until ten minutes after it was stored.
						int ModelCache = Solsabex.Common.ConfigHelper.GetConfigInt("ModelCache");
						// Absolute expiry with no sliding window: reads do not extend the
						// lifetime, and Update or Delete do not remove the entry here, so a stale
						// copy can be returned until it expires.
						Solsabex.Common.DataCache.SetCache(CacheKey, objModel, DateTime.Now.AddMinutes(ModelCache), TimeSpan.Zero);
					}
				}
				catch
				{
					if (objModel == null) throw;
				}
			}
			return (Solsabex.Model.Solsabex_Content)objModel;
		}
		/// <summary>
		/// 根据ID查询节点ID
		/// </summary>
		public DataSet GetClassId(int id)
		{
			return dal.GetClassId(id);
		}
		/// <summary>
		/// 查询节点ID
		/// </summary>
		public DataSet QueryClassId(int id)
		{
			return dal.QueryClassId(id);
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
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public List<Solsabex.Model.Solsabex_Content> GetModelList(string strWhere)
		{
			DataSet ds = dal.GetList(strWhere);
			// Only the first table of the result is mapped; an empty table gives an empty list,
			// not null.
			return DataTableToList(ds.Tables[0]);
		}
		/// <summary>
		/// 获得数据列表
		/// </summary>
		public List<Solsabex.Model.Solsabex_Content> DataTableToList(DataTable dt)
		{
			List<Solsabex.Model.Solsabex_Content> modelList = new List<Solsabex.Model.Solsabex_Content>();
			int rowsCount = dt.Rows.Count;
			if (rowsCount > 0)
			{
				Solsabex.Model.Solsabex_Content model;
				for (int n = 0; n < rowsCount; n++)
				{
					model = new Solsabex.Model.Solsabex_Content();
					// An empty ID leaves the model's default ID in place.
					if(dt.Rows[n]["ID"].ToString() != "")
					{
						model.ID = int.Parse(dt.Rows[n]["ID"].ToString());
					}
					// Direct casts need the column types to match exactly, and a DBNull value in
					// ClassId, Hits, IsRecommend or IsShow throws InvalidCastException.
					model.ClassId = (short)dt.Rows[n]["ClassId"];
					model.Title = dt.Rows[n]["Title"].ToString();
					model.Keyword = dt.Rows[n]["Keyword"].ToString();
					model.Description = dt.Rows[n]["Description"].ToString();
					model.SubTitle = dt.Rows[n]["SubTitle"].ToString();
					model.Author = dt.Rows[n]["Author"].ToString();
					model.Introduction = dt.Rows[n]["Introduction"].ToString();
					model.Content = dt.Rows[n]["Content"].ToString();
					model.BigPic = dt.Rows[n]["BigPic"].ToString();
					model.RedirectUrl = dt.Rows[n]["RedirectUrl"].ToString();
					model.Hits = (int)dt.Rows[n]["Hits"];
					model.IsRecommend = (byte)dt.Rows[n]["IsRecommend"];
					model.IsShow = (byte)dt.Rows[n]["IsShow"];
					// PostTime is parsed with the current culture, and an empty value leaves the
					// model's default time.
					if(dt.Rows[n]["PostTime"].ToString() != "")
					{
						model.PostTime = DateTime.Parse(dt.Rows[n]["PostTime"].ToString());
					}
					modelList.Add(model);
				}
			}
			return modelList;
		}
        #endregion  BasicMethod
    }
}
