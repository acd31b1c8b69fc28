public partial class Root_Help
{
    protected Controls_helpContent helpContent1;
}
