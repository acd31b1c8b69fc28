/*
 * Lists appSettings entries from the application's root web.config in a repeater, optionally
 * narrowed by a comma-separated key filter, and binds them on the first request only. Each row's
 * key and value pass through overridable formatting events, and an ItemDataBound event lets
 * subscribers rewrite a row's label and value. On postback, GetData reads the edited values back
 * from the repeater rows, keyed by each row's hidden key field. A custom validator rejects blank
 * values. Event handlers are kept in the control's Events list under static key objects.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Data;
using System.Linq;
using System.Web;
using System.Collections.Generic;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Configuration;
using PrinoRen;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarian.WebCode;
using UserControls;

public partial class Root_Admin_Controls_listConfigValues : System.Web.UI.UserControl
{
    [Browsable(true)]
    public event EventHandler<TextFormattingArgs> KeyFormatting
    {
        add { Events.AddHandler(_keyFormattingEventKey, value); }
        remove { Events.RemoveHandler(_keyFormattingEventKey, value); }
    }
    /// <summary>
    /// Raises the event only when a handler is registered; FormatKey calls this before its default
    /// translation, so a handler can take over by setting SuppressDefaultFormatting.
    /// </summary>
    protected virtual void OnKeyFormatting(TextFormattingArgs e)
    {
        EventHandler<TextFormattingArgs> h = Events[_keyFormattingEventKey] as EventHandler<TextFormattingArgs>;
        if (h != null)
        {
            h(this, e);
        }
    }
    [Browsable(true)]
    public event EventHandler<TextFormattingArgs> ValueFormatting
    {
        add { Events.AddHandler(_valueFormattingEventKey, value); }
        remove { Events.RemoveHandler(_valueFormattingEventKey, value); }
    }
    protected virtual void OnValueFormatting(TextFormattingArgs e)
    {
        EventHandler<TextFormattingArgs> h = Events[_valueFormattingEventKey] as EventHandler<TextFormattingArgs>;
        if (h != null)
        {
            h(this, e);
        }
    }
    [Browsable(true)]
    public event EventHandler<ConfigItemBoundArgs> ItemDataBound
    {
        add { Events.AddHandler(_itemDataBoundEventKey, value); }
        remove { Events.RemoveHandler(_itemDataBoundEventKey, value); }
    }
    protected virtual void OnItemDataBound(ConfigItemBoundArgs e)
    {
        EventHandler<ConfigItemBoundArgs> h = Events[_itemDataBoundEventKey] as EventHandler<ConfigItemBoundArgs>;
        if (h != null)
        {
            h(this, e);
        }
    }

    public string KeyNameFilter { get; set; }
    private static readonly Object _keyFormattingEventKey = new Object();
    private static readonly Object _valueFormattingEventKey = new Object();
    private static readonly Object _itemDataBoundEventKey = new Object();
    public bool ValidateRequired { get; set; }
    #region protected

    /// <summary>
    /// Each comma-separated part is matched case-insensitively as a substring of a key. For
    /// example, "mail,smtp" keeps both "SmtpHost" and "AdminMail"; when the array is null, every
    /// key is kept.
    /// </summary>
    protected string[] KeyNameFilterArray
    {
        get { return TextHelper.SplitString(this.KeyNameFilter, ","); }
    }

    /// <summary>
    /// Binding is skipped on postback, so the rows come from the repeater's existing state rather
    /// than from a fresh read of the config file.
    /// </summary>
    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        if (this.IsPostBack)
        {
            return;
        }
        this.rptAppSettings.DataSource = this.GetConfigDataSource();
        this.rptAppSettings.DataBind();
    }

    public Dictionary<string, string> GetData()
    {
        Dictionary<string, string> dt = new Dictionary<string, string>();
        foreach (RepeaterItem ri in this.rptAppSettings.Items)
        {
            HiddenField hf = ri.FindControl("hfSettingKey") as HiddenField;
            ConfigEditorValueControl cevc = ri.FindControl("configEditorValueControl1") as ConfigEditorValueControl;

            // Add throws if two rows carry the same hidden key value.
            dt.Add(hf.Value, cevc.GetValue());
        }
        return dt;
    }

    protected void Page_Load(Object sender, EventArgs e)
    {
    }

    protected Dictionary<string,string> GetConfigDataSource()
    {
        // "~" opens the configuration at the application root, not the folder of the current page.
        Configuration config = WebConfigurationManager.OpenWebConfiguration("~");
        Dictionary<string, string> dt = new Dictionary<string, string>();
        string strValue;
        // Lowering both sides makes the filter match regardless of case.
        foreach (string setting in from string key in config.AppSettings.Settings.AllKeys where this.KeyNameFilterArray == null ||this.KeyNameFilterArray.Any(element => key.ToLower().Contains(element.ToLower())) select key) 
        {
            strValue = config.AppSettings.Settings[setting].Value;
            dt.Add(setting, strValue);
        }
        return dt;
    }

    protected string FormatKey(string key)
    {
        TextFormattingArgs e = new TextFormattingArgs(key);
        this.OnKeyFormatting(e);
        // With suppression on, the handler's ObjectToFormat is returned; this gives null if the
        // handler set a non-string object.
        if (e.SuppressDefaultFormatting)
        {
            return e.ObjectToFormat as string;
        }
        // A null or empty key is returned unchanged and not looked up in the "ConfigKeys"
        // translations.
        if (string.IsNullOrEmpty(key))
        {
            return key;
        }
        return TH.Translate<string>("ConfigKeys", key);
    }

    protected object FormatValue(string value)
    {
        TextFormattingArgs e = new TextFormattingArgs(value);
        this.OnValueFormatting(e);
        // Without a handler that suppresses formatting, the raw value is returned unchanged.
        if (e.SuppressDefaultFormatting)
        {
            return e.ObjectToFormat as string;
        }
        return value;
    }


    #endregion

    protected void cvValue_ServerValidate(object sender, ServerValidateEventArgs e)
    {
        CustomValidator cv = sender as CustomValidator;
        RepeaterItem ri = cv.NamingContainer as RepeaterItem;
        ConfigEditorValueControl cevc = ri.FindControl("configEditorValueControl1") as ConfigEditorValueControl;
        string value = cevc.GetValue();
        // Whitespace-only input fails. For example, "  " trims to length 0, so IsValid becomes
        // false.
        e.IsValid = value != null && value.Trim().Length > 0;
    }
    protected void rptAppSettings_ItemDataBound(object sender, RepeaterItemEventArgs e)
    {
        // Header, footer and separator rows have no key or editor controls, so they are skipped.
        if (e.Item.ItemType == ListItemType.Item || e.Item.ItemType == ListItemType.AlternatingItem)
        {
            Literal lit = e.Item.FindControl("litFormattedKey") as Literal;
            ConfigEditorValueControl configEditorValueControl = e.Item.FindControl("configEditorValueControl1") as ConfigEditorValueControl;
            // The pair carries the already formatted key text and the editor's current value, so
            // handlers see what is displayed.
            Pair<string, string> configData = new Pair<string, string>(lit.Text, configEditorValueControl.Value);
            ConfigItemBoundArgs args = new ConfigItemBoundArgs(configData);
            OnItemDataBound(args);
            // Only when a handler sets DataChanged are both parts written back, and
            // ShapeControl(true) is called on the editor for the new value.
            if (args.DataChanged)
            {
                lit.Text = args.ConfigData.First;
                configEditorValueControl.Value = args.ConfigData.Second;
                configEditorValueControl.ShapeControl(true);
            }
        }
    }
}
