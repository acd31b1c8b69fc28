<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Classifieds_editClassified" %>
<%@ Register TagPrefix="uc" TagName="ddClassifiedCategory" Src="~/Controls/Classifieds/ddClassifiedCategory.ascx" %>
<%@ Register TagPrefix="uc" TagName="txtHtmlSimple" Src="~/Controls/txtHtmlSimple.ascx" %>
<%@ Register TagPrefix="uc" TagName="ddCountry" Src="~/Controls/ddCountry.ascx" %>
<%@ Register TagPrefix="uc" TagName="listEditCustomFields" Src="~/Controls/Classifieds/listEditCustomFields.ascx" %>
<%@ Register TagPrefix="uc" TagName="UploadSingleImageWithResize" Src="~/Controls/UploadSingleImageWithResize.ascx" %>
<ul class="editClassified">
    <li>Category: <uc:ddClassifiedCategory ID="ddClassifiedCategory1" runat="server" /></li>
    <li>Title: <zalnoRo:TextBoxPlus ID="txtTitle" runat="server" Columns="50" />
        <asp:RequiredFieldValidator ID="rfvTitle" runat="server" ControlToValidate="txtTitle" Text="*" Display="Dynamic" /></li>
    <li>Description: <uc:txtHtmlSimple ID="txtDescription" runat="server" IsRequired="true" /></li>
    <li>Picture: <uc:UploadSingleImageWithResize ID="uploadSingleImageWithResize1" runat="server" DestinationFolderName="Classifieds" OnImageUploaded="uploadSingleImageWithResize1_ImageUploaded" />
        <asp:HiddenField ID="hfHasPicture" runat="server" /></li>
    <li>Country: <uc:ddCountry ID="ddCountry1" runat="server" /></li>
    <li>State: <zalnoRo:TextBoxPlus ID="txtState" runat="server" /></li>
    <li>City: <zalnoRo:TextBoxPlus ID="txtCity" runat="server" /></li>
    <li>Location: <zalnoRo:TextBoxPlus ID="txtLocation" runat="server" Columns="50" /></li>
    <li>Shown for: <asp:DropDownList ID="ddDuration" runat="server">
            <asp:ListItem Text="1 week" Value="7" />
            <asp:ListItem Text="2 weeks" Value="14" />
            <asp:ListItem Text="1 month" Value="30" Selected="True" />
            <asp:ListItem Text="2 months" Value="60" />
            <asp:ListItem Text="3 months" Value="90" />
        </asp:DropDownList></li>
    <li id="liCompansation" runat="server">Price: <zalnoRo:TextBoxPlus ID="txtCompensation" runat="server" Columns="10" />
        <asp:CompareValidator ID="cvCompensation" runat="server" ControlToValidate="txtCompensation" Operator="DataTypeCheck" Type="Currency" Text="*" Display="Dynamic" />
        <asp:CheckBox ID="cbFree" runat="server" Text="Free" onclick="ChangeCompensation(this);" /></li>
</ul>
<uc:listEditCustomFields ID="listCustomFields1" runat="server" />
