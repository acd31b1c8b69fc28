/*
 * Shows a list of announcements by binding it to a repeater, after the generic data-bound base
 * control has handled the same list.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;

public partial class Controls_Announcement_listAnnouncements : DataBoundUserControl<Announcement, Guid>
{
    protected override void FillControlsFromList(IList<Announcement> list)
    {
        base.FillControlsFromList(list);
        rptAnnouncements.DataSource = list;
        // Setting DataSource alone renders nothing; DataBind builds one repeater item per
        // announcement from the list.
        rptAnnouncements.DataBind();
    }
    #region Event Handlers

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    #endregion
}
