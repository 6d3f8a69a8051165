<%@ WebService Language="C#" Class="PerfServer.TestService" %>
