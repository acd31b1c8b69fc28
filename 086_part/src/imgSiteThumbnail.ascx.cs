/*
 * Shows a site as a thumbnail that links to the site. When a site is bound, it fetches up to four
 * of the site's latest media items and shows them in a 2×2 grid. If the site has none, it shows an
 * empty-site picture instead. Render sizes every image from Width, so the layout follows whatever
 * Width is set to before rendering. Render also shows the empty panel exactly when the grid panel
 * is hidden.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Collections.ObjectModel;

using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;

using MediaLibrarianCore;
public class Controls_imgSiteThumbnail : InstanceBoundUserControl<MediaLibrarianCore.Site, string>
{
    protected System.Web.UI.WebControls.Image img1;
    protected System.Web.UI.WebControls.Image img2;
    protected System.Web.UI.WebControls.Image img3;
    protected System.Web.UI.WebControls.Image img4;
    protected HtmlAnchor hlThumb;
    protected Panel panelThumb;
    protected HtmlImage imgEmptySite;
    protected HtmlAnchor hlEmptySite;
    protected Panel panelEmpty;

    int _width = 109;
    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }
    public int Width
    {
        get { return _width; }
        set { _width = value; }
    }

    protected override string GetDataKeyFromInstance(MediaLibrarianCore.Site instance)
    {
        // A null site gives a null data key.
        if (instance == null)
            return null;
        return instance.SiteName;
    }

    protected override void FillControlsFromInstance(MediaLibrarianCore.Site instance)
    {
        ClearControl();
        if (instance == null)
            return;

        Collection<Media> latestmedia = MediaLibrarianCore.MediaManager.Instance.GetLatestMediaCached(4, instance.SiteName);
        bool isempty = latestmedia.Count == 0;

        panelThumb.Visible = !isempty;

        // Builds an app-relative link; for example, the site name "abc" gives "~/abc/".
        string url = String.Format("~/{0}/", instance.SiteName);

        if (isempty)
        {
            imgEmptySite.Src = "~/Pictures/EmptySite.gif";
            hlEmptySite.HRef = url;
        }
        else
        {
            // Copies the items into four fixed slots in order. Any slot left null gets the
            // placeholder photo from getImageSource.
            Media[] mediaArray = new Media[4];
            for (int i = 0; i < latestmedia.Count; i++)
            {
                mediaArray[i] = latestmedia[i];
            }

            img1.ImageUrl = getImageSource(mediaArray[0]);
            img2.ImageUrl = getImageSource(mediaArray[1]);
            img3.ImageUrl = getImageSource(mediaArray[2]);
            img4.ImageUrl = getImageSource(mediaArray[3]);

            hlThumb.HRef = url;
        }

    }

    private String getImageSource(Media media)
    {
        if (media == null)
            return "~/Pictures/EmptyPhoto.png";
        return URLs.ResolveMediaFilePath(media.ThumbnailFilePath, this);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void Render(HtmlTextWriter writer)
    {
        imgEmptySite.Width = Width;
        // Integer arithmetic throughout: with the default width of 109, height is 327/4 = 81. Each
        // grid cell is then 109/2 = 54 wide and 81/2 = 40 high.
        int height = Width * 3 / 4;
        imgEmptySite.Height = height;

        panelThumb.Width = Width;
        int iWidth = Width/2;

        img1.Width = iWidth;
        img1.Height = height / 2;
        img2.Width = iWidth;
        img2.Height = height / 2;
        img3.Width = iWidth;
        img3.Height = height / 2;
        img4.Width = iWidth;
        img4.Height = height / 2;

        // This is decided at render time, so it reflects the panelThumb visibility that the fill
        // step set.
        panelEmpty.Visible = !panelThumb.Visible;

        base.Render(writer);
    }

}
