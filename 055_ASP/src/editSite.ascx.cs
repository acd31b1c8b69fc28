/*
 * A user control that edits one Site record. It copies the record's fields into text boxes, a
 * template drop-down, a header-info control, HTML editors and an access-level radio list, and
 * copies them back the same way. It overrides hooks of the generic two-way base class: the
 * record's key is SiteName, and data access goes through the SiteManager singleton. Two
 * image-upload controls append the HTML returned for each uploaded image to the matching home-page
 * editor. Their destination folders are set during Init, so they are in place on every request
 * before postback events run.
 */
#pragma warning disable 1591

namespace ASP {
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Resources;
    using System.Runtime.CompilerServices;
    using System.Security.Cryptography;
    using System.Web;
    using System.Web.Caching;
    using System.Web.DynamicData;
    using System.Web.Hosting;
    using System.Web.Profile;
    using System.Web.Security;
    using System.Web.Services;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;

    using MediaLibrarianCore;


    #line 2 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"

    using zalnoRo.WebControls;

    #line default
    #line hidden

    #line 9 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
    using System.Collections.Generic;

    #line default
    #line hidden

    #line 1 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"

    #line default
    #line hidden

    #line 3 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"

    #line default
    #line hidden

    #line 10 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
    using MediaLibrarianCore;

    #line default
    #line hidden

    #line 8 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"

    #line default
    #line hidden

    #line 11 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"

    #line default
    #line hidden

    #line 7 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
    using System.Linq.Expressions;

    #line default
    #line hidden

    #line 6 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"

    #line default
    #line hidden

    #line 4 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"

    #line default
    #line hidden

    #line 5 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"

    #line default
    #line hidden
    
    
    #line 10 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
    /// <summary>
    /// Binds a MediaLibrarianCore.Site whose key is a string; the key comes from
    /// GetDataKeyFromInstance and the manager from Manager below.
    /// </summary>
    public class Controls_editSite : InstanceBoundTwoWayUserControl<MediaLibrarianCore.Site, string>
    
    #line default
    #line hidden
    {
        
        /// <summary>
        /// Shows the site name read-only; FillInstanceFromControls never writes SiteName back, so
        /// this form cannot change the record's key.
        /// </summary>
        protected global::System.Web.UI.WebControls.Label labSiteName;
        
        protected global::UserControls.ddSiteTemplate ddSiteTemplate;
        
        protected global::zalnoRo.WebControls.TextBoxPlus txtAuthor;
        
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvAuthor;
        
        protected global::Controls_Site_rblSiteAccessLevel rblSiteAccessLevel;
        
        protected global::zalnoRo.WebControls.TextBoxPlus txtHeaderTitle;
        
        protected global::System.Web.UI.WebControls.RequiredFieldValidator rfvHeaderTitle;
        
        protected global::zalnoRo.WebControls.TextBoxPlus txtHeaderSubTitle;
        
        /// <summary>
        /// Holds the header text, the is-image flag and the header image bytes and type;
        /// FillControlsFromInstance sets all four and then calls DataBind, and
        /// FillInstanceFromControls reads them back through its getter methods.
        /// </summary>
        protected global::Controls_headerInfo HeaderInfo1;
        
        protected global::zalnoRo.WebControls.TextBoxPlus txtFooter;
        
        protected global::Controls_txtHtmlSimple txtaHomePageTextMain;
        
        /// <summary>
        /// Uploads images for the main home-page text; usiwrTextMain_ImageUploaded appends the
        /// returned HTML to txtaHomePageTextMain.
        /// </summary>
        protected global::UserControls.UploadSingleImageWithResize usiwrTextMain;
        
        protected global::Controls_txtHtmlSimple txtaHomePageSideText;
        
        /// <summary>
        /// Uploads images for the side home-page text; usiwrSideText_ImageUploaded appends the
        /// returned HTML to txtaHomePageSideText.
        /// </summary>
        protected global::UserControls.UploadSingleImageWithResize usiwrSideText;
        
        protected global::Controls_txtHtmlSimple txtaLoginPageText;
        
        /// <summary>
        /// Visible only when the bound site's RequiresLogin() returns true;
        /// FillControlsFromInstance sets this on each fill.
        /// </summary>
        protected global::System.Web.UI.HtmlControls.HtmlGenericControl fsLoginInfo;
        
        /// <summary>
        /// Casts the request's profile to ProfileCommon; the cast throws InvalidCastException if
        /// Context.Profile is some other type.
        /// </summary>
        protected new global::ProfileCommon Profile {
            get {
                return ((global::ProfileCommon)(this.Context.Profile));
            }
        }
        
        /// <summary>
        /// Casts the running application object to the site's global_asax type; like Profile, the
        /// cast throws if the object is of another type.
        /// </summary>
        protected new ASP.global_asax ApplicationInstance {
            get {
                return ((ASP.global_asax)(this.Context.ApplicationInstance));
            }
        }

        #line 21 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
        /// <summary>
        /// Calls the base Init first, then gives each uploader its folder name; because Init runs
        /// on every request, the folders are set on postbacks too, before any upload event is
        /// raised.
        /// </summary>
        protected override void OnInit(System.EventArgs e) {

        #line default
        #line hidden

        #line 22 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            base.OnInit(e);

        #line default
        #line hidden

        #line 24 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            usiwrSideText.DestinationFolderName = "SideText";

        #line default
        #line hidden

        #line 25 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            usiwrTextMain.DestinationFolderName = "MainText";

        #line default
        #line hidden
        }
        
        #line 28 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
        /// <summary>
        /// Returns the site's SiteName as its key; a null instance yields a null key instead of
        /// throwing NullReferenceException.
        /// </summary>
        protected override string GetDataKeyFromInstance(MediaLibrarianCore.Site instance) {

        #line default
        #line hidden
            
            #line 29 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            if (instance == null) {

            #line default
            #line hidden

            #line 30 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
                return null;

            #line default
            #line hidden
            }

            #line 31 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            return instance.SiteName;

            #line default
            #line hidden
        }
        
        #line 33 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
        /// <summary>
        /// Always returns the shared SiteManager.Instance, typed as the generic
        /// BaseManager&lt;Site, string&gt; that the base class works with.
        /// </summary>
        protected override MediaLibrarianCore.BaseManager<MediaLibrarianCore.Site, string> Manager {
            get {
                
                #line 34 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
                return MediaLibrarianCore.SiteManager.Instance;

                #line default
                #line hidden
            }
        }
        
        #line 36 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
        /// <summary>
        /// ClearControl runs before the null check, so a null instance leaves the form as
        /// ClearControl left it and none of the assignments below run; a non-null instance
        /// overwrites each control in turn.
        /// </summary>
        protected override void FillControlsFromInstance(MediaLibrarianCore.Site instance) {

        #line default
        #line hidden

        #line 37 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            ClearControl();

        #line default
        #line hidden
            
            #line 38 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            if (instance == null) {

            #line default
            #line hidden

            #line 39 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
                return;

            #line default
            #line hidden
            }

            #line 41 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            labSiteName.Text = instance.SiteName;

            #line default
            #line hidden

            #line 42 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            txtAuthor.Text = instance.Author;

            #line default
            #line hidden

            #line 43 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            ddSiteTemplate.SelectedValue = instance.TemplateName;

            #line default
            #line hidden

            #line 44 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            txtHeaderTitle.Text = instance.HeaderTitle;

            #line default
            #line hidden

            #line 45 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            txtHeaderSubTitle.Text = instance.HeaderSubTitle;

            #line default
            #line hidden
            
            #line 46 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            // The four header values are assigned before HeaderInfo1.DataBind() so that the
            // binding sees the new site's values rather than the previous ones.
            HeaderInfo1.HeaderText = instance.HeaderShortInfo;

            #line default
            #line hidden
            
            #line 47 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            HeaderInfo1.HeaderIsImage = instance.HeaderIsImage;

            #line default
            #line hidden
            
            #line 48 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            HeaderInfo1.HeaderImage = instance.HeaderImage;

            #line default
            #line hidden
            
            #line 49 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            HeaderInfo1.HeaderImageType = instance.HeaderImageType;

            #line default
            #line hidden
            
            #line 50 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            HeaderInfo1.DataBind();

            #line default
            #line hidden
            
            #line 51 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            txtFooter.Text = instance.FooterText;

            #line default
            #line hidden
            
            #line 53 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            txtaHomePageTextMain.Text = instance.HomePagerTextMain;

            #line default
            #line hidden
            
            #line 54 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            txtaHomePageSideText.Text = instance.HomePageTextSide;

            #line default
            #line hidden
            
            #line 56 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            txtaLoginPageText.Text = instance.LoginPageText;

            #line default
            #line hidden

            #line 58 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            // The login fieldset is hidden whenever RequiresLogin() returns false and shown when
            // it returns true, on every fill.
            fsLoginInfo.Visible = instance.RequiresLogin();

            #line default
            #line hidden

            #line 61 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            // Passes both access flags at once so the radio list can pick one index from their
            // combination; the OrDefault property is used here, while FillInstanceFromControls
            // writes the plain RequiresRegistration property.
            rblSiteAccessLevel.SelectIndex(instance.IsEntireSitePublic, instance.RequiresRegistrationOrDefault);

            #line default
            #line hidden

            #line 62 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            // DisablePublicComments is nullable and null counts as false: null gives
            // GetValueOrDefault(false) = false, so AllowPublicComments = true; a stored true gives
            // AllowPublicComments = false.
            rblSiteAccessLevel.AllowPublicComments = !instance.DisablePublicComments.GetValueOrDefault(false);

            #line default
            #line hidden
        }
        
        #line 64 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
        /// <summary>
        /// Writes the control values into the instance it is given. There is no null check, so the
        /// instance must be non-null. The ref parameter is never reassigned, so the caller keeps
        /// the same object. SiteName is left untouched.
        /// </summary>
        protected override void FillInstanceFromControls(ref MediaLibrarianCore.Site instance) {

        #line default
        #line hidden

        #line 65 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            instance.Author = txtAuthor.Text;

        #line default
        #line hidden

        #line 66 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            instance.TemplateName = ddSiteTemplate.SelectedValue;

        #line default
        #line hidden

        #line 67 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            instance.HeaderTitle = txtHeaderTitle.Text;

        #line default
        #line hidden

        #line 68 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            instance.HeaderSubTitle = txtHeaderSubTitle.Text;

        #line default
        #line hidden

        #line 69 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            instance.HeaderShortInfo = HeaderInfo1.GetHeaderText();

        #line default
        #line hidden

        #line 70 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            // HeaderShortInfo and HeaderIsImage are always overwritten, even when the image data
            // below is not copied.
            instance.HeaderIsImage = HeaderInfo1.GetHeaderIsImage();

        #line default
        #line hidden
            
            #line 71 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            // The image bytes and type are copied only when HeaderInfo1 reports its data as valid
            // to get. Otherwise the site keeps its previous HeaderImage and HeaderImageType, so
            // HeaderIsImage can change while the stored image stays the same.
            if (HeaderInfo1.DataIsValidToGet) {

            #line default
            #line hidden

            #line 72 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
                byte[] imageFileMeta = HeaderInfo1.GetHeaderImage();

            #line default
            #line hidden

            #line 73 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
                instance.HeaderImage = imageFileMeta;

            #line default
            #line hidden

            #line 74 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
                instance.HeaderImageType = HeaderInfo1.GetHeaderImageType();

            #line default
            #line hidden
            }

            #line 76 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            instance.FooterText = txtFooter.Text;

            #line default
            #line hidden

            #line 78 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            instance.HomePagerTextMain = txtaHomePageTextMain.Text;

            #line default
            #line hidden

            #line 79 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            instance.HomePageTextSide = txtaHomePageSideText.Text;

            #line default
            #line hidden

            #line 81 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            instance.LoginPageText = txtaLoginPageText.Text;

            #line default
            #line hidden

            #line 83 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            // The three access values come straight from the radio list, mirroring the SelectIndex
            // and AllowPublicComments calls in FillControlsFromInstance.
            instance.IsEntireSitePublic = rblSiteAccessLevel.IsEntireSitePublic;

            #line default
            #line hidden

            #line 84 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            instance.RequiresRegistration = rblSiteAccessLevel.RequiresRegistration;

            #line default
            #line hidden

            #line 85 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            // Always stores a non-null value: AllowPublicComments true saves false, and false
            // saves true. A site loaded with null is therefore saved with false after one round
            // trip through the form.
            instance.DisablePublicComments = !rblSiteAccessLevel.AllowPublicComments;

            #line default
            #line hidden
        }
        
        #line 87 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
        /// <summary>
        /// Appends the uploaded image's HTML to the end of the side text; each upload adds another
        /// snippet and nothing here removes earlier ones.
        /// </summary>
        protected void usiwrSideText_ImageUploaded(object sender, ImageFileUploadedArgs e) {

        #line default
        #line hidden

        #line 88 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            // Appending with += keeps the text the user has already typed in the editor during
            // this postback, with the image markup placed after it.
            txtaHomePageSideText.Text += e.AccessHtml;

        #line default
        #line hidden
        }
        
        #line 90 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
        /// <summary>
        /// Same as the side-text handler, but for the main home-page text: each upload's HTML is
        /// appended after the current content.
        /// </summary>
        protected void usiwrTextMain_ImageUploaded(object sender, ImageFileUploadedArgs e) {

        #line default
        #line hidden

        #line 91 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            txtaHomePageTextMain.Text += e.AccessHtml;

        #line default
        #line hidden
        }
        
        #line 93 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
        protected void Page_Load(object sender, System.EventArgs e) {

        #line default
        #line hidden

        #line default
        #line hidden
        }
        
        #line 94 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
        /// <summary>
        /// Runs the base PreRender before registerJavaScript, so anything the base class sets up
        /// for rendering is already in place.
        /// </summary>
        protected override void OnPreRender(System.EventArgs e) {

        #line default
        #line hidden

        #line 95 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            base.OnPreRender(e);

        #line default
        #line hidden
            
            #line 96 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
            this.registerJavaScript();

            #line default
            #line hidden
        }
        
        #line 101 "E:\MyDevArea\MediaLibrarianWeb\Controls\Site\editSite.ascx"
        protected void registerJavaScript() {
        }
    }
}

#pragma warning restore 1591
