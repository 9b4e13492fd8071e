namespace Solsabex.Web.Super
{
    public partial class ListUser
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.TextBox Key;
        protected global::System.Web.UI.WebControls.Button Button_Search;
        protected global::System.Web.UI.WebControls.Repeater Repeater_ListUser;
        protected global::System.Web.UI.WebControls.Button btnDel;
    }
}
