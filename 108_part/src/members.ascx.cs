/*
 * Shows a personalizable widget listing site members: on each pre-render it takes all membership
 * users of type User, keeps the approved ones whose IsPrivateOrDefault is false, and binds up to
 * Number of them to listUsers1. Number, which the user can edit, falls back to a configured
 * default, and Title falls back to a translated "Members" string.
 */
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;
using System;
using System.Linq;
using System.Web.Security;
using System.Web.UI.WebControls.WebParts;
using zalnoRo.WebControls.WebParts;

public partial class Widgets_Users : WidgetUserControl, IWebPart
{
    /// <summary>
    /// Zero or negative means unset, so the getter uses ConfigHelper.DefaultNumberOfMembers
    /// instead.
    /// </summary>
    int _number;
    [WebEditor("~/Widgets/PropertyEditors/ddNumber.ascx", 100)]
    [WebBrowsable]
    [Personalizable(true)]
    [LocalizedWebDisplayName("HowMany_Text")]
    public int Number
    {
        get
        {
            return _number > 0 ? _number : ConfigHelper.DefaultNumberOfMembers;
        }
        set
        {
            _number = value;
        }
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // OfType drops members that are not User, and Take comes after the filter, so the limit
        // counts only qualifying users; with Number 5 and three qualifying users, three are shown.
        listUsers1.DataSource = 
            Membership.GetAllUsers().OfType<User>()
            .Where(u => u.IsApproved && !u.IsPrivateOrDefault)
            .Take(Number).ToList();
        listUsers1.DataBind();
    }
    #region IWebPart Members

    string _description;
    public string Description
    {
        get
        {
            return _description;
        }
        set
        {
            _description = value;
        }
    }

    string _title;
    public string Title
    {
        get
        {
            // A null or empty title shows the translated "Members" text.
            return !string.IsNullOrEmpty(_title) ? _title : TH.Translate("CommonStrings", "Members");
        }
        set
        {
            _title = value;
        }
    }

    string _subtitle;
    public string Subtitle
    {
        get
        {
            return _subtitle;
        }
        set
        {
            _subtitle = value;
        }
    }

    string _titleIconImageUrl;
    public string TitleIconImageUrl
    {
        get
        {
            return _titleIconImageUrl;
        }
        set
        {
            _titleIconImageUrl = value;
        }
    }

    string _titleUrl;
    public string TitleUrl
    {
        get
        {
            return _titleUrl;
        }
        set
        {
            _titleUrl = value;
        }
    }

    string _catalogIconImageUrl;
    public string CatalogIconImageUrl
    {
        get
        {
            return _catalogIconImageUrl;
        }
        set
        {
            _catalogIconImageUrl = value;
        }
    }

    #endregion

}
