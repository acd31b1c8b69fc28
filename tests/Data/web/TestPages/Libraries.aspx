<%@ Page Language="C#" %>
<%-- Test page: the library controls as the site's markup declares them, through Web.config's tag registrations. --%>
<html><body><form id="form1" runat="server">
<zalnoRo:DatePicker ID="DatePicker1" runat="server" DateTextboxColumns="13" Skin="Green" />
<asp:XmlDataSource ID="xdsCategories" runat="server" EnableCaching="false">
  <Data><categories><category name="Cars" id="1"><category name="Sedans" id="2" /></category><category name="Homes" /></categories></Data>
</asp:XmlDataSource>
<zalnoRo:XmlDropDownList ID="ddCategories" runat="server" DataSourceID="xdsCategories" DataTextField="name" DataValueField="id" HierarchicalValueModes="DataValueField" NestingPrefix="-" />
<asp:XmlDataSource ID="xdsItems" runat="server" EnableCaching="false" XPath="/items/item">
  <Data><items><item n="1" /><item n="2" /><item n="3" /><item n="4" /><item n="5" /></items></Data>
</asp:XmlDataSource>
<zalnoRo:GridViewEx ID="Grid1" runat="server" DataSourceID="xdsItems" AllowPaging="true" PageSize="2" AddExtraPagingInfo="true" AddExtraPreviousNextPagingButtons="true" ExtraPagingInfoText="[page {0} of {1}, items {2} to {3} of {4}]" />
<zalnoRo:CountryListBoxControl ID="Country1" runat="server" />
<zalnoRo:CountryListBoxControl ID="Country2" runat="server" CacheDatabase="true" GeoIPFile="~/TestPages/GeoIP" />
</form></body></html>
