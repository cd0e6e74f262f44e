<%@ Page Language="C#" AutoEventWireup="true" Inherits="Exit" %>
