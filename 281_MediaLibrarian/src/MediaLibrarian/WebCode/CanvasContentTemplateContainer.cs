namespace MediaLibrarian.WebCode
{
	using System.Web.UI;
	using System.Web.UI.WebControls;

	/// <summary>
	/// Naming container, so child control IDs are prefixed and stay unique on the page.
	/// </summary>
	public class CanvasContentTemplateContainer : Control, INamingContainer
	{
		private UserControl _parent;

		public CanvasContentTemplateContainer(UserControl parent)
		{
			this._parent = parent;
		}
		/// <summary>
		/// This property hides Control.Parent and returns the constructor's UserControl.
		/// </summary>
		public UserControl Parent
		{
			get { return _parent; }
		}
	}
}
