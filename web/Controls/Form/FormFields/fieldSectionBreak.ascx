<%@ Control Language="C#" AutoEventWireup="true" Inherits="Controls_Form_FormFields_fieldSectionBreak" %>
<hr />
