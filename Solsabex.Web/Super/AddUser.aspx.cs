/*
 * Lets an administrator create another administrator account. The form posts to AddAdmin, which
 * runs CheckAdd first and only then hashes the password and inserts the account if the name is not
 * already taken. The root login check runs on every load before anything else.
 */
using System;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using Solsabex.Common;

namespace Solsabex.Web.Super
{
    public class AddUser : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox AdminName;
        protected RequiredFieldValidator AdminNameValidator;
        protected Label AdminNameTip;
        protected TextBox AdminPass;
        protected RequiredFieldValidator AdminPassValidator;
        protected Label AdminPassTip;
        protected TextBox SureAdminPass;
        protected RequiredFieldValidator SureAdminPassValidator;
        protected Label SureAdminPassTip;
        protected Button Submit;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            ClientJs.CheckLoginRoot(this);
            if (!IsPostBack)
            {
                // Tip labels start hidden and are shown only by CheckAdd when a rule fails.
                AdminNameTip.Visible = false;
                AdminPassTip.Visible = false;
                SureAdminPassTip.Visible = false;
            }
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure: name characters, name length,
        /// password characters, password length, then the confirmation match. Each failure hides
        /// that field's required validator so only the tip label shows, and moves focus to the
        /// field. Values are trimmed first, so surrounding spaces neither count toward length nor
        /// get stored.
        /// </summary>
        protected bool CheckAdd()
        {
            string adminname = AdminName.Text.Trim();
            string adminpass = AdminPass.Text.Trim();
            string sureadminpass = SureAdminPass.Text.Trim();

            if (!PageValidate.IsWordAndNum(adminname))
            {
                AdminNameValidator.Visible = false;
                AdminNameTip.Visible = true;
                AdminNameTip.Text = "<font color=red>帐户名是由数字或英文组成的!</font>";
                AdminName.Focus();
                return false;
            }
            else if (adminname.Length < 5 || adminname.Length > 11)
            {
                AdminNameValidator.Visible = false;
                AdminNameTip.Visible = true;
                AdminNameTip.Text = "<font color=red>帐户名长度是5-10位数!</font>";
                AdminName.Focus();
                return false;
            }
            else if (!PageValidate.IsWordAndNum(adminpass))
            {
                AdminPassValidator.Visible = false;
                AdminPassTip.Visible = true;
                AdminPassTip.Text = "<font color=red>密码是由数字或英文组成的!</font>";
                AdminPass.Focus();
                return false;
            }
            else if (adminpass.Length < 6 || adminpass.Length > 18)
            {
                AdminPassValidator.Visible = false;
                AdminPassTip.Visible = true;
                AdminPassTip.Text = "<font color=red>密码长度是6-18位数!</font>";
                AdminPass.Focus();
                return false;
            }
           else  if (adminpass != sureadminpass)
            {
                SureAdminPassValidator.Visible = false;
                SureAdminPassTip.Visible = true;
                SureAdminPassTip.Text = "<font color=red>密码和确认码不一致！</font>";
                SureAdminPass.Focus();
                return false;
            }
            else { return true; }
        }

        protected void AddAdmin(object sender, System.EventArgs e)
        {
            if (CheckAdd())
            {
                try
                {
                    Solsabex.BLL.Solsabex_Admin addbll = new Solsabex.BLL.Solsabex_Admin();
                    Solsabex.Model.Solsabex_Admin addmodel = new Solsabex.Model.Solsabex_Admin();
                    // The local AdminName holds the trimmed name and hides the text box field of
                    // the same name, hence this.AdminName below.
                    string AdminName = this.AdminName.Text.Trim();
                    addmodel.AdminName = AdminName;
                    // Only the MD5 digest of the trimmed password is stored, which Login compares
                    // with the digest of the entered password.
                    addmodel.AdminPass = FormatInput.MD5(this.AdminPass.Text.Trim(), false);
                    // An existing name is reported rather than added, and either way the form
                    // fields and tips are cleared afterwards.
                    if (!addbll.Exists(AdminName))
                    {
                        addbll.Add(addmodel);
                        ClientJs.Show(this,"添加成功");
                    }
                    else
                    {
                        ClientJs.Show(this,"该帐户已经存在");
                    }
                     this.AdminName.Text =AdminPass.Text=SureAdminPass.Text=AdminNameTip.Text=AdminPassTip.Text=SureAdminPassTip.Text = "";
                    
                }
                catch
                {
                    // Any exception from the lookup, hash or insert is reported as a generic
                    // failure message.
                    ClientJs.Show(this, "添加失败");
                }
            }
        }
    }
}
