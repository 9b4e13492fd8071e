namespace Solsabex.Web.Super
{
    public partial class SwitchFrame
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
