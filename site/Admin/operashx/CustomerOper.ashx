<%@ WebHandler Language="C#" Class="Admin_CustomerOper" %>
