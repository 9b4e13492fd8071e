/*
 * Changes the password of the administrator given by the EditId query value and then returns to
 * the user list it came from. LoadAdmin does both jobs: while the name box is empty it fills it
 * from the stored account, and once the name is shown and kept across postbacks, a validated
 * submit makes it save the new password hash instead.
 */
using System;
using System.Text;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Solsabex.Common;

namespace Solsabex.Web.Super
{
    public class EditUser : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox AdminName;
        protected TextBox AdminPass;
        protected Label AdminPassTip;
        protected TextBox SureAdminPass;
        protected Label SureAdminPassTip;
        protected Button Submit;
        protected Button Back;

        protected void Page_Load(object sender, EventArgs e)
        {
            ClientJs.CheckLoginRoot(this);

            if (!IsPostBack)
            {
                AdminPassTip.Visible = false;
                SureAdminPassTip.Visible = false;
                LoadAdmin();
            }
        }

        protected void UpdateAdmin(object sender, System.EventArgs e)
        {
            // Nothing happens unless both password boxes have text; otherwise the password is
            // checked and saved through LoadAdmin.
            if (AdminPass.Text.Trim() != "" && SureAdminPass.Text.Trim() != "")
            {
                if (CheckEdit())
                { LoadAdmin(); }
            }
        }

        protected void LoadAdmin()
        {
            string stid = Request["EditId"];
            int id = 0;
            string returnurl = backurl();
            // A missing EditId shows a message and redirects to the list URL.
            if (stid != null) { id = int.Parse(stid); }
            else { ClientJs.ShowAndRedirect(this,"参数出错!",returnurl); }
            try
            {
                Solsabex.BLL.Solsabex_Admin editbll = new Solsabex.BLL.Solsabex_Admin();
                Solsabex.Model.Solsabex_Admin editmodel = new Solsabex.Model.Solsabex_Admin();
                if (AdminName.Text.Trim() == "")
                {
                    editmodel = editbll.GetModel(id);
                    AdminName.Text = editmodel.AdminName;
                }
                else
                {
                    // The update model carries only the id and the MD5 digest of the trimmed new
                    // password; the name is not set on it.
                    editmodel.ID = id;
                    editmodel.AdminPass = FormatInput.MD5(AdminPass.Text.Trim(), false);
                    editbll.Update(editmodel);
                    ClientJs.ShowAndRedirect(this,"修改成功!",returnurl);
                    
                }
            }
            catch
            {ClientJs.ShowAndRedirect(this,"数据处理出错!",returnurl);}
        }

        /// <summary>
        /// Applies the same password rules as account creation, in order: letters and digits only,
        /// 6 to 18 characters, matching confirmation; the first failure shows its tip and focuses
        /// the field.
        /// </summary>
        protected bool CheckEdit()
        {
            string pass = AdminPass.Text.Trim();
            string surepass = SureAdminPass.Text.Trim();
            if (!PageValidate.IsWordAndNum(pass))
            {
                AdminPassTip.Visible = true;
                AdminPassTip.Text = "<font color=red>密码是由数字或英文组成的!</font>";
                AdminPass.Focus();
                return false;
            }
            else if (pass.Length < 6 || pass.Length > 18)
            {
                AdminPassTip.Visible = true;
                AdminPassTip.Text = "<font color=red>密码长度是6-18位数!</font>";
                AdminPass.Focus();
                return false;
            }
            else if (pass != surepass)
            {
                SureAdminPassTip.Visible = true;
                SureAdminPassTip.Text = "<font color=red>密码和确认码不一致！</font>";
                SureAdminPass.Focus();
                return false;
            }
            else 
            { return true; }
        }

        protected void Back_Click(object sender, System.EventArgs e)
        {
            Response.Redirect(backurl());
        }

        /// <summary>
        /// Builds the return URL from the list's search key and page, e.g. Key "ab c" and Page 2
        /// give "ListUser.aspx?Key=ab+c&amp;Page=2"; Key is URL-encoded and left out when absent,
        /// while Page is appended as received.
        /// </summary>
        protected string backurl()
        {
            StringBuilder backurl = new StringBuilder();
            backurl.Append("ListUser.aspx?");
            if (Request["Key"] != null)
            {
                backurl.Append("Key=" + Server.UrlEncode(Request["Key"]) + "&");
            }
            backurl.Append("Page=" + Request["Page"]);
            return backurl.ToString();
        }
    }
}
