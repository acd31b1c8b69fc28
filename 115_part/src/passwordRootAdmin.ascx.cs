/*
 * A user control collects a root admin password and its confirmation, encrypts the entered text,
 * and writes it into the appSettings of a web.config file. SaveNewPassword relies on
 * GetEncryptedPassword, which returns an empty string when validation fails or the box is blank,
 * so nothing is written then. Before rendering, the required-field validators show only when
 * IsRequired is set, and a script attaches the dPassword plugin to both boxes.
 */
using System;
using PrinoRen.Cryptography;
using MediaLibrarianCore.Helpers;

public class Root_Admin_Controls_passwordRootAdmin : System.Web.UI.UserControl
{
    protected zalnoRo.WebControls.TextBoxPlus txtPassword;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvPassword;
    protected System.Web.UI.WebControls.RegularExpressionValidator regvPassword;
    protected zalnoRo.WebControls.TextBoxPlus txtConfirmPassword;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvConfirmPassword;
    protected System.Web.UI.WebControls.CompareValidator cvConfirmPassword;

    protected ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax)Context.ApplicationInstance; }
    }

    public System.Web.UI.WebControls.TextBox PasswordTextBox
    {
        get { return txtPassword; }
    }

    public System.Web.UI.WebControls.TextBox PasswordConfirmTextBox
    {
        get { return txtConfirmPassword; }
    }

    public bool IsRequired { get; set; }

    /// <summary>
    /// Page.IsValid throws if the page has not been validated yet, so call this after validation,
    /// for example from a postback event handler.
    /// </summary>
    public string GetEncryptedPassword()
    {
        if (!Page.IsValid)
        {
            return string.Empty;
        }

        if (string.IsNullOrEmpty(txtPassword.Text))
        {
            return string.Empty;
        }

        Symmetric enc = RootAdminAuthentication.GetEncrypter();
        return enc.Encrypt(txtPassword.Text);
    }

    protected void Page_Load(object sender, System.EventArgs e)
    {
    }

    public bool SaveNewPassword()
    {
        string newPassword = GetEncryptedPassword();
        if (string.IsNullOrEmpty(newPassword))
        {
            return false;
        }

        string webConfigPath = MapPath(MediaLibrarianCore.Helpers.URLs.RootAdminWebConfigURL);
        System.Xml.XmlDocument webConfig = new System.Xml.XmlDocument();
        webConfig.Load(webConfigPath);
        // If no add element with this key exists, the node is null and the next line throws.
        System.Xml.XmlNode passwordEntry = webConfig.SelectSingleNode("configuration/appSettings/add[@key=\"RootAdminPassword\"]");
        passwordEntry.Attributes["value"].Value = newPassword;
        webConfig.Save(webConfigPath);
        return true;
    }

    protected override void OnPreRender(EventArgs e)
    {
        base.OnPreRender(e);

        // These are set in pre-render, so they use whatever IsRequired value the host page
        // assigned during load or event handling.
        rfvConfirmPassword.Visible = IsRequired;
        rfvPassword.Visible = IsRequired;

        RegisterClientScript();
    }

    private void RegisterClientScript()
    {
        ClientScriptHelper.RegisterJQuery142Include(Page);
        ClientScriptHelper.RegisterJQueryDPasswordInclude(Page);

        // The doubled braces are literal braces for string.Format; {0} and {1} become the client
        // IDs of the two boxes.
        string initJs = string.Format(@"$(document).ready(function() {{
            $('#{0}').dPassword();
            $('#{1}').dPassword();
    }});", txtPassword.ClientID, txtConfirmPassword.ClientID);

        System.Web.UI.ScriptManager.RegisterClientScriptBlock(this, this.GetType(), "dPassword", initJs, true);
    }
}
