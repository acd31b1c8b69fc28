<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_manageFunFacts" %>
<%@ Register TagPrefix="uc" TagName="emptyContent" Src="~/Controls/emptyContent.ascx" %>
<asp:Panel ID="panelInsertButton" runat="server" CssClass="insertButton">
    <asp:Button ID="btnInsert" runat="server" CausesValidation="false" />
</asp:Panel>
<asp:Panel ID="panelInsertFunFact" runat="server" CssClass="popup">
    <asp:TextBox ID="txtDateTime" runat="server" Columns="12" />
    <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="4" Columns="40" />
    <asp:Button ID="btnInsertFunFact" runat="server" Text="Save" CausesValidation="false" OnClick="btnInsertFunFact_Click" />
    <asp:Button ID="btnCancelInsert" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancelInsert_Click" />
</asp:Panel>
<ajaxToolkit:PopupControlExtender ID="PopEx" runat="server" TargetControlID="btnInsert" PopupControlID="panelInsertFunFact" />
<asp:DataList ID="DataList1" runat="server" DataSourceID="SqlDataSource1" DataKeyField="FunFactID" CssClass="funFacts" RepeatLayout="Flow"
    OnEditCommand="DataList1_EditCommand" OnCancelCommand="DataList1_CancelCommand" OnDeleteCommand="DataList1_DeleteCommand" OnUpdateCommand="DataList1_UpdateCommand">
    <ItemTemplate>
        <div class="funFact">
            <asp:Label ID="labDateTime" runat="server" CssClass="funFactDate" Visible='<%# DisplayDate %>' Text='<%# Eval("DateTime", "{0:d}") %>' />
            <asp:Label ID="labDescription" runat="server" CssClass="funFactDescription" Text='<%# Server.HtmlEncode(Eval("Description").ToString()) %>' />
            <asp:PlaceHolder ID="phCommands" runat="server" Visible='<%# !ReadOnly %>'>
                <asp:LinkButton ID="btnEdit" runat="server" CommandName="Edit" CausesValidation="false" Text="Edit" />
                <asp:LinkButton ID="btnDelete" runat="server" CommandName="Delete" CausesValidation="false" Text="Delete" OnClientClick="return confirm('Delete this fun fact?');" />
            </asp:PlaceHolder>
        </div>
    </ItemTemplate>
    <EditItemTemplate>
        <div class="funFact">
            <asp:TextBox ID="txtDateTime" runat="server" Columns="12" Text='<%# Eval("DateTime", "{0:d}") %>' />
            <asp:TextBox ID="txtDescription" runat="server" TextMode="MultiLine" Rows="4" Columns="40" Text='<%# Eval("Description") %>' />
            <asp:LinkButton ID="btnUpdate" runat="server" CommandName="Update" CausesValidation="false" Text="Save" />
            <asp:LinkButton ID="btnCancel" runat="server" CommandName="Cancel" CausesValidation="false" Text="Cancel" />
        </div>
    </EditItemTemplate>
</asp:DataList>
<uc:emptyContent ID="EmptyContent1" runat="server" />
<asp:SqlDataSource ID="SqlDataSource1" runat="server" ConnectionString="<%$ ConnectionStrings:MediaLibrarianCore.DataManager %>" ProviderName="Mono.Data.Sqlite"
    SelectCommand="SELECT [FunFactID], [DateTime], [Description] FROM [FunFact] WHERE [SiteName] = @SiteName ORDER BY [DateTime] DESC"
    InsertCommand="INSERT INTO [FunFact] ([FunFactID], [SiteName], [DateTime], [Description], [MembershipID]) VALUES (lower(hex(randomblob(4)) || '-' || hex(randomblob(2)) || '-' || hex(randomblob(2)) || '-' || hex(randomblob(2)) || '-' || hex(randomblob(6))), @SiteName, @DateTime, @Description, @MembershipID)"
    UpdateCommand="UPDATE [FunFact] SET [DateTime] = @DateTime, [Description] = @Description, [MembershipID] = @MembershipID WHERE [FunFactID] = @FunFactID"
    DeleteCommand="DELETE FROM [FunFact] WHERE [FunFactID] = @FunFactID"
    OnSelecting="SqlDataSource1_Selecting">
    <SelectParameters>
        <asp:Parameter Name="@SiteName" Type="String" />
    </SelectParameters>
    <InsertParameters>
        <asp:Parameter Name="SiteName" Type="String" />
        <asp:Parameter Name="DateTime" Type="DateTime" />
        <asp:Parameter Name="Description" Type="String" />
        <asp:Parameter Name="MembershipID" Type="String" />
    </InsertParameters>
    <UpdateParameters>
        <asp:Parameter Name="DateTime" Type="DateTime" />
        <asp:Parameter Name="Description" Type="String" />
        <asp:Parameter Name="MembershipID" Type="String" />
        <asp:Parameter Name="FunFactID" Type="String" />
    </UpdateParameters>
    <DeleteParameters>
        <asp:Parameter Name="FunFactID" Type="String" />
    </DeleteParameters>
</asp:SqlDataSource>
