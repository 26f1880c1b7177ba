<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Dashboard_Quavilor.aspx.cs" Inherits="Dashboard_Quavilor" %>
<%@ Register Assembly="DevExpress.Stub" Namespace="DevExpress.Web" TagPrefix="dx" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Dashboard</title></head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:HiddenField ID="Hidden1" runat="server" />
        <h2><asp:Label ID="lblDailyHeader" runat="server" /></h2>
        <p>From <asp:TextBox ID="txtFromdate1" runat="server" /> To <asp:TextBox ID="txtFromdate2" runat="server" />
            Employee <asp:TextBox ID="txtEmployeeID_Daily" runat="server" /></p>
        <p><asp:CheckBox ID="chkboxDaily" runat="server" Checked="true" /> <asp:CheckBox ID="chkboxPresent" runat="server" Checked="true" />
            <asp:CheckBox ID="chkboxWeekly" runat="server" Checked="true" /> <asp:CheckBox ID="chkboxQuarterly" runat="server" Checked="true" />
            <asp:CheckBox ID="chkboxAbsent" runat="server" Checked="true" />
            <asp:Button ID="btnDailyDeviation" runat="server" Text="Search" OnClick="btnDailyDeviation_Click" />
            <asp:Button ID="btnDailyDeviationExport" runat="server" Text="Export" OnClick="btnDailyDeviationExport_Click" /></p>
        <dx:WebChartControl ID="devxChart_Daily" runat="server" />

        <h2><asp:Label ID="lblTodayExpectedHeader" runat="server" /></h2>
        <p><asp:Button ID="btnExpectedExport" runat="server" Text="Export" OnClick="btnExpectedExport_Click" /></p>
        <dx:WebChartControl ID="devxChart_Expected" runat="server" OnCustomDrawSeries="devxChart_Expected_CustomDrawSeries" />

        <h2><asp:Label ID="lblActiveEmpHeader" runat="server" /></h2>
        <p>Employee <asp:TextBox ID="txtEmployeeID_Blocked" runat="server" />
            <asp:Button ID="btnBlockedsearch" runat="server" Text="Search" OnClick="btnBlockedsearch_Click" />
            <asp:Button ID="btnBlockedExport" runat="server" Text="Export" OnClick="btnBlockedExport_Click" /></p>
        <dx:WebChartControl ID="devxChart_BlockedActive" runat="server" />

        <h2><asp:Label ID="lblQuarterlyHeader" runat="server" /></h2>
        <p><asp:Button ID="btnQuarterExport" runat="server" Text="Export" OnClick="btnQuarterExport_Click" /></p>

        <h2><asp:Label ID="lblWeeklyHeader" runat="server" /></h2>
        <p>From <asp:TextBox ID="txtFromdate3" runat="server" /> To <asp:TextBox ID="txtFromdate4" runat="server" />
            Employee <asp:TextBox ID="txtEmployeeID_Weekly" runat="server" /></p>
        <p><asp:CheckBox ID="chkbox_Weekly_Daily" runat="server" Checked="true" /> <asp:CheckBox ID="chkbox_Weekly_Present" runat="server" Checked="true" />
            <asp:CheckBox ID="chkbox_Weekly_Weekly" runat="server" Checked="true" /> <asp:CheckBox ID="chkbox_Weekly_Absent" runat="server" Checked="true" />
            <asp:Button ID="btnWeekSearch" runat="server" Text="Search" OnClick="btnWeekSearch_Click" />
            <asp:Button ID="btnWeekExport" runat="server" Text="Export" OnClick="btnWeekExport_Click" /></p>
        <dx:WebChartControl ID="devxBarChar_Weekly_DailyDeviation" runat="server" OnCustomDrawSeriesPoint="devxBarChar_Weekly_DailyDeviation_CustomDrawSeriesPoint" />
        <dx:WebChartControl ID="devxBarChar_Weekly_Present" runat="server" />
        <dx:WebChartControl ID="devxBarChar_Weekly_Absent" runat="server" />
        <dx:WebChartControl ID="devxBarChar_Weekly_Weekly" runat="server" />

        <h2><asp:Label ID="lblMonthlyHeader" runat="server" /></h2>
        <p>Year <asp:DropDownList ID="ddlStartYear" runat="server" /> Employee <asp:TextBox ID="txtEmployeeID_Monthly" runat="server" /></p>
        <p><asp:CheckBox ID="chkboxMonth_Daily" runat="server" Checked="true" /> <asp:CheckBox ID="chkboxMonth_Present" runat="server" Checked="true" />
            <asp:CheckBox ID="chkboxMonth_Weekly" runat="server" Checked="true" /> <asp:CheckBox ID="chkboxMonth_Absent" runat="server" Checked="true" />
            <asp:Button ID="btnMonthSearch" runat="server" Text="Search" OnClick="btnMonthSearch_Click" />
            <asp:Button ID="btnMonthExport" runat="server" Text="Export" OnClick="btnMonthExport_Click" /></p>
        <dx:WebChartControl ID="devxChart_Monthly" runat="server" />
    </form>
</body>
</html>
