<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_ManageBlog" RuntimeMasterPageFile="Main.master" ValidateRequest="false" %>
<%@ Register TagPrefix="uc" TagName="gridBlogPosts" Src="~/Controls/gridBlogPosts.ascx" %>
<%@ Register TagPrefix="uc" TagName="settingsBlog" Src="~/Controls/Blog/settingsBlog.ascx" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <h1><%= ComponentName %></h1>
    <uc:gridBlogPosts ID="gridBlogPosts1" runat="server" />
    <h2>Settings</h2>
    <uc:settingsBlog ID="settingsBlog1" runat="server" />
</asp:Content>
