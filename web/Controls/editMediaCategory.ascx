<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_editMediaCategory" %>
<ul class="editForm">
    <li><span class="label"><%= MediaLibrarianCore.TH.Translate(this, "Text_Name") %></span>
        <zalnoRo:TextBoxPlus ID="txtCategoryName" runat="server" MaxLength="100" />
        <asp:RequiredFieldValidator ID="rfvCategoryName" runat="server" ControlToValidate="txtCategoryName" Display="Dynamic" Text="*" /></li>
    <li><span class="label"><%= MediaLibrarianCore.TH.Translate(this, "Text_Description") %></span>
        <zalnoRo:TextBoxPlus ID="txtCategoryDescription" runat="server" TextMode="MultiLine" Rows="3" /></li>
    <li id="liIsPublic" runat="server"><ml:FixedCheckBox ID="cbCategoryIsPublic" runat="server" />
        <%= MediaLibrarianCore.TH.Translate(this, "Text_IsPublic") %></li>
</ul>
