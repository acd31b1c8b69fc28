using System.Web.UI;

/// <summary>
/// The progress sign shown while an update panel posts back.
/// </summary>
public partial class Controls_UpdateProgress : UserControl
{
    /// <summary>
    /// The ID of the update panel whose updates it shows; every panel's when empty.
    /// </summary>
    public string AssociatedUpdatePanelID
    {
        get { return UpdateProgress1.AssociatedUpdatePanelID; }
        set { UpdateProgress1.AssociatedUpdatePanelID = value; }
    }
}
