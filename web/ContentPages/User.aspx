<%@ Page Language="C#" AutoEventWireup="true" Inherits="ContentPages_User" %>
<%@ Register TagPrefix="uc" TagName="viewUser" Src="~/Controls/Membership/viewUser.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Member</title></head>
<body>
    <form id="form1" runat="server">
        <uc:viewUser ID="viewUser1" runat="server" ShowEmail='<%# ShowEmail %>' />
    </form>
</body>
</html>
