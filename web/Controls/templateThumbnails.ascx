<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_templateThumbnails" %>
<asp:UpdatePanel ID="upnlTemplateThumbs" runat="server" UpdateMode="Conditional">
    <ContentTemplate>
        <asp:Panel ID="phFiltering" runat="server" CssClass="templateFiltering" DefaultButton="btnSearch">
            <asp:DropDownList ID="ddCategories" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddCategories_SelectedIndexChanged" OnDataBound="ddCategories_DataBound" />
            <zalnoRo:TextBoxPlus ID="txtKeyword" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="Search" CausesValidation="false" OnClick="btnSearch_Click" />
            <asp:Button ID="btnReset" runat="server" Text="Show all" CausesValidation="false" OnClick="btnReset_Click" />
        </asp:Panel>
        <asp:Repeater ID="rptTemplateThumbnails" runat="server">
            <ItemTemplate>
                <div class="templateThumbnail">
                    <asp:ImageButton ID="btnTemplateThumb" runat="server" CausesValidation="false" CommandArgument='<%# Eval("Name") %>'
                        ImageUrl='<%# Eval("ThumbnailAppRelativeURL") %>' AlternateText='<%# Eval("Name") %>' ToolTip='<%# Eval("Name") %>'
                        OnClick="btnTemplateThumb_Click" OnDataBinding="btnTemplateThumb_DataBinding" />
                    <div class="templateName"><%# Eval("Name") %></div>
                </div>
            </ItemTemplate>
        </asp:Repeater>
    </ContentTemplate>
</asp:UpdatePanel>
<telerik:RadToolTipManager ID="RadToolTipManager1" runat="server" OnAjaxUpdate="RadToolTipManager1_AjaxUpdate" />
