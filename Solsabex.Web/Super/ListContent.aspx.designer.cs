namespace Solsabex.Web.Super
{
    public partial class ListContent
    {
        protected global::System.Web.UI.HtmlControls.HtmlHead Head1;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList DdlMenu;
        protected global::System.Web.UI.WebControls.TextBox Key;
        protected global::System.Web.UI.WebControls.Button Button_Search;
        protected global::System.Web.UI.WebControls.Repeater Repeater_Content;
        protected global::System.Web.UI.WebControls.Button btnDel;
    }
}
