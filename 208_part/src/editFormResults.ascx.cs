/*
 * Shows one form result in a web user control and writes its edited HTML back, by overriding the
 * manager and mapping hooks of CssBasedEditUserControl. Form name and creation time are
 * display-only.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarianCore;

public class Controls_Form_editFormResults :
    CssBasedEditUserControl<FormResults, Guid>
{
    protected Literal litFormName;
    protected Literal litCreatedTime;
    protected Controls_txtHtml txtHtml1;

    protected void Page_Load(object sender, EventArgs e)
    {
        
    }

    #region CssBasedEditUserControl<FormResults,Guid> implementation

    protected override BaseManager<FormResults, Guid> Manager
    {
        get
        {
            return FormResultsManager.Instance;
        }
    }

    protected override void FillControlsFromInstance(FormResults instance)
    {
        // Clearing before the null check means a null instance leaves every field empty instead of
        // showing an earlier record.
        ClearControl();
        if (instance == null) return;
        litFormName.Text = instance.FormName;
        litCreatedTime.Text = instance.CreatedTime.ToString();
        txtHtml1.Text = instance.Results;
    }

    #endregion

    /// <summary>
    /// Only Results is copied back, so name and time edits never persist.
    /// </summary>
    protected override void FillInstanceFromControls(ref FormResults instance)
    {
        instance.Results = txtHtml1.Text;
    }
}
