<%@ Page Language="C#" AutoEventWireup="true" Inherits="ContentPages_SetupSite" Title="Site Setup Wizard" ValidateRequest="false" %>
<%@ Register TagPrefix="uc" TagName="txtHtmlSimple" Src="~/Controls/txtHtmlSimple.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title></title></head>
<body class="setupSite">
    <form id="form1" runat="server">
        <telerik:RadScriptManager ID="ScriptManager1" runat="server" />
        <h2>Welcome to your new site</h2>
        <p>Give it a title and a text for its home page; you can change both later in the site's settings.</p>
        <p>
            Title: <zalnoRo:TextBoxPlus ID="txtHeaderTitle" runat="server" MaxLength="100" />
            <asp:RequiredFieldValidator ID="rfvHeaderTitle" runat="server" ControlToValidate="txtHeaderTitle" Display="Dynamic" ErrorMessage="Please enter the title." />
        </p>
        <uc:txtHtmlSimple ID="txtHtml1" runat="server" />
        <asp:Button ID="btnSaveChanges" runat="server" Text="Save" OnClick="btnSaveChanges_Click" />
        <asp:Button ID="btnCancelChanges" runat="server" Text="Not now" CausesValidation="false" OnClick="btnCancelChanges_Click" />
    </form>
</body>
</html>
