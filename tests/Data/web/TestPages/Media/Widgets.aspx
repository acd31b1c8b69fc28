<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="LatestMedia" Src="~/WebParts/LatestMedia.ascx" %>
<%@ Register TagPrefix="uc" TagName="MostViewedMedia" Src="~/WebParts/MostViewedMedia.ascx" %>
<%@ Register TagPrefix="uc" TagName="TopRatedMedia" Src="~/WebParts/TopRatedMedia.ascx" %>
<form id="form1" runat="server">
    <uc:LatestMedia ID="LatestMedia1" runat="server" />
    <uc:MostViewedMedia ID="MostViewedMedia1" runat="server" TimePeriod="Week" />
    <uc:TopRatedMedia ID="TopRatedMedia1" runat="server" Number="3" />
</form>
