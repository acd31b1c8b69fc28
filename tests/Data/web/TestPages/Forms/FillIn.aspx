<%@ Page Language="C#" %>
<%@ Import Namespace="MediaLibrarianCore" %>
<%@ Import Namespace="MediaLibrarianCore.Mail" %>
<%@ Import Namespace="System.Text" %>
<%@ Register TagPrefix="uc" TagName="listFormFields" Src="~/Controls/Form/listFormFields.ascx" %>
<%-- Test page: a form filled in as Form.aspx holds it: the form of ?file=, else the site's current
     form (site from ?sn=); the validators that refuse an entry are written as [invalid ID], a valid entry is written as [label=value], mailed to the form's address or
     the site owner and kept when the form says so. --%>
<html><body><form id="form1" runat="server">
<uc:listFormFields ID="ListFormFields1" runat="server" />
<zalnoRo:InvisibleCaptcha ID="Captcha1" runat="server" />
<asp:Button ID="btnSubmit" runat="server" Text="Send" OnClick="btnSubmit_Click" />
</form>
<script runat="server">
MediaLibrarianCore.Form _form;
protected void Page_Load(object sender, EventArgs e)
{
    string file = Request.QueryString["file"];
    _form = file == null ? FormsRuntimeManager.Instance.GetCurrentForm(new MediaLibrarianCore.Helpers.SiteHelper().SiteObject, true)
                         : FormsRuntimeManager.Instance.GetSingleFormFromFileName(file);
    ListFormFields1.DataSource = _form.FormFieldList;
    ListFormFields1.DataBind();
}
protected void btnSubmit_Click(object sender, EventArgs e)
{
    if (!Page.IsValid)
    {
        foreach (IValidator validator in Page.Validators)
            if (!validator.IsValid)
                Response.Write("[invalid " + ((Control)validator).ID + "]");
        return;
    }
    FormSubmissionResults results = ListFormFields1.GetResults();
    foreach (var pair in results)
        Response.Write("[" + pair.First + "=" + pair.Second.Value + (pair.Second.IsHtml ? "|html" : "") + "]");
    if (Request.QueryString["file"] != null)
        return;
    string html = FormManager.Instance.FormatResults(_form, results, SecurityHelper.GetCurrentUser());
    var message = new MediaLibrarianMailMessage();
    message.AddTOAddresses(string.IsNullOrEmpty(_form.ResultsEmailAddress) ? SecurityHelper.GetCurrentSiteOwner().Email : _form.ResultsEmailAddress);
    message.Subject = "Entry of " + _form.Name;
    message.IsBodyHtml = true;
    message.BodyEncoding = Encoding.UTF8;
    message.Body = html;
    new MediaLibrarianSmtpClient().Send(message);
    if (_form.StoreResultsInDatabase ?? false)
        FormManager.Instance.SaveResults(_form, html, new MediaLibrarianCore.Helpers.SiteHelper().SiteObject);
}
</script></body></html>
