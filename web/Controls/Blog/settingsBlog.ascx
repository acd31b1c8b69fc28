<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Blog_settingsBlog" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<uc:InlineMessage ID="InlineMessage1" runat="server" />
<ul class="settings">
    <li><label>Posts a page</label>
        <asp:DropDownList ID="ddPostsPerPage" runat="server"><asp:ListItem Value="" Text="All" /></asp:DropDownList></li>
    <li><ml:FixedCheckBox ID="cbShowPreviews" runat="server" Text="List the posts with a preview of their text" /></li>
</ul>
<asp:LinkButton ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
