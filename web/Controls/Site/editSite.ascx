<%@ Control Language="C#" AutoEventWireup="true" Inherits="ASP.Controls_editSite" %>
<%@ Register TagPrefix="uc" TagName="ddSiteTemplate" Src="~/Controls/Site/ddSiteTemplate.ascx" %>
<%@ Register TagPrefix="uc" TagName="rblSiteAccessLevel" Src="~/Controls/Site/rblSiteAccessLevel.ascx" %>
<%@ Register TagPrefix="uc" TagName="headerInfo" Src="~/Controls/headerInfo.ascx" %>
<%@ Register TagPrefix="uc" TagName="txtHtmlSimple" Src="~/Controls/txtHtmlSimple.ascx" %>
<%@ Register TagPrefix="uc" TagName="UploadSingleImageWithResize" Src="~/Controls/UploadSingleImageWithResize.ascx" %>
<fieldset>
    <legend>Site</legend>
    <p>Site: <asp:Label ID="labSiteName" runat="server" /></p>
    <p>Template: <uc:ddSiteTemplate ID="ddSiteTemplate" runat="server" /></p>
    <p>
        Author: <zalnoRo:TextBoxPlus ID="txtAuthor" runat="server" MaxLength="100" />
        <asp:RequiredFieldValidator ID="rfvAuthor" runat="server" ControlToValidate="txtAuthor" Display="Dynamic" ErrorMessage="Please enter the author." />
    </p>
    <uc:rblSiteAccessLevel ID="rblSiteAccessLevel" runat="server" />
</fieldset>
<fieldset>
    <legend>Header</legend>
    <p>
        Title: <zalnoRo:TextBoxPlus ID="txtHeaderTitle" runat="server" MaxLength="100" />
        <asp:RequiredFieldValidator ID="rfvHeaderTitle" runat="server" ControlToValidate="txtHeaderTitle" Display="Dynamic" ErrorMessage="Please enter the title." />
    </p>
    <p>Subtitle: <zalnoRo:TextBoxPlus ID="txtHeaderSubTitle" runat="server" MaxLength="200" /></p>
    <uc:headerInfo ID="HeaderInfo1" runat="server" />
</fieldset>
<fieldset>
    <legend>Footer</legend>
    <zalnoRo:TextBoxPlus ID="txtFooter" runat="server" MaxLength="500" />
</fieldset>
<fieldset>
    <legend>Home page</legend>
    <uc:txtHtmlSimple ID="txtaHomePageTextMain" runat="server" />
    <uc:UploadSingleImageWithResize ID="usiwrTextMain" runat="server" OnImageUploaded="usiwrTextMain_ImageUploaded" />
    <uc:txtHtmlSimple ID="txtaHomePageSideText" runat="server" />
    <uc:UploadSingleImageWithResize ID="usiwrSideText" runat="server" OnImageUploaded="usiwrSideText_ImageUploaded" />
</fieldset>
<fieldset id="fsLoginInfo" runat="server">
    <legend>Login page</legend>
    <uc:txtHtmlSimple ID="txtaLoginPageText" runat="server" />
</fieldset>
