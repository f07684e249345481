<%@ Control Language="C#" AutoEventWireup="true" Inherits="UserControls_MarketWatchUC" %>
<%@ Register TagPrefix="ft" Namespace="FT.GenericBL" Assembly="MarketWatch" %>
<ft:FTReportGridUC ID="ftgMW" runat="server" />
