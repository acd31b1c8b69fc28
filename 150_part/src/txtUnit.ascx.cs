using System;
using System.Web.UI.WebControls;
using zalnoRo.WebControls;
using zalnoRo.WebControls.WebParts;

/// <summary>
/// UI representation of a WebPart editor.
/// </summary>
public partial class Widgets_PropertyEditors_txtUnit : System.Web.UI.UserControl, IWebEditor
{
	protected TextBoxPlus txtUnit;
	protected RangeValidator rangeUnit;

	protected void Page_Load(object sender, EventArgs e)
	{
	}

	#region IWebEditor Members

	/// <summary>
	/// Property to get the value of this editor control.
	/// </summary>
	public object EditorValue
	{
		get 
		{
			if (String.IsNullOrEmpty(txtUnit.Text))
			{
				return Unit.Empty;
			}
			else
			{
				int number;
				// Any text int.TryParse rejects (letters, decimals, out-of-range values) yields
				// Unit.Empty, same as a blank box.
				if (!int.TryParse(txtUnit.Text, out number))
				{
					return Unit.Empty;
				}
				else
				{
					return Unit.Pixel(number);
				}
			}
		}
		set 
		{
			if (value is Unit)
			{
				// Writes only the numeric part; the unit type is dropped, so a 50% value shows as
				// 50 and reads back as 50px.
				txtUnit.Text = ((Unit)value).IsEmpty ? String.Empty : ((Unit)value).Value.ToString();
			}
			else
			{
				txtUnit.Text = String.Empty;
			}
		}
	}

	/// <summary>
	/// Sets the Parameter for this editor control.
	/// </summary>
	/// <param name="parameter"></param>
	public void SetParameter(object parameter)
	{
	}

	#endregion
}
