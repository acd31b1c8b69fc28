<%@ Page Language="C#" MasterPageFile="~/MasterPage/Main.master" AutoEventWireup="true" Inherits="SubscribeReturn" %>
<asp:Content ContentPlaceHolderID="content" runat="server">
    <div class="divContent">
        <asp:Literal ID="litContent" runat="server" />
    </div>
</asp:Content>
