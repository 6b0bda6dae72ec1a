<%@ Page Language="C#" AutoEventWireup="true" Inherits="Inventory_DailyStock" %>
<%@ Register Src="../UserControl/Footer.ascx" TagName="Footer" TagPrefix="uc" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8"/><title>Daily Stock</title></head>
<body>
<form id="form1" runat="server">
<asp:Literal ID="Require_Var" runat="server"/>
<h1><asp:Label ID="lbl_1_1" runat="server"/></h1>
<h2><asp:Label ID="lbl_1_2" runat="server"/></h2>
<p><asp:Label ID="lbl_1_3" runat="server"/> <asp:DropDownList ID="ddlInv" runat="server"/> <asp:Label ID="lbl_1_4" runat="server"/> <asp:TextBox ID="txtLastCountDate" runat="server" ReadOnly="true"/></p>
<p><asp:Label ID="lblMonthCount" runat="server"/></p>
<p><asp:Label ID="lbl_1_5" runat="server"/> <asp:Button ID="BtnExportExcel1" runat="server" Text="Excel" OnClick="ExportStockExcel_Click"/> <asp:Label ID="lblBtnReport" runat="server"/></p>
<p><asp:Label ID="lbl_1_6" runat="server"/> <asp:Label ID="lbl_1_7" runat="server"/></p>
<h2><asp:Label ID="lbl_1_8" runat="server"/></h2>
<p><asp:Label ID="lbl_1_9" runat="server"/> <asp:DropDownList ID="ddlInvHistory" runat="server"/>
<asp:Label ID="lbl_1_10" runat="server"/> <asp:DropDownList ID="ddlDateFrom" runat="server"/><asp:DropDownList ID="ddlMonthFrom" runat="server"/><asp:DropDownList ID="ddlYearFrom" runat="server"/>
<asp:Label ID="lbl_1_11" runat="server"/> <asp:DropDownList ID="ddlDateTo" runat="server"/><asp:DropDownList ID="ddlMonthTo" runat="server"/><asp:DropDownList ID="ddlYearTo" runat="server"/></p>
<div style="display:none">
<asp:Label ID="lbl_2_1" runat="server"/>
<asp:Label ID="lbl_2_2" runat="server"/>
<asp:Label ID="lbl_2_3" runat="server"/>
<asp:Label ID="lbl_2_4" runat="server"/>
<asp:Label ID="lbl_2_5" runat="server"/>
<asp:Label ID="lbl_2_6" runat="server"/>
<asp:Label ID="lbl_2_7" runat="server"/>
<asp:Label ID="lbl_2_8" runat="server"/>
<asp:Label ID="lbl_2_9" runat="server"/>
<asp:Label ID="lbl_2_10" runat="server"/>
<asp:Label ID="lbl_2_11" runat="server"/>
<asp:Label ID="lbl_2_12" runat="server"/>
<asp:Label ID="lbl_2_13" runat="server"/>
<asp:Label ID="lbl_2_14" runat="server"/>
<asp:Label ID="lbl_2_15" runat="server"/>
<asp:Label ID="lbl_2_16" runat="server"/>
<asp:Label ID="lbl_3_1" runat="server"/>
<asp:Label ID="lbl_3_2" runat="server"/>
<asp:Label ID="lbl_3_3" runat="server"/>
<asp:Label ID="lbl_3_4" runat="server"/>
<asp:Label ID="lbl_3_5" runat="server"/>
<asp:Label ID="lbl_3_6" runat="server"/>
<asp:Label ID="lbl_3_7" runat="server"/>
<asp:Label ID="lbl_3_8" runat="server"/>
<asp:Label ID="lbl_3_9" runat="server"/>
<asp:Label ID="lbl_3_10" runat="server"/>
<asp:Label ID="lbl_3_11" runat="server"/>
<asp:Label ID="lbl_3_12" runat="server"/>
<asp:Label ID="lbl_3_13" runat="server"/>
<asp:Label ID="lbl_3_14" runat="server"/>
<asp:Label ID="lbl_3_15" runat="server"/>
<asp:Label ID="lbl_3_16" runat="server"/>
<asp:Label ID="lbl_3_17" runat="server"/>
<asp:Label ID="lbl_3_18" runat="server"/>
<asp:Label ID="lbl_3_19" runat="server"/>
<asp:Label ID="lbl_3_20" runat="server"/>
<asp:Label ID="lbl_3_21" runat="server"/>
<asp:Label ID="lbl_3_22" runat="server"/>
<asp:Label ID="lbl_3_23" runat="server"/>
<asp:Label ID="lbl_3_24" runat="server"/>
<asp:Label ID="lbl_3_25" runat="server"/>
<asp:Label ID="lbl_3_26" runat="server"/>
<asp:Label ID="lbl_3_27" runat="server"/>
<asp:Label ID="lbl_3_28" runat="server"/>
<asp:Label ID="lbl_3_29" runat="server"/>
<asp:Label ID="lbl_3_30" runat="server"/>
<asp:Label ID="lbl_3_31" runat="server"/>
<asp:Label ID="lbl_3_32" runat="server"/>
<asp:Label ID="lbl_3_33" runat="server"/>
<asp:Label ID="lbl_3_34" runat="server"/>
<asp:Label ID="lbl_4_1" runat="server"/>
<asp:Label ID="lbl_4_2" runat="server"/>
<asp:Label ID="lbl_4_3" runat="server"/>
<asp:Label ID="lbl_4_4" runat="server"/>
<asp:Label ID="lbl_4_5" runat="server"/>
<asp:Label ID="lbl_4_6" runat="server"/>
<asp:Label ID="lbl_4_7" runat="server"/>
<asp:Label ID="lbl_4_8" runat="server"/>
<asp:Label ID="lbl_4_9" runat="server"/>
<asp:Label ID="lbl_4_10" runat="server"/>
<asp:Label ID="lbl_4_11" runat="server"/>
<asp:Label ID="lbl_4_12" runat="server"/>
<asp:Label ID="lbl_4_13" runat="server"/>
</div>
<uc:Footer ID="Footer1" runat="server"/>
</form>
</body>
</html>
