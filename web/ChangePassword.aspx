<%@ Page Language="C#" AutoEventWireup="true" Inherits="ChangePassword" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Change password</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ChangePassword ID="ChangePassword1" runat="server"
            OnCancelButtonClick="ChangePassword1_CancelButtonClick"
            OnContinueButtonClick="ChangePassword1_ContinueButtonClick"
            OnChangedPassword="ChangePassword1_ChangedPassword" />
    </form>
</body>
</html>
