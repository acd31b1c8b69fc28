/*
 * Maps a MediaCategory to and from a name box, a description box and a public checkbox, and gives
 * the base class MediaCategoryManager.Instance as its manager.
 */
using System;
using System.Security.Principal;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MediaLibrarianCore;

public partial class Controls_editMediaCategory : InstanceBoundTwoWayUserControl<MediaCategory, Guid>
{	
	public bool ShowIsPublic
	{
		get { return liIsPublic.Visible; }
		set { liIsPublic.Visible = value; }
	}
	
	#region /* User control */
	
	protected override void FillControlsFromInstance(MediaCategory instance)
	{
		// Clearing first means a null instance leaves the controls empty rather than showing stale
		// values.
		ClearControl();

		if (instance == null)
			return;
		
		txtCategoryName.Text = instance.Name;
		txtCategoryDescription.Text = instance.Description;
		cbCategoryIsPublic.Checked = instance.IsPublic;
	}

	protected override void FillInstanceFromControls(ref MediaCategory instance)
	{
		// IsPublic is taken from the checkbox even when its list item is hidden.
		instance.Name = txtCategoryName.Text;
		instance.Description = txtCategoryDescription.Text;
		instance.IsPublic = cbCategoryIsPublic.Checked;
	}
	
	protected override BaseManager<MediaCategory, Guid> Manager
	{
		get { return MediaCategoryManager.Instance; }
	}

	#endregion 'User control'

	protected void Page_Load(object sender, EventArgs e)
	{
	}
	
	protected override void OnInit(EventArgs e)
	{
		base.OnInit(e);

		// Shows the public option only on sites that require login; setting ShowIsPublic
		// afterwards overrides this.
		this.liIsPublic.Visible = this.SiteHelperObject.SiteObject.RequiresLogin();
	}
}
