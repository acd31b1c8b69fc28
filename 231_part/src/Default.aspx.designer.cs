public partial class Help_Default
{
    protected Controls_helpContent helpContent1;
}
