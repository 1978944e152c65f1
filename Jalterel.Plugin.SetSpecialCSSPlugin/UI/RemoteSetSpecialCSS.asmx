<%@ WebService Language="C#" Class="Jalterel.Plugin.SetSpecialCSSPlugin.UI.RemoteSetSpecialCSS" %>
