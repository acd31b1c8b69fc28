/*
 * Combines ASP.NET page validation for one validation group with the AjaxControlToolkit NoBot
 * check, and writes an explanation of the NoBot outcome into a label. OnInit sets the NoBot limits
 * before base initialization runs.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

public class Controls_noBot : UserControl
{
    protected Label labMessage;
    protected global::AjaxControlToolkit.NoBot NoBot1;

    protected ProfileCommon Profile {
        get {
            return ((ProfileCommon)(this.Context.Profile));
        }
    }
    
    protected global::ASP.global_asax ApplicationInstance {
        get {
            return ((global::ASP.global_asax)(this.Context.ApplicationInstance));
        }
    }

	public bool IsValid()
		{
		// An empty group name validates only the validators that have no ValidationGroup set.
		return IsValid(string.Empty);
		}
		
	public bool IsValid(string validationGroup)
			{
			AjaxControlToolkit.NoBotState noBotState = AjaxControlToolkit.NoBotState.Valid;

			// Validate only this group
			Page.Validate(validationGroup);
			// The && short-circuits, so if page validation fails NoBot1 is not checked and
			// noBotState stays Valid for the message.
			bool isValid = Page.IsValid && NoBot1.IsValid(out noBotState);

			// Display any error messages
			DisplayErrorNoBotState(noBotState);

			return isValid;
			}

		protected void DisplayErrorNoBotState(AjaxControlToolkit.NoBotState noBotState)
			{
			this.labMessage.Text = NoBotHelper.GetNoBotErrorExplanation(noBotState);
			}

    protected override void OnInit(EventArgs e)
        {
        // Allows up to 10 posts per 60-second window, and requires at least 1 second before a
        // response.
        NoBot1.CutoffMaximumInstances = 10;
        NoBot1.CutoffWindowSeconds = 60;
        NoBot1.ResponseMinimumDelaySeconds = 1;
        
        // perform base initialization
		base.OnInit(e);
		}
		
	protected void Page_Load(object sender, EventArgs e)
		{
		
		}
}
