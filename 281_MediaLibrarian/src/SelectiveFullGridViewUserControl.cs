using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using MediaLibrarian.WebCode;

/// <summary>
/// Provides ability to pick up any record amongst table entries during Full CRUD operations
/// </summary>
/// <typeparam name="InstanceType"></typeparam>
/// <typeparam name="KeyType"></typeparam>
public abstract class SelectiveFullGridViewUserControl<InstanceType, KeyType> : DataBoundTwoWayUserControl<InstanceType, KeyType>
   where InstanceType : class
   where KeyType : IEquatable<KeyType> 
{
   private GridView _gridViewControl;
   private System.Web.UI.IDataSource _dataSourceControl;

   public GridView GridViewControl
   {
      get
      {
         if (_gridViewControl == null)
         {
            _gridViewControl = FindControl(GridViewControlID) as GridView;
            // Resolved lazily on first access and cached; a missing or wrong-typed control fails
            // here.
            if (_gridViewControl == null) throw new InvalidOperationException(string.Format("GridViewID with value '{0}' has to contain valid ID to a System.Web.UI.WebControls.GridView object", GridViewControlID));
         }
         return _gridViewControl;
      }
   }

   public virtual System.Web.UI.IDataSource DataSourceControl
   {
      get
      {
         if (_dataSourceControl == null)
         {
            _dataSourceControl = FindControl(DataSourceControlID) as System.Web.UI.IDataSource;
            if (_dataSourceControl == null) throw new InvalidOperationException(string.Format("DataSourceID with value '{0}' has to contain valid ID to a DataSource (or ObjectDataSource) object", DataSourceControlID));
         }
         return _dataSourceControl;
      }
   }

   /// <summary>
   /// Number of records displayed per page, if the GridView has paging enabled (AllowPaging property is true)
   /// </summary>
   public int PageSize
   {
      get { return GridViewControl.PageSize; }
      set { GridViewControl.PageSize = value; }
   }
      
   protected override void OnInit(EventArgs e)
   {
      base.OnInit(e);
      GridViewControl.PageIndexChanging += GridViewControl_PageIndexChanging;
      GridViewControl.DataBound += GridViewControl_DataBound;
      // Only an ObjectDataSource can have its business object supplied; other data sources are
      // left alone.
      if (AutoBindManagerDuringObjectCreating && DataSourceControl is ObjectDataSource)
         ((ObjectDataSource)DataSourceControl).ObjectCreating += SelectiveFullGridViewUserControl_ObjectCreating;
   }
   
   protected override void OnDataBound(EventArgs e)
   {
      base.OnDataBound(e);
      UpdateGrid(); 
   }

   private void GridViewControl_DataBound(object sender, EventArgs e)
   {
      PreSelectItemsForCurrentPageFromDataKeys();
   }

   private void GridViewControl_PageIndexChanging(object sender, GridViewPageEventArgs e)
   {
      // The old page's checkboxes must be read before the page index changes, or those selections
      // are lost.
      UpdateDataKeysForCurrentPage();
   }

   private void SelectiveFullGridViewUserControl_ObjectCreating(object sender, ObjectDataSourceEventArgs e)
   {
      e.ObjectInstance = Manager;
   }

   /// <summary>
   /// Updating of the GridView object to refresh the content of it according to the Data Key values for all pages
   /// </summary>
   protected virtual void UpdateGrid()
   {
      // Rebinding starts from the first page; selections on other pages live only in DataKeys.
      GridViewControl.PageIndex = 0;
      GridViewControl.DataBind();
   }

   protected override void FillControlsFromList(IList<InstanceType> list)
   {
      base.FillControlsFromList(list);
      PreSelectItemsForCurrentPageFromDataKeys();
   }

   protected override void FillListFromControls(ref IList<InstanceType> instance)
   {
      instance.Clear();
      // Picks up the checkboxes on the visible page before building the list, as they have not yet
      // been merged.
      UpdateDataKeysForCurrentPage();
      foreach (KeyType key in DataKeys) instance.Add(RetrieveInstanceMethod(key));
   }

   private bool _dataKeysForCurrentPageUpdated;
   /// <summary>
   /// Updates the set of chosen URIs according to the GridView settings for the current page: adding checked key values, removing unchecked one
   /// </summary>
   protected virtual void UpdateDataKeysForCurrentPage()
   {
      // Runs at most once per control instance, i.e. per request, so the rows are not read a
      // second time after a page change has rebound them.
      if (_dataKeysForCurrentPageUpdated) return;
      KeyType currentKey;
      CheckBox chb;
      foreach (GridViewRow row in GridViewControl.Rows)
      {
         // The key cast requires the grid's DataKeyNames to produce values of KeyType.
         currentKey = (KeyType)(GridViewControl.DataKeys[row.RowIndex].Value);
         chb = (CheckBox)row.FindControl("selectedFlg");
         if (chb == null) throw new HttpException(string.Format("Invalid value in GridView ({0}): there is no a Checkbox with ID '{1}'", GridViewControlID, "selectedFlg"));

         if (chb.Checked)
         {
            // Contains check keeps each key in DataKeys only once.
            if (!DataKeys.Contains(currentKey)) DataKeys.Add(currentKey);
         }
         else DataKeys.Remove(currentKey);
      }
      _dataKeysForCurrentPageUpdated = true;
   }

   /// <summary>
   /// Pre-selects in the GridView items fron the internal list of Data Keys
   /// </summary>
   protected virtual void PreSelectItemsForCurrentPageFromDataKeys()
   {
      // Nothing to check when no keys are stored; rows are only ever checked here, never
      // unchecked.
      if (DataKeys == null || DataKeys.Count == 0) return;
      KeyType currentKey;
      CheckBox chb; 
      foreach (GridViewRow row in GridViewControl.Rows)
      {
         currentKey = (KeyType)(GridViewControl.DataKeys[row.RowIndex].Value);
         if (DataKeys.Contains(currentKey))
         {
            chb = (CheckBox) row.FindControl("selectedFlg");
            if (chb == null) throw new HttpException(string.Format("Invalid value in GridView ({0}): there is no a Checkbox with ID '{1}'", GridViewControlID, "selectedFlg"));
            chb.Checked = true;
         }
      }
   }

   /// <summary>
   /// The ID of the <see cref="GridView"/> control in UI
   /// </summary>
   protected virtual string GridViewControlID
   {
      get { return "GridView"; }
   }

   /// <summary>
   /// The ID of the <see cref="ObjectDataSource"/> control in UI
   /// </summary>
   protected virtual string DataSourceControlID
   {
      get { return "ObjectDataSource"; }
   }
   /// <summary>
   /// Add here as a body the call of the Manager's method Retrieve() 
   /// </summary>
   /// <param name="key"></param>
   /// <returns></returns>
   protected virtual InstanceType RetrieveInstanceMethod(KeyType key)
   {
      return Manager.Retrieve(key);
   }

   /// <summary>
   /// Specifies whether the Manager object should be automatically binded in the "OnObjectCreating" event
   /// </summary>
   protected virtual bool AutoBindManagerDuringObjectCreating
   {
      get { return true; }
   }
}
