using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using MediaLibrarianCore.Helpers;
using MediaLibrarianCore.Mail;
using System.Text;
using PrinoRen;
using System.Net.Mail;


namespace MediaLibrarian.WebCode.Pages {
public class Form : BaseComponentPage
{
    public const int MaxCharsInSubjectFirstEntry = 40;

    protected UserControls.Controls_InlineMessage InlineMessage1;
    protected Panel panelLock;
    protected Widgets_VideoChat VideoChat1;
    protected PlaceHolder phVideoChat;
    protected Controls_Form_listFormFields ListFormFields1;
    protected zalnoRo.WebControls.InvisibleCaptcha Captcha1;
    protected Button btnSubmit;
    protected Literal litInstructionsButtom;
    protected Panel panelMain;
    protected Literal litConfirmationText;
    protected Panel panelConfirm;
    protected Controls_StyledPanel boxInstructions;


    protected new ProfileCommon Profile => (ProfileCommon)Context.Profile;


    protected new ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    /// <summary>
    /// Page Load event handler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // set default button
        this.Page.Form.DefaultButton = this.btnSubmit.UniqueID;

        // get current form
        var form = FormsRuntimeManager.Instance.GetCurrentForm(this.SiteHelperObject.SiteObject, true);
        if (form == null)
            return;

        // set submit text
        if (!string.IsNullOrEmpty(form.SubmitButtonText))
            btnSubmit.Text = form.SubmitButtonText;

        // add instructions        
        litInstructionsButtom.Text = form.InstructionsBottomText;
        boxInstructions.ContentContainer.Controls.Add(new LiteralControl(form.InstructionsTopText));

        // video chat
        this.phVideoChat.Visible = !(form.HideVideoChat ?? false);

        // double submit protection
        var isLocked = form.IsLocked ?? false;
        // Fields are bound only for unlocked forms, so a locked form has no inputs to collect.
        if (!isLocked)
        {
            this.ListFormFields1.DataSource = form.FormFieldList;
            this.ListFormFields1.DataBind();
        }
        panelLock.Visible = isLocked;
    }

    /// <summary>
    /// Overridden component manager
    /// </summary>
    public override IComponentManager ComponentManager
    {
        get
        {
            return FormManager.Instance;
        }
    }


    /// <summary>
    /// On submit, notify 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // Stops when any validator on the page fails, including the captcha, so nothing is sent.
        if (!Page.IsValid)
            return;

        // get current form
        var form = FormsRuntimeManager.Instance.GetCurrentForm(this.SiteHelperObject.SiteObject, true);
        if (form == null)
            return;

        // set confirmation text
        this.litConfirmationText.Text = form.ConfirmationText;

        // get results
        var results = this.ListFormFields1.GetResults();
        string resultsText = FormManager.Instance.FormatResults(form, results, SecurityHelper.GetCurrentUser());

        // create email subject from the first submitted entry
        string firstSubmittedText = TextHelper.CutText(getFirstValue(results), MaxCharsInSubjectFirstEntry);
        firstSubmittedText = formatForEmailSubject(firstSubmittedText);

        // send results by email
        User siteOwner = SecurityHelper.GetCurrentSiteOwner();

        MediaLibrarianMailMessage message = new MediaLibrarianMailMessage();
        // The form's own address takes precedence, and the site owner receives results only when
        // it is empty.
        message.AddTOAddresses(string.IsNullOrEmpty(form.ResultsEmailAddress) ? siteOwner.Email : form.ResultsEmailAddress);
        // The translated text is a format string that takes the form name as {0} and the first
        // answer as {1}.
        message.Subject = string.Format(TH.Translate(this, "Text_NewFormData"), form.Name, firstSubmittedText);
        message.IsBodyHtml = true;
        message.BodyEncoding = Encoding.UTF8;
        message.Body = resultsText;

        MediaLibrarianSmtpClient smtpClient = new MediaLibrarianSmtpClient();
        smtpClient.Send(message);

        // store results
        if (form.StoreResultsInDatabase ?? false)
        {
            // The email has already been sent at this point, so a storage failure only adds a
            // message and the confirmation still shows.
            try
            {
                FormManager.Instance.SaveResults(form, resultsText, this.SiteHelperObject.SiteObject);
            }
            catch (Exception ex)
            {
                this.InlineMessage1.Text = TH.Translate(this, "Text_WeHadProblemsStoringFormResults") + "<br/>" + ex.Message;
            }
        }

        // hide panel and show confirm panel
        this.panelMain.Visible = false;
    }

    /// <summary>
    /// Removes break tags
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    private string formatForEmailSubject(string text)
    {
        if (string.IsNullOrEmpty(text))
            return string.Empty;

        // Mail subjects must be one line, so line breaks become spaces.
        return TextHelper.Html2Text(text).Replace(Environment.NewLine, " ");
    }

    /// <summary>
    /// Get the first form field value
    /// </summary>
    /// <param name="results"></param>
    /// <returns></returns>
    private string getFirstValue(FormSubmissionResults results)
    {
        foreach (var pair in results)
        {
            // Skips missing or empty values and "<hr/>" separator entries, so the subject quotes
            // the first real answer.
            if (pair.Second != null && !string.IsNullOrEmpty(pair.Second.Value) && pair.Second.Value != "<hr/>")
                return pair.Second.Value;
        }

        // With no usable answer the subject still gets a placeholder word instead of a blank.
        return "Empty";
    }

    /// <summary>
    /// Pre render
    /// </summary>
    /// <param name="e"></param>
    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // if panel is locked, hide panels
        if (panelLock.Visible)
        {
            this.panelMain.Visible = false;
            this.panelConfirm.Visible = false;
            this.phVideoChat.Visible = false;
            return;
        }

        // The confirmation panel shows exactly when the main panel is hidden, which only a
        // completed submit does, so a plain page load shows the form.
        this.panelConfirm.Visible = !this.panelMain.Visible;

        // if video chat is enabled, register client script and enable details
        var newVideo = ConfigHelper.Forms.EnableVideoChat && this.phVideoChat.Visible;
        if (newVideo)
            RegisterClientScript();

        this.phVideoChat.Visible = newVideo;
    }

    /// <summary>
    /// Registers all required client script helpers
    /// </summary>
    protected void RegisterClientScript()
    {
        ClientScriptHelper.RegisterJQueryInclude(this.Page);
    }

    /// <summary>
    /// Checks if request is authorized to view page
    /// </summary>
    /// <returns></returns>
    protected override bool IsCurrentRequestAuthorized()
    {
        // Anonymous users get access only when the site does not require login.
        return !this.SiteHelperObject.SiteObject.RequiresLogin() || SecurityHelper.IsCurrentRequestAuthenticated();
    }
}
}
