<%@ Page Language="C#" AutoEventWireup="true" Inherits="Admin_ChangeMediaFilePaths" RuntimeMasterPageFile="Main.master" %>
<asp:Content ID="contentMain" ContentPlaceHolderID="cphMain" runat="server">
    <h1>Change media file paths</h1>
    <p>The stored physical folder of the web application that the paths begin with:</p>
    <asp:TextBox ID="txtRootedPathToReplace" runat="server" Columns="60" />
    <asp:Button ID="btnChange" runat="server" OnClick="btnChange_Click" Text="Change" />
    <div class="changedPaths"><asp:Literal ID="Literal1" runat="server" /></div>
</asp:Content>
