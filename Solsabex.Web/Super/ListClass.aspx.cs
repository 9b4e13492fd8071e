/*
 * Manages the tree of content classes for administrators: it lists every class with its depth,
 * show state, order and templates, and it adds, edits, hides, deletes or bulk-saves classes. Each
 * class row carries ClassPre (the parent id, "0" for a root), ClassSd (the depth, 1 for a root)
 * and ClassList (the comma-terminated chain of ids from the root down to the class). Add and edit
 * both rebuild ClassSd and ClassList from the chosen parent's row. The btnedit row command only
 * loads the form and swaps the buttons; btnEdit_Click then saves using the id kept in HidClassId.
 * Each successful change ends by calling BindData to redraw the repeater and the parent dropdown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Solsabex.Common;
using Solsabex.BLL;

namespace Solsabex.Web.Super
{
    public partial class ListClass : System.Web.UI.Page
    {
        /// <summary>
        /// The login check runs on every request, postbacks included, before any handler can change
        /// data.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            //验证登陆
            ClientJs.CheckLoginRoot(this);
            // Binding only on the first load keeps the user's edits in the order and template
            // fields across postbacks; handlers rebind after they change data.
            if (!IsPostBack)
                BindData();
        }
        /// <summary>
        /// 获取分类编码
        /// </summary>
        private void BindData()
        {
            //添加JS事件
            btnAdd.Attributes.Add("onclick", "return ChkInput()");
            // Both buttons run the client-side ChkInput check first, and a false result cancels
            // the postback.
            btnEdit.Attributes.Add("onclick", "return ChkInput()");
            //绑定栏目列表
            DataSet ds = new Solsabex_Class().GetList(null);
            // The same data set feeds the repeater and the dropdown, so both show the rows in the
            // order GetList returns them.
            rptMenuList.DataSource = ds.Tables[0].DefaultView;
            rptMenuList.DataBind();

            //绑定下拉菜单
            DdlMenu.Items.Clear();
            // Value "0" is the root marker that btnAdd_Click and btnEdit_Click test for as the
            // parent id.
            DdlMenu.Items.Add(new ListItem("添加为根栏目", "0"));
            ///构造缩进，增加CSS
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                int ClassSd = Convert.ToInt32(dr["ClassSd"]);
                string ClassId = dr["ClassId"].ToString().Trim();
                string ClassName = dr["ClassName"].ToString().Trim();
                // Roots are listed plainly; deeper classes get "├ " with a run built by
                // FormatInput.StringOfChar from ClassSd - 1 and a full-width space in front, so a
                // depth-3 class passes a count of 2.
                if (ClassSd == 1)
                {
                    DdlMenu.Items.Add(new ListItem(ClassName, ClassId));
                }
                else
                {
                    ClassName = "├ " + ClassName;
                    ClassName = FormatInput.StringOfChar(ClassSd - 1, "　") + ClassName;
                    DdlMenu.Items.Add(new ListItem(ClassName, ClassId));
                }
            }
        }
        /// <summary>
        /// 添加
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnAdd_Click(object sender, EventArgs e)
        {
            Solsabex_Class bll = new Solsabex_Class();
            // The value GetMaxID returns for the Id column becomes the new class's ClassId and is
            // also written into its ClassList.
            string ClassId = bll.GetMaxID("Id", "Solsabex_Class").ToString();
            string ClassName = txtClassName.Text.Trim();
            string ClassList = "";
            string ClassPre = DdlMenu.SelectedValue.Trim();
            int ClassSd = 1;
            if (ClassPre == "0")
            {
                // A root's path is just its own id, e.g. "7,".
                ClassList = ClassId + ",";
                ClassSd = 1;
            }
            else
            {
                // For a child, the parent's path is extended by the new id and the depth raised by
                // one: a parent with ClassList "3," and ClassSd 1, plus new id 7, gives "3,7," and
                // ClassSd 2.
                DataSet ds = bll.GetClassListByClassId(ClassPre);
                // If no row comes back for the parent, ClassList stays empty and ClassSd stays 1,
                // while ClassPre still names that parent.
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    ClassList = dr["ClassList"].ToString().Trim() + ClassId + ",";
                    ClassSd = Convert.ToInt32(dr["ClassSd"]) + 1;
                }
            }
            Solsabex.Model.Solsabex_Class model = new Solsabex.Model.Solsabex_Class();
            model.ClassId = ClassId;
            model.ClassName = ClassName;
            model.ClassList = ClassList;
            model.ClassPre = ClassPre;
            model.ClassSd = ClassSd;
            // Unlike the save in btnEdit_Click, this call is not inside try/catch, so an exception
            // ends the request before the form is cleared and rebound.
            bll.Add(model);
            //清空文本框
            txtClassName.Text = "";
            //刷新数据
            BindData();
        }
        /// <summary>
        /// 修改
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void btnEdit_Click(object sender, EventArgs e)
        {
            // The buttons return to add mode before saving, so the form leaves edit mode whether
            // or not the save succeeds.
            btnEdit.Visible = false;
            btnAdd.Visible = true;
            // HidClassId holds the id that the btnedit row command stored, so that command must
            // have run first.
            string ClassId = HidClassId.Value.Trim();
            string ClassName = txtClassName.Text.Trim();
            string ClassList = "";
            string ClassPre = DdlMenu.SelectedValue.Trim();
            int ClassSd = 1;
            // Path and depth are rebuilt from the newly chosen parent exactly as in btnAdd_Click;
            // the model passed to ClassSave carries only this class's values.
            if (ClassPre == "0")
            {
                ClassList = ClassId + ",";
                ClassSd = 1;
            }
            else
            {
                DataSet ds = new Solsabex_Class().GetClassListByClassId(ClassPre);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    ClassList = dr["ClassList"].ToString().Trim() + ClassId + ",";
                    ClassSd = Convert.ToInt32(dr["ClassSd"]) + 1;
                }
            }
            Solsabex.Model.Solsabex_Class model = new Solsabex.Model.Solsabex_Class();
            model.ClassId = ClassId;
            model.ClassName = ClassName;
            model.ClassList = ClassList;
            model.ClassPre = ClassPre;
            model.ClassSd = ClassSd;
            // A failed save is reported in an alert, and the list is rebound either way.
            try
            {
                new Solsabex_Class().ClassSave(model);
                ClientJs.Show(this, "栏目保存成功!");
            }
            catch
            {
                ClientJs.Show(this, "栏目保存操作失败!");
            }
            //情空文本框
            txtClassName.Text = "";
            BindData();
        }
        /// <summary>
        /// 绑定列表事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void rptMenuList_ItemDataBound(object sender, RepeaterItemEventArgs e)
        {
            // Header, footer and separator items have no data row, so only item and alternating
            // item rows are filled.
            if (e.Item.ItemType == ListItemType.AlternatingItem || e.Item.ItemType == ListItemType.Item)
            {
                Literal LitFirst = (Literal)e.Item.FindControl("LitFirst");
                Label ClassName = (Label)e.Item.FindControl("ClassName");
                DropDownList contenttemp = (DropDownList)e.Item.FindControl("contenttemp");
                LinkButton btnshow = (LinkButton)e.Item.FindControl("btnshow");

                DropDownList txtType = (DropDownList)e.Item.FindControl("txtType");
                // In this format, {0} is the span width in pixels, {1} the spacer image and {2}
                // the file image.
                string liststyle = "<span style=width:{0}px;text-align:right;display:inline-block;>{1}{2}</span>";
                string openfolder = "<img src=images/openfolder.gif align=absmiddle />";
                string filepic = "<img src=images/file.jpg align=absmiddle />";
                string spacer = "<img src=images/t.gif align=absmiddle />";

                DataRowView drv = (DataRowView)e.Item.DataItem;
                // Depth drives both the bold root style and the indentation: a depth-3 class gets
                // a right-aligned span 60 pixels wide (3 × 20) holding the spacer and file images,
                // while roots get the open folder image.
                int ClassSd = Convert.ToInt32(drv["ClassSd"]);
                //判断是否显示
                if (Convert.ToByte(drv["ClassShow"]) == 1)
                {
                    // ClassShow 1 marks a visible class, so the button offers the opposite action.
                    btnshow.Text = "隐藏";
                }
                else
                {
                    btnshow.Text = "显示";
                }
                if (ClassSd == 1)
                {
                    ClassName.Font.Bold = true;
                    LitFirst.Text = openfolder;
                }
                else
                {
                    //得出缩进样式以区分分类级别,增加图片
                    LitFirst.Text = string.Format(liststyle, (ClassSd * 20), spacer, filepic);
                }
                string ConfigPath = ConfigHelper.GetConfigString("TemplatePath");//获取模板路径
                string ConfigFileExt = ConfigHelper.GetConfigString("TemplateFileExt");//获取模板扩展名
                // The template folder is set as the Fso root and listed again for each bound row,
                // so every row's two dropdowns get the same file list.
                Fso.SetRootPath(HttpContext.Current.Server.MapPath(ConfigPath));
                List<FsoItem> items = Fso.GetItems(Fso.GetRootPath());
                foreach (FsoItem item in items)
                {
                    // Files whose names start with "_" are left out, such as the _404 template
                    // that the error page reads from the same folder.
                    if (item.Name.Substring(0, 1) != "_")
                    {
                        // The item value is the file name shortened by the configured extension's
                        // length; "list.html" with extension ".html" gives "list". Every listed
                        // name must end with that extension.
                        txtType.Items.Add(new ListItem(item.Name, item.Name.Substring(0, item.Name.Length - ConfigFileExt.Length)));
                        contenttemp.Items.Add(new ListItem(item.Name, item.Name.Substring(0, item.Name.Length - ConfigFileExt.Length)));
                    }
                }
                // Stored template names are matched by value; a name with no matching file leaves
                // the dropdown on its first entry, and any exception while selecting is ignored.
                try
                {
                    ListItem classtemp = txtType.Items.FindByValue(drv["ClassTemp"].ToString());
                    ListItem contentitem = contenttemp.Items.FindByValue(drv["ContentTemp"].ToString());
                    if (classtemp != null) classtemp.Selected = true;
                    if (contentitem != null) contentitem.Selected = true;

                }
                catch
                {

                }
            }
        }
        /// <summary>
        /// 设置命令
        /// </summary>
        /// <param name="source"></param>
        /// <param name="e"></param>
        protected void rptMenuList_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            HiddenField txtClassId = (HiddenField)e.Item.FindControl("txtClassId");
            HiddenField txtIsShow = (HiddenField)e.Item.FindControl("txtIsShow");
            Label ClassName = (Label)e.Item.FindControl("ClassName");
            Solsabex_Class bll = new Solsabex_Class();
            // Command names are compared in lower case, so their casing in the markup does not
            // matter.
            switch (e.CommandName.ToLower())
            {
                case "btnedit":
                    {
                        txtClassName.Text = ClassName.Text.Trim();
                        HidClassId.Value = txtClassId.Value.Trim();
                        // Setting SelectedValue throws if the parent id returned by GetPreClassId
                        // is not among the dropdown items.
                        DdlMenu.SelectedValue = (bll.GetPreClassId(txtClassId.Value.Trim())).Trim();

                        btnAdd.Visible = false;
                        btnEdit.Visible = true;
                        // Returning without BindData keeps the filled form and the swapped buttons
                        // as they are.
                        return;
                    }
                case "btnshow":
                    {
                        // The row's current show flag is passed to IsShow as it stands; the rebind
                        // then shows the new state.
                        bll.IsShow(txtClassId.Value, Convert.ToByte(txtIsShow.Value));
                        BindData();
                        return;
                    }
                case "btndelete":
                    {
                        try
                        {
                            // Deletion is refused while any class names this id as its parent;
                            // single quotes in the id are doubled before it goes into the
                            // condition.
                            DataSet ds1 = bll.GetPreFirst(0, " classpre='" + txtClassId.Value.Replace("'", "''") + "'");
                            if (ds1.Tables[0].Rows.Count > 0)
                            {
                                ClientJs.Show(this, "删除操作失败，该类下面有子类，请先册除子类!");
                                return;
                            }
                            //记录是否存在
                            DataSet ds2 = new Solsabex_Content().QueryClassId(Convert.ToInt32(txtClassId.Value));
                            // Deletion is also refused while any content still belongs to the
                            // class.
                            if (ds2.Tables[0].Rows.Count > 0)
                            {
                                ClientJs.Show(this, "删除操作失败，该类下面有内容，请先册除内容!");
                                return;
                            }
                            bll.Delete(txtClassId.Value);
                        }
                        catch
                        {
                            ClientJs.Show(this, "删除操作失败，请与管理员联系!");
                        }
                        // Only a delete attempt reaches the rebind below; refusals return early,
                        // while an exception shows its alert and still rebinds.
                        break;
                    }
                default:
                    // Unknown command names change nothing and skip the rebind.
                    return;
            }
            BindData();
        }
        protected void BtnSave_Click(object sender, EventArgs e)
        {
            // Set to false by any row whose update throws; the remaining rows are still processed.
            bool saved = true;
            foreach (RepeaterItem ri in rptMenuList.Items)
            {
                HiddenField txtClassId = (HiddenField)ri.FindControl("txtClassId");
                TextBox txtOrder = (TextBox)ri.FindControl("txtOrder");
                DropDownList contenttemp = (DropDownList)ri.FindControl("contenttemp");
                DropDownList txtType = (DropDownList)ri.FindControl("txtType");
                Solsabex_Class bll = new Solsabex_Class();
                // The three updates run in order, so if the order update fails, e.g. on
                // non-numeric text in txtOrder, that row's templates are not updated, while
                // updates already made stay.
                try
                {
                    //修改顺序
                    bll.UpdateClassOrder(txtClassId.Value.Trim(), Convert.ToInt32(txtOrder.Text));
                    //修改模版
                    bll.UpdateClassTemp(txtClassId.Value.Trim(), txtType.Text);
                    bll.UpdateContentTemp(txtClassId.Value.Trim(), contenttemp.Text.Trim());

                }
                catch
                {
                    saved = false;
                    continue;
                }
            }
            // One summary alert covers all rows and reports either full success or partial
            // failure.
            ClientJs.Show(this, saved ? "所有设定的栏目顺序/自定义模板都已保存成功!" : "部分栏目顺序/自定义模板保存失败!");
            BindData();
        }
    }
}
