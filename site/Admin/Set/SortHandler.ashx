<%@ WebHandler Language="C#" Class="Admin_Set_SortHandler" %>
