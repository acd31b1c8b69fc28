/*
 * Loads the current user's country and city into the form on the first request and saves any edits
 * back to that user.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using zalnoRo;
using MediaLibrarianCore;
using MediaLibrarian.WebCode;
public partial class Controls_Profile_profileLocation : System.Web.UI.UserControl
{
	protected LinkButton btnSave;
	protected ProfileCommon Profile { get { return (ProfileCommon)Context.Profile; } }
	protected ASP.global_asax ApplicationInstance { get { return (ASP.global_asax)Context.ApplicationInstance; } }
	protected void Page_Load(object sender, EventArgs e)
	{
		// Skipping postbacks keeps this from overwriting the user's edits before the save handler
		// reads them.
		if (IsPostBack) return;

		User user = SecurityHelper.GetCurrentUser();
		if (user != null)
		{
			ddCountry1.SelectedValue = user.Country;
			txtCity.Text = user.City;
		}
	}
	protected void btnSave_Click(object sender, EventArgs e)
	{
		User user = SecurityHelper.GetCurrentUser();
		if (user != null)
		{
			user.Country = ddCountry1.SelectedValue;
			user.City = txtCity.Text;
			UserManager.Instance.Save(user);
		}
		// Runs whether or not a current user was found.
		InlineMessage1.Text = TH.Translate(this,"Text_LocationSaved");
	}
}
