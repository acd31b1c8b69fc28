<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_editMetaTags" %>
<%@ Register TagPrefix="uc" TagName="txtEmail" Src="~/Controls/txtEmail.ascx" %>
<%@ Register TagPrefix="uc" TagName="ddCultureLocalized" Src="~/Controls/ddCultureLocalized.ascx" %>
<label>Title:</label>
<zalnoRo:TextBoxPlus ID="txtTitle" runat="server" Columns="60" MaxLength="200" />
<label>Description:</label>
<zalnoRo:TextBoxPlus ID="txtDescription" runat="server" TextMode="MultiLine" Rows="3" Columns="60" />
<asp:RegularExpressionValidator ID="revDescription" runat="server" ControlToValidate="txtDescription" Display="Dynamic"
    ValidationExpression="^[\s\S]{0,250}$" Text="At most 250 characters." />
<label>Keywords (separated by commas):</label>
<zalnoRo:TextBoxPlus ID="txtKeywords" runat="server" Columns="60" />
<asp:Panel ID="panelAdvancedSettingsHeader" runat="server" CssClass="collapsibleHeader">
    <asp:ImageButton ID="imgExpand" runat="server" ImageUrl="~/Pictures/expand.png" AlternateText="Advanced settings" OnClientClick="return false;" /> Advanced settings
</asp:Panel>
<asp:Panel ID="panelAdvancedSettingsContent" runat="server">
    <label>Robots:</label>
    <asp:DropDownList ID="ddRobots" runat="server">
        <asp:ListItem Value="" Text="(not set)" />
        <asp:ListItem Value="INDEX,FOLLOW" Text="Index the pages and follow their links" />
        <asp:ListItem Value="NOINDEX,FOLLOW" Text="Follow the links only" />
        <asp:ListItem Value="INDEX,NOFOLLOW" Text="Index the pages only" />
        <asp:ListItem Value="NOINDEX,NOFOLLOW" Text="Neither" />
    </asp:DropDownList>
    <label>Revisit after:</label>
    <asp:DropDownList ID="ddRevisit" runat="server">
        <asp:ListItem Value="" Text="(not set)" />
        <asp:ListItem Value="1 days" Text="1 day" />
        <asp:ListItem Value="7 days" Text="7 days" />
        <asp:ListItem Value="14 days" Text="14 days" />
        <asp:ListItem Value="30 days" Text="30 days" />
    </asp:DropDownList>
    <label>Copyright:</label>
    <zalnoRo:TextBoxPlus ID="txtCopyright" runat="server" Columns="40" />
    <label>Author:</label>
    <zalnoRo:TextBoxPlus ID="txtAuthor" runat="server" Columns="40" />
    <label>E-mail:</label>
    <uc:txtEmail ID="txtEmail" runat="server" RequiredFieldValidatorControl-Enabled="false" />
    <label>Language:</label>
    <uc:ddCultureLocalized ID="ddCulture" runat="server" />
    <label>Distribution:</label>
    <asp:DropDownList ID="ddDistribution" runat="server">
        <asp:ListItem Value="" Text="(not set)" />
        <asp:ListItem Value="Global" Text="Global" />
        <asp:ListItem Value="Local" Text="Local" />
        <asp:ListItem Value="IU" Text="Internal use" />
    </asp:DropDownList>
    <label>Rating:</label>
    <asp:DropDownList ID="ddRating" runat="server">
        <asp:ListItem Value="" Text="(not set)" />
        <asp:ListItem Value="General" Text="General" />
        <asp:ListItem Value="Mature" Text="Mature" />
        <asp:ListItem Value="Restricted" Text="Restricted" />
        <asp:ListItem Value="14 years" Text="14 years" />
        <asp:ListItem Value="Safe for kids" Text="Safe for kids" />
    </asp:DropDownList>
</asp:Panel>
<ajaxToolkit:CollapsiblePanelExtender ID="cpeProperties" runat="server" TargetControlID="panelAdvancedSettingsContent" ExpandControlID="panelAdvancedSettingsHeader"
    CollapseControlID="panelAdvancedSettingsHeader" ImageControlID="imgExpand" Collapsed="true" />
