<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Admin_Controls_mslPaymentSchema" %>
<asp:CheckBoxList ID="cblTos" runat="server" DataSourceID="ods" DataTextField="Description" DataValueField="PaymentSchemaID" />
<asp:ObjectDataSource ID="ods" runat="server" TypeName="MediaLibrarianCore.PaymentSchemaManager" SelectMethod="RetrieveAll" />
