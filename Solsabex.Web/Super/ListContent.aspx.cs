/*
 * Lists content items eight to a page for administrators, filtered by a title keyword and a class,
 * and lets them delete items, toggle the show and recommend flags and open an item for viewing.
 * The filter and page live in the query string (Key, ClassId, Page): Page_Load reads them into
 * properties, CountPageNum turns them into a SQL where clause and a page count, and
 * Repeater_Content_Bind loads the requested page. Handlers that change the filter or delete data
 * end in ReUrl, which recounts, pulls the page number back into range and redirects to a fresh
 * request for the list with the same filter.
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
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
    public partial class ListContent : System.Web.UI.Page
    {
        /// <summary>
        /// One business object serves the whole request for counts, paging, deletes and flag
        /// updates.
        /// </summary>
        Solsabex_Content bll = new Solsabex_Content();
        /// <summary>
        /// 总页数
        /// </summary>
        private int _pages;
        /// <summary>
        /// 总页数
        /// </summary>
        public int pages
        {
            // Filled by CountPageNum as the record count divided by pagesize, rounded up.
            set { _pages = value; }
            get { return _pages; }
        }
        /// <summary>
        /// 每页显示记录数
        /// </summary>
        private int _pagesize;
        /// <summary>
        /// 每页显示记录数
        /// </summary>
        public int pagesize
        {
            set { _pagesize = value; }
            get { return _pagesize; }
        }
        /// <summary>
        /// 当前页数
        /// </summary>
        private string _currentpages;
        /// <summary>
        /// 当前页数
        /// </summary>
        public string currentpages
        {
            set { _currentpages = value; }
            get { return _currentpages; }
        }
        /// <summary>
        /// 查询关键字
        /// </summary>
        private string _keywords;
        /// <summary>
        /// 查询关键字
        /// </summary>
        public string keywords
        {
            set { _keywords = value; }
            get { return _keywords; }
        }
        /// <summary>
        /// 栏目Id
        /// </summary>
        private int _classid;
        /// <summary>
        /// 栏目Id
        /// </summary>
        public int classid
        {
            set { _classid = value; }
            get { return _classid; }
        }
        /// <summary>
        /// 查询条件
        /// </summary>
        private string _where;
        /// <summary>
        /// 查询条件
        /// </summary>
        public string where
        {
            set { _where = value; }
            get { return _where; }
        }
        protected void Page_Load(object sender, EventArgs e)
        {
            //判断是否登录
            ClientJs.CheckLoginRoot(this);
            //取得查询参数
            currentpages = Request["Page"] != null ? Request["Page"] : "1";
            keywords = Request["Key"];
            // A ClassId that is not an integer makes Convert.ToInt32 throw; 0 means no class
            // filter.
            classid = Request["ClassId"] != null ? Convert.ToInt32(Request["ClassId"]) : 0;
            //每页显示记录数
            pagesize = 8;
            // pagesize must be set before binding, because CountPageNum divides by it.
            if (!IsPostBack)
            {
                //绑定栏目目录下拉框
                DdlMenu_bind(classid);
                //绑定
                Repeater_Content_Bind();
                int id = Convert.ToInt32(Request.QueryString["Id"]);
                if (Request.QueryString["Act"] == "show")
                {
                    // ReId carries the item's current flag: "1" becomes "0", and any other value,
                    // a missing one included, becomes "1".
                    string IsShow = Request.QueryString["ReId"] == "1" ? "0" : "1";
                    if (IsShow != null)
                    {
                        bll.IsShow(id, Convert.ToByte(IsShow));
                        // Binding has already run, so ReUrl's redirect reloads the list with the
                        // changed flag; the redirect also ends the request, so only one action
                        // runs.
                        ReUrl();
                    }
                }
                if (Request.QueryString["Act"] == "recommend")
                {
                    string IsRecommend = Request.QueryString["ReId"] == "1" ? "0" : "1";
                    if (IsRecommend != null)
                    {
                        bll.IsRecommend(id, Convert.ToByte(IsRecommend));
                        ReUrl();
                    }
                }

            }

        }
        /// <summary>
        /// 绑定栏目目列表下拉框
        /// </summary>
        /// <param name="classid"></param>
        private void DdlMenu_bind(int classid)
        {
            //绑定栏目列表
            DataSet ds = new Solsabex_Class().GetList(null);
            DdlMenu.Items.Clear();
            // The empty value stands for all classes; SelectedList and Search test for it.
            DdlMenu.Items.Add(new ListItem("所有分类", ""));
            ///构造缩进，增加CSS
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                int ClassSd = Convert.ToInt32(dr["ClassSd"]);
                string ClassId = dr["ClassID"].ToString().Trim();
                string ClassName = dr["ClassName"].ToString().Trim();
                //增加样式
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
                // The entry matching the current classid is preselected so the filter stays
                // visible after a redirect; int.Parse requires every ClassID to be numeric.
                if (classid == int.Parse(ClassId))
                {
                    DdlMenu.Items.FindByValue(ClassId).Selected = true;
                }

            }
        }
        /// <summary>
        /// 绑定内容目录
        /// </summary>
        protected void Repeater_Content_Bind()
        {
            //开始取得要显示的记录集
            int pageindex = 0;
            int page = 0;
            // A missing, non-numeric or zero Page gives page 0 and so the first page; Page=3 gives
            // zero-based index 2.
            int.TryParse(currentpages, out page);
            if (page != 0)
                pageindex = page - 1;
            // CountPageNum sets where, which GetList needs, so it must run first.
            CountPageNum();
            Repeater_Content.DataSource = bll.GetList(where, pagesize, pageindex);
            Repeater_Content.DataBind();
        }
        /// <summary>
        /// 计算页数
        /// </summary>
        protected void CountPageNum()
        {
            StringBuilder sb = new StringBuilder();
            // Keyword only filters on title, keyword plus class combines both, and class only
            // filters on classid; with neither, the clause is empty. Keyword "abc" with class 5
            // gives " where classid = 5  and  title like '%abc%'".
            if (keywords != "" && keywords != null && classid == 0)
            {
                sb.Append(" where title like '%" + keywords.Replace("'", "''") + "%'");
            }
            else if (keywords != "" && keywords != null && classid > 0)
            {
                sb.Append(" where classid = " + classid + " ");
                sb.Append(" and  title like '%" + keywords.Replace("'", "''") + "%'");
            }
            else if (classid > 0)
            {
                sb.Append(" where classid = " + classid);
            }
            else
            {
                where = "";
            }
            where = sb.ToString();
            // For 17 records and pagesize 8: 17 / 8 = 2 with remainder 1, so pages is 3; 16
            // records give exactly 2, and 0 records give 0.
            int recordcount = bll.GetCount(where);
            int pagecount = recordcount / pagesize;
            pages = (recordcount % pagesize == 0) ? (pagecount) : (pagecount + 1);
        }
        //绑定顶级栏目
        protected string ClassName(string id)
        {
            // Returns the trimmed class name for the id, or "暂无分类" when no row is found or the
            // lookup throws.
            try
            {
                DataSet ds = new Solsabex_Class().GetClassName(id);
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow dr = ds.Tables[0].Rows[0];
                    return dr["ClassName"].ToString().Trim();
                }
            }
            catch
            {
            }
            return "暂无分类";

        }
        //选定的时候
        protected void SelectedList(object sender, EventArgs e)
        {
            // An empty search box clears the keyword; otherwise the keyword read from the query
            // string is kept.
            if (Key.Text.Trim() == "") { keywords = ""; }
            if (DdlMenu.SelectedValue != "")
            {
                classid = Convert.ToInt32(DdlMenu.SelectedValue);
            }
            else
            {
                classid = 0;
            }
            // A new filter always starts from page 1.
            currentpages = "1";
            ReUrl();
        }

        protected void Search(object sender, EventArgs e)
        {
            keywords = FormatInput.NoSql(Key.Text.Trim());
            // When the all-classes entry is selected, classid keeps the value read from the query
            // string.
            if (DdlMenu.SelectedValue != "") classid = Convert.ToInt32(DdlMenu.SelectedValue);
            currentpages = "1";
            ReUrl();
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            // Each checked row is deleted by the id in its hidContentID field; a non-numeric value
            // makes int.Parse throw before later rows are reached.
            foreach (RepeaterItem item in this.Repeater_Content.Items)
                //取出要删除的新闻Id
                if (((CheckBox)item.FindControl("CheckBox1")).Checked)
                    bll.Delete(int.Parse(((HiddenField)item.FindControl("hidContentID")).Value.Trim()));
            ReUrl();
        }


        protected void Repeater_Content_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            string Id = e.CommandArgument.ToString();
            if (DdlMenu.SelectedValue != "") classid = Convert.ToInt32(DdlMenu.SelectedValue);
            switch (e.CommandName)
            {
                case "lbtDelete":
                    {
                        bll.Delete(int.Parse(Id));
                        ReUrl();
                        break;
                    }
                case "lbtView":
                    {
                        // The current keyword, class and page are passed to Content.aspx along
                        // with the item id.
                        Response.Redirect("Content.aspx?Id=" + Id + "&Key=" + Server.UrlEncode(keywords) + "&ClassId=" + classid + "&Page=" + currentpages);
                        break;
                    }
            }
        }

        protected void ReUrl()
        {//生成查询字符串
            // Recounting first makes pages reflect any delete just made.
            CountPageNum();
            int cpageint = int.Parse(currentpages);
            // The page steps back by one only: deleting the last item on page 3 of 17 records
            // leaves 16 records and 2 pages, so Page becomes 2.
            if (cpageint > pages)
            {
                currentpages = (cpageint - 1).ToString();
            }
            // With no records left, pages is 0 and page 1 drops to 0, which is reset to 1.
            if (currentpages == "0") { currentpages = "1"; }
            StringBuilder sb = new StringBuilder();
            sb.Append("ListContent.aspx?");
            // Only non-empty filters are added, and Page always comes last, so the URL never ends
            // in "&".
            if (keywords != "" && keywords != null) sb.Append("Key=" + Server.UrlEncode(keywords) + "&");
            if (classid > 0) sb.Append("ClassId=" + classid + "&");
            sb.Append("Page=" + currentpages);
            Response.Redirect(sb.ToString());
        }
    }
}
