<%@ Page Language="C#" AutoEventWireup="true" CodeFile="ShiftPatternRemote.aspx.cs" Inherits="Masters_ShiftPatternRemote" %>
