// Stands in for Telerik.Web.UI.RadComboBox, RadComboBoxItem and the ItemsRequested event of the
// Telerik UI for ASP.NET AJAX suite (not served by any registry). A DropDownList-like control: Items
// (declared or bound from DataSource through DataTextField/DataValueField), Text and SelectedValue,
// kept in view state. Without custom text and load-on-demand it renders a plain <select>; otherwise a
// text box with a <datalist> of the items. With EnableLoadOnDemand the text typed is sent to the
// server by an ASP.NET client callback, ItemsRequested is raised with it, and the items the handler
// binds are sent back into the list.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    /// <summary>
    /// An item of a <see cref="RadComboBox"/>.
    /// </summary>
    public class RadComboBoxItem
    {
        private string _text;
        private string _value;

        /// <summary>
        /// Creates an item with no text.
        /// </summary>
        public RadComboBoxItem()
            : this(String.Empty, String.Empty)
        {
        }

        /// <summary>
        /// Creates an item whose value is its text.
        /// </summary>
        public RadComboBoxItem(string text)
            : this(text, text)
        {
        }

        /// <summary>
        /// Creates an item with the text and value.
        /// </summary>
        public RadComboBoxItem(string text, string value)
        {
            _text = text ?? String.Empty;
            _value = value ?? String.Empty;
        }

        /// <summary>
        /// Gets or sets the text shown.
        /// </summary>
        public string Text
        {
            get { return _text; }
            set { _text = value ?? String.Empty; }
        }

        /// <summary>
        /// Gets or sets the value; the text when no value was given.
        /// </summary>
        public string Value
        {
            get { return _value.Length == 0 ? _text : _value; }
            set { _value = value ?? String.Empty; }
        }
    }

    /// <summary>
    /// The items of a <see cref="RadComboBox"/>; a non-generic collection too, so that markup can
    /// declare items inside &lt;Items&gt;.
    /// </summary>
    public class RadComboBoxItemCollection : Collection<RadComboBoxItem>
    {
        internal RadComboBoxItemCollection()
        {
        }

        /// <summary>
        /// Gets the first item with the value (compared exactly), or null.
        /// </summary>
        public RadComboBoxItem FindItemByValue(string value)
        {
            foreach (RadComboBoxItem item in this)
            {
                if (item.Value == value) return item;
            }
            return null;
        }

        /// <summary>
        /// Gets the first item with the text (compared exactly), or null.
        /// </summary>
        public RadComboBoxItem FindItemByText(string text)
        {
            foreach (RadComboBoxItem item in this)
            {
                if (item.Text == text) return item;
            }
            return null;
        }

        /// <summary>
        /// Refuses null items.
        /// </summary>
        protected override void InsertItem(int index, RadComboBoxItem item)
        {
            if (item == null) throw new ArgumentNullException("item", "item can't be null");
            base.InsertItem(index, item);
        }

        /// <summary>
        /// Refuses null items.
        /// </summary>
        protected override void SetItem(int index, RadComboBoxItem item)
        {
            if (item == null) throw new ArgumentNullException("item", "item can't be null");
            base.SetItem(index, item);
        }
    }

    /// <summary>
    /// The text typed into a load-on-demand combo box, for which items are asked.
    /// </summary>
    public class RadComboBoxItemsRequestedEventArgs : EventArgs
    {
        private readonly string _text;

        /// <summary>
        /// Creates the arguments for the typed text.
        /// </summary>
        public RadComboBoxItemsRequestedEventArgs(string text)
        {
            _text = text ?? String.Empty;
        }

        /// <summary>
        /// Gets the text typed into the combo box.
        /// </summary>
        public string Text
        {
            get { return _text; }
        }
    }

    /// <summary>
    /// Handles <see cref="RadComboBox.ItemsRequested"/>.
    /// </summary>
    public delegate void RadComboBoxItemsRequestedEventHandler(object sender, RadComboBoxItemsRequestedEventArgs e);

    /// <summary>
    /// A drop-down list whose text may also be typed, optionally filled on demand as the user
    /// types.
    /// </summary>
    [ValidationProperty("Text")]
    public class RadComboBox : WebControl, IPostBackDataHandler, ICallbackEventHandler
    {
        private static readonly object _itemsRequestedEventKey = new object();

        private readonly RadComboBoxItemCollection _items = new RadComboBoxItemCollection();
        private object _dataSource;

        /// <summary>
        /// Creates an empty combo box.
        /// </summary>
        public RadComboBox()
            : base(HtmlTextWriterTag.Span)
        {
        }

        /// <summary>
        /// Raised on a load-on-demand request, with the text typed; the handler fills the items
        /// (e.g. by DataSource and DataBind), which are sent back to the browser.
        /// </summary>
        public event RadComboBoxItemsRequestedEventHandler ItemsRequested
        {
            add { Events.AddHandler(_itemsRequestedEventKey, value); }
            remove { Events.RemoveHandler(_itemsRequestedEventKey, value); }
        }

        #region Properties

        /// <summary>
        /// Gets the items.
        /// </summary>
        [PersistenceMode(PersistenceMode.InnerProperty)]
        public RadComboBoxItemCollection Items
        {
            get { return _items; }
        }

        /// <summary>
        /// Gets or sets the object the items are bound from by <see cref="Control.DataBind()"/>.
        /// </summary>
        [Browsable(false)]
        public object DataSource
        {
            get { return _dataSource; }
            set { _dataSource = value; }
        }

        /// <summary>
        /// Gets or sets the field of the data items that gives the item text.
        /// </summary>
        [DefaultValue("")]
        public string DataTextField
        {
            get { return (string)ViewState["DataTextField"] ?? String.Empty; }
            set { ViewState["DataTextField"] = value; }
        }

        /// <summary>
        /// Gets or sets the field of the data items that gives the item value.
        /// </summary>
        [DefaultValue("")]
        public string DataValueField
        {
            get { return (string)ViewState["DataValueField"] ?? String.Empty; }
            set { ViewState["DataValueField"] = value; }
        }

        /// <summary>
        /// Gets or sets the text of the combo box: the text typed, or the text of the chosen item.
        /// </summary>
        [DefaultValue("")]
        public string Text
        {
            get { return (string)ViewState["Text"] ?? String.Empty; }
            set { ViewState["Text"] = value; }
        }

        /// <summary>
        /// Gets or sets the value of the chosen item; empty when the text is not an item's.
        /// Setting the value of an item also sets <see cref="Text"/> to the item's text.
        /// </summary>
        [Browsable(false)]
        public string SelectedValue
        {
            get { return (string)ViewState["SelectedValue"] ?? String.Empty; }
            set
            {
                ViewState["SelectedValue"] = value;
                RadComboBoxItem item = _items.FindItemByValue(value);
                if (item != null) Text = item.Text;
            }
        }

        /// <summary>
        /// Gets or sets whether any text may be typed, not only an item's text.
        /// </summary>
        [DefaultValue(false)]
        public bool AllowCustomText
        {
            get { return getBool("AllowCustomText"); }
            set { ViewState["AllowCustomText"] = value; }
        }

        /// <summary>
        /// Gets or sets whether the items are asked from the server (<see cref="ItemsRequested"/>)
        /// as the user types.
        /// </summary>
        [DefaultValue(false)]
        public bool EnableLoadOnDemand
        {
            get { return getBool("EnableLoadOnDemand"); }
            set { ViewState["EnableLoadOnDemand"] = value; }
        }

        /// <summary>
        /// Gets or sets the validation group of the combo box.
        /// </summary>
        [DefaultValue("")]
        public string ValidationGroup
        {
            get { return (string)ViewState["ValidationGroup"] ?? String.Empty; }
            set { ViewState["ValidationGroup"] = value; }
        }

        #endregion

        #region Data binding and state

        /// <summary>
        /// Fills the items from <see cref="DataSource"/>, when there is one; the items are left as
        /// they are otherwise.
        /// </summary>
        protected override void OnDataBinding(EventArgs e)
        {
            base.OnDataBinding(e);
            IEnumerable data = _dataSource as IEnumerable;
            if (data == null) return;
            if (data is string) throw new InvalidOperationException("RadComboBox can't be bound to a string");
            _items.Clear();
            foreach (object dataItem in data)
            {
                string text = DataTextField.Length > 0 ? DataBinder.GetPropertyValue(dataItem, DataTextField, null) : Convert.ToString(dataItem);
                string value = DataValueField.Length > 0 ? DataBinder.GetPropertyValue(dataItem, DataValueField, null) : text;
                _items.Add(new RadComboBoxItem(text, value));
            }
        }

        /// <summary>
        /// Saves the items with the control's other state.
        /// </summary>
        protected override object SaveViewState()
        {
            object baseState = base.SaveViewState();
            string[] items = new string[_items.Count * 2];
            for (int i = 0; i < _items.Count; i++)
            {
                items[2 * i] = _items[i].Text;
                items[2 * i + 1] = _items[i].Value;
            }
            return new Pair(baseState, items);
        }

        /// <summary>
        /// Restores the items and the control's other state.
        /// </summary>
        protected override void LoadViewState(object savedState)
        {
            Pair state = savedState as Pair;
            if (state == null)
            {
                base.LoadViewState(savedState);
                return;
            }
            base.LoadViewState(state.First);
            string[] items = state.Second as string[];
            if (items == null) return;
            _items.Clear();
            for (int i = 0; i + 1 < items.Length; i += 2)
            {
                _items.Add(new RadComboBoxItem(items[i], items[i + 1]));
            }
        }

        bool IPostBackDataHandler.LoadPostData(string postDataKey, System.Collections.Specialized.NameValueCollection postCollection)
        {
            if (!rendersList)
            {
                string text = postCollection[postDataKey];
                if (text == null) return false;
                RadComboBoxItem item = _items.FindItemByText(text);
                string value = item != null ? item.Value : (postCollection[postDataKey + "_value"] ?? String.Empty);
                ViewState["SelectedValue"] = value;
                Text = text;
            }
            else
            {
                string value = postCollection[postDataKey];
                if (value == null) return false;
                RadComboBoxItem item = _items.FindItemByValue(value);
                ViewState["SelectedValue"] = item == null ? String.Empty : value;
                Text = item == null ? String.Empty : item.Text;
            }
            return false;
        }

        void IPostBackDataHandler.RaisePostDataChangedEvent()
        {
        }

        #endregion

        #region Load on demand

        private string _callbackResult;

        void ICallbackEventHandler.RaiseCallbackEvent(string eventArgument)
        {
            _items.Clear();
            RadComboBoxItemsRequestedEventHandler handler = (RadComboBoxItemsRequestedEventHandler)Events[_itemsRequestedEventKey];
            if (handler != null) handler(this, new RadComboBoxItemsRequestedEventArgs(eventArgument));
            StringBuilder result = new StringBuilder("[");
            for (int i = 0; i < _items.Count; i++)
            {
                if (i > 0) result.Append(',');
                result.Append('[').Append(StandInScripts.Quote(_items[i].Text)).Append(',').Append(StandInScripts.Quote(_items[i].Value)).Append(']');
            }
            _callbackResult = result.Append(']').ToString();
        }

        string ICallbackEventHandler.GetCallbackResult()
        {
            return _callbackResult ?? "[]";
        }

        #endregion

        #region Rendering

        /// <summary>
        /// True when the combo box is a plain list: no custom text and no load on demand.
        /// </summary>
        private bool rendersList
        {
            get { return !AllowCustomText && !EnableLoadOnDemand; }
        }

        /// <summary>
        /// Registers the client script of the text box mode.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (Page == null || rendersList) return;
            EnsureID();
            StandInScripts.RegisterLibrary(this);
            string request = "null";
            if (EnableLoadOnDemand)
            {
                request = "function (arg, context) { " + Page.ClientScript.GetCallbackEventReference(this, "arg",
                    "TelerikStandIn.comboItemsReceived", "context", "TelerikStandIn.comboItemsFailed", true) + "; }";
            }
            StandInScripts.RegisterStartupScript(this, "RadComboBox:" + ClientID, String.Format(
                "TelerikStandIn.initCombo({0}, {{ loadOnDemand: {1}, request: {2} }});",
                StandInScripts.Quote(ClientID), StandInScripts.Bool(EnableLoadOnDemand), request));
        }

        /// <summary>
        /// Adds the id and class.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (ID == null) writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            string cssClass = CssClass;
            CssClass = String.IsNullOrEmpty(cssClass) ? "RadComboBox" : "RadComboBox " + cssClass;
            base.AddAttributesToRender(writer);
            CssClass = cssClass;
        }

        /// <summary>
        /// Renders a select, or a text box with its list of items.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            string selectedValue = SelectedValue;
            if (rendersList)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
                writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_Input");
                if (!IsEnabled) writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
                writer.RenderBeginTag(HtmlTextWriterTag.Select);
                foreach (RadComboBoxItem item in _items)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Value, item.Value);
                    if (item.Value == selectedValue) writer.AddAttribute(HtmlTextWriterAttribute.Selected, "selected");
                    writer.RenderBeginTag(HtmlTextWriterTag.Option);
                    writer.WriteEncodedText(item.Text);
                    writer.RenderEndTag();
                }
                writer.RenderEndTag();
                return;
            }

            writer.AddAttribute(HtmlTextWriterAttribute.Type, "text");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_Input");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, Text);
            writer.AddAttribute("list", ClientID + "_List");
            writer.AddAttribute(HtmlTextWriterAttribute.AutoComplete, "off");
            if (!IsEnabled) writer.AddAttribute(HtmlTextWriterAttribute.Disabled, "disabled");
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, UniqueID + "_value");
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_value");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, selectedValue);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();

            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_List");
            writer.RenderBeginTag("datalist");
            foreach (RadComboBoxItem item in _items)
            {
                writer.AddAttribute(HtmlTextWriterAttribute.Value, item.Text);
                writer.AddAttribute("data-value", item.Value);
                writer.RenderBeginTag(HtmlTextWriterTag.Option);
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }

        #endregion

        private bool getBool(string key)
        {
            object value = ViewState[key];
            return value != null && (bool)value;
        }
    }
}
