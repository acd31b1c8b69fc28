using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Reflection.Emit;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace zalnoRo.WebControls.WebParts {
    /// <summary>
    /// Editor part that edits the web part of its EditorZone: one editor per public property
    /// marked [WebBrowsable] of the edited object (the web part's
    /// WebBrowsableObject when it is IWebEditable, else the web part itself). The editor is the
    /// control named by the property's [WebEditor] (an IWebEditor), else a CheckBox for bool, a
    /// DropDownList for an enum and a TextBox for anything else.
    /// </summary>
    public class PropertyGridEditorPart : EditorPart {

        public const string EditorIDPrefix = "ed";
        public const string ErrorCssClass = "editorPartError";

        /// <summary>
        /// Mono's Part.Controls hands out a collection of its own that the page's life cycle
        /// (init, load, post data, view state, FindControl) never walks. This calls
        /// Control.Controls past that override, so the editors are real children.
        /// </summary>
        private static readonly Func<Control, ControlCollection> _controlControls = createControlControlsGetter();

        private List<PropertyEditor> _editors = new List<PropertyEditor>();
        private readonly List<string> _errors = new List<string>();

        #region Editor properties

        /// <summary>Layout: a two-column grid, or each display name above its editor.</summary>
        [Category("Appearance"),
        Description("Layout: a two-column grid, or each display name above its editor."),
        DefaultValue(PropertyGridEditorRenderMode.Grid),
        ]
        public PropertyGridEditorRenderMode RenderMode {
            get {
                object o = ViewState["RenderMode"];
                if (o != null)
                    return (PropertyGridEditorRenderMode)o;
                return PropertyGridEditorRenderMode.Grid;
            }
            set {
                ViewState["RenderMode"] = value;
            }
        }

        #endregion

        public override ControlCollection Controls {
            get {
                EnsureChildControls();
                return _controlControls(this);
            }
        }

        /// <summary>Web part being edited: the one of the nearest EditorZone up the parent chain.</summary>
        protected new WebPart WebPartToEdit {
            get {
                for (Control control = Parent; control != null; control = control.Parent) {
                    EditorZone zone = control as EditorZone;
                    if (zone != null)
                        return zone.WebPartToEdit;
                }
                return null;
            }
        }

        /// <summary>Called by the zone when its web part changes: the editors are built again and old errors go.</summary>
        internal void ResetEditors() {
            _errors.Clear();
            ChildControlsCreated = false;
        }

        protected override void CreateChildControls() {
            Controls.Clear();
            _editors = new List<PropertyEditor>();

            object target = getEditedObject();
            if (target == null)
                return;

            foreach (PropertyDescriptor property in TypeDescriptor.GetProperties(target)) {
                if (property.IsReadOnly || !isEditable(property))
                    continue;

                Control editor = createEditor(property);
                editor.ID = EditorIDPrefix + property.Name;
                Controls.Add(editor);
                _editors.Add(new PropertyEditor(property, editor));
            }
        }

        /// <summary>Copies the edited object's property values into the editors.</summary>
        public override void SyncChanges() {
            EnsureChildControls();
            object target = getEditedObject();
            if (target == null)
                return;

            foreach (PropertyEditor editor in _editors) {
                object value = editor.Property.GetValue(target);
                writeEditor(editor, value);
            }
        }

        /// <summary>
        /// Converts each editor's value to its property's type and writes it to the edited
        /// object. A value that doesn't convert is left unapplied and its error is shown; the
        /// result is then false.
        /// </summary>
        public override bool ApplyChanges() {
            EnsureChildControls();
            _errors.Clear();
            object target = getEditedObject();
            if (target == null)
                return true;

            foreach (PropertyEditor editor in _editors) {
                object raw = readEditor(editor.Editor);
                object value;
                if (tryConvert(editor.Property, raw, out value))
                    editor.Property.SetValue(target, value);
                else
                    _errors.Add(string.Format("{0}: '{1}' is not a valid value.", editor.DisplayName, raw));
            }
            return _errors.Count == 0;
        }

        /// <summary>
        /// Mono's EditorPart.OnPreRender throws unless a zone of its own (a private field) is set,
        /// so it is not called; the editor part has nothing to prepare here.
        /// </summary>
        protected override void OnPreRender(EventArgs e) {
        }

        protected override void RenderContents(HtmlTextWriter writer) {
            if (_errors.Count > 0) {
                writer.AddAttribute(HtmlTextWriterAttribute.Class, ErrorCssClass);
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                foreach (string error in _errors) {
                    writer.WriteEncodedText(error);
                    writer.WriteBreak();
                }
                writer.RenderEndTag();
            }

            if (_editors.Count == 0)
                return;

            if (RenderMode == PropertyGridEditorRenderMode.Grid)
                renderGrid(writer);
            else
                renderPropertyGrid(writer);
        }

        private void renderGrid(HtmlTextWriter writer) {
            writer.RenderBeginTag(HtmlTextWriterTag.Table);
            foreach (PropertyEditor editor in _editors) {
                writer.RenderBeginTag(HtmlTextWriterTag.Tr);
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                writer.WriteEncodedText(editor.DisplayName);
                writer.RenderEndTag();
                writer.RenderBeginTag(HtmlTextWriterTag.Td);
                editor.Editor.RenderControl(writer);
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
            writer.RenderEndTag();
        }

        private void renderPropertyGrid(HtmlTextWriter writer) {
            foreach (PropertyEditor editor in _editors) {
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                writer.WriteEncodedText(editor.DisplayName);
                writer.RenderEndTag();
                writer.RenderBeginTag(HtmlTextWriterTag.Div);
                editor.Editor.RenderControl(writer);
                writer.RenderEndTag();
                writer.RenderEndTag();
            }
        }

        private object getEditedObject() {
            WebPart webPart = WebPartToEdit;
            if (webPart == null)
                return null;
            IWebEditable editable = webPart as IWebEditable;
            return editable != null ? editable.WebBrowsableObject : webPart;
        }

        private static bool isEditable(PropertyDescriptor property) {
            WebBrowsableAttribute browsable = findAttribute<WebBrowsableAttribute>(property.Attributes);
            return browsable != null && browsable.Browsable;
        }

        private Control createEditor(PropertyDescriptor property) {
            WebEditorAttribute editorAttribute = findAttribute<WebEditorAttribute>(property.Attributes);
            if (editorAttribute != null) {
                if (Page == null)
                    throw new InvalidOperationException(string.Format("The editor '{0}' of property '{1}' can only be loaded on a page.", editorAttribute.Path, property.Name));

                Control control = Page.LoadControl(editorAttribute.Path);
                IWebEditor webEditor = control as IWebEditor;
                if (webEditor == null)
                    throw new HttpException(string.Format("The editor '{0}' of property '{1}' does not implement IWebEditor.", editorAttribute.Path, property.Name));
                webEditor.SetParameter(editorAttribute.Parameter);
                return control;
            }

            Type type = property.PropertyType;
            if (type == typeof(bool))
                return new CheckBox();
            if (type.IsEnum) {
                DropDownList list = new DropDownList();
                foreach (string name in Enum.GetNames(type))
                    list.Items.Add(name);
                return list;
            }
            return new TextBox();
        }

        private static void writeEditor(PropertyEditor editor, object value) {
            Control control = editor.Editor;
            if (control is IWebEditor) {
                ((IWebEditor)control).EditorValue = value;
            }
            else if (control is CheckBox) {
                ((CheckBox)control).Checked = value != null && (bool)value;
            }
            else if (control is DropDownList) {
                DropDownList list = (DropDownList)control;
                list.ClearSelection();
                ListItem item = list.Items.FindByValue(value == null ? string.Empty : value.ToString());
                if (item != null)
                    item.Selected = true;
            }
            else {
                ((TextBox)control).Text = value == null ? string.Empty :
                    editor.Property.Converter.ConvertToString(null, CultureInfo.CurrentCulture, value);
            }
        }

        private static object readEditor(Control control) {
            if (control is IWebEditor)
                return ((IWebEditor)control).EditorValue;
            if (control is CheckBox)
                return ((CheckBox)control).Checked;
            if (control is DropDownList)
                return ((DropDownList)control).SelectedValue;
            return ((TextBox)control).Text;
        }

        /// <summary>
        /// Converts an editor's value with the property's TypeConverter (current culture). Null
        /// is accepted only by properties that can hold it.
        /// </summary>
        private static bool tryConvert(PropertyDescriptor property, object raw, out object value) {
            Type type = property.PropertyType;
            bool nullable = !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
            value = null;

            if (raw == null)
                return nullable;
            if (type.IsInstanceOfType(raw)) {
                value = raw;
                return true;
            }

            TypeConverter converter = property.Converter;
            try {
                if (converter.CanConvertFrom(raw.GetType()))
                    value = converter.ConvertFrom(null, CultureInfo.CurrentCulture, raw);
                else
                    value = converter.ConvertFromString(null, CultureInfo.CurrentCulture, Convert.ToString(raw, CultureInfo.CurrentCulture));
            }
            catch (Exception) {
                // Type converters report bad input with plain Exception (wrapping the
                // FormatException), NotSupportedException or ArgumentException alike.
                return false;
            }
            return value != null || nullable;
        }

        private static T findAttribute<T>(System.ComponentModel.AttributeCollection attributes) where T : Attribute {
            // Searched by hand so that subclasses (LocalizedWebDisplayNameAttribute) are found too.
            foreach (Attribute attribute in attributes) {
                T found = attribute as T;
                if (found != null)
                    return found;
            }
            return null;
        }

        private static Func<Control, ControlCollection> createControlControlsGetter() {
            DynamicMethod method = new DynamicMethod("ControlControls", typeof(ControlCollection),
                new Type[] { typeof(Control) }, typeof(PropertyGridEditorPart).Module, true);
            ILGenerator il = method.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Call, typeof(Control).GetProperty("Controls").GetGetMethod());
            il.Emit(OpCodes.Ret);
            return (Func<Control, ControlCollection>)method.CreateDelegate(typeof(Func<Control, ControlCollection>));
        }

        /// <summary>A property of the edited object with its editor control.</summary>
        private sealed class PropertyEditor {

            private readonly PropertyDescriptor _property;
            private readonly Control _editor;

            public PropertyEditor(PropertyDescriptor property, Control editor) {
                _property = property;
                _editor = editor;
            }

            public PropertyDescriptor Property {
                get { return _property; }
            }

            public Control Editor {
                get { return _editor; }
            }

            /// <summary>WebDisplayName of the property when it gives one, else the property name.</summary>
            public string DisplayName {
                get {
                    WebDisplayNameAttribute attribute = findAttribute<WebDisplayNameAttribute>(_property.Attributes);
                    if (attribute != null && !string.IsNullOrEmpty(attribute.DisplayName))
                        return attribute.DisplayName;
                    return _property.Name;
                }
            }
        }
    }
}
