// Stands in for the AjaxControlToolkit's ReorderList, ReorderListItem and their event arguments
// (the toolkit is not served by any registry). listEditFormFields (099) binds it to the form's
// fields, finds each row's editFormField1 control through Items, clears Items, and wires
// ItemReorder and ItemDataBound. Here it is a data-bound list (<ul>) that builds one
// ReorderListItem (<li>) per data item from ItemTemplate, rebuilds the same rows from view state
// on postback so the controls in them take their posted values, and writes a move-up and a
// move-down link per row whose postback raises ItemReorder with the old and new index (the list
// itself doesn't reorder: the handler does).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    /// <summary>
    /// Arguments of the ReorderList's item events: the item.
    /// </summary>
    public class ReorderListItemEventArgs : EventArgs
    {
        private readonly ReorderListItem _item;

        /// <summary>
        /// Creates the arguments for the item.
        /// </summary>
        public ReorderListItemEventArgs(ReorderListItem item)
        {
            if (item == null) throw new ArgumentNullException("item", "item can't be null");
            _item = item;
        }

        /// <summary>
        /// Gets the item.
        /// </summary>
        public ReorderListItem Item
        {
            get { return _item; }
        }
    }

    /// <summary>
    /// Arguments of ReorderList.ItemReorder: the moved item, its index and the index it moves to.
    /// </summary>
    public class ReorderListItemReorderEventArgs : ReorderListItemEventArgs
    {
        private readonly int _oldIndex;
        private readonly int _newIndex;

        /// <summary>
        /// Creates the arguments for moving the item from oldIndex to newIndex.
        /// </summary>
        public ReorderListItemReorderEventArgs(ReorderListItem item, int oldIndex, int newIndex)
            : base(item)
        {
            _oldIndex = oldIndex;
            _newIndex = newIndex;
        }

        /// <summary>
        /// Gets the item's index before the move.
        /// </summary>
        public int OldIndex
        {
            get { return _oldIndex; }
        }

        /// <summary>
        /// Gets the index the item moves to.
        /// </summary>
        public int NewIndex
        {
            get { return _newIndex; }
        }
    }

    /// <summary>
    /// One row of a ReorderList: the container of an ItemTemplate instance and its data item.
    /// </summary>
    public class ReorderListItem : WebControl, INamingContainer, IDataItemContainer
    {
        #region Fields

        private readonly ReorderList _owner;
        private readonly object _dataItem;
        private readonly int _itemIndex;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the row of the list at the index, for the data item (null when the row is
        /// rebuilt from view state).
        /// </summary>
        public ReorderListItem(ReorderList owner, object dataItem, int itemIndex)
            : base(HtmlTextWriterTag.Li)
        {
            if (owner == null) throw new ArgumentNullException("owner", "owner can't be null");
            _owner = owner;
            _dataItem = dataItem;
            _itemIndex = itemIndex;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the data item the row was bound to (null after a postback).
        /// </summary>
        public object DataItem
        {
            get { return _dataItem; }
        }

        /// <summary>
        /// Gets the row's index in the list.
        /// </summary>
        public int ItemIndex
        {
            get { return _itemIndex; }
        }

        int IDataItemContainer.DataItemIndex
        {
            get { return _itemIndex; }
        }

        int IDataItemContainer.DisplayIndex
        {
            get { return _itemIndex; }
        }

        #endregion

        #region Rendering

        /// <summary>
        /// Writes the template's controls and the row's move links.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            base.RenderContents(writer);
            _owner.RenderMoveLinks(writer, _itemIndex);
        }

        #endregion
    }

    /// <summary>
    /// A data-bound list whose rows the user can move up and down.
    /// </summary>
    public class ReorderList : CompositeDataBoundControl, IPostBackEventHandler
    {
        #region Fields

        private static readonly object _itemDataBoundEventKey = new object();
        private static readonly object _itemReorderEventKey = new object();

        private readonly List<ReorderListItem> _items = new List<ReorderListItem>();
        private ITemplate _itemTemplate;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the template of a row.
        /// </summary>
        [Browsable(false)]
        [PersistenceMode(PersistenceMode.InnerProperty)]
        [TemplateContainer(typeof(ReorderListItem))]
        public ITemplate ItemTemplate
        {
            get { return _itemTemplate; }
            set { _itemTemplate = value; }
        }

        /// <summary>
        /// Gets the rows, in order.
        /// </summary>
        [Browsable(false)]
        public List<ReorderListItem> Items
        {
            get
            {
                EnsureChildControls();
                return _items;
            }
        }

        protected override HtmlTextWriterTag TagKey
        {
            get { return HtmlTextWriterTag.Ul; }
        }

        #endregion

        #region Events

        /// <summary>
        /// Raised for each row when it has been bound to its data item.
        /// </summary>
        public event EventHandler<ReorderListItemEventArgs> ItemDataBound
        {
            add { Events.AddHandler(_itemDataBoundEventKey, value); }
            remove { Events.RemoveHandler(_itemDataBoundEventKey, value); }
        }

        /// <summary>
        /// Raised on the postback of a move link.
        /// </summary>
        public event EventHandler<ReorderListItemReorderEventArgs> ItemReorder
        {
            add { Events.AddHandler(_itemReorderEventKey, value); }
            remove { Events.RemoveHandler(_itemReorderEventKey, value); }
        }

        protected virtual void OnItemDataBound(ReorderListItemEventArgs e)
        {
            EventHandler<ReorderListItemEventArgs> handler = Events[_itemDataBoundEventKey] as EventHandler<ReorderListItemEventArgs>;
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnItemReorder(ReorderListItemReorderEventArgs e)
        {
            EventHandler<ReorderListItemReorderEventArgs> handler = Events[_itemReorderEventKey] as EventHandler<ReorderListItemReorderEventArgs>;
            if (handler != null)
                handler(this, e);
        }

        /// <summary>
        /// Takes a move link's postback, "oldIndex:newIndex".
        /// </summary>
        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            Page.ClientScript.ValidateEvent(UniqueID, eventArgument);
            string[] parts = (eventArgument ?? string.Empty).Split(':');
            int oldIndex, newIndex;
            if (parts.Length != 2
                || !int.TryParse(parts[0], NumberStyles.None, CultureInfo.InvariantCulture, out oldIndex)
                || !int.TryParse(parts[1], NumberStyles.None, CultureInfo.InvariantCulture, out newIndex)
                || oldIndex >= Items.Count || newIndex >= Items.Count)
                throw new ArgumentOutOfRangeException("eventArgument", string.Format("'{0}' is not a move within the list.", eventArgument));
            OnItemReorder(new ReorderListItemReorderEventArgs(Items[oldIndex], oldIndex, newIndex));
        }

        #endregion

        #region Building and rendering

        /// <summary>
        /// Builds one row per data item; when binding, binds each row and raises ItemDataBound.
        /// </summary>
        protected override int CreateChildControls(IEnumerable dataSource, bool dataBinding)
        {
            _items.Clear();
            if (dataSource == null)
                return 0;

            int index = 0;
            foreach (object dataItem in dataSource)
            {
                var item = new ReorderListItem(this, dataBinding ? dataItem : null, index);
                if (_itemTemplate != null)
                    _itemTemplate.InstantiateIn(item);
                Controls.Add(item);
                _items.Add(item);
                if (dataBinding)
                {
                    item.DataBind();
                    OnItemDataBound(new ReorderListItemEventArgs(item));
                }
                index++;
            }
            return index;
        }

        /// <summary>
        /// Writes the rows; a list whose Items were cleared writes none.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            foreach (ReorderListItem item in _items)
                item.RenderControl(writer);
        }

        /// <summary>
        /// Writes a row's move-up and move-down links (none past either end).
        /// </summary>
        internal void RenderMoveLinks(HtmlTextWriter writer, int index)
        {
            if (index > 0)
                RenderMoveLink(writer, index, index - 1, "reorderListMoveUp", "&#9650;");
            if (index < _items.Count - 1)
                RenderMoveLink(writer, index, index + 1, "reorderListMoveDown", "&#9660;");
        }

        private void RenderMoveLink(HtmlTextWriter writer, int oldIndex, int newIndex, string cssClass, string text)
        {
            string argument = oldIndex.ToString(CultureInfo.InvariantCulture) + ":" + newIndex.ToString(CultureInfo.InvariantCulture);
            writer.AddAttribute(HtmlTextWriterAttribute.Href, Page.ClientScript.GetPostBackClientHyperlink(this, argument, true));
            writer.AddAttribute(HtmlTextWriterAttribute.Class, cssClass);
            writer.RenderBeginTag(HtmlTextWriterTag.A);
            writer.Write(text);
            writer.RenderEndTag();
        }

        #endregion
    }
}
