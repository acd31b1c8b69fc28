<%@ Page Language="C#" MasterPageFile="./MasterPage/Main.master" Inherits="Subscribe" ValidateRequest="false" %>

<%@ Register TagPrefix="uc" TagName="InlineMessage" Src="~/UserControls/inlinemessage.ascx" %>

<asp:Content ContentPlaceHolderID="content" runat="Server" ViewStateMode="Enabled">

    <style>
        .divSeparator
        {
            width: 95%;
            border-bottom: 1px solid silver;
        }
    </style>
    <div class="divContent">
        <div class="divPeferencesHolder">

            <div class="divSettings">
                <uc:InlineMessage runat="server" ID="InlineMessage1" />
                <asp:PlaceHolder runat="server" ID="phUpgrade">
                    <h2>
                        <asp:Localize runat="server" ID="litUpgrade" Text='<%$TranslateS:CommonStrings.Upgrade%>'></asp:Localize></h2>
                    <div id="divLimitation" runat="server">
                        <asp:Literal runat="server" ID="litContent"></asp:Literal>
                    </div>
                </asp:PlaceHolder>

            </div>
        </div>
    </div>
</asp:Content>
