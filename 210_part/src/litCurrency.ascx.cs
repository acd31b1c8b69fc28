/*
 * Shows the current culture's currency symbol in a literal, setting it once during initialization
 * so it is in place before the page loads.
 */
using System;
using System.Web;
using System.Globalization;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public partial class Controls_litCurrency : System.Web.UI.UserControl
{
    protected override void OnInit(EventArgs e)
{
        base.OnInit(e);

        // Reads the request thread's culture at init time, so an en-US culture yields "$".
        litCurrency.Text = CultureInfo.CurrentCulture.NumberFormat.CurrencySymbol;
    }
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
