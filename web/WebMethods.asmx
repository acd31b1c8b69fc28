<%@ WebService Language="C#" Class="WebMethods" %>
