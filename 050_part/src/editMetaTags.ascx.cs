/*
 * Edits a page's meta tags as a form. Data binding reads an HTML fragment from DataSource, clears
 * the form to site defaults, and then copies the content of each recognised meta element into a
 * text box or drop-down list. GetMetaTagsHtml does the reverse: it writes one meta element per
 * filled field, in the form parseMetaTagsHtml reads back. Robots values cross this round trip by
 * having an "ALL," prefix added on output and removed on input. PreRender registers the jQuery and
 * jQuery Tools script includes on the page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Text;
using HtmlAgilityPack;
using zalnoRo.WebControls;
using MediaLibrarianCore.Helpers;
using PrinoRen;
using TextBoxPlus = zalnoRo.WebControls.TextBoxPlus;
using UserControls;

public partial class Controls_editMetaTags : BaseUserControl, IClearableControl
{
    #region Properties

    /// <summary>
    /// Retrieves the profile as a typed object
    /// </summary>
    protected new ProfileCommon Profile
    {
        // The cast throws InvalidCastException if the context profile is not a ProfileCommon.
        get { return (ProfileCommon)this.Context.Profile; }
    }

    protected new ASP.global_asax ApplicationInstance
    {
        get { return ((ASP.global_asax)(this.Context.ApplicationInstance)); }
    }

    /// <summary>
    /// Holds the meta tag HTML that is read when the control is data bound; a null or empty value
    /// leaves the form at its cleared defaults.
    /// </summary>
    public string DataSource { get; set; }

    public string Title
    {
        get
        {
            return (txtTitle.Text);
        }
        set
        {
            this.txtTitle.Text = value;
        }
    }
    #endregion Properties

    #region Events handling

    protected override void OnDataBinding(EventArgs e)
    {
        base.OnDataBinding(e);
        // DataSource is read only here, so it must be set before DataBind is called; changing it
        // afterwards has no effect until the next bind.
        FillControlFromInstance(this.DataSource);
    }

    #endregion Events handling

    #region Methods

    protected virtual void FillControlFromInstance(string metaTagsHtml)
    {
        // Clearing first means a tag that is absent from the HTML shows its default rather than a
        // value left over from an earlier bind.
        ClearControl();
        if (string.IsNullOrEmpty(metaTagsHtml))
            return;
        
        parseMetaTagsHtml(metaTagsHtml);
    }

    private void parseMetaTagsHtml(string html)
    {
        if (string.IsNullOrEmpty(html))
            return;

        HtmlDocument doc = new HtmlDocument();
        doc.LoadHtml(html);

        // Title

        HtmlNode metaTagTitle = doc.DocumentNode.SelectSingleNode("//meta[@name='title']");
        // SelectSingleNode returns the first match, so of duplicate tags only the first counts. It
        // returns null when no tag matches. XPath string equality is case-sensitive, so
        // name='Title' is not found.
        if (metaTagTitle != null)
        {
            this.txtTitle.Text = metaTagTitle.GetAttributeValue("content", string.Empty);
        }

        // Description

        HtmlNode metaTagDescription = doc.DocumentNode.SelectSingleNode("//meta[@name='description']");
        if (metaTagDescription != null)
        {
            this.txtDescription.Text = metaTagDescription.GetAttributeValue("content", string.Empty);
        }
        
        // Keywords

        HtmlNode metaTagKeywords = doc.DocumentNode.SelectSingleNode("//meta[@name='keywords']");
        if (metaTagKeywords != null)
        {
            this.txtKeywords.Text = metaTagKeywords.GetAttributeValue("content", string.Empty);
        }

        // Copyright

        HtmlNode metaTagCopyright = doc.DocumentNode.SelectSingleNode("//meta[@name='copyright']");
        if (metaTagCopyright != null)
        {
            this.txtCopyright.Text = metaTagCopyright.GetAttributeValue("content", string.Empty);
        }

        // Author

        HtmlNode metaTagAuthor = doc.DocumentNode.SelectSingleNode("//meta[@name='author']");
        if (metaTagAuthor != null)
        {
            this.txtAuthor.Text = metaTagAuthor.GetAttributeValue("content", string.Empty);
        }

        // Email

        HtmlNode metaTagEmail = doc.DocumentNode.SelectSingleNode("//meta[@name='email']");
        if (metaTagEmail != null)
        {
            this.txtEmail.Text = metaTagEmail.GetAttributeValue("content", string.Empty);
        }

        // Distribution

        HtmlNode metaTagDistribution = doc.DocumentNode.SelectSingleNode("//meta[@name='distribution']");
        if (metaTagDistribution != null)
        {
            // FindByValue returns null when no item has that value, and IndexOf(null) gives -1,
            // which clears the selection. For example, content that matches no list item leaves
            // nothing selected, not the default.
            this.ddDistribution.SelectedIndex =
                this.ddDistribution.Items.IndexOf(
                    ddDistribution.Items.FindByValue(metaTagDistribution.GetAttributeValue("content", string.Empty)));
        }

        // Rating

        HtmlNode metaTagRating = doc.DocumentNode.SelectSingleNode("//meta[@name='rating']");
        if (metaTagRating != null)
        {
            this.ddRating.SelectedIndex =
                this.ddRating.Items.IndexOf(
                    ddRating.Items.FindByValue(metaTagRating.GetAttributeValue("content", string.Empty)));
        }

        // Robots

        HtmlNode metaTagRobots = doc.DocumentNode.SelectSingleNode("//meta[@name='robots']");
        if (metaTagRobots != null)
        {
            string robotsMetaTag = metaTagRobots.GetAttributeValue("content", string.Empty);
            // An empty robots content skips this block and keeps the index-1 default set by
            // ClearControl.
            if (!string.IsNullOrEmpty(robotsMetaTag))
            {
                // This strips the prefix that GetMetaTagsHtml writes, so "ALL,x" is looked up as
                // "x". Replace removes every occurrence, and it is case-sensitive, so "all,x" is
                // not stripped and matches nothing.
                robotsMetaTag = robotsMetaTag.Replace("ALL,", string.Empty);
                this.ddRobots.SelectedIndex = this.ddRobots.Items.IndexOf(ddRobots.Items.FindByValue(robotsMetaTag));
            }
        }

        // Revisit

        HtmlNode metaTagRevisit = doc.DocumentNode.SelectSingleNode("//meta[@name='revisit-after']");
        if (metaTagRevisit != null)
        {
            this.ddRevisit.SelectedIndex =
                this.ddRevisit.Items.IndexOf(
                    ddRevisit.Items.FindByValue(metaTagRevisit.GetAttributeValue("content", string.Empty)));
        }

        // Language

        HtmlNode metaTagLanguage = doc.DocumentNode.SelectSingleNode("//meta[@name='language']");
        if (metaTagLanguage != null)
        {
            this.ddCulture.SelectedCultureName = metaTagLanguage.GetAttributeValue("content", string.Empty);
        }        
    }

    /// <summary>
    /// Tags are written in a fixed order, each followed by Environment.NewLine. A field with an
    /// empty value produces no tag, so a fully cleared form yields an empty string.
    /// </summary>
    public string GetMetaTagsHtml()
    {
        StringBuilder html = new StringBuilder();
        string newLine = Environment.NewLine;

        if (this.txtTitle.Text.Length > 0)
            html.AppendFormat(@"<meta name=""title"" content=""{0}"">{1}", EncodeAttributeValue(this.txtTitle.Text), newLine);

        if (this.txtDescription.Text.Length > 0)
            html.AppendFormat(@"<meta name=""description"" content=""{0}"">{1}", EncodeAttributeValue(this.txtDescription.Text), newLine);

        if (this.txtKeywords.Text.Length > 0)
            html.AppendFormat(@"<meta name=""keywords"" content=""{0}"">{1}", EncodeAttributeValue(this.txtKeywords.Text), newLine);

        if (this.txtCopyright.Text.Length > 0)
            html.AppendFormat(@"<meta name=""copyright"" content=""{0}"">{1}", EncodeAttributeValue(this.txtCopyright.Text), newLine);

        if (this.txtAuthor.Text.Length > 0)
            html.AppendFormat(@"<meta name=""author"" content=""{0}"">{1}", EncodeAttributeValue(this.txtAuthor.Text), newLine);

        if (this.txtEmail.Text.Length > 0)
            html.AppendFormat(@"<meta name=""email"" content=""{0}"">{1}", EncodeAttributeValue(this.txtEmail.Text), newLine);

        if (this.ddDistribution.SelectedValue.Length > 0)
            html.AppendFormat(@"<meta name=""distribution"" content=""{0}"">{1}", EncodeAttributeValue(this.ddDistribution.SelectedValue), newLine);

        if (this.ddRating.SelectedValue.Length > 0)
            html.AppendFormat(@"<meta name=""rating"" content=""{0}"">{1}", EncodeAttributeValue(this.ddRating.SelectedValue), newLine);

        // The "ALL," prefix is added only here on output; parseMetaTagsHtml removes it, so the
        // list items hold the value without it.
        if (this.ddRobots.SelectedValue.Length > 0)
            html.AppendFormat(@"<meta name=""robots"" content=""ALL,{0}"">{1}", EncodeAttributeValue(this.ddRobots.SelectedValue), newLine);

        if (this.ddRevisit.SelectedValue.Length > 0)
            html.AppendFormat(@"<meta name=""revisit-after"" content=""{0}"">{1}", EncodeAttributeValue(this.ddRevisit.SelectedValue), newLine);

        // The culture is checked with IsNullOrEmpty, not Length, so a null SelectedCultureName
        // simply omits the tag.
        if (!string.IsNullOrEmpty(this.ddCulture.SelectedCultureName))
            html.AppendFormat(@"<meta name=""language"" content=""{0}"">{1}", EncodeAttributeValue(this.ddCulture.SelectedCultureName), newLine);
        
        return html.ToString();
    }

    /// <summary>
    /// Escapes double quotes and angle brackets so the value cannot close the content attribute or
    /// the element. For example, a"b&lt;c becomes a&amp;quot;b&amp;lt;c. Null and empty values are
    /// returned unchanged.
    /// </summary>
    private static string EncodeAttributeValue(string value)
    {
        if (string.IsNullOrEmpty(value))
            return value;

        return value.Replace("\"", "&quot;").Replace("<", "&lt;").Replace(">", "&gt;");
    }

    #endregion Methods

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e); 
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // Runs on every request during PreRender, after event handling, so the includes are
        // registered before the page renders.
        ClientScriptHelper.RegisterJQueryInclude(this.Page);
        ClientScriptHelper.RegisterJQueryToolsInclude(this.Page);
    }

    public void ClearControl()
    {

        // Most of the fields will be populated OK just using form clearing method
        PrinoRen.ControlsHelper.ClearControls(this, false);

        // Author - default value does not work in ControlsHelper.ClearControls, so we have to set it manually
        string author = this.SiteHelperObject.SiteObject.Author;
        // The site author is copied only when it differs from the default author. Otherwise the
        // text box keeps whatever ClearControls left in it.
        if (author != MediaLibrarianCore.Site.GetDefaultAuthor())
        {
            this.txtAuthor.Text = author;
        }

        // Copyright - use default
        this.txtCopyright.Text = string.Format("&copy; {0} {1}", DateTime.Now.Year, TextHelper.MakeEachWordToStartWithUpperCase(this.SiteHelperObject.SiteObject.SiteName));

        // Robots
        this.ddRobots.SelectedIndex = 1;

        // Revisit
        this.ddRevisit.ClearSelection();
        
        // Email
        this.txtEmail.Text = string.Empty;

        // Language/culture
        this.ddCulture.ClearControl();
        
        // Distribution
        this.ddDistribution.ClearSelection();

        // Rating
        this.ddRating.ClearSelection();
    }
}
