/*
 * Serializable data holder for one administrator: name, password, last login IP and login time.
 * Each value sits in a private field behind a plain get/set property with no checks, so whatever
 * is assigned, null included, is stored as given.
 */
using System;
namespace Solsabex.Model
{
	/// <summary>
	/// 管理员表
	/// </summary>
	[Serializable]
	public class Solsabex_Admin
	{
		public Solsabex_Admin()
		{}
		#region Model
		/// <summary>
		/// Nullable, so ID reads null until assigned.
		/// </summary>
		private int? _id;
		private string _adminname;
		private string _adminpass;
		private string _loginip;
		/// <summary>
		/// Not nullable, so an unset login time reads as DateTime.MinValue rather than null.
		/// </summary>
		private DateTime _logintime;
		public int? ID
		{
			set{ _id=value;}
			get{return _id;}
		}
		/// <summary>
		/// 管理员名
		/// </summary>
		public string AdminName
		{
			set{ _adminname=value;}
			get{return _adminname;}
		}
		/// <summary>
		/// 管理员密码
		/// </summary>
		public string AdminPass
		{
			set{ _adminpass=value;}
			get{return _adminpass;}
		}
		/// <summary>
		/// 登录IP
		/// </summary>
		public string LoginIp
		{
			set{ _loginip=value;}
			get{return _loginip;}
		}
		/// <summary>
		/// 登录时间
		/// </summary>
		public DateTime LoginTime
		{
			set{ _logintime=value;}
			get{return _logintime;}
		}
		#endregion Model

	}
}
