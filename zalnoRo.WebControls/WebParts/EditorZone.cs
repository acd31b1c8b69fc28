using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace zalnoRo.WebControls.WebParts {
    /// <summary>
    /// Zone that edits one web part: it holds the editor parts declared in its ZoneTemplate
    /// (PropertyGridEditorPart) and the OK / Apply / Cancel buttons. The page's web-part manager
    /// sets WebPartToEdit; while it is null the zone renders nothing.
    /// </summary>
    [ParseChildren(true), PersistChildren(false)]
    public class EditorZone : EditorZoneBase {

        public const string OkButtonID = "btnOK";
        public const string ApplyButtonID = "btnApply";
        public const string CancelButtonID = "btnCancel";

        private static readonly object EventApplyClicked = new object();
        private static readonly object EventOkClicked = new object();

        private ITemplate _zoneTemplate;
        private WebPart _webPartToEdit;
        private bool _applyFailed;

        public EditorZone() : base(HtmlTextWriterTag.Div) {
        }

        #region Properties

        /// <summary>Editor parts of the zone. Instantiated once, so the parts are fields of the page.</summary>
        [Browsable(false),
        DefaultValue(null),
        PersistenceMode(PersistenceMode.InnerProperty),
        TemplateInstance(TemplateInstance.Single),
        ]
        public ITemplate ZoneTemplate {
            get { return _zoneTemplate; }
            set {
                _zoneTemplate = value;
                ChildControlsCreated = false;
            }
        }

        /// <summary>
        /// Web part being edited, set by the page's web-part manager; null when nothing is edited.
        /// The editor parts rebuild their editors when it changes, so on a postback it must be set
        /// by the end of Load for the editors to receive the posted values.
        /// </summary>
        [Browsable(false)]
        public override WebPart WebPartToEdit {
            get { return _webPartToEdit; }
            set {
                if (_webPartToEdit == value)
                    return;
                _webPartToEdit = value;
                foreach (PropertyGridEditorPart part in getEditorParts())
                    part.ResetEditors();
            }
        }

        public override ControlCollection Controls {
            get {
                EnsureChildControls();
                return base.Controls;
            }
        }

        #endregion

        #region Events

        /// <summary>Raised after Apply, once every editor part has applied its changes.</summary>
        public event EventHandler ApplyClicked {
            add { Events.AddHandler(EventApplyClicked, value); }
            remove { Events.RemoveHandler(EventApplyClicked, value); }
        }

        /// <summary>Raised after OK, once every editor part has applied its changes; editing then ends.</summary>
        public event EventHandler OkClicked {
            add { Events.AddHandler(EventOkClicked, value); }
            remove { Events.RemoveHandler(EventOkClicked, value); }
        }

        protected virtual void OnApplyClicked(EventArgs e) {
            EventHandler handler = (EventHandler)Events[EventApplyClicked];
            if (handler != null)
                handler(this, e);
        }

        protected virtual void OnOkClicked(EventArgs e) {
            EventHandler handler = (EventHandler)Events[EventOkClicked];
            if (handler != null)
                handler(this, e);
        }

        #endregion

        protected override void OnInit(EventArgs e) {
            base.OnInit(e);
            // The template is instantiated early so the editor parts take part in the whole
            // life cycle (their editors receive posted values before the buttons' events).
            EnsureChildControls();
        }

        protected override void CreateChildControls() {
            Controls.Clear();
            if (_zoneTemplate != null)
                _zoneTemplate.InstantiateIn(this);

            Panel buttons = new Panel();
            buttons.CssClass = "editorZoneButtons";
            buttons.Controls.Add(createButton(OkButtonID, "OK", true, okButton_Click));
            buttons.Controls.Add(createButton(ApplyButtonID, "Apply", true, applyButton_Click));
            buttons.Controls.Add(createButton(CancelButtonID, "Cancel", false, cancelButton_Click));
            Controls.Add(buttons);
        }

        private static Button createButton(string id, string text, bool causesValidation, EventHandler click) {
            Button button = new Button();
            button.ID = id;
            button.Text = text;
            // OK and Apply run the validators of the editor controls; Cancel does not.
            button.CausesValidation = causesValidation;
            button.Click += click;
            return button;
        }

        /// <summary>
        /// Editors show the web part's current values on every request, except after a failed
        /// apply, where the user's input and the errors stay on screen.
        /// </summary>
        protected override void OnPreRender(EventArgs e) {
            base.OnPreRender(e);
            if (_webPartToEdit == null || _applyFailed)
                return;
            foreach (PropertyGridEditorPart part in getEditorParts())
                part.SyncChanges();
        }

        protected override void Render(HtmlTextWriter writer) {
            if (_webPartToEdit == null)
                return;
            base.Render(writer);
        }

        private void applyButton_Click(object sender, EventArgs e) {
            if (applyChanges())
                OnApplyClicked(EventArgs.Empty);
        }

        private void okButton_Click(object sender, EventArgs e) {
            if (!applyChanges())
                return;
            OnOkClicked(EventArgs.Empty);
            WebPartToEdit = null;
        }

        private void cancelButton_Click(object sender, EventArgs e) {
            WebPartToEdit = null;
        }

        /// <summary>
        /// Every part applies its changes, even after another one failed, so all errors show at
        /// once. Nothing is applied while a validator of the page fails.
        /// </summary>
        private bool applyChanges() {
            if (_webPartToEdit == null)
                return false;
            if (Page != null && !Page.IsValid)
                return false;

            bool applied = true;
            foreach (PropertyGridEditorPart part in getEditorParts())
                applied &= part.ApplyChanges();
            _applyFailed = !applied;
            return applied;
        }

        private List<PropertyGridEditorPart> getEditorParts() {
            List<PropertyGridEditorPart> parts = new List<PropertyGridEditorPart>();
            if (ChildControlsCreated)
                findEditorParts(this, parts);
            return parts;
        }

        private static void findEditorParts(Control control, List<PropertyGridEditorPart> parts) {
            foreach (Control child in control.Controls) {
                PropertyGridEditorPart part = child as PropertyGridEditorPart;
                if (part != null)
                    parts.Add(part);
                else
                    findEditorParts(child, parts);
            }
        }
    }
}
