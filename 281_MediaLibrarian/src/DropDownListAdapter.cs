/*
 * Overrides DefaultCssClass so that this adapter reports "styledcombo" as its default CSS class.
 */
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class DropDownListAdapter : DefaultCssControlBaseAdapter
{
    public override string DefaultCssClass
    {
        get
        {
            return "styledcombo";
        }
    }

}
