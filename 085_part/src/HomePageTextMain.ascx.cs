/*
 * Shows the site's main home page text in a literal and lets it be edited as a web part property
 * through a text-area editor. The Text property reads and writes a field on the shared site
 * object, and the first write by an instance also saves that object. At pre-render the literal is
 * filled unless the web part manager has a part of this same control type selected.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using zalnoRo.WebControls.WebParts;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;

public class Widgets_HomePageTextMain : WidgetUserControl
{
    protected Literal litHomePageTextMain;

    private bool _changesSaved;

    [WebBrowsable(true)]
    [WebEditor("~/Widgets/PropertyEditors/txtArea.ascx")]
    [Personalizable(false)]
    [LocalizedWebDisplayName("Content_Text")]
    public string Text
    {
        get
        {
            return SiteHelperObject.SiteObject.HomePagerTextMain;
        }
        set
        {
            SiteHelperObject.SiteObject.HomePagerTextMain = value;
            // Only the first assignment by an instance saves; later ones change the site object
            // without saving it again.
            if (!_changesSaved)
            {
                SiteManager.Instance.Save(SiteHelperObject.SiteObject);
                _changesSaved = true;
            }
        }
    }

    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        if (!isInPropertyEditMode())
        {
            litHomePageTextMain.Text = Text;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    private bool isInPropertyEditMode()
    {
        WebPartManager manager = WebPartManager.GetCurrentWebPartManager(Page);

        if (manager == null)
        {
            return false;
        }

        if (manager.SelectedWebPart == null)
        {
            return false;
        }

        if (manager.SelectedWebPart.WebBrowsableObject == null)
        {
            return false;
        }

        // Comparing runtime types means a selected part of this control type counts even if it is
        // another instance.
        return manager.SelectedWebPart.WebBrowsableObject.GetType() == this.GetType();
    }
}
