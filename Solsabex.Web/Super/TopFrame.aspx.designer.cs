namespace Solsabex.Web.Super
{
    public partial class TopFrame
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
