/*
 * Wraps a language drop-down in a user control. During init it sorts the items by display text
 * and, if PreSelectCurrentCulture is set, selects the item matching the current culture name.
 * Callers get or set the selection by culture name, clear it, or use the list directly through
 * DropDownListControl.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Web;
using System.Web.UI.WebControls;

public class Controls_ddCultureLocalized : System.Web.UI.UserControl
{
    protected DropDownList ddLanguages;

    protected ProfileCommon Profile
    {
        get
        {
            return (ProfileCommon)this.Context.Profile;
        }
    }
    protected ASP.global_asax ApplicationInstance
    {
        get
        {
            return (ASP.global_asax)this.Context.ApplicationInstance;
        }
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        // Sorting runs first so the preselected index is looked up in the final item order.
        sortListItemsByName();
        if (PreSelectCurrentCulture)
        {
            // If no item has the culture name as its value, FindByValue gives null, IndexOf gives
            // -1, and nothing is selected.
            ddLanguages.SelectedIndex = ddLanguages.Items.IndexOf(ddLanguages.Items.FindByValue(CultureInfo.CurrentCulture.Name));
        }
    }

    protected void Page_Load(object sender, EventArgs e) { }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public DropDownList DropDownListControl
    {
        get
        {
            return ddLanguages;
        }
    }

    private void sortListItemsByName()
    {
        // OrderBy is stable, so items with equal text keep their markup order.
        ListItem[] items = ddLanguages.Items.Cast<ListItem>().OrderBy(li => li.Text).ToArray();
        ddLanguages.Items.Clear();
        ddLanguages.Items.AddRange(items);
    }

    public bool PreSelectCurrentCulture { get; set; }
    public void ClearControl()
    {
        ddLanguages.SelectedIndex = -1;
    }

    protected void ddLanguages_SelectedIndexChanged(object sender, EventArgs e) { }

    public string SelectedCultureName
    {
        set
        {
            ddLanguages.ClearSelection();
            ddLanguages.SelectedIndex = ddLanguages.Items.IndexOf(ddLanguages.Items.FindByValue(value));
        }
        get
        {
            // When nothing is selected, SelectedValue returns an empty string.
            return ddLanguages.SelectedValue;
        }
    }
}
