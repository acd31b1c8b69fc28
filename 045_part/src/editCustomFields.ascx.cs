/*
 * Edits the set of custom field declarations: each CustomFieldDeclaration child is paired with an
 * enable check box whose ID is "cbEnable" plus the declaration's 1-based position among the
 * CustomFieldDeclaration entries in Controls. Data binding clears everything, gives each
 * declaration the first list entry whose Field equals its FieldType, and ticks the boxes of
 * declarations left with a non-null DataSource. Before rendering, only ticked declarations are
 * made visible, and an accordion script is registered that keeps the open panel's index in a
 * hidden field across postbacks. GetXml serializes the ticked declarations into one CustomFields
 * document, and HasData reports whether any ticked declaration holds data.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore;
using MediaLibrarianCore.Helpers;
using MediaLibrarianWeb.CustomWebControls;
using UserControls;

#endregion

public class Root_Setup_Controls_editCustomFields : UserControl, IClearableControl
{
    /// <summary>
    /// The pairing only holds if the Nth declaration in Controls corresponds to cbEnableN.
    /// Otherwise a declaration is judged by another declaration's check box.
    /// </summary>
    private const string EnableCheckBoxIDFormat = "cbEnable{0}";

    /// <summary>
    /// Written by the client accordion script so the open panel index survives a postback.
    /// </summary>
    protected HiddenField hfCurrentIndex;
    protected FixedCheckBox cbEnable1;
    protected CustomFieldDeclaration customField1;
    protected FixedCheckBox cbEnable2;
    protected CustomFieldDeclaration customField2;
    protected FixedCheckBox cbEnable3;
    protected CustomFieldDeclaration customField3;
    protected FixedCheckBox cbEnable4;
    protected CustomFieldDeclaration customField4;
    protected FixedCheckBox cbEnable5;
    protected CustomFieldDeclaration customField5;
    protected FixedCheckBox cbEnable6;
    protected CustomFieldDeclaration customField6;
    protected FixedCheckBox cbEnable7;
    protected CustomFieldDeclaration customField7;
    protected FixedCheckBox cbEnable8;
    protected CustomFieldDeclaration customField8;
    protected FixedCheckBox cbEnable9;
    protected CustomFieldDeclaration customField9;

    protected ProfileCommon Profile
    {
        get { return (ProfileCommon) Context.Profile; }
    }

    protected ASP.global_asax ApplicationInstance
    {
        get { return (ASP.global_asax) Context.ApplicationInstance; }
    }

    public string GetXml()
    {
        var sb = new StringBuilder();
        sb.AppendFormat("<?xml version=\"1.0\" encoding=\"utf-8\" ?>{0}" +
                        "<CustomFields>{0}", Environment.NewLine);

        // This is incremented for skipped declarations too, so numbering stays aligned with the
        // check box IDs.
        int ordinal = 1;
        foreach (CustomFieldDeclaration item in Controls.OfType<CustomFieldDeclaration>())
        {
            // Throws HttpException if the matching check box cannot be found.
            CheckBox enableCheckBox = getEnableCheckBox(ordinal, item.NamingContainer);
            if (enableCheckBox.Checked)
            {
                string declaration = item.GetXml(true);
                sb.Append(declaration + Environment.NewLine);
            }
            ordinal++;
        }

        sb.AppendFormat("</CustomFields>{0}", Environment.NewLine);

        return sb.ToString();
    }

    private CheckBox getEnableCheckBox(int ordinal, Control container)
    {
        // For example, ordinal 3 searches for "cbEnable3". A control with that ID that is not a
        // CheckBox also yields null here.
        var enableCheckBox = container.FindControl(string.Format(EnableCheckBoxIDFormat, ordinal)) as CheckBox;
        if (enableCheckBox == null)
        {
            throw new HttpException(string.Format("Could not find check box with ID: '{0}'", string.Format(EnableCheckBoxIDFormat, ordinal)));
        }
        return enableCheckBox;
    }

    public IList<ClassifiedCustomField> DataSource { get; set; }

    protected override void OnDataBinding(EventArgs e)
    {
        base.OnDataBinding(e);
        // Filling from DataSource here means a caller must set DataSource before calling DataBind.
        FillControlsFromList(DataSource);
    }


    protected void FillControlsFromList(IList<ClassifiedCustomField> list)
    {
        // Clearing first means a null or empty list leaves every box unticked and every
        // declaration emptied rather than holding stale values.
        ClearControl();
        if (list == null || list.Count == 0)
        {
            return;
        }

        bindCustomFieldDeclarations(list);
        // A box is ticked exactly when binding found a matching entry for its declaration.
        cbEnable1.Checked = customField1.DataSource != null;
        cbEnable2.Checked = customField2.DataSource != null;
        cbEnable3.Checked = customField3.DataSource != null;
        cbEnable4.Checked = customField4.DataSource != null;
        cbEnable5.Checked = customField5.DataSource != null;
        cbEnable6.Checked = customField6.DataSource != null;
        cbEnable7.Checked = customField7.DataSource != null;
        cbEnable8.Checked = customField8.DataSource != null;
        cbEnable9.Checked = customField9.DataSource != null;
    }

    private void bindCustomFieldDeclarations(IList<ClassifiedCustomField> list)
    {
        foreach (CustomFieldDeclaration fieldCollection in Controls.OfType<CustomFieldDeclaration>())
        {
            CustomFieldDeclaration item = fieldCollection;
            // When several entries share a Field, only the first is used. When none match,
            // DataSource becomes null and the box stays unticked.
            item.DataSource = list.FirstOrDefault(cf => cf.Field == item.FieldType);
            item.DataBind();
        }
    }

    protected void Page_Load(object sender, EventArgs e) {}

    protected override void OnPreRender(EventArgs e)
    {
        // Visibility is set here, after postback events have updated the check boxes, so unticked
        // declarations are not rendered.
        base.OnPreRender(e);
        registerClientScript();
        customField1.Visible = cbEnable1.Checked;
        customField2.Visible = cbEnable2.Checked;
        customField3.Visible = cbEnable3.Checked;
        customField4.Visible = cbEnable4.Checked;
        customField5.Visible = cbEnable5.Checked;
        customField6.Visible = cbEnable6.Checked;
        customField7.Visible = cbEnable7.Checked;
        customField8.Visible = cbEnable8.Checked;
        customField9.Visible = cbEnable9.Checked;
    }



    private void registerClientScript()
    {
        ClientScriptHelper.RegisterJQuery142Include(Page);
        // Braces are doubled for string.Format. The script starts with the panel stored in the
        // hidden field open, falling back to 0 when the value is not a number. Clicking a header
        // toggles its panel, collapses the others and stores the new index.
        string javaScript = string.Format(
            @"$(document).ready(function() {{
        var hf = $('#{0}');
        var currentIndex = parseFloat(hf.val());
        currentIndex = isNaN(currentIndex) ? 0 : currentIndex;
        $('.accordion h3').eq(currentIndex).addClass('active');
        $('.accordion div').each(function(index) {{
            $div = $(this);
            if (index != currentIndex)
                $div.hide();
        }});
        $('.accordion h3').click(function() {{
            $(this).next('div').slideToggle('fast').siblings('div:visible').slideUp('fast');
            $(this).toggleClass('active');
            $(this).siblings('h3').removeClass('active');
            var newIndex = $('.accordion h3').index(this);
            hf.val(newIndex);
        }});
    }});", hfCurrentIndex.ClientID);
        // The "Accordion" key with the page type means repeated registration in one request emits
        // the block only once.
        ScriptManager.RegisterClientScriptBlock(Page, Page.GetType(), "Accordion", javaScript, true);
    }

    #region IClearableControl Members

    public void ClearControl()
    {
        int ordinal = 1;
        foreach (CustomFieldDeclaration fieldDeclaration in Controls.OfType<CustomFieldDeclaration>())
        {
            // Unticks the box and empties the declaration, so GetXml then emits an empty
            // CustomFields element.
            CheckBox enableCheckBox = getEnableCheckBox(ordinal, fieldDeclaration.NamingContainer);
            enableCheckBox.Checked = false;
            fieldDeclaration.ClearControl();
            ordinal++;
        }
    }

    public bool HasData()
    {
        int ordinal = 1;
        foreach (CustomFieldDeclaration fieldDeclaration in Controls.OfType<CustomFieldDeclaration>())
        {
            var enableCheckBox = getEnableCheckBox(ordinal, fieldDeclaration.NamingContainer);
            // A declaration holding data whose box is unticked is ignored, matching what GetXml
            // would output.
            if (enableCheckBox.Checked && fieldDeclaration.HasData) return true;
            ordinal++;
        }
        return false;
    }

    #endregion
}
