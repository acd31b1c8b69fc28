/*
 * Fills a country dropdown from the localized country resource set for the current UI culture. It
 * raises ApplyFilter so a subscriber can narrow or replace the entries, then binds them and sorts
 * the items by display text. The list is rebuilt in OnInit on every request, so handlers must be
 * attached before then to take effect. On the first request it also preselects the configured
 * default country unless DoNotPreselectCountryFromConfig is set.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;

using PrinoRen;
using MediaLibrarianCore.Helpers;

using RC = MediaLibrarianCore.Resources.Countries;
using System.Globalization;
using System.Web.UI.WebControls;
using System.Collections;

public class Controls_ddCountry : UserControl
{
    protected DropDownList ddCountry;
    protected RequiredFieldValidator rfvCountry;

    protected ProfileCommon Profile => (ProfileCommon)Context.Profile;

    protected ASP.global_asax ApplicationInstance => (ASP.global_asax)Context.ApplicationInstance;

    public event EventHandler<EventArgs<IEnumerable<DictionaryEntry>>> ApplyFilter;

    /// <summary>
    /// Handlers receive the entries in args.Value, and whatever Value holds afterwards is what
    /// fillControl binds.
    /// </summary>
    protected virtual void OnApplyFilter(EventArgs<IEnumerable<DictionaryEntry>> args) 
        => ApplyFilter?.Invoke(this, args);

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public System.Web.UI.WebControls.DropDownList DropDownListControl => ddCountry;

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public System.Web.UI.WebControls.RequiredFieldValidator ValidatorControl => rfvCountry;

    public string SelectedValue
    {
        set { ddCountry.SelectedValue = value; }
        get { return ddCountry.SelectedValue; }
    }

    public bool IsRequired
    {
        get { return rfvCountry.Visible; }
        set { rfvCountry.Visible = value; }
    }

    /// <summary>
    /// When true, OnInit leaves the selection as binding and sorting left it.
    /// </summary>
    private bool _doNotPreselectCountryFromConfig = false;
    public bool DoNotPreselectCountryFromConfig {
        get { return _doNotPreselectCountryFromConfig; }
        set{ _doNotPreselectCountryFromConfig = value; }
    }

    protected override void OnInit(EventArgs e)
    {
        base.OnInit(e);
        fillControl();

        // Only on a first request, so postbacks keep the user's choice.
        if (!IsPostBack && !DoNotPreselectCountryFromConfig)
        {
            // If the default country is not in the list, FindByValue gives null, IndexOf gives -1,
            // and the selection is cleared.
            ddCountry.SelectedIndex
            = ddCountry
            .Items
            .IndexOf(ddCountry
                        .Items
                        .FindByValue(ConfigHelper.DefaultCountry
                    )
               );
        }
    }

    protected void ddCountry_DataBinding(object sender, EventArgs e)
    {
    }

    protected void Page_Load(object sender, EventArgs e)
    {
    }

    private void fillControl()
    {
        // Passing true for tryParents lets a culture without its own country resources fall back
        // to its parent cultures.
        IEnumerable<DictionaryEntry> countries = RC.ResourceManager.GetResourceSet(CultureInfo.CurrentUICulture, true, true).OfType<DictionaryEntry>();
        EventArgs<IEnumerable<DictionaryEntry>> eArgs = new EventArgs<IEnumerable<DictionaryEntry>>(countries);

        OnApplyFilter(eArgs);

        ddCountry.DataSource = eArgs.Value;
        ddCountry.DataBind();

        // Resource set enumeration order is not defined, so items are sorted after binding.
        sortListItemsByName();
    }

    private void sortListItemsByName()
    {
        // OrderBy uses the current culture's string comparison and keeps the bound order for equal
        // texts.
        ListItem[] items
            = ddCountry
            .Items
            .Cast<ListItem>()
            .OrderBy(li => li.Text)
            .ToArray();

        // The item collection cannot be sorted in place, so it is cleared and refilled with the
        // sorted copy.
        ddCountry.Items.Clear();
        ddCountry.Items.AddRange(items);
    }
}
