using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;

public partial class Controls_Classifieds_ddClassifiedCategory : System.Web.UI.UserControl, IValidateableControl
{
    #region Overrides of Control

    /// <summary>
    /// Raises the <see cref="E:System.Web.UI.Control.Init"/> event.
    /// </summary>
    /// <param name="e">An <see cref="T:System.EventArgs"/> object that contains the event data.</param><filterpriority>2</filterpriority>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        // The data file must be set in Init, before any binding reads it.
        XmlDataSource1.DataFile = PathHelper.ConvertPhysicalPathToRootOperatorPath(ClassifiedsRuntimeManager.Instance.CategoryManager.XmlFilePath, Request.PhysicalApplicationPath);
    }

    #endregion

    protected void Page_Load(object sender, EventArgs e)
    {

    }
    protected virtual void EnsureDataBind()
    {
        // Fewer than two items is taken to mean the XML list has not been bound yet, so binding
        // happens only once per request.
        if (ddXmlCategory.Items.Count < 2)
        {
            ddXmlCategory.DataBind();
        }
    }

    #region Implementation of IValidateableControl

    public string ValidationGroup
    {
        get { return ddXmlCategory.ValidationGroup; }
        set
        {
            // The validator and the list must share one group or validation will not fire
            // together.
            rfvCategory.ValidationGroup = value;
            ddXmlCategory.ValidationGroup = value;
        }

    }

    public BaseValidator Validator
    {
        get { return rfvCategory; }
    }

    #endregion


    /// <summary>
    /// Gets or sets a value indicating whether this <see cref="Controls_Classifieds_ddClassifiedCategory"/> is required.
    /// Not required then RequiredFieldValidator has visibility set to false.
    /// </summary>
    /// <value><c>true</c> if required; otherwise, <c>false</c>.</value>
    public bool IsRequired
    {
        set { rfvCategory.Visible = value; }
        get { return rfvCategory.Visible; }
    }

    public int SelectedID
    {
        get
        {
            EnsureDataBind();

            var id = 0;
            // TryParse leaves id at zero when the selected value is empty or not a number, so no
            // selection or a bad value reads as zero.
            int.TryParse(ddXmlCategory.SelectedValue, out id );

            return id;
        }
        set
        {
            EnsureDataBind();
            ddXmlCategory.ClearSelection();

            // Zero or negative values only clear the selection.
            if (value <= 0) return;

            // FindByValue returns null for an unknown number, IndexOf then gives -1, and setting
            // SelectedIndex to -1 leaves nothing selected.
            ddXmlCategory.SelectedIndex = ddXmlCategory.Items.IndexOf(ddXmlCategory.Items.FindByValue(value.ToString()));

        }

    }

    public void ClearSelection()
    {
        ddXmlCategory.ClearSelection();
    }
}
