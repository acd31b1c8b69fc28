public partial class Controls_Profile_profileLocation
{
    protected global::Controls_ddCountry ddCountry1;
    protected global::zalnoRo.WebControls.TextBoxPlus txtCity;
    protected global::UserControls.Controls_InlineMessage InlineMessage1;
}
