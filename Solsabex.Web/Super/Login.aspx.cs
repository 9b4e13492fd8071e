/*
 * Signs an administrator in after checking the session captcha, the account name and the MD5
 * digest of the password. On success it stores the admin id and name in the session, records the
 * login IP and date, and redirects to the admin index.
 */
using System;
using System.Data;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Solsabex.Common;

namespace Solsabex.Web.Super
{
    public class Login : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected HtmlInputText adminname;
        protected RequiredFieldValidator adminnameValidator;
        protected HtmlInputPassword adminpassword;
        protected RequiredFieldValidator adminpasswordValidator;
        protected HtmlInputText code;
        protected RequiredFieldValidator codeFieldValidator;
        protected ImageButton ImageLogin;

        protected void Page_Load(object sender, EventArgs e)
        {

        }

        protected void ImageLogin_Click(object sender, ImageClickEventArgs e)
        {
            try
            {
                if (GetSession.Get("CheckCode") == null || GetSession.Get("CheckCode").ToLower()!=code.Value.ToLower())
                {
                    ClientJs.Show(this, "验证码不正确！");
                    return;
                }
                // The captcha is removed before the account checks, so each code allows one
                // attempt.
                GetSession.Del("CheckCode");//验证码只用一次
                string loginname = FormatInput.NoSql(adminname.Value);
                string password = FormatInput.MD5(adminpassword.Value, false);
                Solsabex.BLL.Solsabex_Admin bll = new Solsabex.BLL.Solsabex_Admin();
                DataSet ds = bll.Exists(loginname, "");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    // The stored digest is trimmed before it is compared with the digest of the
                    // untrimmed entered password.
                    if ((dr["AdminPass"].ToString().Trim()) != password)
                    { ClientJs.Show(this, "密码不正确！"); return; }
                    GetSession.Add("AdminId", dr["Id"].ToString().Trim(), 30);
                    GetSession.Add("AdminLoginName", loginname, 30);
                    Solsabex.Model.Solsabex_Admin ad = new Solsabex.Model.Solsabex_Admin();
                    ad.AdminName = loginname;
                    ad.LoginIp = PageRequest.GetIP();
                    // Only the date is stored, with the time at midnight.
                    ad.LoginTime = DateTime.Today.Date;
                    try
                    {
                        // If recording the login fails, the admin id is removed from the session
                        // again and the error is shown.
                        bll.UpdateIp(ad);
                        // Passing false keeps the response running instead of aborting the thread,
                        // so the redirect does not land in the catch below.
                        Response.Redirect("index.aspx", false);
                    }
                    catch (Exception ex)
                    { GetSession.Del("AdminId"); ClientJs.Show(this, "登录失败！" + ex.Message); }
                }
                else
                { ClientJs.Show(this, "用户名不正确！"); }
            }
            catch(Exception ex)
            { ClientJs.Show(this, ex.Message); }
            
            
        }
    }
}
