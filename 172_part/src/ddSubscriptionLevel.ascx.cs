/*
 * Ties a single drop-down user control to SubscriptionLevel items with string keys, through
 * SubscriptionLevelManager.
 */
using System;
using MediaLibrarian.WebCode;
using MediaLibrarianCore;

public partial class Root_Admin_Controls_ddSubscriptionLevel:SingleDropDownUserControl<SubscriptionLevel, string>
{
	/// <summary>
	/// Hands the base control the manager's shared Instance on each access.
	/// </summary>
	protected override BaseManager<SubscriptionLevel, string> Manager => SubscriptionLevelManager.Instance;

	protected void Page_Load(object sender,  EventArgs e)
	{

	}
}
