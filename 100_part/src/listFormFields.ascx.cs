/*
 * Binds a list of form fields to a repeater and later reads back what each repeater row holds.
 * FillControlsFromList must run first so that GetResults finds rows; GetResults then pairs each
 * row's displayed name with its field control's selected value.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

using MediaLibrarianCore;
using PrinoRen;
using MediaLibrarian.WebCode;

public partial class Controls_Form_listFormFields : DataBoundUserControl<FormField, Guid>
{
    protected new ProfileCommon Profile
    {
        get { return (ProfileCommon)Context.Profile; }
    }
    protected new ASP.global_asax ApplicationInstance
    {
        get { return ((ASP.global_asax)(Context.ApplicationInstance)); }
    }
    /// <summary>
    /// Lets the base class process the list before the repeater is bound to it.
    /// </summary>
    protected override void FillControlsFromList(IList<FormField> list)
    {
        base.FillControlsFromList(list);

        rptFormFields.DataSource = list;
        rptFormFields.DataBind();
    }

    public FormSubmissionResults GetResults()
    {
        FormSubmissionResults results = new FormSubmissionResults();

        // Each item must contain both named controls, since a missing one leaves a null that is
        // dereferenced below.
        foreach (RepeaterItem item in rptFormFields.Items)
        {
            Literal litName = item.FindControl("litName") as Literal;
            FormFieldBoundUserControl ViewFormField1 = item.FindControl("ViewFormField1") as FormFieldBoundUserControl;
            FormSubmissionData submissionData = new FormSubmissionData(ViewFormField1.GetSelectedValue(), ViewFormField1.DisplaysDefaultValuesInHtml);
            
            // Results are keyed by the displayed name text, in repeater item order.
            Pair<string, FormSubmissionData> pair = new Pair<string, FormSubmissionData>(litName.Text, submissionData);
            results.Add(pair);
        }

        return results;
    }

    protected void Page_Load(object sender, EventArgs e)
    { }
} 
