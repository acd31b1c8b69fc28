/*
 * Wraps a Literal in a user control whose Text property takes a country value and displays its
 * translated form, and adds typed accessors for the profile and application instance.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;

namespace UserControls
{
    public class Controls_litCountry : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Literal litCountry;

        protected new ProfileCommon Profile
        {
            get { return (ProfileCommon)this.Context.Profile; }
        }
        protected new ASP.global_asax ApplicationInstance
        {
            get { return (ASP.global_asax)this.Context.ApplicationInstance; }
        }
        public string Text
        {
            // Reading returns the translated text held by the literal, not the value that was
            // assigned.
            get { return litCountry.Text; }
            set
            {
                // Clearing first means a null or empty value leaves the literal blank instead of
                // keeping the previous country.
                litCountry.Text = String.Empty;
                if (String.IsNullOrEmpty(value)) { return; }
                MediaLibrarianCore.Resources.Countries.ResourceManager.GetString(value);
                litCountry.Text = TH.TranslateCountry(value);
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {
        }
    }
}
