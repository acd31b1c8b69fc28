/*
 * A user control holds one TextArea, exposed as IWebEditor.EditorValue. An image uploader and a
 * PayPal button each add HTML to that same text area from their event handlers, appending it to
 * the end of the current text. OnInit sets the uploader's folder before postback events run, and
 * OnPreRender decides whether the PayPal button is shown.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Security.Permissions;
using Moxiecode.TinyMCE.Web;
using zalnoRo.WebControls.WebParts;
using MediaLibrarianCore.Helpers;
using ASP;

public class Widgets_PropertyEditors_txtArea : HtmlEditorUserControlForSite, IWebEditor
{
    protected UserControls.UploadSingleImageWithResize usiwrTextMain;
    protected Controls_Payments_PayPalButton PayPalButton1;
    protected TextArea txtArea;

    /// <summary>
    /// Gets the profile for the current user.
    /// </summary>
    /// <value>The profile for the current user.</value>
    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon)this.Context.Profile; }
    }

    /// <summary>
    /// Gets the application instance which processes the current request that references this object.
    /// </summary>
    protected new global_asax ApplicationInstance
    {
        get
        {
            return (global_asax)this.Context.ApplicationInstance;
        }

    }
    #region FormActions

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        // Runs after base initialization and before postback events, so uploads land in the
        // "MainText" folder.
        usiwrTextMain.DestinationFolderName = "MainText";
    }

    protected void Page_Load(object sender, EventArgs e)
    {

    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);
        // Checked on every request after event handlers have run; the button shows only when the
        // config switch and the subscription both allow it.
        if (ConfigHelper.PayPal.SupportHtmlEditors && SubscriptionIncludesPayPal)
            this.PayPalButton1.Visible = true;
        else
            this.PayPalButton1.Visible = false;
    }



    #endregion

    protected void usiwrTextMain_ImageUploaded(object sender, ImageFileUploadedArgs e)
    {
        // Appends to the existing text instead of replacing it.
        txtArea.Value += e.AccessHtml;
    }

    protected void PayPalButton1_Insert(object sender, DataObjectArgs<string> e)
    {
        txtArea.Value += e.DataObject;
    }

    #region IWebEditor Members

    public object EditorValue
    {
        get
        {
            return txtArea.Value;
        }
        set
        {
            // Null becomes an empty string; any other object is stored as its ToString result.
            txtArea.Value = value == null ? string.Empty : value.ToString();
        }
    }

    public void SetParameter(object parameter)
    {
    }
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public TextArea TextAreaPublicControl { get { return TextAreaControl; } }
    /// <summary>
    /// Both this override and TextAreaPublicControl return txtArea, the same control EditorValue
    /// reads and writes.
    /// </summary>
    protected override TextArea TextAreaControl
    {
        get { return txtArea; }
    }
    protected override bool LinkCssFiles
    {
        get
        {
            return true;
        }
    }

    #endregion
}
