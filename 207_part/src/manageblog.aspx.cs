/*
 * Admin page that manages blog posts through the shared component admin base, supplying the blog
 * post manager and sending users to subscribe when their subscription excludes blogs.
 */
using System;

using MediaLibrarianCore;

public partial class Admin_ManageBlog: BaseComponentAdminPage
{
	protected void Page_Load(object sender, EventArgs e)
	{

	}

    public override IComponentManager ComponentManager
    {
        get
        {
            return BlogPostManager.Instance;
        }
    }

    protected override void SubscriptionCheck(SubscriptionLevel subscriptionLevel)
    {
        base.SubscriptionCheck(subscriptionLevel);

        if (subscriptionLevel != null)
        {
            if (!subscriptionLevel.IncludeBlog)
            {
                // A null SubscriptionNoLimits counts as false, so only sites explicitly flagged
                // unlimited skip the redirect.
                if (!SiteHelperObject.SiteObject.SubscriptionNoLimits.GetValueOrDefault(false))
                {
                    RedirectToSubscribe(TH.Translate(this, "Text_NoBlogInSubscription"), true, false);
                }
            }
        }
    }
}
