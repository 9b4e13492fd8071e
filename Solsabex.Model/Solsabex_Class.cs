using System;
namespace Solsabex.Model
{
	/// <summary>
	/// 栏目表
	/// </summary>
	[Serializable]
	public class Solsabex_Class
	{
		/// <summary>
		/// Every field starts at its default: strings null, counts and order 0, visibility 0.
		/// </summary>
		public Solsabex_Class()
		{}
		#region Model

		private int? _id;
		/// <summary>
		/// Held as a string here, while Solsabex_Content.ClassId is an int, so matching the two
		/// needs a conversion.
		/// </summary>
		private string _classid;
		private string _classname;
		private string _classlist;
		private string _classpre;
		/// <summary>
		/// The setter does not keep this count in step with the actual child categories.
		/// </summary>
		private int _classsd;
		/// <summary>
		/// A short, so the sort value must lie between -32768 and 32767.
		/// </summary>
		private short _classorder;
		/// <summary>
		/// A byte accepts any value from 0 to 255; no range is enforced here.
		/// </summary>
		private byte _classshow;
		private string _classtemp;
		private string _contenttemp;
		public int? ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		public string ClassTemp
		{
			set{ _classtemp=value;}
			get{return _classtemp;}
		}
		public string ContentTemp
		{
			set{ _contenttemp=value;}
			get{return _contenttemp;}
		}
		/// <summary>
		/// 栏目ID
		/// </summary>
		public string ClassId
		{
			set{ _classid=value;}
			get{return _classid;}
		}
		/// <summary>
		/// 栏目名字
		/// </summary>
		public string ClassName
		{
			set{ _classname=value;}
			get{return _classname;}
		}
		/// <summary>
		/// 栏目路径
		/// </summary>
		public string ClassList
		{
			set{ _classlist=value;}
			get{return _classlist;}
		}
		/// <summary>
		/// 上级栏目
		/// </summary>
		public string ClassPre
		{
			set{ _classpre=value;}
			get{return _classpre;}
		}
		/// <summary>
		/// 栏目子数量
		/// </summary>
		public int ClassSd
		{
			set{ _classsd=value;}
			get{return _classsd;}
		}
		/// <summary>
		/// 排序
		/// </summary>
		public short ClassOrder
		{
			set{ _classorder=value;}
			get{return _classorder;}
		}
		/// <summary>
		/// 是否显示
		/// </summary>
		public byte ClassShow
		{
			set{ _classshow=value;}
			get{return _classshow;}
		}
		#endregion Model

	}
}
