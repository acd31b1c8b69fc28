/*
 * Shows blog posts in a repeater: the base data-bound control passes the list to
 * FillControlsFromList, which binds rptLatestPosts, and GetCssClass lets each item mark the post
 * whose ID matches the BlogPostID query parameter.
 */
namespace ASP
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Web;
    using System.Web.Caching;
    using System.Web.Profile;
    using System.Web.Hosting;
    using System.Web.Security;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using System.Web.UI.HtmlControls;
    using MediaLibrarian.WebCode;
    
    public partial class Controls_Blog_listLatestBlogPosts : DataBoundUserControl<MediaLibrarianCore.BlogPost, System.Guid>
    {
        
        protected global::ProfileCommon Profile
        {
            get
            {
                // Casts the current request's profile to the site's generated profile type.
                return ((global::ProfileCommon)(this.Context.Profile));
            }
        }
        
        protected global::ASP.global_asax ApplicationInstance
        {
            get
            {
                return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        public bool OpenLinksInParentWindow
        {
            get { return _openLinksInParentWindow; }
            set { _openLinksInParentWindow = value; }
        }

        protected override void FillControlsFromList(IList<MediaLibrarianCore.BlogPost> list)
        {
            // The base call runs before binding, so the base class handles the list before the
            // repeater renders it.
            base.FillControlsFromList(list);
            rptLatestPosts.DataSource = list;
            rptLatestPosts.DataBind();
        }

        protected void Page_Load(object sender, EventArgs e)
        {           
        }

        #region Helper Methods

        protected string GetCssClass(Guid blogPostID)
        {
            // If the query's BlogPostID equals this post's Guid, the item gets the class
            // "selected"; any other ID gets an empty class.
            if (blogPostID == StateHelper.GetQueryParameterAsGuid("BlogPostID"))
                return "selected";
            else
                return "";
        }

        #endregion

    }
}
