// Stands in for the menu items of the Telerik UI for ASP.NET AJAX suite (Telerik.Web.UI, not served
// by any registry): RadMenuItem, the item of a tree's context menu (RadTreeViewContextMenu) that
// RadTreeView's ContextMenuItemClick hands on, and MenuItem, its base, which the upload processes
// name in a using alias. Items keep their text and value; PostBack says whether clicking the item
// posts back to the tree.
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Telerik.Web.UI
{
    /// <summary>
    /// The text and value of a menu item.
    /// </summary>
    public class MenuItem
    {
        private string _text;
        private string _value;

        /// <summary>
        /// Creates an item with the text and value.
        /// </summary>
        public MenuItem(string text, string value)
        {
            _text = text ?? String.Empty;
            _value = value ?? String.Empty;
        }

        /// <summary>
        /// Gets or sets the text shown.
        /// </summary>
        [DefaultValue("")]
        public string Text
        {
            get { return _text; }
            set { _text = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets the value; the text when no value was given.
        /// </summary>
        [DefaultValue("")]
        public string Value
        {
            get { return _value.Length == 0 ? _text : _value; }
            set { _value = value ?? String.Empty; }
        }
    }

    /// <summary>
    /// An item of a context menu.
    /// </summary>
    public class RadMenuItem : MenuItem
    {
        private bool _postBack = true;

        /// <summary>
        /// Creates an item with no text.
        /// </summary>
        public RadMenuItem()
            : base(String.Empty, String.Empty)
        {
        }

        /// <summary>
        /// Creates an item whose value is its text.
        /// </summary>
        public RadMenuItem(string text)
            : base(text, String.Empty)
        {
        }

        /// <summary>
        /// Creates an item with the text and value.
        /// </summary>
        public RadMenuItem(string text, string value)
            : base(text, value)
        {
        }

        /// <summary>
        /// Gets or sets whether clicking the item posts back (raising the tree's
        /// ContextMenuItemClick) once the client handler has not cancelled it. True by default.
        /// </summary>
        [DefaultValue(true)]
        public bool PostBack
        {
            get { return _postBack; }
            set { _postBack = value; }
        }
    }

    /// <summary>
    /// The items of a context menu; a non-generic collection too, so that markup can declare
    /// items inside &lt;Items&gt;.
    /// </summary>
    public class RadMenuItemCollection : Collection<RadMenuItem>
    {
        internal RadMenuItemCollection()
        {
        }

        /// <summary>
        /// Refuses null items.
        /// </summary>
        protected override void InsertItem(int index, RadMenuItem item)
        {
            if (item == null) throw new ArgumentNullException("item", "item can't be null");
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Refuses null items.
        /// </summary>
        protected override void SetItem(int index, RadMenuItem item)
        {
            if (item == null) throw new ArgumentNullException("item", "item can't be null");
            base.SetItem(index, item);
        }
    }
}
