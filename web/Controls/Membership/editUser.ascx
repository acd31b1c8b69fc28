<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Membership_editUser" %>
<%@ Register TagPrefix="uc" TagName="txtEmail" Src="~/Controls/txtEmail.ascx" %>
<%@ Register TagPrefix="uc" TagName="ddGender" Src="~/Controls/ddGender.ascx" %>
<%@ Register TagPrefix="uc" TagName="ddMaritalStatus" Src="~/Controls/ddMaritalStatus.ascx" %>
<%@ Register TagPrefix="uc" TagName="ddCountry" Src="~/Controls/ddCountry.ascx" %>
<%@ Register TagPrefix="uc" TagName="profilePicture" Src="~/Controls/Membership/profilePicture.ascx" %>
<%@ Register TagPrefix="uc" TagName="UploadSingleImageWithResize" Src="~/UserControls/UploadSingleImageWithResize.ascx" %>
<ul class="editUser">
    <li>User name: <asp:Label ID="litUserName" runat="server" /></li>
    <li>Member since: <asp:Literal ID="litCreated" runat="server" /></li>
    <li>E-mail: <uc:txtEmail ID="txtEmail" runat="server" /></li>
    <li>First name: <zalnoRo:TextBoxPlus ID="txtFirstName" runat="server" MaxLength="100" /></li>
    <li>Last name: <zalnoRo:TextBoxPlus ID="txtLastName" runat="server" MaxLength="100" /></li>
    <li>Gender: <uc:ddGender ID="ddGender" runat="server" /></li>
    <li>Marital status: <uc:ddMaritalStatus ID="ddMaritalStatus" runat="server" /></li>
    <li>City: <zalnoRo:TextBoxPlus ID="txtCity" runat="server" MaxLength="100" /></li>
    <li>Country: <uc:ddCountry ID="ddCountry1" runat="server" /></li>
    <li>Profile:
        <asp:RadioButtonList ID="rblPrivacy" runat="server" RepeatDirection="Horizontal">
            <asp:ListItem Text="Public" Value="public" />
            <asp:ListItem Text="Private" Value="private" />
        </asp:RadioButtonList></li>
    <li>Picture: <uc:profilePicture ID="profilePicture1" runat="server" />
        <uc:UploadSingleImageWithResize ID="uploadSingleImageWithResize1" runat="server" OnImageUploaded="uploadSingleImageWithResize1_ImageUploaded" /></li>
    <li>About me: <zalnoRo:TextBoxPlus ID="txtAboutMe" runat="server" TextMode="MultiLine" Rows="5" /></li>
    <asp:PlaceHolder ID="phMyNote" runat="server">
        <li>My note: <zalnoRo:TextBoxPlus ID="txtNote" runat="server" TextMode="MultiLine" Rows="3" /></li>
    </asp:PlaceHolder>
</ul>
