/// <summary>
/// Returns the class name "currentTab" for the site map node matching SiteMap.CurrentNode and an
/// empty string for any other node, and exposes typed casts of the request's profile and
/// application.
/// </summary>
public class Controls_TabStrip : global::SiteMapUserControl {
    protected global::ProfileCommon Profile {
        get {
            // A direct cast, so a profile of another type throws InvalidCastException.
            return ((global::ProfileCommon)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected string GetClassName(System.Web.SiteMapNode node)
    {
        if (System.Web.SiteMap.CurrentNode != node)
        {
            return "";
        }
        else
        {
            return "currentTab";
        }
    }
}
