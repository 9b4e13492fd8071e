/*
 * Admin form that creates or edits a tag with a name, an alias title and editor content. An id in
 * the query string switches the first load into edit mode and fills the fields. AddTag refuses a
 * name that already exists, while EditTag updates the record named by the Id query value. Both
 * handlers finish by redirecting to the tag list through backurl, which keeps the search key and
 * page.
 */
using System;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Solsabex.BLL;
using Solsabex.Model;
using Solsabex.Common;

namespace Solsabex.Web.Super
{
    public class Tag : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected TextBox TagName;
        protected RequiredFieldValidator TagNameValidator;
        protected TextBox TagAsName;
        protected RequiredFieldValidator TagAsNameValidator;
        protected FredCK.FCKeditorV2.FCKeditor TagContent;
        protected Button bnadd;
        protected Button bnedit;

        protected void Page_Load(object sender, EventArgs e)
        {
            ClientJs.CheckLoginRoot(this);    
            if (!IsPostBack)
            {
                string id = Request.QueryString["id"];
                // Any id value, even an empty one, selects edit mode. A value that fails to parse
                // ends in the catch, which alerts and sends the user to the tag list.
                if (id != null)
                {
                    try
                    {
                        bnedit.Visible = true;
                        bnadd.Visible = false;
                        Solsabex.BLL.Solsabex_Tag bll = new Solsabex.BLL.Solsabex_Tag();
                        Solsabex.Model.Solsabex_Tag model = bll.GetModel(int.Parse(id));
                        TagName.Text = model.Tag;
                        TagAsName.Text = model.Title;
                        TagContent.Value = model.Content;

                    }
                    catch (Exception err)
                    { ClientJs.ShowAndRedirect(this,"数据调用出错:" + err.Message, "listtag.aspx"); }
                }
            }
        }
        //增加标签
        protected void AddTag(object sender, EventArgs e)
        {
            try
            {
                Solsabex.BLL.Solsabex_Tag bll = new Solsabex.BLL.Solsabex_Tag();
                Solsabex.Model.Solsabex_Tag model = new Solsabex.Model.Solsabex_Tag();
                model.Tag = TagName.Text.Trim();
                model.Title = TagAsName.Text.Trim();
                model.Content = TagContent.Value.Trim();
                // The duplicate check compares the tag name only. After adding, the fields are
                // cleared before redirecting back to the list.
                if (!bll.Exists(TagName.Text.Trim()))
                {

                    bll.Add(model);
                    TagName.Text = "";
                    TagAsName.Text = "";
                    TagContent.Value = "";
                    Response.Redirect(backurl());

                }
                else { ClientJs.Show(this,"该标签已经存在!"); }
            }
            catch (Exception err)
            {
                ClientJs.Show(this,"添加失败:" + err.Message);
            }
        }
        protected void EditTag(object sender, EventArgs e)
        {
            try
            {
                Solsabex.BLL.Solsabex_Tag bll = new Solsabex.BLL.Solsabex_Tag();
                Solsabex.Model.Solsabex_Tag model = new Solsabex.Model.Solsabex_Tag();
                model.Tag = TagName.Text.Trim();
                model.Title = TagAsName.Text.Trim();
                model.Content = TagContent.Value.Trim();
                // The update applies to the record named by Id with no name-existence check. A
                // missing Id only shows an error.
                if (Request.QueryString["Id"] != null)
                {
                    model.ID = int.Parse(Request.QueryString["Id"]);
                    model.Tag = TagName.Text.Trim();
                    model.Title = TagAsName.Text.Trim();
                    model.Content = TagContent.Value.Trim();
                    bll.Update(model);
                    Response.Redirect(backurl());

                }
                else
                {
                    ClientJs.Show(this,"参数出错!");
                }
            }
            catch (Exception err)
            {
                ClientJs.Show(this,"修改失败:" + err.Message);
            }
        }

        //返回
        protected string backurl()
        {
            StringBuilder str = new StringBuilder();
            str.Append("ListTag.aspx?");
            if (Request["Key"] != null)
            { str.Append("Key=" + Server.UrlEncode(Request["Key"]) + "&"); }
            // Page defaults to 1, so Key abc with no Page yields ListTag.aspx?Key=abc&Page=1.
            str.Append("Page=" + (Request["Page"] ?? "1"));
            return str.ToString();
        }
    }
}
