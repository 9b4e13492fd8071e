/*
 * Answers small AJAX requests chosen by the Act parameter with short plain-text replies. "getHits"
 * returns an article's hit count and raises it only on the first view recorded in a cookie named
 * after the client IP, which holds the ids already viewed. "Server" checks the session captcha and
 * stores a feedback message. Unknown, missing or invalid requests get "0", and replies are marked
 * non-cacheable so repeated calls reach the server.
 */
using System;
using System.Data;
using Solsabex.Common;
using Solsabex.BLL;
using Solsabex.Model;

namespace Solsabex.Web
{
    /// <summary>
    /// 用于Ajax页面之间的通讯
    /// </summary>
    public class Ajax : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
            string action = Request.Params["Act"];
            if (action != null)
            {
                switch (action)
                {
                    case "getHits":
                        string id = Request.Params["Id"];//获取传送的ID 
                        if (PageValidate.IsInt(id))//判断提交过来的数值类型是否有效
                        {
                            string ip = PageRequest.GetIP();
                            GetCookies cookies = new GetCookies();
                            string viewedids = cookies.GetCookie(ip);
                            if (viewedids == null)
                            {
                                viewedids = "";
                            }
                            // Both sides are wrapped in commas so only whole ids match: with
                            // viewedids "3,17," the search for ",17," in ",3,17," finds position
                            // 2, while id 7 searches for ",7," and gets -1, so 7 is not mistaken
                            // for part of 17.
                            int findid = ("," + viewedids).LastIndexOf("," + id + ",");
                            int hits= 0;
                            // Any failure in the lookup is swallowed and leaves hits at 0, so a
                            // missing row is reported as zero rather than as an error.
                            try
                            {
                                Solsabex.BLL.Solsabex_Content bll = new Solsabex.BLL.Solsabex_Content();    //数据访问实类
                                DataSet ds = bll.GetClassId(int.Parse(id));//以ID值查询数据库，ID值为整形
                                if (ds.Tables[0].Rows.Count > 0)//返回记录总数并判断
                                {
                                    DataRow dr = ds.Tables[0].Rows[0];  
                                    hits = (int)dr["Hits"];//获取点击数
                                }
                            }
                            catch
                            {
                            }
                            // Only a first view from this IP updates the count; the id is added to
                            // the cookie even when gethits fails, because gethits handles its own
                            // errors.
                            if (findid==-1)//判断本IP是否已访问过该ID
                            {
                                gethits(int.Parse(id), hits);//调用点击数处理方法
                                viewedids += id + ","; //ID值以,分隔
                                cookies.SaveCookie(ip, viewedids, 24);
                            }
                            else
                            {
                                // Repeat views just echo the stored count without changing it.
                                Response.Write(hits);
                            }
                        }
                        else
                        {//状态为0：数值类型无效
                            Response.Write("0");
                        }
                        break;
                    case "Server":
                        addServer();break;
                    default:
                        Response.Write("0");break;
                }
            }
            else
            {//状态为0：返回的类型无效
                Response.Write("0");
            }
        }
         /// <summary>
         /// Passes the count read before the update to UpdateHits and replies with that value plus
         /// one, e.g. a stored 41 is answered with "42"; any exception yields "0".
         /// </summary>
         private void gethits(int id, int hits)//调用点击数处理方法
        {
            try
            {
                Solsabex.BLL.Solsabex_Content bll = new Solsabex.BLL.Solsabex_Content();//数据访问实类
                bll.UpdateHits(id, hits);//调用点击数处理方法
                Response.Write((hits+1).ToString());//状态为1:点击数更新成功
            }
            catch
            {
                Response.Write("0");//状态为0：操作失败
            }
        }

         private void addServer()
         {
             // The captcha comparison ignores case; with no code in the session the reply is
             // "codeerr".
             if (GetSession.Get("CheckCode") == null || Request.Params["imgCode"].ToLower() != GetSession.Get("CheckCode").ToLower())
             {
                 Response.Write("codeerr");//验证码错误
                 
             }
             else
             {
                 // The code is removed before saving, so one captcha allows a single attempt even
                 // when the save then fails.
                 GetSession.Del("CheckCode");//验证码只用一次
                 try
                 {
                     Solsabex.BLL.Solsabex_Feedback bll = new Solsabex.BLL.Solsabex_Feedback();
                     Solsabex.Model.Solsabex_Feedback model = new Solsabex.Model.Solsabex_Feedback();

                     // Free-text fields are URL-decoded then HTML-decoded; Subject is only
                     // URL-decoded, and the contact numbers are stored as sent.
                     model.Customer =FormatInput.HtmlDecode (FormatInput.URLDecode( Request.Params["Customer"]));
                     model.Company = FormatInput.HtmlDecode(FormatInput.URLDecode(Request.Params["Company"]));
                     model.Address = FormatInput.HtmlDecode(FormatInput.URLDecode(Request.Params["Address"]));
                     model.Zip = Request.Params["Zip"];
                     model.Phone = Request.Params["Phone"];
                     model.Mobile = Request.Params["Mobile"] ;
                     model.Fax = Request.Params["Fax"];
                     model.Subject =FormatInput.URLDecode( Request.Params["Subject"] );
                     model.Content = FormatInput.HtmlDecode(FormatInput.URLDecode(Request.Params["Content"]));
                     bll.Add(model);
                     Response.Write("ok");//添加成功
                 }
                 catch
                 {
                     // Any exception while building or adding the record is reported as
                     // "contenterr".
                     Response.Write("contenterr");
                 }
             }
         } 
    }
}
