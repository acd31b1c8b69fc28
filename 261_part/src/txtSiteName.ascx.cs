/*
 * Wraps a site-name text box with a required validator, a pattern validator and a server-side
 * custom validator. The custom check first rejects names that match a forbidden list, ignoring
 * case. It then rejects names an existing site already uses, and sets the validator's message for
 * whichever case failed. Text returns an empty string unless the page has passed validation.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MediaLibrarianCore;
using zalnoRo.WebControls;

public class Controls_txtSiteName : System.Web.UI.UserControl
{
    protected TextBoxPlus txtSiteName;
    protected RequiredFieldValidator rfvSiteName;
    protected RegularExpressionValidator revSiteName;
    protected CustomValidator cvSiteName;

    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    /// <summary>
    /// The getter reads only the required validator's group, while the setter puts all three
    /// validators into the same group so they fire together.
    /// </summary>
    public string ValidationGroup
    {
        get
        {
            return rfvSiteName.ValidationGroup;
        }
        set
        {
            rfvSiteName.ValidationGroup = value;
            revSiteName.ValidationGroup = value;
            cvSiteName.ValidationGroup = value;
        }
    }

    public string Text
    {
        get
        {
            // Page.IsValid throws if Validate has not run yet, so read Text only after validation.
            if (!Page.IsValid)
                return string.Empty;
            return txtSiteName.Text;
        }
        set
        {
            txtSiteName.Text = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }
    protected void cvSiteName_ServerValidate(object source, ServerValidateEventArgs args)
    {
        // Reserved names are checked before the lookup, so a forbidden name gets the reserved
        // message and never reaches SiteManager.
        bool isReservedWord = isSiteNameReservedWord(txtSiteName.Text);
        if (isReservedWord)
        {
            cvSiteName.Text = this.GetLocalResourceObject("cvSiteName_Text_Reserved").ToString();
            args.IsValid = false;
            return;
        }

        bool isSiteNameTaken = (SiteManager.Instance.Retrieve(txtSiteName.Text) != null);
        if (isSiteNameTaken)
        {
            // The taken message is a format string whose placeholder receives the typed name.
            cvSiteName.Text = string.Format(this.GetLocalResourceObject("cvSiteName_Text_Taken").ToString(), txtSiteName.Text);
            args.IsValid = false;
            return;
        }
        args.IsValid = true;
    }

    private bool isSiteNameReservedWord(string siteName)
    {
        // Empty input is not treated as reserved; the required validator handles it.
        if (string.IsNullOrEmpty(siteName))
            return false;
        foreach (string reserved in MediaLibrarianCore.SiteManager.ForbiddenSiteNames)
        {
            // The comparison ignores case, so upper- or mixed-case spellings of a forbidden name
            // are rejected too.
            if (string.Compare(siteName, reserved, true) == 0)
                return true;
        }
        return false;
    }
}
