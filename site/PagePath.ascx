<%@ Control Language="C#" AutoEventWireup="true" Inherits="PagePath" %>
<div class="pagepath">当前位置：<%= Page.Title %></div>
