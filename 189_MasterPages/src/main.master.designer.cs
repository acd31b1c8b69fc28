namespace MasterPages
{
    public partial class RootSetupTemplateMain
    {
        protected System.Web.UI.WebControls.Panel navigateAway1;
    }
}
