public partial class Controls_editMessageTemplate
{
    protected zalnoRo.WebControls.TextBoxPlus txtSubject;
    protected zalnoRo.WebControls.TextBoxPlus txtBody;
}
