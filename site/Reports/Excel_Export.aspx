<%@ Page Language="C#" AutoEventWireup="true" CodeFile="Excel_Export.aspx.cs" Inherits="Reports_Excel_Export" %>
<!DOCTYPE html>
<html>
<head runat="server"><title>Export</title></head>
<body>
    <asp:Label ID="lblMessage" runat="server" />
</body>
</html>
