<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Policy_Config.aspx.cs" Inherits="Masters_Policy_Config" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <title>Policy Configuration</title>
    <script type="text/javascript">
        // Enables the value box of rule n while its checkbox is ticked.
        function EnableDisableControls(n) {
            var rules = { 1: ['chkboxDailyRqrd', 'txtDailyHrs'], 2: ['chkboxDayDeviation', 'txtdayDeviation'],
                3: ['chkboxWeeklyDeviation', 'txtWeeklyDeviationHrs'], 4: ['chkboxQuarterlyDeviation', 'txtQuarterDeviationHrs'],
                5: ['chkboxContinuousAbsent', 'txtContinuousAbsentdays'], 6: ['chkboxAftrShftStart_Hrs', 'txtAfterShiftStart'] };
            document.getElementById(rules[n][1]).disabled = !document.getElementById(rules[n][0]).checked;
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:SiteMapPath ID="site" runat="server" />
        <asp:HiddenField ID="hdnProcessDate" runat="server" />
        <p><asp:CheckBox ID="chkboxDailyRqrd" runat="server" onclick="EnableDisableControls(1)" /> Daily hours (hh:mm) <asp:TextBox ID="txtDailyHrs" runat="server" /></p>
        <p><asp:CheckBox ID="chkboxDayDeviation" runat="server" onclick="EnableDisableControls(2)" /> Present day in a row <asp:TextBox ID="txtdayDeviation" runat="server" /></p>
        <p><asp:CheckBox ID="chkboxWeeklyDeviation" runat="server" onclick="EnableDisableControls(3)" /> Weekly hours <asp:TextBox ID="txtWeeklyDeviationHrs" runat="server" /></p>
        <p><asp:CheckBox ID="chkboxQuarterlyDeviation" runat="server" onclick="EnableDisableControls(4)" /> Quarterly OT hours <asp:TextBox ID="txtQuarterDeviationHrs" runat="server" /></p>
        <p><asp:CheckBox ID="chkboxContinuousAbsent" runat="server" onclick="EnableDisableControls(5)" /> Continuous absent days <asp:TextBox ID="txtContinuousAbsentdays" runat="server" /></p>
        <p><asp:CheckBox ID="chkboxAftrShftStart_Hrs" runat="server" onclick="EnableDisableControls(6)" /> Block the card after (hh:mm) from the shift start <asp:TextBox ID="txtAfterShiftStart" runat="server" /></p>
        <p>Unblocking hours (hh:mm) <asp:TextBox ID="txtunblockingHrs" runat="server" /></p>
        <p>Approved attendance folder <asp:TextBox ID="txtApprovedAttendance" runat="server" /></p>
        <p>Employee API 1 <asp:TextBox ID="txtboxEMPServer1" runat="server" /> 2 <asp:TextBox ID="txtboxEmpServer2" runat="server" /> 3 <asp:TextBox ID="txtboxEmpServer3" runat="server" /></p>
        <p>Blocking / unblocking API <asp:TextBox ID="txtblockingUnblocking" runat="server" /> Log downloading API <asp:TextBox ID="txtlogDownloading" runat="server" /></p>
        <p>API user name <asp:TextBox ID="txtuserName" runat="server" /> Password <asp:TextBox ID="txtpwd" runat="server" TextMode="Password" /></p>
        <p>Data process date <asp:TextBox ID="txtProcessDate" runat="server" /></p>
        <p><asp:LinkButton ID="btn_save" runat="server" OnClick="btn_save_Click" /></p>
    </form>
</body>
</html>
