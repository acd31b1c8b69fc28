/*
 * Supplies a site name either from an encrypted "snc" query value or, failing that, from a
 * text-entry child control, and shows the matching panel. Each read of the query value decrypts it
 * again. Before rendering, AdjustControls picks the panel and copies the decrypted name into a
 * label.
 */
using System;
using System.Web.UI.HtmlControls;

using PrinoRen.Cryptography;

public partial class Controls_siteName : System.Web.UI.UserControl
{
    #region Properties

    public string GetSiteName()
    {
        string snc = GetSiteNameFromQuery();
        if (!string.IsNullOrEmpty(snc)) return snc;

        return txtSiteName1.Text;
    }

    protected string GetSiteNameFromQuery()
    {
        string snc = Request.QueryString["snc"];

        if (string.IsNullOrEmpty(snc)) return string.Empty;

        Symmetric crypt = new Symmetric();

        try
        {
            // Any decryption exception yields an empty string, so an unreadable value falls back
            // to the text entry.
            return crypt.DecryptURLSafe(snc);
        }
        catch
        {
            return string.Empty;
        }
    }

    protected bool IsSiteNameFromQuery { get { return !string.IsNullOrEmpty(GetSiteNameFromQuery()); } }

    #endregion

    #region Event Handlers

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        AdjustControls();
    }

    protected virtual void AdjustControls()
    {
        string snc = GetSiteNameFromQuery();

        if (string.IsNullOrEmpty(snc))
        {
            panelPickAddress.Visible = true;            
        }
        else
        {
            panelPickAddress.Visible = false;
            labSiteName.Text = snc;
        }

        // The two panels are kept opposite, so exactly one is visible.
        panelAddress.Visible = !panelPickAddress.Visible;

    }

    #endregion
}
