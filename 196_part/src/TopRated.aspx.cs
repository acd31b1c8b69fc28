/*
 * Builds a top-rated media page. During init it fills three placeholders with body content fetched
 * from configured URLs. It then binds a thumbnail list to top-rated media, limited by the selected
 * page size and by a start date derived from the selected time period.
 */
using System;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using MediaLibrarianCore.Helpers;
using DataPaths;

public partial class Root_TopRated : BaseRootPage
{
   
    protected override void OnInit(EventArgs e)
    {

        phLeft.Controls.Add(new LiteralControl(TextHelper.GetBodyContentFromURL(RootContent.TopRatedLeftURL)));
        phTop.Controls.Add(new LiteralControl(TextHelper.GetBodyContentFromURL(RootContent.TopRatedTopURL)));
        phBottom.Controls.Add(new LiteralControl(TextHelper.GetBodyContentFromURL(RootContent.TopRatedBottomURL)));

        base.OnInit(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        // On postbacks the list is not rebound here; the two selector change handlers call Update
        // instead.
        if (!IsPostBack)
        {
            Update();
        }
    }

    protected void PageSize1_SelectedPageSizeChanged(object sender, EventArgs e)
    {
        Update();
    }

    protected void TimePeriod1_SelectedTimePeriodChanged(object sender, EventArgs e)
    {
        Update();
    }

    protected void Update()
    {
        DateTime? dateStart = EnumHelper.GetDateBasedOnTimePeriod(TimePeriod1.SelectedValue);
        Thumbnails1.DataSource = MediaRatingManager.Instance.GetTopRatedMedia(PageSize1.SelectedValue, true, true, dateStart, null, null);
        Thumbnails1.DataBind();
    }
}
