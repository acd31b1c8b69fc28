/*
 * Wraps a comment form, exposing its text boxes and subscribe checkbox as properties. One
 * validation group is shared across the inputs. Before rendering, it shows or hides the name and
 * email items based on whether the request is authenticated.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using zalnoRo.WebControls;

public partial class Controls_comments : System.Web.UI.UserControl
{
    public string Text { get { return txtFeedbackComments.Text; } set { txtFeedbackComments.Text = value; } }
    public string Name { get { return txtName.Text; } set { txtName.Text = value; } }
    public string Website { get { return txtWebsite.Text; } set { txtWebsite.Text = value; } }
    public string Email { get { return txtEmail1.Text; } set { txtEmail1.Text = value; } }
    public bool Subscribe { get { return cbSubscribe.Checked; } set { cbSubscribe.Checked = value; } }
    /// <summary>
    /// The getter reads the comment validator's group. The setter copies the same value to the
    /// comment box, the name box and its validator, and the email box, so they validate together.
    /// </summary>
    public string ValidationGroup { get {return rfvFeedbackComments.ValidationGroup; }
        set {
            rfvFeedbackComments.ValidationGroup = value;
            txtFeedbackComments.ValidationGroup = value;

            txtName.ValidationGroup = value;
            rfvName.ValidationGroup = value;

            txtEmail1.ValidationGroup = value;
        }
    }

    #region Constructor and events

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // This runs at pre-render, after postback events, so it uses the checkbox's current state.
        // Email shows only for anonymous users who ticked subscribe.
        liEmail.Visible = !SecurityHelper.IsCurrentRequestAuthenticated() && (cbSubscribe.Checked);
        liName.Visible = !SecurityHelper.IsCurrentRequestAuthenticated();
    }
    #endregion
}
