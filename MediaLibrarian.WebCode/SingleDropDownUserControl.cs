using System;
using System.ComponentModel;
using System.Globalization;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using MediaLibrarianCore;

namespace MediaLibrarian.WebCode
{
    /// <summary>
    /// Base class for user controls listing the entities of a manager in one drop-down list: the
    /// markup holds the DropDownList "ddList" and the ObjectDataSource "DataSource1" it is bound
    /// to, whose object is the Manager.
    /// </summary>
    public abstract class SingleDropDownUserControl<InstanceType, KeyType> : UserControl
        where InstanceType : class
    {
        public const string DropDownListControlID = "ddList";
        public const string DataSourceControlID = "DataSource1";

        protected DropDownList ddList;

        /// <summary>
        /// Raised, with this control as the sender, after the list was bound.
        /// </summary>
        public event EventHandler DataBound;

        /// <summary>
        /// Supplies the object of the data source.
        /// </summary>
        protected abstract BaseManager<InstanceType, KeyType> Manager { get; }

        public DropDownList DropDownListControl
        {
            get
            {
                var list = FindControl(DropDownListControlID) as DropDownList;
                if (list == null)
                    throw new HttpException(String.Format(Resources.BaseControls.ControlNotFoundFormatString, DropDownListControlID));
                return list;
            }
        }

        /// <summary>
        /// The key of the selected entity; the default for an item without a value. Setting null
        /// selects the item without a value.
        /// </summary>
        public KeyType SelectedID
        {
            get
            {
                string value = DropDownListControl.SelectedValue;
                if (String.IsNullOrEmpty(value))
                    return default(KeyType);
                return (KeyType)TypeDescriptor.GetConverter(typeof(KeyType)).ConvertFromInvariantString(value);
            }
            set
            {
                DropDownListControl.SelectedValue = value == null ? String.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// The entity of the selected item, or null when none is selected.
        /// </summary>
        public InstanceType SelectedValue
        {
            get
            {
                string key = DropDownListControl.SelectedValue;
                if (String.IsNullOrEmpty(key))
                    return null;
                return Manager.Retrieve((KeyType)TypeDescriptor.GetConverter(typeof(KeyType)).ConvertFromInvariantString(key));
            }
        }

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            var dataSource = FindControl(DataSourceControlID) as ObjectDataSource;
            if (dataSource != null)
                dataSource.ObjectCreating += (sender, args) => args.ObjectInstance = Manager;
            DropDownListControl.DataBound += (sender, args) => OnControlDataBound(args);
        }

        /// <summary>
        /// Runs after the list was bound.
        /// </summary>
        protected virtual void OnControlDataBound(EventArgs e)
        {
            if (DataBound != null)
                DataBound(this, e);
        }
    }
}
