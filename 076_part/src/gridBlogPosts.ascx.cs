/*
 * Supplies a blog-post grid control built on the generic edit-grid base: it provides the post
 * manager singleton, the edit control path, labels made from translated templates plus the site's
 * component name, and a row filter. The filter limits rows to the current site and, when the
 * search box has text, matches that text against title or description after doubling single
 * quotes.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore.Helpers;
using MediaLibrarianWeb.CustomWebControls;
using MediaLibrarianCore;
using System.Text;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;

public class Controls_gridBlogPosts : BaseEditGridView<BlogPost, Guid>
{
    protected GridViewEx GridView1;

    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon) Context.Profile; }
    }

    protected new ASP.global_asax  ApplicationInstance
    {
        get { return (ASP.global_asax) Context.ApplicationInstance; }
    }

    protected override ORMapperBasedManager<BlogPost, Guid> Manager
    {
        get { return BlogPostManager.Instance; }
    }

    public override string EditUserControlPath
    {
        get { return URLs.Controls.EditBlogPostControlURL; }
    }

    public override string DataObjectName
    {
        get
        {
            // The display name is the component name followed by " Post", so "News" gives "News
            // Post".
            return BlogPostManager.Instance.GetComponentName(SiteHelperObject) + " Post";
        }
    }

    public override string NoObjectsFoundText
    {
        get
        {
            // The translated template gets the component name as its only format argument.
            return string.Format(TH.Translate(this, "Text_NoPosts"),
                BlogPostManager.Instance.GetComponentName(SiteHelperObject));
        }
    }

    public override string FindObjectsText
    {
        get
        {
            return string.Format(TH.Translate(this, "Text_FindPosts"),
                BlogPostManager.Instance.GetComponentName(SiteHelperObject));
        }
    }

    public override string AddNewObjectText
    {
        get
        {
            return string.Format(TH.Translate(this, "Text_AddNewPost"),
                BlogPostManager.Instance.GetComponentName(SiteHelperObject));
        }
    }

    protected override string GetWhereExpression()
    {
        StringBuilder builder = new StringBuilder();
        builder.AppendFormat("SiteName = '{0}'", EscapeSqlLiteral(SiteHelperObject.SiteName));
        
        if (SearchBox.Text.Length > 0)
        {
            // Search text O'Neil becomes LIKE '%O''Neil%' in both clauses.
            builder.AppendFormat(" AND (Title LIKE '%{0}%' OR Description LIKE '%{0}%')", EscapeSqlLiteral(SearchBox.Text));
        }

        return builder.ToString(); 
    }

    private static string EscapeSqlLiteral(string value)
    {
        // Null passes through unchanged; each single quote is doubled so the value stays inside
        // its quoted literal.
        return value == null ? null : value.Replace("'", "''");
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
