/*
 * Edits a message template's subject and body through two text boxes by overriding hooks of a
 * generic edit-control base: one method loads an instance into the form, another writes form
 * values back, and Manager returns the shared MessageTemplateManager instance.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;
using zalnoRo.WebControls;

public partial class Controls_editMessageTemplate : CssBasedEditUserControl<MediaLibrarianCore.MessageTemplate, Guid>
{
    protected override void FillControlsFromInstance(MediaLibrarianCore.MessageTemplate instance)
    {
        ClearControl();
        if (instance == null)
        {
            return;
        }
        this.txtSubject.Text = instance.Subject;
        this.txtBody.Text = instance.Body;
    }

    protected override void FillInstanceFromControls(ref MediaLibrarianCore.MessageTemplate instance)
    {
        // The instance must be non-null, since its properties are assigned directly without
        // replacing the reference.
        instance.Subject = this.txtSubject.Text;
        instance.Body = this.txtBody.Text;
        // Every template saved here is marked plain text, whatever its previous value.
        instance.IsBodyHtml = false;
    }

    protected override MediaLibrarianCore.BaseManager<MediaLibrarianCore.MessageTemplate, Guid> Manager
    {
        get { return MediaLibrarianCore.MessageTemplateManager.Instance; }
    }
    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
