namespace Solsabex.Web.Super
{
    public partial class ListClass
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.DropDownList DdlMenu;
        protected global::System.Web.UI.WebControls.HiddenField HidClassId;
        protected global::System.Web.UI.WebControls.TextBox txtClassName;
        protected global::System.Web.UI.WebControls.Button btnAdd;
        protected global::System.Web.UI.WebControls.Button btnEdit;
        protected global::System.Web.UI.WebControls.Repeater rptMenuList;
        protected global::System.Web.UI.WebControls.Button BtnSave;
    }
}
