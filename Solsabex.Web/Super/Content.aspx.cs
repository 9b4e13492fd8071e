/*
 * Back-office form that creates or edits one content record. A first visit with an id loads the
 * record through showcontent and keeps only the edit button. Without an id, it offers an empty
 * form with the class list and today's date. Both click handlers first store an optional uploaded
 * picture, then copy every field into the shared model and add or update it. They HTML-encode the
 * two editor fields, which showcontent decodes again on the way back in.
 */
using System;
using System.Data;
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
    public class Content : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm form1;
        protected TextBox MainTitle;
        protected DropDownList DdlMenu;
        protected TextBox Keyword;
        protected TextBox Description;
        protected TextBox SubTitle;
        protected TextBox RedirectUrl;
        protected FredCK.FCKeditorV2.FCKeditor Introduction;
        protected FredCK.FCKeditorV2.FCKeditor FckContent;
        protected TextBox BigPic;
        protected FileUpload FileUpload1;
        protected TextBox Hits;
        protected CheckBox IsRecommend;
        protected CheckBox IsShow;
        protected TextBox Author;
        protected TextBox PostTime;
        protected Button AddContent;
        protected Button EditContent;

        /// <summary>
        /// This model is shared by showcontent and the click handlers. On a postback it starts as a
        /// fresh instance, so the handlers set every field they save themselves.
        /// </summary>
        private Solsabex.Model.Solsabex_Content model = new Solsabex.Model.Solsabex_Content();
        private Solsabex.BLL.Solsabex_Content bll = new Solsabex.BLL.Solsabex_Content();
        protected void Page_Load(object sender, EventArgs e)
        {
            ClientJs.CheckLoginRoot(this);  
            if (!IsPostBack)
            {
                string id = Request.Params["id"];
                // An empty id is treated like a missing one and opens the add form.
                if (id != null && id != "")     //修改显示
                {
                    if (!bll.Exists(int.Parse(id)))
                    {
                        ClientJs.ShowAndRedirect(this, "该记录不存在!", "Content.aspx");
                    }

                    try
                    {
                        EditContent.Attributes.Add("onclick", "return CheckAddContent()");
                        AddContent.Visible = false;//invalidate the AddContent button before Postback
                        showcontent(Convert.ToInt32(id));
                    }
                    catch (Exception ex)
                    {
                        ClientJs.Show(this, "出错原因：" + ex.Message);
                    }
                }
                else          //添加内容
                {
                    // Passing 0 leaves the placeholder entry selected unless some class has id 0.
                    DdlMenu_bind(0);
                    AddContent.Attributes.Add("onclick", "return CheckAddContent()");
                    EditContent.Visible = false;
                    PostTime.Text = DateTime.Now.ToString("yyyy-MM-dd");
                }
            }
        }

        /// <summary>
        /// 显示文章信息
        /// </summary>
        private void showcontent(int id)
        {
            model = bll.GetModel(id);
            // Binding with the record's ClassId selects that class in the dropdown before the
            // fields are filled.
            DdlMenu_bind(model.ClassId);


            MainTitle.Text = model.Title;
            SubTitle.Text = model.SubTitle;
            Keyword.Text = model.Keyword;
            // The click handlers store both editor fields HTML-encoded, so they are decoded here
            // before the editors show them.
            Introduction.Value =FormatInput.HtmlDecode(model.Introduction);
            Description.Text = model.Description;
            FckContent.Value = FormatInput.HtmlDecode(model.Content);
            Author.Text = model.Author;
            Hits.Text = model.Hits.ToString();
            // Flags are stored as 1 or 0, and any other stored value shows as unchecked.
            IsRecommend.Checked = model.IsRecommend == 1;
            IsShow.Checked = model.IsShow == 1;
            BigPic.Text = model.BigPic;
            RedirectUrl.Text = model.RedirectUrl;
            PostTime.Text = model.PostTime.ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// Rebuilds the class dropdown from the full class list. Each entry is indented by its
        /// ClassSd depth, and the entry whose ClassId equals classid is selected.
        /// </summary>
        private void DdlMenu_bind(int classid)  //当前类
        {
            // This local bll is the class business object and hides the content bll field inside
            // this method.
            Solsabex.BLL.Solsabex_Class bll = new Solsabex.BLL.Solsabex_Class();
            DataSet ds = bll.GetList(null);
            DdlMenu.Items.Clear();
            // The placeholder's empty value is what the click handlers turn into ClassId 0.
            DdlMenu.Items.Add(new ListItem("请选择所属分类", ""));
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                int classsd = Convert.ToInt32(dr["ClassSd"]);
                string classid_list = dr["ClassId"].ToString().Trim();
                string classname_list = dr["ClassName"].ToString().Trim();
                // Depth 1 entries are top level and shown as they are. Deeper entries get the tree
                // marker plus a prefix that StringOfChar builds from depth minus one and a
                // full-width space, so depth 3 uses a count of 2.
                if (classsd == 1)
                {
                    DdlMenu.Items.Add(new ListItem(classname_list, classid_list));
                }
                else
                {
                    classname_list = "├ " + classname_list;
                    classname_list = FormatInput.StringOfChar(classsd - 1, "　") + classname_list;
                    DdlMenu.Items.Add(new ListItem(classname_list, classid_list));
                }

                if (classid == int.Parse(classid_list))
                {
                    // FindByValue returns the first item with this value, so if two rows share a
                    // ClassId the earlier entry is the one selected.
                    DdlMenu.Items.FindByValue(classid_list).Selected = true;
                }   
            }
        }
        // 添加文章信息
        protected void AddContent_Click(object sender, EventArgs e)
        {
            //内容写入数据库
            if (FileUpload1.HasFile)
            {
                // The upload runs first because a successful UploadBigPic writes the new file name
                // into BigPic, which is copied into the model below. A failed upload only shows a
                // message, and the record is still saved with whatever BigPic holds.
                if (UploadBigPic())
                {
                }
                else
                {
                    ClientJs.Show(this, "图片上传失败！");
                }
            }


            model.ClassId = (DdlMenu.SelectedValue != "") ? int.Parse(DdlMenu.SelectedValue) : 0;
            model.Title = MainTitle.Text;
            model.SubTitle = SubTitle.Text;
            model.Keyword = Keyword.Text;
            model.Description = Description.Text;
            // Introduction is trimmed but the main content is not. Both are HTML-encoded before
            // storage and decoded again in showcontent.
            model.Introduction = FormatInput.HtmlEncode(Introduction.Value.Trim());
            model.Content = FormatInput.HtmlEncode(FckContent.Value);
            model.Author = Author.Text;
            // Text that PageValidate does not accept as an integer stores 0 hits.
            model.Hits = PageValidate.IsInteger(Hits.Text) ? int.Parse(Hits.Text.Trim()) : 0;
            model.BigPic = BigPic.Text;           
            model.RedirectUrl = RedirectUrl.Text;
            model.IsRecommend = (byte)(IsRecommend.Checked ? 1 : 0);
            model.IsShow = (byte)(IsShow.Checked ? 1 : 0);
            // Page_Load and showcontent fill the date box as yyyy-MM-dd, and it is parsed back
            // into a DateTime here.
            model.PostTime = Convert.ToDateTime(PostTime.Text);
            try
            {
                bll.Add(model);
                Response.Redirect("ListContent.aspx");
            }
            catch
            {
                ClientJs.Show(this, "内容添加失败！");
            }
        }

        //编辑文章信息
        protected void EditContent_Click(object sender, EventArgs e)
        {
            //内容写入数据库
            if (FileUpload1.HasFile)
            {
                if (UploadBigPic())
                {
                }
                else
                {
                    ClientJs.Show(this, "图片上传失败！");
                }
            }

            // The record to update is named by the Id query value, and Convert.ToInt32 gives 0
            // when it is missing.
            model.ID = Convert.ToInt32(Request.QueryString["Id"]);
            model.ClassId = (DdlMenu.SelectedValue != "") ? int.Parse(DdlMenu.SelectedValue) : 0;
            model.Title = MainTitle.Text;
            model.SubTitle = SubTitle.Text;
            model.Keyword = Keyword.Text;
            model.Description = Description.Text;
            model.Introduction = FormatInput.HtmlEncode(Introduction.Value.Trim());
            model.Content = FormatInput.HtmlEncode(FckContent.Value);
            model.Author = Author.Text;
            model.Hits = PageValidate.IsInteger(Hits.Text) ? int.Parse(Hits.Text.Trim()) : 0;
            model.BigPic = BigPic.Text;           
            model.RedirectUrl = RedirectUrl.Text;
            model.IsRecommend = (byte)(IsRecommend.Checked ? 1 : 0);
            model.IsShow = (byte)(IsShow.Checked ? 1 : 0);
            model.PostTime = Convert.ToDateTime(PostTime.Text);
            try
            {
                bll.Update(model);                
                // Returns to the list with the same search key, class and page the editor was
                // opened from.
                backurl();
            }
            catch
            {
                ClientJs.Show(this, "内容修改失败！");
            }

        }

        /// <summary>
        /// 返回至列表
        /// </summary>
        protected void backurl()
        {
            // Key is URL-encoded, while ClassId and Page are passed as they arrived. For Key "a
            // b", ClassId 3 and Page 2, the target is ListContent.Aspx?Key=a+b&ClassId=3&Page=2.
            Response.Redirect("ListContent.Aspx?Key=" + Server.UrlEncode(Request["Key"]) + "&ClassId=" + Request["ClassId"] + "&Page=" + Request["Page"]);
        }
        /// <summary>
        /// 图片上传所用方法
        /// </summary>
        protected bool UploadBigPic()
        {
            // Returns true only when all of these hold: a file was posted, its content type and
            // its lower-cased extension both belong to the accepted image kinds, the generated
            // name is not already taken, and saving plus thumbnailing finish without an exception.
            if (FileUpload1.HasFile)
            {
                string contenttype = FileUpload1.PostedFile.ContentType;  //文件类型
                string extension = System.IO.Path.GetExtension(FileUpload1.PostedFile.FileName).ToLower();  //扩展名
                // Both checks must pass, so a .jpg reported as image/png is refused, and so is a
                // gif content type on a .txt name.
                if ((contenttype == "image/bmp" || contenttype == "image/gif" || contenttype == "image/pjpeg" || contenttype == "image/jpeg")
                    && (extension == ".bmp" || extension == ".gif" || extension == ".jpg" || extension == ".jpeg"))
                {
                    string path = FileUpload1.PostedFile.FileName;  //完整路径获得
                    System.IO.FileInfo file = new System.IO.FileInfo(path);
                    // The stored name is a generated code plus the original extension in its
                    // original case, so photo.JPG is saved under the code with .JPG.
                    string fileName = FormatInput.GetRamCode() + System.IO.Path.GetExtension(file.Name);
                    string pic = fileName; //文件名

                    string pic2 = "s_" + fileName;  //缩略图文件名


                    string filepath = Server.MapPath("~/UpLoad/image/" + pic);
                    // The thumbnail uses the same name prefixed with s_ and is written to the _s
                    // subfolder.
                    string filepath2 = Server.MapPath("~/UpLoad/image/_s/" + pic2);
                    if (!System.IO.File.Exists(filepath))//如果文件不存在
                    {
                        try
                        {
                            FileUpload1.SaveAs(filepath);           //上传文件
                            // BigPic is set before the thumbnail is made. If MakeThumbnail throws,
                            // the method returns false while the full image stays saved and BigPic
                            // already names it.
                            BigPic.Text = pic;           //完整路径中的文件名及扩展名

                            //制作缩略图
                            UploadImages.MakeThumbnail(filepath, filepath2, 160, 118, "Cut");
                            return true;
                        }
                        catch
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

        }
    }
}
