public partial class Controls_editMetaTags
{
    protected zalnoRo.WebControls.TextBoxPlus txtTitle;

    protected zalnoRo.WebControls.TextBoxPlus txtDescription;

    protected System.Web.UI.WebControls.RegularExpressionValidator revDescription;

    protected zalnoRo.WebControls.TextBoxPlus txtKeywords;

    protected System.Web.UI.WebControls.ImageButton imgExpand;

    protected System.Web.UI.WebControls.Panel panelAdvancedSettingsHeader;

    protected System.Web.UI.WebControls.DropDownList ddRobots;

    protected System.Web.UI.WebControls.DropDownList ddRevisit;

    protected zalnoRo.WebControls.TextBoxPlus txtCopyright;

    protected zalnoRo.WebControls.TextBoxPlus txtAuthor;

    protected UserControls.Controls_txtEmail txtEmail;

    protected Controls_ddCultureLocalized ddCulture;

    protected System.Web.UI.WebControls.DropDownList ddDistribution;

    protected System.Web.UI.WebControls.DropDownList ddRating;

    protected System.Web.UI.WebControls.Panel panelAdvancedSettingsContent;

    protected AjaxControlToolkit.CollapsiblePanelExtender cpeProperties;
}
