<%@ Application Inherits="PerfServer.Global" Language="C#" %>
