<%@ Control Language="C#" AutoEventWireup="true" Inherits="Widgets_Calendar" %>
<asp:UpdatePanel ID="updpanelCalendar" runat="server">
    <ContentTemplate>
        <telerik:RadScheduler ID="RadScheduler1" runat="server" DataSourceID="DataSource1"
            DataKeyField="AppointmentID" DataSubjectField="Subject" DataDescriptionField="Description"
            DataStartField="Start" DataEndField="End"
            OnDataBinding="RadScheduler1_DataBinding" OnDataBound="RadScheduler1_DataBound" />
    </ContentTemplate>
</asp:UpdatePanel>
<asp:ObjectDataSource ID="DataSource1" runat="server" TypeName="MediaLibrarianCore.AppointmentManager"
    DataObjectTypeName="MediaLibrarianCore.Appointment" SelectMethod="RetrieveAppointments"
    InsertMethod="Save" UpdateMethod="Save" DeleteMethod="Delete"
    OnObjectCreating="DataSource1_ObjectCreating" OnSelecting="DataSource1_Selecting"
    OnInserting="DataSource1_Inserting" OnUpdating="DataSource1_Updating">
    <SelectParameters>
        <asp:Parameter Name="whereClause" Type="String" />
    </SelectParameters>
</asp:ObjectDataSource>
<asp:ObjectDataSource ID="DataSource2" runat="server" OnSelecting="DataSource2_Selecting" />
