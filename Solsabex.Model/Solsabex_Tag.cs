/*
 * Serializable record for one custom tag. ID is nullable so that a model not yet saved can carry
 * no ID; the DAL fills it when loading.
 */
using System;
namespace Solsabex.Model
{
	/// <summary>
	/// 自定义标签表
	/// </summary>
	[Serializable]
	public class Solsabex_Tag
	{
		public Solsabex_Tag()
		{}
		#region Model
		private int? _id;
		private string _tag;
		private string _title;
		private string _content;
		/// <summary>
		/// Add ignores this value, while Update and GetModel use it to pick the row.
		/// </summary>
		public int? ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 标签名
		/// </summary>
		public string Tag
		{
			set{ _tag=value;}
			get{return _tag;}
		}
		/// <summary>
		/// 标签说明
		/// </summary>
		public string Title
		{
			set{ _title=value;}
			get{return _title;}
		}
		/// <summary>
		/// 标签内容
		/// </summary>
		public string Content
		{
			set{ _content=value;}
			get{return _content;}
		}
		#endregion Model

	}
}
