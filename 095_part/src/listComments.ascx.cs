/*
 * Binds one of three feedback lists to a repeater and raises a Delete event with a comment's GUID
 * when a delete button is clicked. On data binding it takes the first non-null list among media,
 * blog post and classified feedback. The repeater template uses the helpers to build website links
 * and to pick a CSS class by comparing each author with the site owner.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

public class Controls_listComments : System.Web.UI.UserControl
{
  protected Repeater rptFeedback;

  /// <summary>
  /// Key under which Delete handlers are stored in the control's Events list; being static, one key
  /// serves every instance.
  /// </summary>
  private static readonly object _deleteEventKey = new object();

  public event EventHandler<GuidDataIDObjectArgs> Delete
  {
    add
    {
      Events.AddHandler(_deleteEventKey, value);
    }
    remove
    {
      Events.RemoveHandler(_deleteEventKey, value);
    }
  }

  protected virtual void OnDelete(GuidDataIDObjectArgs e)
  {
    var h = Events[_deleteEventKey] as EventHandler<GuidDataIDObjectArgs>;
    if (h != null)
    {
      h(this, e);
    }
  }

  private User _siteOwner = null;
  public User SiteOwner
  {
    get
    {
      // The owner is fetched once per control instance and cached; if the lookup returns null it
      // is repeated on every access.
      if (_siteOwner == null)
      {
        _siteOwner = SecurityHelper.GetCurrentSiteOwner();
      }
      return _siteOwner;
    }
  }


  private IList<MediaFeedback> _dataSourceMedia;
  public IList<MediaFeedback> DataSourceMedia
  {
    get
    {
      return _dataSourceMedia;
    }
    set
    {
      _dataSourceMedia = value;
    }
  }

  private IList<BlogPostFeedback> _dataSourceBlogPost;
  public IList<BlogPostFeedback> DataSourceBlogPost
  {
    get
    {
      return _dataSourceBlogPost;
    }
    set
    {
      _dataSourceBlogPost = value;
    }
  }

  private IList<ClassifiedFeedback> _dataSourceClassified;
  public IList<ClassifiedFeedback> DataSourceClassified
  {
    get
    {
      return _dataSourceClassified;
    }
    set
    {
      _dataSourceClassified = value;
    }
  }

  new protected ProfileCommon Profile
  {
    get
    {
      return (ProfileCommon)Context.Profile;
    }
  }
  new protected ASP.global_asax ApplicationInstance
  {
    get
    {
      return (ASP.global_asax)this.Context.ApplicationInstance;
    }
  }

  protected override void OnDataBinding(EventArgs e)
  {
    base.OnDataBinding(e);

    rptFeedback.DataSource = GetDataSource();

    rptFeedback.DataBind();
  }

  protected object GetDataSource()
  {
    // Order of priority is media, then blog post, then classified, so if several lists are set
    // only the first is bound; with none set the repeater gets null.
    if (DataSourceMedia != null)
    {
      return DataSourceMedia;
    }
    else if(DataSourceBlogPost != null)
    {
      return DataSourceBlogPost;
    }
    else if(DataSourceClassified != null)
    {
      return DataSourceClassified;
    }
    else
    {
      return null;
    }
  }

  protected void Page_Load(object sender, EventArgs e)
  {

  }

  protected string GetWebsiteLink(string website)
  {
    if (string.IsNullOrEmpty(website))
    {
      return null;
    }
    else
    {
      website = website.ToLower();
      if (website.StartsWith("http://") || website.StartsWith("https://"))
      {
        return website;
      }
      else
      {
        return "http://" + website;
      }
    }
  }

  protected void btnDeleteComments_Click(object sender, EventArgs e)
  {
    var arg = (IButtonControl)sender;

    Guid g = Guid.Empty;
    // A CommandArgument that does not parse as a GUID ends the handler without raising Delete.
    if (!GuidHelper.TryParseGuid(arg.CommandArgument, out g))
      return;

    OnDelete(new GuidDataIDObjectArgs(g));
  }

  protected string GetClassName(Feedback feedback)
  {
    if (feedback == null)
      return string.Empty;

    // Comments whose MembershipID matches the site owner's UserID get the admin style class.
    if (feedback.MembershipID == SiteOwner.UserID)
      return "commentsAdmin";
    else
      return "commentsRegular";
  }

  public Controls_listComments()
  {
  }
}
