using MediaLibrarian.WebCode;

/// <summary>
/// The page of the window in which a member writes to the owner of the site (Classified.aspx
/// opens it with the site's name and the ad's ID); like the other content pages it shows without
/// the site's theme.
/// </summary>
public class ContentPages_ContactOwner : ContentPage
{
    public override bool ApplySiteTheme
    {
        get { return false; }
    }
}
