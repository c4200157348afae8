<%@ Application Codebehind="Global.asax.cs" Inherits="CuaHangOnline.MvcApplication" Language="C#" %>
