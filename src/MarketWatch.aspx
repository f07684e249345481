<%@ Page Language="C#" AutoEventWireup="true" Inherits="MarketWatch" %>
<%@ Register TagPrefix="uc" TagName="MarketWatch" Src="~/MarketWatchUC.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Market Watch</title></head>
<body>
<form id="frmMarketWatch" runat="server">
<asp:Label ID="lblError" runat="server" />
<uc:MarketWatch ID="ucMW" runat="server" />
</form>
</body>
</html>
