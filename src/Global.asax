<%@ Application Codebehind="Global.asax.cs" Inherits="calnenix.WebApiApplication" Language="C#" %>
