public partial class Controls_Classifieds_ddClassifiedCategory
{
    protected System.Web.UI.WebControls.XmlDataSource XmlDataSource1;
    protected System.Web.UI.WebControls.DropDownList ddXmlCategory;
    protected System.Web.UI.WebControls.RequiredFieldValidator rfvCategory;
}
