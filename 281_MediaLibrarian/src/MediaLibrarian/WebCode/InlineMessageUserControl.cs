using System;

namespace MediaLibrarian.WebCode
{
	//
	// User Control Extention
	//		This extention allow for displaying inline
	//		information to the user in an easy format.
	//
	/// <summary>
	/// Helper abstract class for implementing self-rendering message panel
	/// </summary>
	public abstract class InlineMessageUserControl : System.Web.UI.UserControl
	{
		#region Private Fields

		/// <summary>
		/// Defaults to Error, so the label renders red unless Type is set otherwise.
		/// </summary>
		private InlineMessageType _type = InlineMessageType.Error;

		#endregion Private Fields

		#region Protected Properties
		/// <summary>
		/// Gets the inner label control
		/// </summary>
		protected abstract System.Web.UI.WebControls.Label LabelMessageControl { get; }

		/// <summary>
		/// Gets the containing panel control
		/// </summary>
		protected abstract System.Web.UI.HtmlControls.HtmlGenericControl PanelMessageControl { get; }

		#endregion 

		#region Public Properties

		/// <summary>
		/// Gets or sets message type
		/// </summary>
		public InlineMessageType Type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// Gets or sets message text
		/// </summary>
		public string Text
		{
			get { return LabelMessageControl.Text; }
			set	{ LabelMessageControl.Text = value;}
		}

		#endregion Public Properties

		#region Private/Protected Methods

		/// <summary>
		/// Appends a message text
		/// </summary>
		/// <param name="text">text to append</param>
		public void Append(string text)
		{
			if (string.IsNullOrEmpty(text)) return;
			
			// The break tag goes only between messages. Appending "A" and then "B" to an empty
			// text gives "A<br/>B", with no leading break. Null or empty input is ignored by the
			// line above.
			string separator = string.IsNullOrEmpty(Text) ? "" : "<br/>";
			Text = Text + separator + text;
		}

		#endregion Private/Protected Methods 

		#region Event Handlers

		protected void Page_Load(object sender, EventArgs e)
		{
		}

		protected override void Render(System.Web.UI.HtmlTextWriter writer)
		{
			// Visibility is decided at render time from the final label text. Messages appended
			// earlier in the request therefore still show, and an empty message hides the whole
			// panel.
			PanelMessageControl.Visible = !string.IsNullOrEmpty(LabelMessageControl.Text);

			//apply customization to the label css
			LabelMessageControl.ForeColor = (Type == InlineMessageType.Error)
					? System.Drawing.Color.Red
					: System.Drawing.Color.Green;
			
			base.Render(writer);
		}

		#endregion Event Handlers
	}
}
