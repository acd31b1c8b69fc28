/// <summary>
/// A form field that acts as a horizontal-rule section break rather than taking input. Filling it
/// from a field instance only clears it, and its selected value is the fixed "&lt;hr/&gt;" markup.
/// The Profile and ApplicationInstance properties cast the current context's objects to the site's
/// typed classes.
/// </summary>
public class Controls_Form_FormFields_fieldSectionBreak : global::FormFieldBoundUserControl {
    protected global::ProfileCommon Profile {
        get {
            return ((global::ProfileCommon)(this.Context.Profile));
        }
    }

    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

    protected override void FillControlsFromInstance(global::MediaLibrarianCore.FormField instance) {
        
        #line 25 "/Controls/Form/FormFields/fieldSectionBreak.ascx.cs"
	        // The instance argument is unused, so any field's data is ignored.
	        this.ClearControl();
	    
        #line default
        #line hidden
    }

    protected void Page_Load(object sender, global::System.EventArgs e) {
    }

    public override string GetSelectedValue() {
        
        #line 31 "/Controls/Form/FormFields/fieldSectionBreak.ascx.cs"
	        // Returned whatever was filled or entered, so the field's value is the break markup
	        // itself.
	        return "<hr/>";
	    
        #line default
        #line hidden
    }

    public override bool DisplaysDefaultValuesInHtml {
        get {
            return false;
        }
    }

    public Controls_Form_FormFields_fieldSectionBreak() {
    }
}
