<%@ Page Language="C#" AutoEventWireup="true" Inherits="Root_Admin_ContactUsers" RuntimeMasterPageFile="1Column.master" ValidateRequest="false" %>
<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>
<%@ Register TagPrefix="uc" TagName="listSitesSelective" Src="~/Root/Admin/Controls/listSitesSelective.ascx" %>
<%@ Register TagPrefix="uc" TagName="txtEmail" Src="~/Controls/txtEmail.ascx" %>
<%@ Register TagPrefix="uc" TagName="txtHtmlFullPage" Src="~/Controls/txtHtmlFullPage.ascx" %>
<asp:Content ID="Content1" ContentPlaceHolderID="cphMain" runat="server">
    <telerik:RadScriptManager ID="ScriptManager1" runat="server" />
    <asp:SiteMapPath ID="SiteMapPath1" runat="server" />
    <uc:InlineMessage ID="InlineMessage1" runat="server" />
    <asp:MultiView ID="MultiView1" runat="server" ActiveViewIndex="0">
        <asp:View ID="ViewMessage" runat="server">
            <asp:RadioButtonList ID="rblTargetUsers" runat="server">
                <asp:ListItem Value="all" Selected="True">All the users of the sites</asp:ListItem>
                <asp:ListItem Value="owners">The owners of the sites only</asp:ListItem>
            </asp:RadioButtonList>
            <asp:UpdatePanel ID="UpdatePanel1" runat="server">
                <ContentTemplate>
                    <asp:RadioButtonList ID="rblTargetSites" runat="server" AutoPostBack="true">
                        <asp:ListItem Value="chosen">The sites chosen below</asp:ListItem>
                        <asp:ListItem Value="all" Selected="True">All the sites</asp:ListItem>
                    </asp:RadioButtonList>
                    <uc:listSitesSelective ID="listSitesSelective1" runat="server" />
                </ContentTemplate>
            </asp:UpdatePanel>
            <table class="contactUsers">
                <tr><td>From</td><td><uc:txtEmail ID="txtFrom" runat="server" /></td></tr>
                <tr><td>BCC</td><td><uc:txtEmail ID="txtBCC" runat="server" RequiredFieldValidatorControl-Enabled="false" /></td></tr>
                <tr><td>Subject</td><td><zalnoRo:TextBoxPlus ID="txtSubject" runat="server" Columns="60" />
                    <asp:RequiredFieldValidator ID="rfvSubject" runat="server" ControlToValidate="txtSubject" Display="Dynamic" Text="*" /></td></tr>
            </table>
            <uc:txtHtmlFullPage ID="txtBody" runat="server" />
            <asp:Button ID="btnSendMessage" runat="server" Text="Send" OnClick="btnSendMessage_Click" />
        </asp:View>
        <asp:View ID="ViewProgress" runat="server">
            <asp:UpdatePanel ID="upProgress" runat="server">
                <ContentTemplate>
                    <asp:Timer ID="Timer1" runat="server" Interval="2000" Enabled="false" OnTick="Timer1_Tick" />
                    <asp:MultiView ID="mvSending" runat="server" ActiveViewIndex="0">
                        <asp:View ID="vSendingProgress" runat="server">
                            <div id="divSendInProgress" runat="server" class="progress">
                                <div class="progressBar"><div id="bar" runat="server" class="progressBarFill" style="width:0px"></div></div>
                                <asp:Label ID="labPercent" runat="server" />
                                <asp:Label ID="labLastSite" runat="server" />
                                <asp:Label ID="labStatus" runat="server" />
                            </div>
                        </asp:View>
                        <asp:View ID="vSendingComplete" runat="server">
                            The message was sent.
                            <asp:Button ID="btnSendMore" runat="server" Text="Send another message" OnClick="btnSendMore_Click" />
                        </asp:View>
                    </asp:MultiView>
                </ContentTemplate>
            </asp:UpdatePanel>
        </asp:View>
    </asp:MultiView>
</asp:Content>
