/*
 * Binds a list of blog posts to a repeater and shows a placeholder control when the list is empty.
 */
#region

using System;
using System.Collections.Generic;
using System.Web.UI;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;

#endregion

public partial class Controls_Blog_listBlogPosts : DataBoundUserControl<BlogPost, Guid>
{
    protected override void FillControlsFromList(IList<BlogPost> list)
    {
        base.FillControlsFromList(list);
        rptBlogPosts.DataSource = list;
        rptBlogPosts.DataBind();
        // Count is never negative, so the placeholder shows only for zero posts; a null list would
        // throw here.
        EmptyContent1.Visible = (list.Count <= 0);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
