<%@ Control Language="C#" Inherits="UserControl_Footer" %>
<p>Revolution POS back office: inventory</p>
