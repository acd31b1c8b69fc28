<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Controls_listConfigValues" %>
<%@ Register TagPrefix="uc" TagName="ConfigEditorValueControl" Src="~/Root/Admin/Controls/ConfigEditorValueControl.ascx" %>
<asp:Repeater ID="rptAppSettings" runat="server" OnItemDataBound="rptAppSettings_ItemDataBound">
    <HeaderTemplate><table class="configValues"></HeaderTemplate>
    <ItemTemplate>
        <tr>
            <td><asp:Literal ID="litFormattedKey" runat="server" Text='<%# FormatKey((string)Eval("Key")) %>' /><asp:HiddenField ID="hfSettingKey" runat="server" Value='<%# Eval("Key") %>' /></td>
            <td><uc:ConfigEditorValueControl ID="configEditorValueControl1" runat="server" Key='<%# Eval("Key") %>' Value='<%# FormatValue((string)Eval("Value")) %>' />
                <asp:CustomValidator ID="cvValue" runat="server" Enabled='<%# ValidateRequired %>' OnServerValidate="cvValue_ServerValidate" Display="Dynamic" Text="*" ErrorMessage="A value is needed" /></td>
        </tr>
    </ItemTemplate>
    <FooterTemplate></table></FooterTemplate>
</asp:Repeater>
