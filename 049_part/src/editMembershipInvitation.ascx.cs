/*
 * Provides an edit form for a membership invitation keyed by a Guid, built on a generic CSS-based
 * edit control that reaches storage through the Manager property. Loading copies the invitation's
 * name and its message template's sender, copy lists, subject and body into text boxes. Writing
 * back sets only the site name and invitation name. The message fields are instead turned into a
 * new template during validation, saved, and attached to the invitation before the base validation
 * runs.
 */
using System;

using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;

using System.Web.UI.WebControls;
using MediaLibrarianCore;

public partial class Admin_editMembershipInvitation : CssBasedEditUserControl<MediaLibrarianCore.MembershipInvitation, Guid>
{
    /// <summary>
    /// Retrieves a typed profile of the current user.
    /// This method is generated.
    /// </summary>
    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon)this.Context.Profile; }
    }
    /// <summary>
    /// Retrieves typed access to the current application instance.
    /// This method is generated.
    /// </summary>
    protected new ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)this.Context.ApplicationInstance; }
    }
    protected void revEmail_OnInit(object sender, EventArgs e)
    {
        RegularExpressionValidator v = (RegularExpressionValidator)sender;
        v.ValidationExpression = @"^\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*$";
    }

    protected override MediaLibrarianCore.BaseManager<MediaLibrarianCore.MembershipInvitation, Guid> Manager
    {
        get
        {
            return MembershipInvitationManager.Instance;
        }
    }
    protected override void FillControlsFromInstance(MediaLibrarianCore.MembershipInvitation instance)
    {
        // Clearing first means a null instance, or one without a template, leaves the form empty
        // instead of showing a previous record's values.
        ClearControl();
        if (instance == null)
            return;

        txtName.Text = instance.Name;
        if (instance.MessageTemplateObject != null)
        {

            txtFrom.Text = instance.MessageTemplateObject.From;
            txtCC.Text = instance.MessageTemplateObject.Cc;
            txtBCC.Text = instance.MessageTemplateObject.BCC;
            txtSubject.Text = instance.MessageTemplateObject.Subject;
            txtBody.Text = instance.MessageTemplateObject.Body;
        }
    }

    /// <summary>
    /// The template is not copied here; OnValidateCurrentObject builds and attaches it.
    /// </summary>
    protected override void FillInstanceFromControls(ref MediaLibrarianCore.MembershipInvitation instance)
    {

        instance.SiteName = this.SiteHelperObject.SiteName;
        instance.Name = txtName.Text;
    }


    protected override void OnValidateCurrentObject(ValidateObjectArgs<MediaLibrarianCore.MembershipInvitation> args)
    {
        // Each validation pass creates and saves a fresh template from the text boxes, not the one
        // loaded earlier, and it is saved before the base validation runs.
        MessageTemplate message = new MessageTemplate(true);
        message.From = txtFrom.Text;
        message.Cc = txtCC.Text;
        message.BCC = txtBCC.Text;
        message.Subject = txtSubject.Text;
        message.Body = txtBody.Text;
        message.IsBodyHtml = false;
        MessageTemplateManager.Instance.Save(message);


        args.DataObject.MessageTemplateObject = message;
        base.OnValidateCurrentObject(args);

    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
