/*
 * Static helpers for ASP.NET Web Forms pages: they check list-control values, copy selections,
 * find controls by ID, reset input values, assign validation groups, count HTML table cells and
 * build text previews. GetSelectedIndexes and SelectListControlItems work as a pair: the first
 * collects the selected items of one list, and the second marks the items with the same values as
 * selected in another. GetPreviewString passes its work to ConversionHelper, first removing markup
 * with Html2Text and then shortening the text with CutText.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace PrinoRen
{
	public static class ControlsHelper
	{
		#region methods

		/// <summary>
		/// Values are compared with the invariant culture, ignoring case, so "ABC" matches an item
		/// value "abc"; a null value is never on the list.
		/// </summary>
		public static bool IsValueOnList(ListControl listControl, string value)
		{
			if (listControl == null)
				throw new ArgumentNullException("listControl");
			if(value == null)
				return false;
			
			foreach(ListItem listItem in listControl.Items)
				if(listItem.Value.Equals(value, StringComparison.InvariantCultureIgnoreCase))
					return true;

			return false;
		}

		public static ListItemCollection GetSelectedIndexes(ListControl listControl)
		{
			if(listControl == null)
				throw new ArgumentNullException("listControl");
			
			ListItemCollection selectedItems = new ListItemCollection();

			foreach(ListItem listItem in listControl.Items)
				if(listItem.Selected)
					selectedItems.Add(listItem);

			return selectedItems;
		}

		/// <summary>
		/// Selections are only added here and existing ones are never cleared; each given item is
		/// matched by its value, and values not on the list are skipped.
		/// </summary>
		public static void SelectListControlItems(ListControl listControl, ListItemCollection listItems)
		{
			if(listControl == null)
				throw new ArgumentNullException("listControl");
			if(listItems == null || listItems.Count == 0)
				return;

			foreach(ListItem listItem in listItems)
			{
				ListItem foundItem = listControl.Items.FindByValue(listItem.Value);
				if(foundItem != null)
					foundItem.Selected = true;
			}
		}

		/// <summary>
		/// The search is depth-first: the root itself is checked before its children, and the first
		/// match in child order wins; null comes back when no control in the tree has the ID.
		/// </summary>
		public static Control FindControlRecursive(Control root, string id)
		{
			if(root.ID == id)
				return root;

			foreach(Control ctl in root.Controls)
			{
				Control foundCtl = FindControlRecursive(ctl, id); 
				if(foundCtl != null)
					return foundCtl;
			}

			return null;
		}

		public static T GetControl<T>(Control parentControl, string controlID, bool recursive) where T : Control
		{ 
			if (parentControl == null) 
				throw new ArgumentNullException("parentControl"); 
			if(String.IsNullOrEmpty(controlID)) 
				throw new ArgumentNullException("controlID"); 

			// A control found under the ID but not of type T becomes null through the as cast, so
			// it fails the same way as a missing one, with a message such as: Can't find TextBox
			// with name "txtName".
			T control; 
			if (recursive) 
				control = FindControlRecursive(parentControl, controlID) as T; 
			else 
				control = parentControl.FindControl(controlID) as T;
			
			if (control == null) 
				throw new HttpException(String.Format("Can't find {0} with name \"{1}\".", typeof(T).Name, controlID)); 
			return control;
		}

		public static void ClearControls(Control parentControl, bool recursively)
		{
			// Each type check is separate, so a control that matches several types gets every
			// reset; without recursively, only direct children are reset.
			foreach (Control ctl in parentControl.Controls)
			{
				if (ctl is ListControl)
					(ctl as ListControl).ClearSelection();

				if (ctl is TextBox)
					(ctl as TextBox).Text = String.Empty;

				if (ctl is ICheckBoxControl)
					(ctl as ICheckBoxControl).Checked = false;

				if (recursively && ctl.HasControls())
					ControlsHelper.ClearControls(ctl, recursively);
			}
		}

		public static int CountCellsInTable(HtmlTable table)
		{
			if (table == null)
				return 0;
			if (table.Rows.Count == 0)
				return 0;

			int count = 0;
			foreach (HtmlTableRow row in table.Rows)
				foreach (HtmlTableCell cell in row.Cells)
					count++;
			return count;
		}

		public static string GetPreviewString(string fullString, int maxCharacters)
		{
			if (String.IsNullOrEmpty(fullString))
				return fullString;

			// Markup is removed first so the length test counts visible text only; text of exactly
			// maxCharacters still goes to CutText, which may cut it at an earlier line break.
			fullString = ConversionHelper.Html2Text(fullString);
			if (fullString.Length < maxCharacters)
				return fullString;

			return ConversionHelper.CutText(fullString, maxCharacters);
		}

		public static void AssignValidationGroup(Control parentControl, string validationGroup)
		{
			if (parentControl == null)
				throw new ArgumentNullException("parentControl");
					
			// Only direct children get the group; controls nested deeper keep their own.
			foreach (Control control in parentControl.Controls)
			{
				if (control is TextBox)
					((TextBox)control).ValidationGroup = validationGroup;
				if (control is IButtonControl)
					((IButtonControl)control).ValidationGroup = validationGroup;
				if (control is ListControl)
					((ListControl)control).ValidationGroup = validationGroup;
				if (control is CheckBox)
					((CheckBox)control).ValidationGroup = validationGroup;
				if (control is BaseValidator)
					((BaseValidator)control).ValidationGroup = validationGroup;
			}
		}

		#endregion
	}
}
