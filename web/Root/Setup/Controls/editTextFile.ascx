<%@ Control Language="C#" AutoEventWireup="true" Inherits="Root_Setup_Controls_editTextFile" %>
<zalnoRo:TextBoxPlus ID="txtContent" runat="server" TextMode="MultiLine" Rows="4" Columns="60" />
