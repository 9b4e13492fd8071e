/*
 * Lists administrator accounts eight to a page, searchable by a keyword matched against adminname,
 * with single and bulk delete that refuse the account whose id matches the session's AdminId.
 * Page_Load reads Key and Page, CountPageNum builds the where clause and page count, and
 * Repeater_ListUser_Bind loads the page. ReUrl recounts, keeps the page number in range and
 * redirects to the target it is given with Key and Page appended; an EditId request uses it to
 * pass the list state on to EditUser.aspx.
 */
using System;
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
    public partial class ListUser : System.Web.UI.Page
    {
        Solsabex_Admin bll = new Solsabex_Admin();
        /// <summary>
        /// 总页数
        /// </summary>
        private int _pages;
        /// <summary>
        /// 总页数
        /// </summary>
        public int pages
        {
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
            //每页显示记录数
            pagesize = 8;
            if (!IsPostBack)
                Repeater_ListUser_Bind();
            // This check runs on every request, postbacks included; EditId=3 on page 2 redirects
            // to EditUser.aspx?EditId=3&Page=2.
            if (Request["EditId"] != null)
            {
                ReUrl("EditUser.aspx?EditId=" + Request["EditId"] + "&");
            }

        }

        protected void Repeater_ListUser_Bind()
        {

            //开始取得要显示的记录集
            int pageindex = 0;
            int page = 0;
            // A zero or non-numeric Page gives the first page.
            int.TryParse(currentpages, out page);
            if (page != 0)
                pageindex = page - 1;
            CountPageNum();
            Repeater_ListUser.DataSource = bll.GetList(where, pagesize, pageindex);
            Repeater_ListUser.DataBind();
        }
        protected void CountPageNum()
        {
            // Quotes are doubled before the keyword enters the like pattern; no keyword means no
            // clause, and every account is counted.
            string sqlkeywords = keywords != null ? keywords.Replace("'", "''") : null;
            where = (sqlkeywords != "" && sqlkeywords != null) ? " where adminname like '%" + sqlkeywords + "%'" : "";
            int recordcount = bll.GetCount(where);
            int pagecount = recordcount / pagesize;
            // The page count rounds up: 17 accounts give 2 full pages plus one more, so 3.
            pages = (recordcount % pagesize == 0) ? (pagecount) : (pagecount + 1);
        }
        protected void Search(object sender, EventArgs e)
        {
            keywords = FormatInput.NoSql(Key.Text.Trim());
            currentpages = "1";
            ReUrl("ListUser.aspx?");
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            // Counts checked rows that were skipped because they belong to the logged-in account.
            int inusecount = 0;
            int AdminID;
            foreach (RepeaterItem item in this.Repeater_ListUser.Items)
            {
                //取出要删除的Id
                if (((CheckBox)item.FindControl("CheckBox1")).Checked)
                {
                    AdminID = int.Parse(((HiddenField)item.FindControl("hidAdminID")).Value.Trim());
                    // The parsed id is turned back into a string for the session comparison, so
                    // "007" in the field becomes "7" and matches a session value of "7".
                    if (AdminID.ToString() != GetSession.Get("AdminId"))
                    {
                        bll.Delete(AdminID);
                    }
                    else
                    {
                        inusecount++;
                    }
                }
            }
            if (inusecount > 0)
            {
                // When any row was skipped, an alert gives the count and sends the browser back to
                // the list with the same Key and Page, without the page clamp that ReUrl applies.
                ClientJs.ShowAndRedirect(this, "有" + inusecount + "个不能删除帐号，因为此帐号正在使用中！", "ListUser.aspx?Key=" + Server.UrlEncode(keywords) + "&Page=" + currentpages);
            }
            else
            {
                ReUrl("ListUser.aspx?");
            }
        }
        protected void Repeater_ListUser_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            if (e.CommandName == "lbtDelete")
            {
                // Here the raw CommandArgument string is compared, not a parsed id as in
                // btnDel_Click.
                if (GetSession.Get("AdminId") != e.CommandArgument.ToString())
                {
                    bll.Delete(int.Parse(e.CommandArgument.ToString()));
                    ReUrl("ListUser.aspx?");
                }
                else
                {
                    // A refused delete does not redirect, so the alert appears over the current
                    // list.
                    ClientJs.Show(this, "你不能删除，因为此帐号正在使用中！");
                }
            }
        }
        protected void ReUrl(string mainurl)
        {//生成查询字符串
            CountPageNum();
            int cpageint = int.Parse(currentpages);
            // After deletes, a page past the end steps back by one, and page 0 becomes 1.
            if (cpageint > pages)
            {
                currentpages = (cpageint - 1).ToString();
            }
            if (currentpages == "0") { currentpages = "1"; }
            StringBuilder sb = new StringBuilder();
            sb.Append(mainurl);
            if (keywords != "" && keywords != null) sb.Append("Key=" + Server.UrlEncode(keywords) + "&");
            sb.Append("Page=" + currentpages);
            Response.Redirect(sb.ToString());
        }
    }
}
