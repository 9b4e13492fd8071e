/*
 * Paged admin list of feedback entries with keyword search and deletion. Page_Load reads the page
 * number and keyword from the URL. Repeater_Feed_Bind turns them into a zero-based page index and
 * binds eight rows. Search and both delete paths never rebind directly. They go through ReUrl,
 * which recounts the pages and redirects, so the URL always carries the state.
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
    public class ListFeedBack : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox Key;
        protected Button Button_Search;
        protected Repeater Repeater_Feed;
        protected Button btnDel;

        #region 属性定义
        private int _pages;
        private int _pagesize;
        private string _currentpages;
        private string _keywords;
        private string _where;
        private Solsabex.BLL.Solsabex_Feedback bll = new Solsabex.BLL.Solsabex_Feedback();


        public int pages
        {
            get { return this._pages; }
            set { this._pages = value; }
        }
        public int pagesize
        {
            get { return this._pagesize; }
            set { this._pagesize = value; }
        }
        public string currentpages
        {
            get { return this._currentpages; }
            set { this._currentpages = value; }
        }
        public string keywords
        {
            get { return this._keywords; }
            set { this._keywords = value; }
        }
        public string where
        {
            get { return this._where; }
            set { this._where = value; }
        }
        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            ClientJs.CheckLoginRoot(this);    
            currentpages = (Request["Page"] != null) ? Request["Page"] : "1";
            keywords = Request["Key"];

            // The page size is fixed at 8 for both counting and fetching.
            pagesize = 8;
            if (!IsPostBack) Repeater_Feed_Bind();    
        }

        #region Repeater_Feed_Bind
        protected void Repeater_Feed_Bind()
        {
            int pageindex = 0;
            int page = 0;
            Int32.TryParse(currentpages, out page);
            // Page numbers in the URL are 1-based. A missing, non-numeric or zero page leaves
            // index 0, and page 3 becomes index 2.
            if (page != 0) pageindex = page - 1;
            // CountPageNum must run first because it sets where, which GetList uses.
            CountPageNum();
            Repeater_Feed.DataSource = bll.GetList(where, pagesize, pageindex);
            Repeater_Feed.DataBind();
        }
        #endregion

        #region 统计总页数CountPageNum()方法
        protected void CountPageNum()
        {
            where = (keywords != "" && keywords != null) ? keywords : "";
            int recordcount = bll.GetCount(where);
            int pagecount = recordcount / pagesize;
            // The page count rounds up: 16 records give 2 pages, 17 give 3, and none give 0.
            pages = (recordcount % pagesize == 0) ? pagecount : pagecount + 1;
        }
        #endregion

        #region  查询  Search(sender As Object, e As System.EventArgs)
        protected void Search(object sender, EventArgs e)
        {
            keywords = Key.Text.Trim();//获取查询字符
            // A new search always starts at page 1.
            currentpages = "1";
            ReUrl();
        }
        #endregion

        #region 删除选中  btnDel_Click
        protected void btnDel_Click(object sender, EventArgs e)
        {
            foreach (RepeaterItem item in Repeater_Feed.Items)
                if (((CheckBox)item.FindControl("CheckBox1")).Checked)
                    bll.Delete(int.Parse(((HiddenField)item.FindControl("hidFeedID")).Value.Trim()));
            ReUrl();
        }
        #endregion

        #region 删除委托  Repeater_Feed_ItemCommand
        protected void Repeater_Feed_ItemCommand(object source, RepeaterCommandEventArgs e)
        {
            string ID = e.CommandArgument.ToString();//接收传递的参数             
            switch (e.CommandName)
            {
                // Only the lbtDelete command does anything, and its argument is the row id.
                case "lbtDelete":
                    bll.Delete(int.Parse(ID));
                    ReUrl();
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region viewmes


        protected string viewmes(int id)
        {
            Solsabex.Model.Solsabex_Feedback model = bll.GetModel(id);
            StringBuilder str = new StringBuilder();
            str.Append("申请类型：" + model.Subject + "<br>");
            // Customer, company, address and content pass through ClearHtml, while subject and the
            // phone, fax and zip fields are appended as stored.
            str.Append("客户：" + FormatInput.ClearHtml(model.Customer) + "  ");
            str.Append("公司：" + FormatInput.ClearHtml(model.Company) + "  ");
            str.Append("地址：" + FormatInput.ClearHtml(model.Address) + "<br>");
            str.Append("申请说明：" + FormatInput.ClearHtml(model.Content) + "<br>");
            str.Append("传真：" + model.Fax + "  ");
            str.Append("手机：" + model.Mobile + "  ");
            str.Append("电话：" + model.Phone + "  ");
            str.Append("邮编：" + model.Zip + "  ");

            return str.ToString();
        }
        #endregion

        #region 公共的方法

        /// <summary>
        /// 重定向返回地址
        /// </summary>
        protected void ReUrl()
        {
            // Pages are recounted after deletions so the redirect does not point past the last
            // page.
            CountPageNum();
            int cPage = int.Parse(currentpages);
            // This steps back one page only. On page 3 of 3, deleting that page's last rows leaves
            // 2 pages, so the redirect goes to page 2. With no records left, pages is 0 and page 1
            // drops to 0, which is then reset to 1.
            if (cPage > pages)
            {
                currentpages = (cPage - 1).ToString();
            }
            if (currentpages == "0")
            {
                currentpages = "1";
            }

            StringBuilder str = new StringBuilder();
            str.Append("ListFeedBack.aspx?");
            // Key is added only when a keyword is set, giving for example
            // ListFeedBack.aspx?Key=abc&Page=2.
            if (keywords != "" && keywords != null) str.Append("Key=" + Server.UrlEncode(keywords) + "&");
            str.Append("Page=" + currentpages);
            Response.Redirect(str.ToString());
        }
        #endregion
    }
}
