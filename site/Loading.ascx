<%@ Control Language="C#" AutoEventWireup="true" Inherits="Loading" %>
<div id="loading" class="overlay">正在处理，请稍候…</div>
