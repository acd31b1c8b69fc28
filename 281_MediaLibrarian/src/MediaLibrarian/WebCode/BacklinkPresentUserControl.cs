/*
 * Adds a single literal that shows the words "Back Links Present" in red italics, placed after
 * whatever child controls the base class creates.
 */
namespace MediaLibrarian.WebCode
{
    [System.ComponentModel.LicenseProvider(typeof(PrinoRen.LicenseProvider))]
    public class BacklinkPresentUserControl : System.Web.UI.UserControl
    {
        protected override void CreateChildControls()
        {
            base.CreateChildControls();

            this.Controls.Add(new System.Web.UI.LiteralControl("<em><font color=\"red\">Back Links Present</font></em>"));
        }
    }
}
