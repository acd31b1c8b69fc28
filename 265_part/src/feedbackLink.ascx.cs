/*
 * Points a hyperlink at a mailto address taken from configuration, with a subject made of
 * translated text and the root site's name.
 */
using System;
using System.Web;
public class Controls_feedbackLink : System.Web.UI.UserControl {
    protected System.Web.UI.WebControls.HyperLink hlFeedback;
    protected ProfileCommon Profile {
        get {
            return (ProfileCommon)(object)this.Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance {
        get {
            return (ASP.global_asax)(object)this.Context.ApplicationInstance;
        }
    }
    protected override void OnInit(System.EventArgs e) {
        base.OnInit(e);
        // The subject is the translated text, a space, the site name and a period.
        hlFeedback.NavigateUrl = string.Format("mailto:{0}?subject={1} {2}.", MediaLibrarianCore.Helpers.ConfigHelper.FeedbackEmail, MediaLibrarianCore.TH.Translate(this, "Text_EmailSubject"), MediaLibrarianCore.Helpers.ConfigHelper.RootSite.Name);
    }
    /// <summary>
    /// Empty, so the link is set in OnInit alone.
    /// </summary>
    protected void Page_Load(object sender, System.EventArgs e) {
    }
}
