<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Membership_viewUser" %>
<%@ Register TagPrefix="uc" TagName="profilePicture" Src="~/Controls/Membership/profilePicture.ascx" %>
<div class="viewUser">
    <uc:profilePicture ID="profilePicture1" runat="server" />
    <h2><asp:Literal ID="litUserName" runat="server" /></h2>
    <ul>
        <asp:PlaceHolder ID="phEmail" runat="server" Visible="false"><li>E-mail: <asp:Literal ID="litEmail" runat="server" /></li></asp:PlaceHolder>
        <asp:PlaceHolder ID="phFirstName" runat="server"><li>First name: <asp:Literal ID="litFirstName" runat="server" /></li></asp:PlaceHolder>
        <asp:PlaceHolder ID="phLastName" runat="server"><li>Last name: <asp:Literal ID="litLastName" runat="server" /></li></asp:PlaceHolder>
        <asp:PlaceHolder ID="phGender" runat="server"><li>Gender: <asp:Literal ID="litGender" runat="server" /></li></asp:PlaceHolder>
        <asp:PlaceHolder ID="phMaritalStatus" runat="server"><li>Marital status: <asp:Literal ID="litMaritalStatus" runat="server" /></li></asp:PlaceHolder>
        <asp:PlaceHolder ID="phCity" runat="server"><li>City: <asp:Literal ID="litCity" runat="server" /></li></asp:PlaceHolder>
        <asp:PlaceHolder ID="phCountry" runat="server"><li>Country: <asp:Literal ID="litCountry" runat="server" /></li></asp:PlaceHolder>
        <li>Last activity: <asp:Literal ID="litLastActivity" runat="server" /></li>
        <li>Comments: <asp:Literal ID="litNumberOfComments" runat="server" /></li>
        <li>Ratings: <asp:Literal ID="litNumberOfRatings" runat="server" /></li>
    </ul>
    <asp:PlaceHolder ID="phAboutMe" runat="server"><p class="aboutMe"><asp:Literal ID="litAboutMe" runat="server" /></p></asp:PlaceHolder>
</div>
