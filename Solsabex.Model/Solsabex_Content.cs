using System;
namespace Solsabex.Model
{
	/// <summary>
	/// 内容表
	/// </summary>
	[Serializable]
	public class Solsabex_Content
	{
		/// <summary>
		/// Parameterless constructor leaves every field at its default, so a new instance has a
		/// null ID, zero counters and DateTime.MinValue as its post time.
		/// </summary>
		public Solsabex_Content()
		{}
		#region Model

		/// <summary>
		/// Nullable so that a record with no ID yet can be told apart from one with ID 0.
		/// </summary>
		private int? _id;
		private int _classid;
		private string _title;
		private string _keyword;
		private string _description;
		private string _subtitle;
		private string _author;
		private string _introduction;
		private string _content;
		private string _bigpic;
		private string _redirecturl;
		/// <summary>
		/// Plain int, so the view count is limited to int.MaxValue (2147483647).
		/// </summary>
		private int _hits;
		/// <summary>
		/// Per the summary below, this one byte carries three states (0, 1, 2) rather than a
		/// true/false flag.
		/// </summary>
		private byte _isshow;
		private byte _isrecommend;
		/// <summary>
		/// If never set, this stays DateTime.MinValue rather than null.
		/// </summary>
		private DateTime _posttime;
		public int? ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 栏目ID
		/// </summary>
		public int ClassId
		{
			set{ _classid=value;}
			get{return _classid;}
		}
		/// <summary>
		/// 标题
		/// </summary>
		public string Title
		{
			set{ _title=value;}
			get{return _title;}
		}
		/// <summary>
		/// 关键词
		/// </summary>
		public string Keyword
		{
			set{ _keyword=value;}
			get{return _keyword;}
		}
		/// <summary>
		/// 描述
		/// </summary>
		public string Description
		{
			set{ _description=value;}
			get{return _description;}
		}
		/// <summary>
		/// 副标题
		/// </summary>
		public string SubTitle
		{
			set{ _subtitle=value;}
			get{return _subtitle;}
		}
		/// <summary>
		/// 作者
		/// </summary>
		public string Author
		{
			set{ _author=value;}
			get{return _author;}
		}
		/// <summary>
		/// 摘要简介
		/// </summary>
		public string Introduction
		{
			set{ _introduction=value;}
			get{return _introduction;}
		}
		/// <summary>
		/// 详细内容
		/// </summary>
		public string Content
		{
			set{ _content=value;}
			get{return _content;}
		}
		public string BigPic
		{
			set{ _bigpic=value;}
			get{return _bigpic;}
		}
		/// <summary>
		/// 如果值不是自动跳转返回信息
		/// 如：showclose:false 用户中心
		/// </summary>
		public string RedirectUrl
		{
			set{ _redirecturl=value;}
			get{return _redirecturl;}
		}
		/// <summary>
		/// 浏览量
		/// </summary>
		public int Hits
		{
			set{ _hits=value;}
			get{return _hits;}
		}
		/// <summary>
		/// 是否显示 2 推荐 1 显示 0 不显示
		/// </summary>
		public byte IsShow
		{
			set{ _isshow=value;}
			get{return _isshow;}
		}
		public byte IsRecommend
		{
			set{ _isrecommend=value;}
			get{return _isrecommend;}
		}
		/// <summary>
		/// 发布时间
		/// </summary>
		public DateTime PostTime
		{
			set{ _posttime=value;}
			get{return _posttime;}
		}
		#endregion Model

	}
}
