/*
 * Base user control for choosing a value of enum type T, or none, from a parsed DropDownList with
 * ID ddEnum. EnsureDataBind fills the list lazily from the enum's members and puts an empty-valued
 * zero item at the top to stand for null. SelectedValue and ClearControl call EnsureDataBind
 * first, so they work before pre-render. Each list value is the member's integer value as a
 * string. If ValidateFirstItem is true at child-control creation, a RequiredFieldValidator in a
 * div rejects the zero item. The inner list's SelectedIndexChanged is re-raised as this control's
 * own event.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using MediaLibrarianCore.Helpers;

namespace MediaLibrarian.WebCode
{
    /// <summary>
    /// The constraints approximate an enum. Member values must fit in Int32, because ToInt32 throws
    /// OverflowException otherwise.
    /// </summary>
    public abstract class EnumDropDownListNullable<T> : UserControl, IClearableControl where T : struct, IComparable, IConvertible, IFormattable
    {
        #region Consts

        public const string DropDownListControlID = "ddEnum";

        #endregion

        #region Members

        private RequiredFieldValidator _rfv;
        private HtmlGenericControl _requiredFieldValidationContainer;
        private DropDownList _dropDownListControl;
        /// <summary>
        /// Static fields are per closed generic type, so all instances for one T share this key,
        /// while each instance stores its handlers in its own Events list.
        /// </summary>
        private static readonly object selectedIndexChangedEventKey;

        #endregion

        #region Custom Controls

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DropDownList DropDownListControl
        {
            get
            {
                if (_dropDownListControl == null)
                    throw new HttpException(String.Format(Resources.BaseControls.ControlNotFoundFormatString, DropDownListControlID));
                else
                    return _dropDownListControl;
            }
        }

        /// <summary>
        /// Only a DropDownList with the ddEnum ID is captured; every object is still passed to the
        /// base.
        /// </summary>
        protected override void AddParsedSubObject(object obj)
        {
            if (obj is DropDownList && ((DropDownList) obj).ID == DropDownListControlID)
                _dropDownListControl = (DropDownList) obj;

            base.AddParsedSubObject(obj);
        }

        #endregion

        #region Properties

        public string OnClientChange { get; set; }

        /// <summary>
        /// Getter: the zero item's empty value maps to null; any other value is parsed as an
        /// integer and converted, so "2" becomes the member with value 2. Setter: null selects the
        /// zero item. A value that has no list entry, such as a skipped "None" member, makes the
        /// populated DropDownList throw ArgumentOutOfRangeException.
        /// </summary>
        public T? SelectedValue
        {
            get
            {
                EnsureDataBind();
                if (!String.IsNullOrEmpty(DropDownListControl.SelectedValue))
                    return (T)Enum.ToObject(typeof (T), Int32.Parse(DropDownListControl.SelectedValue));
                else
                    return null;
            }
            set
            {
                EnsureDataBind();
                DropDownListControl.SelectedValue = value.HasValue ? value.Value.ToInt32(null).ToString() : ZeroItem.Value;
            }
        }

        public virtual T? DefaultValue { get; set; }
        public string ZeroItemText { get; set; }
        /// <summary>
        /// A new ListItem is built on each read. Its empty value is what the getter and the
        /// required validator treat as no selection.
        /// </summary>
        public ListItem ZeroItem { get { return new ListItem(ZeroItemText, String.Empty); } }
        public string ValidationGroup { get; set; }

        /// <summary>
        /// Setting this also enables or disables a validator that already exists. The validator
        /// itself is created only if this is true when CreateChildControls runs.
        /// </summary>
        public bool ValidateFirstItem
        {
            get { return _validateFirstItem; }
            set
            {
                _validateFirstItem = value;
                if (_rfv != null)
                    _rfv.Enabled = value;
            }
        }
        private bool _validateFirstItem;

        #endregion

        #region Event handlers

        public event EventHandler SelectedIndexChanged
        {
            add
            {
                Events.AddHandler(selectedIndexChangedEventKey, value);
            }
            remove
            {
                Events.RemoveHandler(selectedIndexChangedEventKey, value);
            }
        }

        /// <summary>
        /// Looks up the handlers by the shared key and invokes them with this control as sender.
        /// Nothing happens when no handlers are attached.
        /// </summary>
        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            var mySelectedIndexChangedEvent = Events[selectedIndexChangedEventKey] as EventHandler;
            mySelectedIndexChangedEvent?.Invoke(this, e);
        }

        #endregion

        #region Base class overrides

        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            // This is wired in Init, after parsing has captured the list, so a change in the inner
            // list is re-raised through OnSelectedIndexChanged.
            DropDownListControl.SelectedIndexChanged += DropDownListControl_SelectedIndexChanged;
        }

        protected override void CreateChildControls()
        {
            base.CreateChildControls();
            if (ValidateFirstItem)
            {
                BuildRequiredFieldValidator();
                BuildRequiredFieldValidationContainer();

                _requiredFieldValidationContainer.Controls.Add(_rfv);
                Controls.Add(_requiredFieldValidationContainer);
            }
        }

        #endregion

        #region Private & protected methods

        /// <summary>
        /// The validator targets the list by its ID and keeps the default empty InitialValue, so it
        /// fails when the selected value is empty, which means the zero item.
        /// </summary>
        protected void BuildRequiredFieldValidator()
        {
            _rfv = new RequiredFieldValidator();
            _rfv.ID = "rfv" + DropDownListControl.ID;
            _rfv.ControlToValidate = DropDownListControl.ID;
            _rfv.Display = ValidatorDisplay.Dynamic;
            _rfv.Text = Resources.BaseControls.Required;
            _rfv.ValidationGroup = ValidationGroup;
            _rfv.Enabled = ValidateFirstItem;
        }

        protected void BuildRequiredFieldValidationContainer()
        {
            _requiredFieldValidationContainer = new HtmlGenericControl("div");
            _requiredFieldValidationContainer.Attributes.Add("class", "validationContainer");
        }

        private void DropDownListControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            OnSelectedIndexChanged(e);
        }

        private void DropDownListControl_DataBound(object sender, EventArgs e)
        {
        }

        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            // Filling the list here ensures it is populated before rendering, even if nothing read
            // SelectedValue.
            EnsureDataBind();
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // The script is attached at render time, so the latest OnClientChange value is used.
            if (!String.IsNullOrEmpty(OnClientChange))
                DropDownListControl.Attributes.Add("onchange", OnClientChange);

            base.Render(writer);
        }

        protected void EnsureDataBind()
        {
            // A list that already has items is left alone, so binding adds items at most once per
            // list.
            if (DesignMode || DropDownListControl.Items.Count != 0)
                return;
            // GetNames and GetValues are both ordered by underlying value, so index i pairs each
            // value with its own name.
            var names = Enum.GetNames(typeof (T));
            var i = 0;
            foreach (T val in Enum.GetValues(typeof (T)))
            {
                var name = names[i++];
                // A member named "none", in any casing, never appears in the list; the zero item
                // stands for no selection instead.
                if (String.Compare(name, "none", true) == 0)
                    continue;
                var textValue = EnumHelper.GetDescription(val);
                var newItem = new ListItem(textValue, val.ToInt32(null).ToString());
                // Example: if DefaultValue is the member with value 3, the item with value "3" is
                // marked selected as it is added.
                if (DefaultValue != null && val.ToInt32(null) == DefaultValue.Value.ToInt32(null))
                    newItem.Selected = true;
                DropDownListControl.Items.Add(newItem);
            }

            // If an enum member's description equals ZeroItemText, no zero item is inserted, and
            // the list then has no empty option.
            if (DropDownListControl.Items.FindByText(ZeroItemText) == null)
            {
                // Inserting at index 0 keeps the default item selected, since selection is held
                // on the item itself.
                DropDownListControl.Items.Insert(0, ZeroItem);
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Resets the selection to DefaultValue. If the default has no list entry, it selects the
        /// zero item instead, which avoids the setter rejecting an absent value. Example: a default
        /// member named None was skipped during binding, so null is selected.
        /// </summary>
        public void ClearControl()
        {
            EnsureDataBind();
            SelectedValue = DefaultValue.HasValue && DropDownListControl.Items.FindByValue(DefaultValue.Value.ToInt32(null).ToString()) == null ? (T?)null : DefaultValue;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// DefaultValue starts as default(T), the member with value 0. Unless a page overrides it,
        /// that member is preselected and is restored by ClearControl.
        /// </summary>
        protected EnumDropDownListNullable()
        {
            DefaultValue = default(T);
            ZeroItemText = Resources.BaseControls.ZeroItemText;
        }

        static EnumDropDownListNullable()
        {
            selectedIndexChangedEventKey = new object();
        }

        #endregion
    }
}
