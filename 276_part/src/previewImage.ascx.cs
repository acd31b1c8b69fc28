/*
 * Web user control that adds only an empty Page_Load, so its behavior comes from
 * PreviewImageUserControl.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

public class Controls_previewImage : PreviewImageUserControl
{
    protected void Page_Load(object sender, EventArgs e)
    {

    }
}
