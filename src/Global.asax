<%@ Application Codebehind="calnenix/Global.asax.cs" Inherits="calnenix.WebApiApplication" Language="C#" %>
