<%@ Page Language="C#" AutoEventWireup="true" CodeFile="BonusLeaveList.aspx.cs" Inherits="Transactions_TA_UI_Transactions_BonusLeaveList" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Bonus Leave</title></head>
<body>
    <form id="form1" runat="server">
        <h1><asp:Label ID="lbl_HeaderBonusLeave" runat="server" /></h1>
        <h2><asp:Label ID="lbl_BonusLeaveAllocation" runat="server" /></h2>
        <h2><asp:Label ID="lbl_BonusLeaveApproval" runat="server" /></h2>
    </form>
</body>
</html>
