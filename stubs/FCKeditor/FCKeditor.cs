// Stand-in for the FCKeditor.Net rich-text editor control (FredCK.FCKeditorV2), which NuGet does
// not serve: a plain multi-line text box whose Value is the posted text.
using System.Web.UI.WebControls;

namespace FredCK.FCKeditorV2
{
    public class FCKeditor : TextBox
    {
        public FCKeditor()
        {
            TextMode = TextBoxMode.MultiLine;
        }

        public string Value
        {
            get { return Text; }
            set { Text = value; }
        }
    }
}
