using System;
using System.Web.UI;
using System.Web.UI.WebControls;

using MediaLibrarianCore;
using MediaLibrarian.WebCode;
using System.Web.UI.HtmlControls;

public partial class Admin_Controls_ddEvenLogType : EnumDropDownList<MediaLibrarianCore.EventLogType>
{
    protected DropDownList ddEnum;

    #region Public Properties

    /// <summary>
    /// Gets whether or not we are working with a list selection.
    /// return true when the selected value is not empty
    /// </summary>
    public bool IsSelected
    {
        get
        {
            // The "all types" entry at index 0 is the only item with an empty value.
            return (DropDownListControl.SelectedValue.Length > 0);
        }
    }
    #endregion

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        
        //make sure data binding is performed
        EnsureDataBind();
        // Inserted only after EnsureDataBind so binding cannot drop it; its empty value is what
        // makes IsSelected report false.
        DropDownListControl.Items.Insert(0, new ListItem("= " + TH.Translate(this, "Text_AllTypes") + " =", string.Empty));
    }

    protected void Page_Load(object sender, EventArgs e)
    {
        
    }
    /// <summary>
    /// Forwards the list's change to this control's own SelectedIndexChanged event.
    /// </summary>
    protected void ddList1_SelectedIndexChanged(object sender, EventArgs e)
    {
        OnSelectedIndexChanged(e);
    }
}
