/*
 * Builds a generic list-and-edit control around a paged GridView declared in markup. The grid is
 * captured while the markup is parsed and wrapped with search and add-new panels. OnInit adds the
 * edit and delete columns, and CreateChildControls loads the edit user control and an
 * ObjectDataSource that calls the subclass's Manager. The sub-control accessors therefore throw
 * until those steps have run. Row commands load an instance by key and then either fill the edit
 * control or raise OnDeletingEvent before deleting it. Which panel is shown depends on ViewState
 * flags that OnPreRender applies.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace MediaLibrarian.WebCode
{
	/// <summary>
	/// Subclasses supply the Manager, the edit control path, the display texts and the where
	/// expression. InstanceType must be a reference type so that 'as' casts work and null can mean
	/// "not found".
	/// </summary>
	[System.ComponentModel.LicenseProvider(typeof(PrinoRen.LicenseProvider))]
	public abstract class BaseEditGridView<InstanceType, KeyType> : BaseUserControl where InstanceType : class
		where KeyType : IEquatable<KeyType>
	{
		#region Fields

		/// <summary>
		/// Key in the control's Events list under which OnDeletingEvent handlers are stored; being
		/// static, one key object serves every instance.
		/// </summary>
		private static readonly object onDeletingEventKey = new object();
		private System.Web.UI.WebControls.ButtonField _editField;
		private System.Web.UI.WebControls.TemplateField _deleteField;
		private System.Web.UI.WebControls.Panel _gridPanel;
		private System.Web.UI.WebControls.Panel _editPanel;
		private System.Web.UI.WebControls.Panel _searchPanel;
		private System.Web.UI.WebControls.Panel _addNewPanel;
		private System.Web.UI.WebControls.Panel _wrapperPanel;
		/// <summary>
		/// Loaded from EditUserControlPath in CreateChildControls; its save and cancel events close
		/// the edit panel.
		/// </summary>
		private InstanceEditUserControl<InstanceType, KeyType> _editUserControl;
		private System.Web.UI.WebControls.Literal _litInsertOrEdit;
		private System.Web.UI.WebControls.TextBox _txtSearch;
		private System.Web.UI.WebControls.Button _btnResetSearch;
		/// <summary>
		/// Fallback row highlight colour, LightYellow from the constructor, used only for a
		/// GridViewEx whose HighlightColor is still Empty.
		/// </summary>
		private System.Drawing.Color _highlightColor;
		/// <summary>
		/// Set only in AddParsedSubObject, when the parsed grid's ID equals GridViewControlID.
		/// </summary>
		private System.Web.UI.WebControls.GridView _gridView;

		#endregion

		/// <summary>
		/// Used to retrieve and delete instances, and handed to the ObjectDataSource as the object
		/// on which Find and Count are called. Its type must expose those methods with the
		/// parameter names set in BuildObjectDataSource.
		/// </summary>
		protected abstract MediaLibrarianCore.ORMapperBasedManager<InstanceType, KeyType> Manager { get; }

		/// <summary>
		/// Returns the path to the UserControl that will be used to edit a single instance
		/// </summary>
		public abstract string EditUserControlPath { get; }

		/// <summary>
		/// Name of the data object displayed in static labels like "Edit Person" or "Add New Contact"
		/// </summary>
		public abstract string DataObjectName { get; }

		/// <summary>
		/// Text of the label button 'Find objects'
		/// </summary>
		public abstract string FindObjectsText { get; }

		/// <summary>
		/// Text of the 'Add new object' button
		/// </summary>
		public abstract string AddNewObjectText { get; }

		/// <summary>
		/// Message generated when no objects are found for a given search criteria
		/// </summary>
		public abstract string NoObjectsFoundText { get; }

		#region Events

		/// <summary>
		/// Filter passed to Find on every data select, except on a first request whose 'q'
		/// query-string value passes validateQuery.
		/// </summary>
		protected abstract string GetWhereExpression();

		public event EventHandler<EditControlDataObjectEventArgs<InstanceType>> OnDeletingEvent
		{
			add
			{
				Events.AddHandler(onDeletingEventKey, value);
			}
			remove
			{
				Events.RemoveHandler(onDeletingEventKey, value);
			}
		}

		/// <summary>
		/// Handlers can set args.Cancel to stop the delete in GridGridControl_RowCommand.
		/// </summary>
		protected virtual void OnDeleting(EditControlDataObjectEventArgs<InstanceType> args)
		{
			var handler = Events[onDeletingEventKey] as EventHandler<EditControlDataObjectEventArgs<InstanceType>>;
			if (handler != null)
				handler(this, args);
		}

		#endregion

		/// <summary>
		/// Sets the default highlight colour; a value set from markup replaces it before OnInit
		/// applies it in ShapeGridView.
		/// </summary>
		public BaseEditGridView()
		{
			_highlightColor = System.Drawing.Color.LightYellow;
		}

		#region Control Properties

		/// <summary>
		/// Kept in ViewState so it survives postbacks; it defaults to true when never set, and
		/// OnPreRender uses it to show or hide the delete column.
		/// </summary>
		public bool AllowDelete
		{
			get
			{
				object obj = ViewState["AllowDelete"];
				if (obj != null)
					return (bool)obj;
				return true;
			}
			set { ViewState["AllowDelete"] = value; }
		}

		public bool DisableInsert
		{
			get
			{
				object obj = ViewState["DisableInsert"];
				if (obj != null)
					return (bool)obj;
				return false;
			}
			set { ViewState["DisableInsert"] = value; }
		}

		/// <summary>
		/// Chooses between the add-new and the edit heading that Render writes; DisplayEditPanel
		/// sets it.
		/// </summary>
		public bool InsertClicked
		{
			get
			{
				object obj = ViewState["InsertClicked"];
				if (obj != null)
					return (bool)obj;
				return false;
			}
			set { ViewState["InsertClicked"] = value; }
		}

		public System.Drawing.Color HighlightColorWhenEmpy
		{
			get { return _highlightColor; }
			set { _highlightColor = value; }
		}

		/// <summary>
		/// When true, OnPreRender shows the edit panel and hides the grid panel. It is false by
		/// default, so a first request shows the grid.
		/// </summary>
		protected bool ShowEditPanel
		{
			get
			{
				object obj = ViewState["ShowEditPanel"];
				if (obj != null)
					return (bool)obj;
				return false;
			}
			set { ViewState["ShowEditPanel"] = value; }
		}

		#endregion

		#region Control Methods

		/// <summary>
		/// Only sets the ViewState flags; the panels change visibility later, in OnPreRender.
		/// </summary>
		public void DisplayEditPanel(bool insertClicked)
		{
			ShowEditPanel = true;
			InsertClicked = insertClicked;
		}

		public void CloseEditPanel()
		{
			ShowEditPanel = false;
		}

		#endregion

		#region Sub Controls

		/// <summary>
		/// These accessors throw HttpException if read before their control is built. The grid,
		/// search and add-new panels and the search box are built during parsing, the delete field
		/// in OnInit, and the edit panel and edit control in CreateChildControls.
		/// </summary>
		public System.Web.UI.WebControls.Panel EditPanel
		{
			get
			{
				if (_editPanel == null)
					throw new HttpException("EditPanel not yet created");

				return _editPanel;
			}
		}

		public System.Web.UI.WebControls.Panel AddNewPanel
		{
			get
			{
				if (_addNewPanel == null)
					throw new HttpException("Add New Panel not yet created");

				return _addNewPanel;
			}
		}

		public System.Web.UI.WebControls.Panel GridPanel
		{
			get
			{
				if (_gridPanel == null)
					throw new HttpException("GridPanel not yet created");

				return _gridPanel;
			}
		}

		public System.Web.UI.WebControls.Panel SearchPanel
		{
			get
			{
				if (_searchPanel == null)
					throw new HttpException("SearchPanel not yet created");

				return _searchPanel;
			}
		}

		public InstanceEditUserControl<InstanceType, KeyType> EditUserControl
		{
			get
			{
				if (_editUserControl == null)
					throw new HttpException("EditUserControl not yet created");

				return _editUserControl;
			}
		}

		public System.Web.UI.WebControls.TextBox SearchBox
		{
			get
			{
				if (_txtSearch == null)
					throw new HttpException("SearchBox not yet created");

				return _txtSearch;
			}
		}

		System.Web.UI.WebControls.Button ButtonResetSearch
		{
			get
			{
				if (_btnResetSearch == null)
					throw new HttpException("ButtonResetSearch not yet created");

				return _btnResetSearch;
			}
		}

		/// <summary>
		/// Returns the same text box as SearchBox.
		/// </summary>
		System.Web.UI.WebControls.TextBox TextSearch
		{
			get
			{
				if (_txtSearch == null)
					throw new HttpException("TextSearch not yet created");

				return _txtSearch;
			}
		}

		System.Web.UI.WebControls.TemplateField DeleteField
		{
			get
			{
				if (_deleteField == null)
					throw new HttpException("DeleteField not yet created");

				return _deleteField;
			}
		}

		#endregion

		#region GridView

		public virtual string GridViewControlID
		{
			get
			{
				return "GridView1";
			}
		}

		/// <summary>
		/// _gridView is set only by AddParsedSubObject, so markup without a GridView whose ID
		/// equals GridViewControlID makes this throw, starting from OnInit.
		/// </summary>
		public virtual System.Web.UI.WebControls.GridView GridViewControl
		{
			get
			{
				if (_gridView == null)
					if (_gridView == null)
						throw new HttpException("Couldn't locate the GridView Control. Note that " + GridViewControlID
																			+ " has to be defined in the aspx viewer file.");

				return _gridView;
			}
		}

		#endregion

		/// <summary>
		/// Parsing has already captured the grid by now. ShapeGridView must run before
		/// EnsureChildControls, because CreateChildControls then sets DataSourceID on that same
		/// grid.
		/// </summary>
		protected override void OnInit(EventArgs e)
		{
			base.OnInit(e);

			ShapeGridView(GridViewControl);

			EnsureChildControls();
		}

		protected override void CreateChildControls()
		{
			base.CreateChildControls();

			// The 'as' cast gives null when the loaded control is of another type, and that null
			// is turned into the exception below.
			_editUserControl = LoadControl(EditUserControlPath) as InstanceEditUserControl<InstanceType, KeyType>;
			if (_editUserControl == null)
				throw new HttpException(string.Format("Couldn't load edit UserControl: '{0}'. Perhaps it isn't derived from InstanceEditUserControl<InstanceType>", EditUserControlPath));

			// Cancel always closes the edit panel; a save closes it only when the page is valid.
			_editUserControl.CurrentObjectSaved += _editUserControl_CurrentObjectSaved;
			_editUserControl.ButtonCancelClickedEvent += _editUserControl_ButtonCancelClickedEvent;

			_editPanel = BuildEditPanel(_editUserControl);
			Controls.Add(_editPanel);

			// The data source is added to this control's own Controls, inside the same naming
			// container as the grid, so the grid can find it by the ID 'objectDataSource'.
			System.Web.UI.WebControls.ObjectDataSource obs = BuildObjectDataSource();
			GridViewControl.DataSourceID = obs.ID;
			Controls.Add(obs);
		}

		private void _editUserControl_ButtonCancelClickedEvent(object sender, EventArgs e)
		{
			CloseEditPanel();
		}

		/// <summary>
		/// A save on an invalid page leaves the edit panel open and the grid unbound; otherwise the
		/// grid is rebound to show the change.
		/// </summary>
		private void _editUserControl_CurrentObjectSaved(object sender, DataObjectArgs<InstanceType> e)
		{
			if (Page.IsValid)
			{
				CloseEditPanel();
				GridViewControl.DataBind();
			}
		}

		/// <summary>
		/// Called while the markup is parsed. The matching grid is replaced in the tree by wrapper
		/// panel, then grid panel, then top controls plus grid. Any other object, including a
		/// GridView with a different ID, is added unchanged.
		/// </summary>
		protected override void AddParsedSubObject(object obj)
		{
			if (obj is System.Web.UI.WebControls.GridView)
			{
				var gridView = (System.Web.UI.WebControls.GridView)obj;
				if (gridView.ID == GridViewControlID)
				{
					//Place the gridview into a Panel within which we can later place the Search and AddNew controls
					_gridPanel = BuildGridPanel(gridView);
					//Mainy used for CSS purposes
					_wrapperPanel = BuildWrapperPanel(_gridPanel);
					//Keep a local copy of the gridView.
					_gridView = gridView;

					base.AddParsedSubObject(_wrapperPanel);
					return;
				}
			}

			base.AddParsedSubObject(obj);
		}

		/// <summary>
		/// Visibility is applied here, after postback events have changed the flags. The search
		/// panel shows when the current page has more than one row or a search term is entered. The
		/// reset button shows only when a term is entered.
		/// </summary>
		protected override void OnPreRender(EventArgs e)
		{
			base.OnPreRender(e);

			EditPanel.Visible = ShowEditPanel;
			GridPanel.Visible = !EditPanel.Visible;
			AddNewPanel.Visible = !DisableInsert;
			ButtonResetSearch.Visible = TextSearch.Text.Length > 0;
			SearchPanel.Visible = GridViewControl.Rows.Count > 1 || SearchBox.Text.Length > 0;
			DeleteField.Visible = AllowDelete;
		}

		/// <summary>
		/// The heading is set at render time so it reflects InsertClicked after all events. For
		/// example, InsertClicked false with DataObjectName 'Person' gives an h3 holding the Edit
		/// resource text followed by ' Person'.
		/// </summary>
		protected override void Render(HtmlTextWriter writer)
		{
			if (_litInsertOrEdit != null)
				_litInsertOrEdit.Text = string.Format("<h3>{0} {1}</h3>", InsertClicked ? Resources.BaseControls.AddNew : Resources.BaseControls.Edit, DataObjectName);

			base.Render(writer);
		}

		#region Sub Controls

		/// <summary>
		/// Setting InsertClicked to true makes Render show the add-new heading.
		/// </summary>
		private void btnAddNew_Click(object sender, EventArgs e)
		{
			//Clear the EditUserControl. It will then proceed with its initialization.
			EditUserControl.DataKey = default(KeyType);
			EditUserControl.DataSource = default(InstanceType);
			EditUserControl.DataBind();

			DisplayEditPanel(true);
		}

		/// <summary>
		/// Handles the Edit column and the delete template's 'x' command. Other command names still
		/// trigger a key lookup but then match neither branch.
		/// </summary>
		private void GridGridControl_RowCommand(object sender, System.Web.UI.WebControls.GridViewCommandEventArgs e)
		{
			//The 'Select' command is handled by GridViewEx. So we can leave.
			if (string.Compare(e.CommandName, "Select", true) == 0)
				return;

			System.Web.UI.WebControls.GridView senderGridView;
			// rowIndex is the position within the current page, which is how DataKeys is indexed.
			int rowIndex = getIndex(e.CommandSource as Control, e.CommandArgument.ToString(), out senderGridView);
			if (rowIndex < 0 || senderGridView == null)
				return;

			//Take the key of this object
			KeyType key = (KeyType)senderGridView.DataKeys[rowIndex].Value;
			InstanceType instance = RetrieveInstance(key);
			// A key whose instance can no longer be retrieved is ignored without any message.
			if (instance == null)
				return;

			//Either we edit or we delete
			if (e.CommandName == "Edit")
			{
				//Pass the data to the user control
				EditUserControl.DataSource = instance;
				EditUserControl.DataBind();

				//Display
				DisplayEditPanel(false);
			}
			// Tested separately from Edit, case-sensitively. The delete runs only if no
			// OnDeletingEvent handler set Cancel, and the grid is then rebound so the row
			// disappears.
			if (e.CommandName == "x")
			{
				//Wrap the event object
				EditControlDataObjectEventArgs<InstanceType> args = new EditControlDataObjectEventArgs<InstanceType>(instance);
				OnDeleting(args);

				//Someone may be interested in knowing we're going to delete this...
				//Raise event
				if (!args.Cancel)
				{
					DeleteInstance(instance);
					senderGridView.DataBind();
				}
			}
		}

		/// <summary>
		/// Both operations are virtual; by default they go straight to Manager.
		/// </summary>
		protected virtual InstanceType RetrieveInstance(KeyType instanceID)
		{
			return Manager.Retrieve(instanceID);
		}

		protected virtual void DeleteInstance(InstanceType instance)
		{
			Manager.Delete(instance);
		}

		/// <summary>
		/// Finds the row index and owning grid for a command. If the source is the grid itself, the
		/// argument is parsed as the index, and a non-numeric argument gives 0 because TryParse
		/// writes 0 on failure. Otherwise the source's naming container must be a GridViewRow,
		/// whose own naming container is taken as the grid. A null source, or one outside a row,
		/// returns -1.
		/// </summary>
		private int getIndex(Control commandSource, string commandArgument, out System.Web.UI.WebControls.GridView gridView)
		{
			int index = -1;
			gridView = null;
			if (commandSource == null)
				return index;

			gridView = commandSource as System.Web.UI.WebControls.GridView;
			if (gridView != null)
			{
				int.TryParse(commandArgument, out index);
				return index;
			}
			
			System.Web.UI.WebControls.GridViewRow row = commandSource.NamingContainer as System.Web.UI.WebControls.GridViewRow;
			if (row == null)
				return index;

			gridView = row.NamingContainer as System.Web.UI.WebControls.GridView;
			return row.RowIndex;
		}

		#endregion

		#region Build Controls

		/// <summary>
		/// Called from OnInit on the parsed grid. It appends the edit and delete columns after any
		/// declared ones, sets 20 rows per page with a bottom pager, and turns on the extra paging
		/// and row highlight features when the grid is a GridViewEx.
		/// </summary>
		protected virtual void ShapeGridView(System.Web.UI.WebControls.GridView gridView)
		{
			if (gridView == null)
				throw new ArgumentNullException("gridView", "gridView is null");

			//Edit field based LinkButton
			_editField = BuildEditField();
			gridView.Columns.Add(_editField);

			//Delete field, based on ImageButton
			_deleteField = BuildDeleteField();
			gridView.Columns.Add(_deleteField);

			//Enable Paging
			gridView.AllowPaging = true;
			gridView.PageSize = 20;

			gridView.Width = System.Web.UI.WebControls.Unit.Percentage(100);

			gridView.PagerSettings.NextPageText = Resources.BaseControls.NextPageText;
			gridView.PagerSettings.PreviousPageText = Resources.BaseControls.PreviousPageText;
			gridView.PagerSettings.Position = System.Web.UI.WebControls.PagerPosition.Bottom;

			if (gridView is zalnoRo.WebControls.GridViewEx)
			{
				((zalnoRo.WebControls.GridViewEx)gridView).AddExtraPagingInfo = true;
				((zalnoRo.WebControls.GridViewEx)gridView).ExtraPagingInfoText = Resources.BaseControls.ExtraPagingInfo;
				((zalnoRo.WebControls.GridViewEx)gridView).AddExtraPreviousNextPagingButtons = true;
				((zalnoRo.WebControls.GridViewEx)gridView).EnableRowHighlight = true;
				// An explicit colour already set on the grid is kept; only Empty is replaced by
				// HighlightColorWhenEmpy.
				if (((zalnoRo.WebControls.GridViewEx)gridView).HighlightColor == System.Drawing.Color.Empty)
					((zalnoRo.WebControls.GridViewEx)gridView).HighlightColor = HighlightColorWhenEmpy;
			}

			gridView.RowCommand += GridGridControl_RowCommand;
			gridView.RowDataBound += gridView_RowDataBound;

			//Set the key property for this GridView to inform the ObjectDataSource
			gridView.DataKeyNames = new string[] { MediaLibrarianCore.Helpers.ReflectionHelper.GetIDPropertyName(typeof(InstanceType)) };
			gridView.EmptyDataText = NoObjectsFoundText;
		}

		protected virtual System.Web.UI.WebControls.ButtonField BuildEditField()
		{
			System.Web.UI.WebControls.ButtonField btnField = new System.Web.UI.WebControls.ButtonField();
			btnField.Text = Resources.BaseControls.Edit;
			// Clicking Edit posts back without running page validation.
			btnField.CausesValidation = false;
			// GridGridControl_RowCommand matches this name exactly, case-sensitively.
			btnField.CommandName = "Edit";
			btnField.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;

			return btnField;
		}

		protected virtual System.Web.UI.WebControls.TemplateField BuildDeleteField()
		{
			System.Web.UI.WebControls.TemplateField deleteField = new System.Web.UI.WebControls.TemplateField();
			// 'x' is the command name that GridGridControl_RowCommand tests for deletion.
			deleteField.ItemTemplate = new DeleteButtonTemplate("x", "");

			deleteField.ItemStyle.HorizontalAlign = System.Web.UI.WebControls.HorizontalAlign.Center;

			return deleteField;
		}

		//Search box
		protected virtual void BuildSearchBox()
		{
			_txtSearch = new System.Web.UI.WebControls.TextBox();
			_txtSearch.ID = "txtSearch";
            _txtSearch.ToolTip = Resources.BaseControls.TypeSearchCriteriaHere;
		}

		protected virtual System.Web.UI.WebControls.Button BuildAddNewButton()
		{
			System.Web.UI.WebControls.Button btnAddNew = new System.Web.UI.WebControls.Button();
			btnAddNew.Text = AddNewObjectText;
			btnAddNew.CausesValidation = false;
			btnAddNew.Click += btnAddNew_Click;

			return btnAddNew;
		}

		protected virtual System.Web.UI.WebControls.Button BuildFindButton()
		{
			System.Web.UI.WebControls.Button btnFind = new System.Web.UI.WebControls.Button();
			btnFind.Text = FindObjectsText;
			btnFind.CausesValidation = false;
			btnFind.Click += btnFind_Click;

			return btnFind;
		}


		protected virtual void BuildResetSearchButton()
		{
			_btnResetSearch = new System.Web.UI.WebControls.Button();
			_btnResetSearch.ID = "btnResetSearch";
			_btnResetSearch.Text = Resources.BaseControls.ResetSearch;
			_btnResetSearch.CausesValidation = false;
			_btnResetSearch.Click += btnResetSearch_Click;
		}

		//Search events
		void btnResetSearch_Click(object sender, EventArgs e)
		{
			// Clearing the box also hides the reset button at the next PreRender.
			_txtSearch.Text = String.Empty;

			//Binding the grid with empty results
			GridViewControl.PageIndex = 0;
			GridViewControl.DataBind();
		}

		/// <summary>
		/// Rebinding triggers obs_Selecting, which asks ConstructWhereExpression for the current
		/// filter. Unlike reset and UpdateGrid, this leaves the page index unchanged.
		/// </summary>
		void btnFind_Click(object sender, EventArgs e)
		{
			GridViewControl.DataBind();
		}

		//Panels
		protected virtual void BuildAddNewPanel()
		{
			_addNewPanel = new System.Web.UI.WebControls.Panel();
			_addNewPanel.ID = "addNewPanel";
			_addNewPanel.CssClass = "AddNewPanel";
			System.Web.UI.WebControls.Button addNewButton = BuildAddNewButton();
			_addNewPanel.Controls.Add(addNewButton);
		}

		/// <summary>
		/// _txtSearch and _btnResetSearch are assigned by the Build calls inside, so overrides must
		/// still assign them or the accessors will throw.
		/// </summary>
		protected virtual void BuildSearchPanel()
		{
			_searchPanel = new System.Web.UI.WebControls.Panel();
			_searchPanel.ID = "searchPanel";
			_searchPanel.CssClass = "SearchPanel";
			BuildSearchBox();
			_searchPanel.Controls.Add(_txtSearch);
			System.Web.UI.WebControls.Button findButton = BuildFindButton();
			_searchPanel.Controls.Add(findButton);
			BuildResetSearchButton();
			_searchPanel.Controls.Add(_btnResetSearch);
		}

		protected virtual System.Web.UI.WebControls.Panel BuildWrapperPanel(Control innerControl)
		{
			if (innerControl == null)
				throw new ArgumentNullException("innerControl", "innerControl is null");

			System.Web.UI.WebControls.Panel wrapperPanel = new System.Web.UI.WebControls.Panel();
			// Uses horizontal scrollbars when PrinoRen.BrowserHelper.IsIELessThan8 returns true,
			// and automatic scrollbars otherwise.
			wrapperPanel.ScrollBars = PrinoRen.BrowserHelper.IsIELessThan8()
																? System.Web.UI.WebControls.ScrollBars.Horizontal
																: System.Web.UI.WebControls.ScrollBars.Auto;
			wrapperPanel.Controls.Add(innerControl);
			return wrapperPanel;
		}

		/// <summary>
		/// Places the top controls panel (search, then add-new) above the grid inside a
		/// 'gridPadding' panel. As a side effect it sets _searchPanel, _addNewPanel, _txtSearch and
		/// _btnResetSearch.
		/// </summary>
		protected virtual System.Web.UI.WebControls.Panel BuildGridPanel(System.Web.UI.WebControls.GridView gridView)
		{
			if (gridView == null)
				throw new ArgumentNullException("gridView", "gridView is null");

			System.Web.UI.WebControls.Panel topControlsPanel = new System.Web.UI.WebControls.Panel();
			topControlsPanel.CssClass = "TopControlsPanel";
			BuildSearchPanel();
			topControlsPanel.Controls.Add(_searchPanel);
			BuildAddNewPanel();
			topControlsPanel.Controls.Add(_addNewPanel);

			System.Web.UI.WebControls.Panel gridPadding = new System.Web.UI.WebControls.Panel();
			gridPadding.ID = "gridPadding";
			gridPadding.Controls.Add(topControlsPanel);
			gridPadding.Controls.Add(gridView);
			return gridPadding;
		}

		/// <summary>
		/// The heading literal goes before the edit control; its text is filled in by Render.
		/// </summary>
		protected virtual System.Web.UI.WebControls.Panel BuildEditPanel(InstanceEditUserControl<InstanceType, KeyType> editUserControl)
		{
			if (editUserControl == null)
				throw new ArgumentNullException("editUserControl", "editUserControl is null");

			System.Web.UI.WebControls.Panel editPanel = new System.Web.UI.WebControls.Panel();
			editPanel.ID = "editPanel";

			BuildInsertEditLiteral();
			editPanel.Controls.Add(_litInsertOrEdit);
			editPanel.Controls.Add(editUserControl);
			return editPanel;
		}

		protected virtual void BuildInsertEditLiteral()
		{
			_litInsertOrEdit = new System.Web.UI.WebControls.Literal();
		}

		#endregion

		/// <summary>
		/// Resetting to page 0 keeps the index from pointing past the last page of a smaller
		/// result.
		/// </summary>
		protected virtual void UpdateGrid()
		{
			GridViewControl.PageIndex = 0;
			GridViewControl.DataBind();
		}

		/// <summary>
		/// This function returns the objectcontainer to be used for an 
		/// 'ObjectDataSource'. The container is pre-configured to the 
		/// doa-objects paging methods etc.
		/// </summary>
		protected virtual System.Web.UI.WebControls.ObjectDataSource BuildObjectDataSource()
		{
			System.Web.UI.WebControls.ObjectDataSource obs = new System.Web.UI.WebControls.ObjectDataSource();
			obs.ID = "objectDataSource";

			// TypeName names the manager's type, but obs_ObjectCreating hands over the existing
			// Manager instead of letting the data source construct one.
			obs.TypeName = Manager.GetType().FullName;
			// With paging on, Find receives whereExpression, sortExpression, firstItemIndex and
			// pageSize. On the third page with PageSize 20, firstItemIndex is 40 and pageSize is
			// 20.
			obs.EnablePaging = true;
			obs.SelectMethod = "Find";
			obs.SortParameterName = "sortExpression";
			obs.MaximumRowsParameterName = "pageSize";
			obs.StartRowIndexParameterName = "firstItemIndex";
			obs.SelectCountMethod = "Count";
			obs.SelectParameters.Add(new System.Web.UI.WebControls.Parameter("whereExpression", System.TypeCode.String));

			obs.ObjectCreating += obs_ObjectCreating;
			obs.Selecting += obs_Selecting;

			return obs;
		}

		private void obs_Selecting(object sender, System.Web.UI.WebControls.ObjectDataSourceSelectingEventArgs e)
		{
			System.Web.UI.WebControls.ObjectDataSourceView source = (System.Web.UI.WebControls.ObjectDataSourceView)sender;

			//If we are just selecting a count we don't need to pass any parameters
			if (e.ExecutingSelectCount)
			{
				// With the where parameter removed, the data source looks for a Count method with
				// no parameters.
				e.InputParameters.Clear();
				return;
			}

			// Exactly one declared parameter is expected, the whereExpression added in
			// BuildObjectDataSource; its value is replaced on every data select.
			if (source.SelectParameters.Count != 1)
				throw new HttpException("The 'ObjectDataSource' used for this GridView Edit control doesn't have the expected values");

			//OPath where expression
			e.InputParameters[source.SelectParameters[0].Name] = ConstructWhereExpression();
		}

		private void obs_ObjectCreating(object sender, System.Web.UI.WebControls.ObjectDataSourceEventArgs e)
		{
			e.ObjectInstance = Manager;
		}

		/// <summary>
		/// Only data rows whose tooltip is not already set get one, built by
		/// TextHelper.Html2ToolTip from the item's Description.
		/// </summary>
		private void gridView_RowDataBound(object sender, System.Web.UI.WebControls.GridViewRowEventArgs e)
		{
			//If the row is a normale row then display description in a tooltip
			if (e.Row.RowType == System.Web.UI.WebControls.DataControlRowType.DataRow
				&& string.IsNullOrEmpty(e.Row.ToolTip))
			{
				InstanceType instance = e.Row.DataItem as InstanceType;
				e.Row.ToolTip = MediaLibrarianCore.Helpers.TextHelper.Html2ToolTip(getDescriptionPropertyValue(instance));
			}
		}

		/// <summary>
		/// Looks up a public Description property on the runtime type by reflection. A null item or
		/// a missing property gives an empty string, and the value is cast to string, so the
		/// property must be a string.
		/// </summary>
		private string getDescriptionPropertyValue(InstanceType instance)
		{
			if (instance == null)
				return string.Empty;

			System.Reflection.PropertyInfo property = instance.GetType().GetProperty("Description");
			if (property == null)
				return string.Empty;

			return (string)property.GetValue(instance, null);
		}

		/// <summary>
		/// Change the visibility of a column in the Gridview based on its HeaderText
		/// </summary>
		/// <param name="headerText">HeaderText</param>
		protected void HideColumn(string headerText)
		{
			System.Web.UI.WebControls.DataControlField col = getColumn(headerText);
			if (col != null)
				col.Visible = false;
		}

		/// <summary>
		/// Matches HeaderText case-insensitively over the Columns collection; the first match wins,
		/// and a null or empty header returns null.
		/// </summary>
		private System.Web.UI.WebControls.DataControlField getColumn(string headerText)
		{
			if (string.IsNullOrEmpty(headerText))
				return null;

			foreach (System.Web.UI.WebControls.DataControlField f in GridViewControl.Columns)
				if (string.Compare(f.HeaderText, headerText, true) == 0)
					return f;

			return null;
		}

		#region WhereExpression

		/// <summary>
		/// The page can optionally receive a parameter through the querystring
		/// </summary>
		protected virtual string GetWhereFromQueryString()
		{
			// Returns the decoded 'q' value, which ConstructWhereExpression uses only after
			// validateQuery accepts it.
			return Server.UrlDecode(Request.QueryString["q"]);
		}

		/// <summary>
		/// When performing a search, the search queries the 'ObjectDataSource'
		/// Then that datasource calls 'obs_Selecting' where it is possible
		/// to insert the search expression directly
		/// </summary>
		private string ConstructWhereExpression()
		{
			//Get parameter from subclass
			string whereExpression = GetWhereExpression();
			//Get optional parameter from the querystring
			string queryExpression = GetWhereFromQueryString();

			// The query-string filter wins only on the first request and only if it validates. For
			// example, opening the page with a compilable q shows that filter, but any postback,
			// such as Find, switches to GetWhereExpression.
			bool checkValidation = validateQuery(queryExpression);
			if (checkValidation && !IsPostBack)
				return queryExpression;

			return whereExpression;
		}

		/// <summary>
		/// Rejects empty input and any query containing ' like ' or ' lower(' in any letter case.
		/// Otherwise the query is accepted only if an OPathQuery for InstanceType compiles against
		/// DataManager.ObjectSpace, and any exception from that compile means rejection.
		/// </summary>
		private bool validateQuery(string query)
		{
			if (string.IsNullOrEmpty(query))
				return false;

			if (query.ToLower().Contains(" like ") || query.ToLower().Contains(" lower("))
				return false;

			var oPathQuery = new Wilson.ORMapper.OPathQuery<InstanceType>(query);
			try
			{
				oPathQuery.Compile(MediaLibrarianCore.DataManager.ObjectSpace);
				return true;
			}
			catch
			{
				return false;
			}
		}

		#endregion
	}
}
