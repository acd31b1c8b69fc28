/*
 * Master page that, during initialization, fills its meta-tag literal with a shared resource value
 * for all pages.
 */
using System;

public partial class _template_Root_IntegralGreen_1Column : BaseRootMasterPage
{
    protected override void OnInit(EventArgs e)
    {
        // The literal's text is set before base.OnInit runs.
        this.litMetaTags.Text = RootDataResourceHelper.GetResourceValue("AllPages.MetaTags.txt");
        base.OnInit(e);
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }
}
