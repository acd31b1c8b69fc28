using System;
using System.Web.UI;
using System.Security.Principal;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using MediaLibrarian.WebCode;

/// <summary>
/// Base class to be used for ASCX controls in the context of CSS based divs (not tables)
/// </summary>
public abstract class CssBasedEditUserControl<InstanceType, KeyType> : InstanceEditUserControl<InstanceType, KeyType>
														where InstanceType : class
														where KeyType : IEquatable<KeyType>
{
	#region Event Handlers

	/// <summary>
	/// OK to save only if the validation is passed
	/// </summary>
	/// <param name="e"></param>
	protected override void OnButtonSaveClicked(EventArgs e)
	{
		base.OnButtonSaveClicked(e);

		// The base handler runs first. The object is saved only when every validator on the page
		// passed, so invalid input leaves it unsaved.
		if (Page.IsValid)
			SaveCurrentObject();
	}

	#endregion Event Handlers 
}
