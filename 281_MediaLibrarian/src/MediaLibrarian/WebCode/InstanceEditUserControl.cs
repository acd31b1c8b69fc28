/*
 * Adds a Save/Cancel button panel and a per-instance validation group to the two-way bound
 * control. CreateChildControls builds the panel after the base children, and Render decides
 * whether it shows from a flag kept in ViewState. Validators parsed from the markup and the Save
 * button share ValidationGroup, so Save validates only this control's fields, while Cancel skips
 * validation. A button click only raises ButtonSaveClickedEvent or ButtonCancelClickedEvent;
 * subscribers decide what follows, such as calling SaveCurrentObject.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.ComponentModel;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarian.WebCode.Resources;
using MediaLibrarianCore;

/* 
 * "Edit" controls enable editing on the server.
 * Subsequently, a viewdata control needs a save control, while this one does not if not specified.
 *  
 * */

namespace MediaLibrarian.WebCode {

[LicenseProvider(typeof(ViewUserControlLicenseProvider))]
public abstract class InstanceEditUserControl<InstanceType, KeyType> : InstanceBoundTwoWayUserControl<InstanceType, KeyType>
    where InstanceType : class
    where KeyType : IEquatable<KeyType>
{

    #region events

    /// <summary>
    /// Static keys into the control's Events list; one key object serves all instances, while each
    /// instance keeps its own handlers there.
    /// </summary>
    private static readonly object _buttonSaveClickedEventKey = new object();
    private static readonly object _buttonCancelClickedEventKey = new object();

    public event EventHandler ButtonSaveClickedEvent
    {
        add { Events.AddHandler(_buttonSaveClickedEventKey, value); }
        remove { Events.RemoveHandler(_buttonSaveClickedEventKey, value); }
    }

    public event EventHandler ButtonCancelClickedEvent
    {
        add { Events.AddHandler(_buttonCancelClickedEventKey, value); }
        remove { Events.RemoveHandler(_buttonCancelClickedEventKey, value); }
    }

    protected virtual void OnButtonSaveClicked(EventArgs e)
    {
        EventHandler handler = Events[_buttonSaveClickedEventKey] as EventHandler;
        if (handler != null)
            handler(this, e);
    }

    protected virtual void OnButtonCancelClicked(EventArgs e)
    {
        EventHandler handler = Events[_buttonCancelClickedEventKey] as EventHandler;
        if (handler != null)
            handler(this, e);
    }

    #endregion

    #region Constructors
    protected InstanceEditUserControl()
        : base()
    {
        LicenseManager.Validate(typeof(InstanceEditUserControl<InstanceType, KeyType>));
    }
    #endregion

    #region Members
    /// <summary>
    /// ViewState key for ShowSaveCancelPanel, so the choice survives postbacks.
    /// </summary>
    private const string ViewStateFieldToDenoteShowSaveCancel = "ShowSaveCancel";
    private Panel _panelSaveCancel; // Panel for the Save/Cancel buttons;
    private Button _btnSave; // Button for saving the changes
    private Button _btnCancel; // Button for canceling the changes
    #endregion

    #region properties and etc.

    /// <summary>
    /// Exposed save button. (_btnSave)
    /// </summary>
    protected Button ButtonSave
    {
        get
        {
            // The buttons exist only after CreateSaveCancelPanel has run, normally through
            // CreateChildControls; earlier access throws.
            if (_btnSave == null)
                throw new InvalidOperationException(Labels.ButtonSave1Missing);
            return _btnSave;
        }
    }

    /// <summary>
    /// Exposed cancel button (_btnCancel)
    /// </summary>
    protected Button ButtonCancel
    {
        get
        {
            if (_btnCancel == null)
                throw new InvalidOperationException(Labels.ButtonCancel1Missing);
            return _btnCancel;
        }
    }

    public string ValidationGroup
    {
        // Globals.SaveGroup is used as a format string with this instance's hash code, so two edit
        // controls on one page normally get different groups and do not validate each other's
        // fields.
        get { return string.Format(Globals.SaveGroup, GetHashCode()); }
    }
    
    public virtual bool ShowSaveCancelPanel
    {
        get
        {
            object val = ViewState[ViewStateFieldToDenoteShowSaveCancel];
            if (val != null)
                return (bool)val;
            // Unset means shown, so the panel appears unless false is stored.
            return true;
        }
        set { ViewState[ViewStateFieldToDenoteShowSaveCancel] = value; }
    }
    #endregion

    #region methods

    /// <summary>
    /// Only objects parsed directly from this control's markup pass through here, so validators
    /// nested inside other child controls keep their own group.
    /// </summary>
    protected override void AddParsedSubObject(object obj)
    {
        if (obj is BaseValidator)
        {
            BaseValidator validator = (BaseValidator)obj;
            validator.ValidationGroup = ValidationGroup;
        }

        if (obj is IValidateableControl)
        {
            IValidateableControl control = (IValidateableControl)obj;
            control.ValidationGroup = ValidationGroup;
        }
        base.AddParsedSubObject(obj);
    }

    /// <summary>
    /// Creates the child controls, by calling CreateSaveCancelPanel
    /// </summary>
    protected override void CreateChildControls()
    {
        // Base children are created first, so the panel is added after them and renders at the
        // end.
        base.CreateChildControls();

        CreateSaveCancelPanel();
        Controls.Add(_panelSaveCancel);
    }

    /// <summary>
    /// Creates the Save/Cancel panel
    /// </summary> 
    protected virtual void CreateSaveCancelPanel()
    {
        _panelSaveCancel = new Panel();
        _panelSaveCancel.ID = "_panelSaveCancel";
        _panelSaveCancel.CssClass = "actions left";
        _btnSave = BuildSaveButton();
        _btnCancel = BuildCancelButton();
        _panelSaveCancel.Controls.Add(_btnSave);
        // A space literal separates the two buttons in the output.
        _panelSaveCancel.Controls.Add(new LiteralControl(" "));
        _panelSaveCancel.Controls.Add(_btnCancel);
    }

    protected virtual Button BuildSaveButton()
    {
        Button _btnSave = new Button();
        _btnSave.ID = "_btnSave";
        _btnSave.CommandName = "Save";
        _btnSave.CssClass = "button";
        _btnSave.Text = Resources.BaseControls.Save;
        // Validation covers only this instance's group; Cancel sets CausesValidation to false so
        // it posts back even with invalid input.
        _btnSave.CausesValidation = true;
        _btnSave.ValidationGroup = ValidationGroup;
        _btnSave.Click += new EventHandler(this._btnSave_Click);
        return _btnSave;
    }
    protected virtual Button BuildCancelButton()
    {
        Button _btnCancel = new Button();
        _btnCancel.CausesValidation = false;
        _btnCancel.ID = "_btnCancel";
        _btnCancel.CommandName = "Cancel";
        _btnCancel.CssClass = "button";
        _btnCancel.Text = Resources.BaseControls.Cancel;
        _btnCancel.Click += new EventHandler(this._btnCancel_Click);
        return _btnCancel;
    }
    /// <summary>
    /// Overriden normal rendering method. This of course renders. It handles how the save/cancel panel is rendered
    /// </summary>
    /// <param name="writer"></param>
    protected override void Render(HtmlTextWriter writer)
    {
        // Visibility is applied at render time, so ShowSaveCancelPanel can change at any point
        // before rendering.
        _panelSaveCancel.Visible = ShowSaveCancelPanel;
        base.Render(writer);
    }
    
    /// <summary>
    /// Save Click event handler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _btnSave_Click(object sender, EventArgs e)
    {
        OnButtonSaveClicked(e);
    }

    /// <summary>
    /// Cancel Click event handler
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void _btnCancel_Click(object sender, EventArgs e)
    {
        OnButtonCancelClicked(e);
    }
    #endregion
}
}
