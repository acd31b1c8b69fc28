namespace UserControls
{
    public partial class Controls_Classifieds_CustomField
    {
        protected System.Web.UI.HtmlControls.HtmlGenericControl label1;
        protected System.Web.UI.WebControls.DropDownList DropDownList1;
        protected System.Web.UI.WebControls.CheckBoxList CheckBoxList1;
        protected zalnoRo.WebControls.TextBoxPlus TextBox1;
        protected System.Web.UI.WebControls.CompareValidator IntegerCompareValidator1;
        protected zalnoRo.WebControls.DatePicker DatePicker1;
    }
}
