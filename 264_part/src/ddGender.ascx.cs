/*
 * A Gender drop-down control; its only added member, Page_Load, does nothing.
 */
using System;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;

public partial class Controls_ddGender : EnumDropDownListNullable<Gender>
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
