<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Classifieds_viewClassified" %>
<%@ Register TagPrefix="uc" TagName="listCustomFields" Src="~/Controls/Classifieds/listCustomFields.ascx" %>
<%@ Register TagPrefix="uc" TagName="listComments" Src="~/Controls/listComments.ascx" %>
<%@ Register TagPrefix="uc" TagName="comments" Src="~/Controls/comments.ascx" %>
<div class="classified">
    <h2><asp:Literal ID="litTitle" runat="server" /></h2>
    <ul class="classifiedInfo">
        <li>Category: <asp:Literal ID="litCategory" runat="server" /></li>
        <li>Where: <asp:Literal ID="litLocation" runat="server" /></li>
        <li>Posted: <asp:Literal ID="litCreatedTime" runat="server" /></li>
        <li id="liCompensation" runat="server">Price: <asp:Literal ID="litCompensation" runat="server" /></li>
    </ul>
    <uc:listCustomFields ID="listCustomFields1" runat="server" />
    <div class="classifiedDescription"><asp:Literal ID="litDescription" runat="server" /></div>
</div>
<asp:PlaceHolder ID="phComments" runat="server">
    <h3>Comments</h3>
    <uc:listComments ID="ListComments1" runat="server" OnDelete="ListComments1_Delete" />
    <asp:MultiView ID="mvLeaveComments" runat="server" ActiveViewIndex="0">
        <asp:View ID="viewLeaveComments" runat="server">
            <uc:comments ID="txtFeedbackComments" runat="server" />
            <asp:Button ID="btnSubmitComments" runat="server" Text="Add the comment" OnClick="btnSubmitComments_Click" />
        </asp:View>
        <asp:View ID="viewMustBeLoggedIn" runat="server">
            <p>Sign in to leave a comment.</p>
        </asp:View>
    </asp:MultiView>
</asp:PlaceHolder>
