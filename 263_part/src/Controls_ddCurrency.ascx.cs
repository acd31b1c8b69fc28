/*
 * Specializes EnumDropDownList for the Currency enum and overrides only its default value, taking
 * it from configuration.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

public class Controls_ddCurrency : EnumDropDownList<Currency>
{
    public override Currency DefaultValue
    {
        get
        {
            // The getter reads the setting on every access, since this control stores no copy of
            // it.
            return ConfigHelper.DefaultCurrency;
        }
    }
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
