<%@ Page Language="C#" AutoEventWireup="true" Inherits="Solsabex.Web.Super.GetSessionData" %>
