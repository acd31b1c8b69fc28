// Stands in for Telerik.Web.UI.RadToolTipManager, its TargetControls and the AjaxUpdate event of the
// Telerik UI for ASP.NET AJAX suite (not served by any registry). Hovering a target element posts
// back asynchronously (the manager is an async postback control of the page's ScriptManager, which
// the real suite also requires) with the target's value; AjaxUpdate is raised with that value and
// the manager's own UpdatePanel, whose content the handler fills, and the panel is shown beside the
// target. The last value is posted with every later postback and AjaxUpdate raised again while the
// page loads, so controls the handler created (e.g. a button in the tooltip) exist again and their
// events fire. Without a ScriptManager on the page the manager shows nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Telerik.Web.UI
{
    /// <summary>
    /// An element that shows the manager's tooltip when hovered, with the value handed to
    /// <see cref="RadToolTipManager.AjaxUpdate"/>.
    /// </summary>
    public class ToolTipTargetControl
    {
        private readonly string _targetControlID;
        private readonly string _value;
        private readonly bool _isClientID;

        /// <summary>
        /// Creates a target.
        /// </summary>
        /// <param name="targetControlID">the client id of the element, or the server id of a
        /// control beside the manager when <paramref name="isClientID"/> is false</param>
        /// <param name="value">the value handed to AjaxUpdate</param>
        /// <param name="isClientID">whether <paramref name="targetControlID"/> is a client id</param>
        public ToolTipTargetControl(string targetControlID, string value, bool isClientID)
        {
            if (String.IsNullOrEmpty(targetControlID)) throw new ArgumentNullException("targetControlID", "targetControlID can't be empty");
            _targetControlID = targetControlID;
            _value = value ?? String.Empty;
            _isClientID = isClientID;
        }

        /// <summary>
        /// Gets the id of the element.
        /// </summary>
        public string TargetControlID
        {
            get { return _targetControlID; }
        }

        /// <summary>
        /// Gets the value handed to AjaxUpdate.
        /// </summary>
        public string Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Gets whether <see cref="TargetControlID"/> is a client id.
        /// </summary>
        public bool IsClientID
        {
            get { return _isClientID; }
        }
    }

    /// <summary>
    /// The targets of a <see cref="RadToolTipManager"/>.
    /// </summary>
    public class ToolTipTargetControlCollection : IEnumerable<ToolTipTargetControl>
    {
        private readonly List<ToolTipTargetControl> _targets = new List<ToolTipTargetControl>();

        internal ToolTipTargetControlCollection()
        {
        }

        /// <summary>
        /// Gets the number of targets.
        /// </summary>
        public int Count
        {
            get { return _targets.Count; }
        }

        /// <summary>
        /// Gets the target at the index.
        /// </summary>
        public ToolTipTargetControl this[int index]
        {
            get { return _targets[index]; }
        }

        /// <summary>
        /// Adds a target.
        /// </summary>
        public void Add(ToolTipTargetControl target)
        {
            if (target == null) throw new ArgumentNullException("target", "target can't be null");
            _targets.Add(target);
        }

        /// <summary>
        /// Adds a target by its id and value.
        /// </summary>
        public void Add(string targetControlID, string value, bool isClientID)
        {
            Add(new ToolTipTargetControl(targetControlID, value, isClientID));
        }

        /// <summary>
        /// Removes every target.
        /// </summary>
        public void Clear()
        {
            _targets.Clear();
        }

        /// <summary>
        /// Enumerates the targets.
        /// </summary>
        public IEnumerator<ToolTipTargetControl> GetEnumerator()
        {
            return _targets.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// The value of the hovered target and the panel to fill with the tooltip's content.
    /// </summary>
    public class ToolTipUpdateEventArgs : EventArgs
    {
        private readonly string _value;
        private readonly string _targetControlID;
        private readonly UpdatePanel _updatePanel;

        /// <summary>
        /// Creates the arguments.
        /// </summary>
        public ToolTipUpdateEventArgs(string value, string targetControlID, UpdatePanel updatePanel)
        {
            if (updatePanel == null) throw new ArgumentNullException("updatePanel", "updatePanel can't be null");
            _value = value ?? String.Empty;
            _targetControlID = targetControlID ?? String.Empty;
            _updatePanel = updatePanel;
        }

        /// <summary>
        /// Gets the value of the hovered target.
        /// </summary>
        public string Value
        {
            get { return _value; }
        }

        /// <summary>
        /// Gets the client id of the hovered target.
        /// </summary>
        public string TargetControlID
        {
            get { return _targetControlID; }
        }

        /// <summary>
        /// Gets the panel whose ContentTemplateContainer takes the tooltip's content.
        /// </summary>
        public UpdatePanel UpdatePanel
        {
            get { return _updatePanel; }
        }
    }

    /// <summary>
    /// Handles <see cref="RadToolTipManager.AjaxUpdate"/>.
    /// </summary>
    public delegate void ToolTipUpdateEventHandler(object sender, ToolTipUpdateEventArgs args);

    /// <summary>
    /// Shows a tooltip beside each of its targets, with content made on the server when hovered.
    /// </summary>
    public class RadToolTipManager : WebControl, INamingContainer, IPostBackEventHandler
    {
        private static readonly object _ajaxUpdateEventKey = new object();

        private readonly ToolTipTargetControlCollection _targetControls = new ToolTipTargetControlCollection();
        private UpdatePanel _updatePanel;
        private string _loadedValue;
        private string _shownTargetClientID;

        /// <summary>
        /// Creates a manager with no targets.
        /// </summary>
        public RadToolTipManager()
            : base(HtmlTextWriterTag.Div)
        {
        }

        /// <summary>
        /// Raised when a target is hovered (and again on later postbacks, so the content's
        /// controls exist for their events), with the target's value and the panel to fill.
        /// </summary>
        public event ToolTipUpdateEventHandler AjaxUpdate
        {
            add { Events.AddHandler(_ajaxUpdateEventKey, value); }
            remove { Events.RemoveHandler(_ajaxUpdateEventKey, value); }
        }

        /// <summary>
        /// Gets the elements that show the tooltip; kept in view state.
        /// </summary>
        [Browsable(false)]
        public ToolTipTargetControlCollection TargetControls
        {
            get { return _targetControls; }
        }

        private string valueFieldName
        {
            get { return UniqueID + "_value"; }
        }

        #region Life cycle

        /// <summary>
        /// Creates the panel of the content as soon as the manager is in the page.
        /// </summary>
        protected override void OnInit(EventArgs e)
        {
            base.OnInit(e);
            EnsureChildControls();
        }

        /// <summary>
        /// Creates the panel of the content; it needs the page's ScriptManager.
        /// </summary>
        protected override void CreateChildControls()
        {
            Controls.Clear();
            _updatePanel = null;
            if (Page == null || ScriptManager.GetCurrent(Page) == null) return;
            _updatePanel = new UpdatePanel();
            _updatePanel.ID = "RTMPanel";
            _updatePanel.UpdateMode = UpdatePanelUpdateMode.Conditional;
            Controls.Add(_updatePanel);
        }

        /// <summary>
        /// Makes the manager an async postback control, and on a postback makes the content of
        /// the last tooltip again.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (_updatePanel == null) return;
            ScriptManager.GetCurrent(Page).RegisterAsyncPostBackControl(this);
            // A hover postback of this manager makes its content in RaisePostBackEvent instead.
            if (Page.IsPostBack && Enabled && Visible && Page.Request.Form["__EVENTTARGET"] != UniqueID)
            {
                string value = Page.Request.Form[valueFieldName];
                if (!String.IsNullOrEmpty(value)) raiseAjaxUpdate(value, null);
            }
        }

        /// <summary>
        /// A target was hovered: makes its content and shows it.
        /// </summary>
        void IPostBackEventHandler.RaisePostBackEvent(string eventArgument)
        {
            if (_updatePanel == null || !Enabled) return;
            string value = eventArgument ?? String.Empty;
            string targetClientID = null;
            foreach (ToolTipTargetControl target in _targetControls)
            {
                if (target.Value == value)
                {
                    targetClientID = targetClientIDOf(target);
                    break;
                }
            }
            raiseAjaxUpdate(value, targetClientID);
            _shownTargetClientID = targetClientID;
            _updatePanel.Update();
        }

        /// <summary>
        /// Fills the panel afresh through the AjaxUpdate handlers. The controls the handler adds
        /// without an id get ids of their own, the same on every request, so that they are found
        /// again on the next postback.
        /// </summary>
        private void raiseAjaxUpdate(string value, string targetClientID)
        {
            Control container = _updatePanel.ContentTemplateContainer;
            container.Controls.Clear();
            _loadedValue = value;
            ToolTipUpdateEventHandler handler = (ToolTipUpdateEventHandler)Events[_ajaxUpdateEventKey];
            if (handler != null) handler(this, new ToolTipUpdateEventArgs(value, targetClientID, _updatePanel));
            int next = 0;
            assignIDs(container, ref next);
        }

        private static void assignIDs(Control parent, ref int next)
        {
            foreach (Control child in parent.Controls)
            {
                if (String.IsNullOrEmpty(child.ID)) child.ID = "ttc" + (next++).ToString(CultureInfo.InvariantCulture);
                if (!(child is INamingContainer)) assignIDs(child, ref next);
            }
        }

        private string targetClientIDOf(ToolTipTargetControl target)
        {
            if (target.IsClientID) return target.TargetControlID;
            Control control = NamingContainer == null ? null : NamingContainer.FindControl(target.TargetControlID);
            return control == null ? target.TargetControlID : control.ClientID;
        }

        #endregion

        #region State

        /// <summary>
        /// Saves the targets with the control's other state.
        /// </summary>
        protected override object SaveViewState()
        {
            object baseState = base.SaveViewState();
            object[] targets = new object[_targetControls.Count * 3];
            for (int i = 0; i < _targetControls.Count; i++)
            {
                targets[3 * i] = _targetControls[i].TargetControlID;
                targets[3 * i + 1] = _targetControls[i].Value;
                targets[3 * i + 2] = _targetControls[i].IsClientID;
            }
            return new Pair(baseState, targets);
        }

        /// <summary>
        /// Restores the targets and the control's other state.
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
            object[] targets = state.Second as object[];
            if (targets == null) return;
            _targetControls.Clear();
            for (int i = 0; i + 2 < targets.Length; i += 3)
            {
                _targetControls.Add((string)targets[i], (string)targets[i + 1], (bool)targets[i + 2]);
            }
        }

        #endregion

        #region Rendering

        /// <summary>
        /// Registers the client script that wires the targets.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            if (_updatePanel == null || !Enabled) return;
            EnsureID();
            Page.ClientScript.GetPostBackEventReference(this, String.Empty);
            StandInScripts.RegisterLibrary(this);
            StringBuilder targets = new StringBuilder("[");
            for (int i = 0; i < _targetControls.Count; i++)
            {
                if (i > 0) targets.Append(',');
                targets.Append('[').Append(StandInScripts.Quote(targetClientIDOf(_targetControls[i])))
                    .Append(',').Append(StandInScripts.Quote(_targetControls[i].Value)).Append(']');
            }
            targets.Append(']');
            StandInScripts.RegisterStartupScript(this, "RadToolTipManager:" + ClientID, String.Format(
                "TelerikStandIn.initToolTipManager({0}, {{ uniqueId: {1}, targets: {2}, show: {3} }});",
                StandInScripts.Quote(ClientID), StandInScripts.Quote(UniqueID), targets,
                _shownTargetClientID == null ? "null" : StandInScripts.Quote(_shownTargetClientID)));
        }

        /// <summary>
        /// Renders the hidden tooltip holding the value field and the content panel; nothing
        /// without a ScriptManager or when disabled.
        /// </summary>
        protected override void Render(HtmlTextWriter writer)
        {
            if (_updatePanel == null || !Enabled) return;
            base.Render(writer);
        }

        /// <summary>
        /// Adds the id, class, and the hidden, floating layout of the tooltip.
        /// </summary>
        protected override void AddAttributesToRender(HtmlTextWriter writer)
        {
            if (ID == null) writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID);
            string cssClass = CssClass;
            CssClass = String.IsNullOrEmpty(cssClass) ? "RadToolTip" : "RadToolTip " + cssClass;
            base.AddAttributesToRender(writer);
            CssClass = cssClass;
            if (_loadedValue != null) writer.AddAttribute("data-loaded", _loadedValue);
            writer.AddStyleAttribute(HtmlTextWriterStyle.Display, "none");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Position, "fixed");
            writer.AddStyleAttribute(HtmlTextWriterStyle.ZIndex, "3100");
            writer.AddStyleAttribute(HtmlTextWriterStyle.Overflow, "auto");
            if (BackColor.IsEmpty) writer.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "#fff");
            if (BorderStyle == BorderStyle.NotSet) writer.AddStyleAttribute("border", "1px solid #888");
            writer.AddStyleAttribute("padding", "4px");
        }

        /// <summary>
        /// Renders the value field and the content panel.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            writer.AddAttribute(HtmlTextWriterAttribute.Type, "hidden");
            writer.AddAttribute(HtmlTextWriterAttribute.Name, valueFieldName);
            writer.AddAttribute(HtmlTextWriterAttribute.Id, ClientID + "_value");
            writer.AddAttribute(HtmlTextWriterAttribute.Value, _loadedValue ?? String.Empty);
            writer.RenderBeginTag(HtmlTextWriterTag.Input);
            writer.RenderEndTag();
            base.RenderContents(writer);
        }

        #endregion
    }
}
