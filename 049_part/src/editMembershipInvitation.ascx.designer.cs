public partial class Admin_editMembershipInvitation
{
    protected zalnoRo.WebControls.TextBoxPlus txtName;
    protected zalnoRo.WebControls.TextBoxPlus txtFrom;
    protected zalnoRo.WebControls.TextBoxPlus txtCC;
    protected zalnoRo.WebControls.TextBoxPlus txtBCC;
    protected zalnoRo.WebControls.TextBoxPlus txtSubject;
    protected zalnoRo.WebControls.TextBoxPlus txtBody;
}
