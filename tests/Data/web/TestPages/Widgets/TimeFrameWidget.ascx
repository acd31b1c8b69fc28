<%@ Control Language="C#" Inherits="MediaLibrarian.Tests.TimeFrameTestWidget" %>
<%-- Test widget on the frame-loaded widget base with a time frame; shows its settings. --%>
<span class="settings">[<%= ID %> number=<%= Number %> height=<%= UserControlHeight %> period=<%= TimePeriod %>]</span>
