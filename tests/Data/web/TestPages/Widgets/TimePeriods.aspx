<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="contextTimePeriods" Src="~/Controls/contextTimePeriods.ascx" %>
<%-- Test page: the time period links, showing the period chosen. --%>
<script runat="server">
protected void TimePeriods1_SelectedTimePeriodChanged(object sender, EventArgs e)
{
    Response.Write("[chosen " + TimePeriods1.SelectedValue + "]");
}
</script>
<html><body><form id="form1" runat="server">
<uc:contextTimePeriods ID="TimePeriods1" runat="server" OnSelectedTimePeriodChanged="TimePeriods1_SelectedTimePeriodChanged" />
</form></body></html>
